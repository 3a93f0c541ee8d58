using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: testing
public unsafe partial class QCOM_GUIClass : Form
{
	private void QCOM_QuerySaveTestResultsFile(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private bool QCOM_SelectTestResultsFile(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_StampTestResultsLogBeginLoop(UnitInfo unit, uint loopNumber, uint loopCount)
	{
		throw new NotImplementedException();
	}

	private void QCOM_TestAllResetButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_TestAllSaveResultsButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_TestInsertComment(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_TestUnitStartStopTests(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_TestUnitUpdateResultsLog(UnitInfo unit, uint updateFlags)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ToggleGeneralTestFlagThenSetUnitFlags(uint generalFlag, uint unitFlag)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ToggleUnitTestFlagThenSetGeneralFlag(UnitInfo unit, uint generalFlag, uint unitFlag)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ValidateTestLoopCountValue(object sender, CancelEventArgs evt)
	{
		string functionName = "QCOM_ValidateTestLoopCountValue";
		uint loopCount;

		if (QCOM_ParseAndConvertStringToUnsigned(testingLoopCountBox.Text, &loopCount) && (loopCount >= 1) && (loopCount <= 9999))
		{
			Module1.QCOM_TestLoopCount = loopCount;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : Loop count set to {1:D}", functionName, loopCount);
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "Valid values are {0:D} through {1:D}, inclusive", 1, 9999);
			testingLoopCountBox.Text = String.Format("{0:D}", Module1.QCOM_TestLoopCount);
			evt.Cancel = true;
		}
	}
}
