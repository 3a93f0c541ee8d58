using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: misc (expert) controls, persistent flags, firmware, resets, transducer power
public partial class QCOM_GUIClass : Form
{
	private void QCOM_ExpertSendAllTransducerReadingsChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_GetTransducerPowerState(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscCopyModuleMemoryToXD(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscDisplayDLLFunctions(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscGetAndPostI2CDataRate(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscGetControlRegisterButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscGetFirmwareIDButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscGetMemoryTypeButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscGetQCOMDLLVersionButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscGetStatusRegisterButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscGetTimeoutsButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscGetTransducerChipIDButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscGetTransducerTypeButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFGeneralLogBothFileFormatsChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFGeneralLogDataSaveImmediatelyChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFGeneralLogDisplayAllSummariesChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFGeneralLogDisplayAllWrappedChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFGeneralLogPrependEntryNumbersChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFGeneralSoundsEnabledChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFGeneralTestDisplayXDTestsChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFSetAllDefaultsButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFSetGeneralDefaultsButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFSetUnitDefaultsButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFUnitDisplayHexCountsChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFUnitEmailXDReadingsChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFUnitLogDataSaveImmediatelyChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFUnitSendXDReadingsChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFUnitTestResultsDisplayChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscPFUnitTextXDReadingsChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscProcessI2CCommandBoxEnterKey(object sender, KeyEventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscReadCadenceTimerButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscReadErrorCodeButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscReadModuleSerialNumberButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscReadXDMemoryButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscSendI2CCommandButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscSetAndPostI2CDataRate(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscSetCadenceTimerButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscSetControlRegisterButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscSetI2CDataRateButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscSetTimeoutsButtonClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscToggleTransducerType(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_PromptAndVerifyHexFile()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ResetAll()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ResetAllModules()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ResetAllSoftware()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ResetTransducer(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_SwitchFromBootLoaderMode(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_SwitchToBootLoaderMode(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ToggleTransducerPowerState(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_UpdateModuleFirmware(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ValidateExperimentNumberValue(object sender, CancelEventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ValidateProgramIntervalValue(object sender, CancelEventArgs evt)
	{
		throw new NotImplementedException();
	}
}
