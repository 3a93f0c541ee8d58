using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: data logging and the data-log/CSV conversions
public unsafe partial class QCOM_GUIClass : Form
{
	private void QCOM_ClearAllDataLogs()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ConcludeDataLoggingUnit(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_LogAllSnapshotData()
	{
		throw new NotImplementedException();
	}

	private void QCOM_LogFileAppendRadioSelected(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_LogFileAutoSaveRadioSelected(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_LogFileOverwriteRadioSelected(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_LogFilePromptRadioSelected(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_LogPromptAndConvertCSVToDataLogFormat()
	{
		throw new NotImplementedException();
	}

	private void QCOM_LogPromptAndConvertDataLogToCSVFormat()
	{
		throw new NotImplementedException();
	}

	private void QCOM_LogUnitSnapshotData(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_LogUnitUpdateDataLog(UnitInfo unit, uint updateFlags)
	{
		throw new NotImplementedException();
	}

	private void QCOM_QuerySaveDataLog(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private bool QCOM_SelectDataLogFile(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_SetUpAllDataLoggingWindows()
	{
		throw new NotImplementedException();
	}

	private void QCOM_StartDataLoggingUnit(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_StartStopDataLoggingAll()
	{
		throw new NotImplementedException();
	}

	private void QCOM_StopDataLoggingUnit(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ToggleGeneralLogFlagThenSetUnitFlags(uint generalFlag, uint unitFlag)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ToggleUnitLogFlagThenSetGeneralFlag(UnitInfo unit, uint generalFlag, uint unitFlag)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ToolStripLogFilesSaveDropDownClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}
}
