using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: testing
public partial class QCOM_GUIClass : Form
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
		throw new NotImplementedException();
	}
}
