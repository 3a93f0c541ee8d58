using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: misc (expert) controls, persistent flags, firmware, resets, transducer power
public unsafe partial class QCOM_GUIClass : Form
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
		string functionName = "QCOM_MiscGetAndPostI2CDataRate";
		double dataRate;

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			uint status = Module1.QD_GetI2CDataRate(unit.unitHandle, out dataRate);
			if (status == 0)
			{
				unit.dataRate = dataRate;
				miscGetDataRateBoxArray[unit.unitNumber].Text = String.Format("{0:F1}", dataRate);
			}
			else
			{
				QCOM_ErrorAlert(functionName, unit, status, 0x103, "QD_GetI2CDataRate failed");
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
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
		string functionName = "QCOM_MiscSetAndPostI2CDataRate";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			double dataRate = Convert.ToDouble(miscGetDataRateBoxArray[unit.unitNumber].Text);
			uint status = Module1.QD_SetI2CDataRate(unit.unitHandle, dataRate);
			if (status != 0)
			{
				QCOM_ErrorAlert(functionName, unit, status, 0x103, "QD_SetI2CDataRate failed");
			}
			QCOM_MiscGetAndPostI2CDataRate(unit);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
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
		string functionName = "QCOM_ValidateExperimentNumberValue";
		uint experimentNumber;

		if (QCOM_ParseAndConvertStringToUnsigned(expertExperimentNumberBox.Text, &experimentNumber))
		{
			Module1.QCOM_CurrentExperimentNumber = experimentNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : Experiment number set to {1:D}", functionName, experimentNumber);
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "The experiment number must be a whole number");
			expertExperimentNumberBox.Text = String.Format("{0:D}", Module1.QCOM_CurrentExperimentNumber);
			evt.Cancel = true;
		}
	}

	private void QCOM_ValidateProgramIntervalValue(object sender, CancelEventArgs evt)
	{
		string functionName = "QCOM_ValidateProgramIntervalValue";
		uint programInterval;

		if (QCOM_ParseAndConvertStringToUnsigned(expertProgramIntervalBox.Text, &programInterval) && (programInterval >= 500) && (programInterval <= 10000))
		{
			programTimer.Interval = (int) programInterval;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : Program interval set to {1:D} ms", functionName, programInterval);
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "Valid values are {0:D} through {1:D}, inclusive", 500, 10000);
			expertProgramIntervalBox.Text = String.Format("{0:D}", programTimer.Interval);
			evt.Cancel = true;
		}
	}
}
