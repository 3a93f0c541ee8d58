/*
 * Event handlers for the expert settings panel, plus startup and shutdown helpers and two lookup
 * utilities used by the main form. The checkbox handlers flip a shared flag on Module1, log the
 * new state and then refresh the dependent check marks. The per-unit button handlers read a unit
 * number from the button's Tag and check it against QCOM_UnitInfoArray before acting. The
 * mouse-enter handlers only put hint text on the status line. QCOM_GetTemperatureValue converts a
 * unit's stored Celsius reading, and QCOM_GlobalFileSearch finds the newest matching file under a
 * directory.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
public partial class QCOM_GUIClass : Form
{
	private void QCOM_ExpertExperimentalButtonClicked(object sender, EventArgs evt)
	{
		// Each basic event is logged when any of the four event-log levels (basic, verbose,
		// detailed, test) is enabled; the same condition recurs throughout the file.
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Experimental button clicked");
		QCOM_PerformExperimentalExercise();
	}
	private void QCOM_ExpertExperimentalButtonMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Runs an experimental exercise");
	}
	private void QCOM_ExpertExperimentsAreaMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Displays the button to run custom experiments and the text entry for the experiment number");
	}
	private void QCOM_ExpertExperimentsChecked(object sender, EventArgs evt)
	{
		// The assignment inside the argument list flips the flag first, and the new value picks
		// "checked" or "un-checked", so the logged state always matches the stored one.
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Enable Experiments {0}", (Module1.QCOM_ExperimentsEnabled = !Module1.QCOM_ExperimentsEnabled) ? "checked" : "un-checked");
		QCOM_UpdateMessageChecks();
	}
	private void QCOM_ExpertExpMessagesChecked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Experimental Messages {0}", (Module1.QCOM_ExpMessagesEnabled = !Module1.QCOM_ExpMessagesEnabled) ? "checked" : "un-checked");
		QCOM_UpdateMessageChecks();
	}
	private void QCOM_ExpertExpMessagesCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Enables experimental modal messages");
	}
	private void QCOM_ExpertHaltOperationsOnErrorsChecked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Halt Operations on Errors {0}", (Module1.QCOM_HaltOperationsOnErrors = !Module1.QCOM_HaltOperationsOnErrors) ? "checked" : "un-checked");
		// The helper runs only when halting has just been turned off and bit 0x00400000 of the
		// general test flags is still set, so a bit that is already clear is left alone.
		if (!Module1.QCOM_HaltOperationsOnErrors && (QCOM_GeneralInfo.testFlags & 0x00400000u) != 0)
		{
			QCOM_ToggleGeneralTestFlagThenSetUnitFlags(0x00400000u, 0x00040000u);
		}
		// The check marks are refreshed last so that they show any flag the toggle helper changed.
		QCOM_UpdateMessageChecks();
	}
	private void QCOM_ExpertHaltOperationsOnErrorsCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Stops all sampling, logging, and testing if an error is encountered");
	}
	private void QCOM_ExpertManageMultipleCoefficientDataButtonClicked(object sender, EventArgs evt)
	{
		// The Tag is unboxed as a uint, so no negative index can arise; the range, null and
		// exists-flag checks below guard every array access.
		uint unitNumber = (uint) (sender as Button).Tag;
		string functionName = "QCOM_ExpertManageMultipleCoefficientDataButtonClicked";
		if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Manage Multiple Coefficient Data Storage button clicked for module {0}", unit.moduleSerialNumber);
			// A minimized window is restored rather than shown again; in both cases it is then
			// raised, and focused and selected only where the form allows it.
			if (multipleCoefficientDataWindowArray[unitNumber].WindowState == FormWindowState.Minimized)
			{
				multipleCoefficientDataWindowArray[unitNumber].WindowState = FormWindowState.Normal;
			}
			else
			{
				multipleCoefficientDataWindowArray[unitNumber].Show();
			}
			multipleCoefficientDataWindowArray[unitNumber].BringToFront();
			if (multipleCoefficientDataWindowArray[unitNumber].CanFocus)
			{
				multipleCoefficientDataWindowArray[unitNumber].Focus();
			}
			if (multipleCoefficientDataWindowArray[unitNumber].CanSelect)
			{
				multipleCoefficientDataWindowArray[unitNumber].Select();
			}
			// The window contents are refreshed after it becomes visible, so an already open
			// window also shows current data.
			QCOM_UpdateMultipleCoefficientWindow(unit);
		}
		else
		{
			// An invalid unit here is only logged, with a "!!!" prefix; no modal error is shown.
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! {0} called with invalid unit number {1:D}", functionName, unitNumber);
		}
	}
	private void QCOM_ExpertManageMultipleCoefficientDataButtonMouseEntered(object sender, EventArgs evt)
	{
		uint unitNumber = (uint) (sender as Button).Tag;
		if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			string deviceString = "module " + unit.moduleSerialNumber;
			// The transducer serial number is appended only when flag bits 0x200 and 0x400 are
			// both set and the transducer type is neither 1 nor 5; otherwise the hint names just
			// the module.
			if (unit != null && (unit.flags & 0x200u) != 0 && (unit.flags & 0x400u) != 0 && unit.transducerType != 1u && unit.transducerType != 5u)
			{
				deviceString += " and transducer " + unit.transducerSerialNumber;
			}
			QCOM_UpdateStatusLine("Manages multiple coefficient data storage on " + deviceString);
		}
	}
	private void QCOM_ExpertMiscButtonMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Displays a new window that presents a variety of technical information and advanced controls");
	}
	private void QCOM_ExpertPerformExperimentsButtonClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Perform Experiments button clicked");
		QCOM_PerformExperiments();
	}
	private void QCOM_ExpertPerformExperimentsButtonMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Runs custom experiments");
	}
	private void QCOM_ExpertProgramInfoButtonClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Misc Program Info button clicked");
		QCOM_ProgramInformationDisplayWindow();
	}
	private void QCOM_ExpertProgramInfoButtonMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Displays a new window that presents current conditions, settings, and a variety of other technical program information");
	}
	private void QCOM_ExpertProgramIntervalChecked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Program Interval Poller {0}", (Module1.QCOM_ProgramIntervalEnabled = !Module1.QCOM_ProgramIntervalEnabled) ? "checked" : "un-checked");
		// The mask passed here selects which global objects are refreshed after the poller flag
		// changes.
		QCOM_UpdateGlobalObjects(0x007F007Fu);
	}
	private void QCOM_ExpertProgramIntervalCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Enables the program poller for hardware change detection");
	}
	private void QCOM_ExpertProgramIntervalMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Specifies the number of milliseconds between times when the program poller can perform hardware change detection");
	}
	private unsafe void QCOM_ExpertResetAllMessagesButtonClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Reset All Modal Messages button clicked");
		Module1.QCOM_BasicMessagesEnabled = false;
		Module1.QCOM_ErrorMessagesEnabled = false;
		Module1.QCOM_VerboseMessagesEnabled = false;
		Module1.QCOM_DetailedMessagesEnabled = false;
		Module1.QCOM_StackTracesEnabled = false;
		Module1.QCOM_ExpMessagesEnabled = false;
		(*Module1.__imp_QD_DLLMessagesEnabled) = false;
		QCOM_UpdateMessageChecks();
	}
	private void QCOM_ExpertResetAllMessagesButtonMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Resets (disables) all modal messages");
	}
	private void QCOM_ExpertSendAllTransducerReadingsAreaMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Emails / texts readings (only pressure and temperature) for all transducers at their specified intervals");
	}
	private void QCOM_ExpertSendEmailErrorMessageChecked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Sending Email Messages on Errors {0}", (Module1.QCOM_SendEmailErrorMessagesEnabled = !Module1.QCOM_SendEmailErrorMessagesEnabled) ? "checked" : "un-checked");
		QCOM_UpdateMessageChecks();
	}
	private void QCOM_ExpertSendEmailErrorMessageCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Sends email messages when the program encounters an error");
	}
	private void QCOM_ExpertSendTextErrorMessageChecked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Sending Text Messages on Errors {0}", (Module1.QCOM_SendTextErrorMessagesEnabled = !Module1.QCOM_SendTextErrorMessagesEnabled) ? "checked" : "un-checked");
		// Unlike the email toggle, this refreshes objects according to the current flags instead
		// of only the message check marks.
		QCOM_UpdateGlobalObjectsPerFlags();
	}
	private void QCOM_ExpertSendTextErrorMessageCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Sends text messages when the program encounters an error");
	}
	private void QCOM_ExpertSendUnitTransducerReadingsAreaMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Emails / texts readings (only pressure and temperature) for this transducer at the specified interval");
	}
	private void QCOM_ExpertStackTraceChecked(object sender, EventArgs evt)
	{
		// The flipped value is stored and also kept in a local, which the log line below reuses.
		bool stackTracesEnabled = Module1.QCOM_StackTracesEnabled = !Module1.QCOM_StackTracesEnabled;
		// Turning stack traces on also turns error messages on, since traces accompany error
		// messages; turning them off leaves error messages unchanged.
		if (stackTracesEnabled && !Module1.QCOM_ErrorMessagesEnabled)
		{
			Module1.QCOM_ErrorMessagesEnabled = true;
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Stack Trace on Error {0}", stackTracesEnabled ? "checked" : "un-checked");
		QCOM_UpdateMessageChecks();
	}
	private void QCOM_ExpertStackTraceCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Displays a stack trace along with the error message when an error is encountered");
	}
	private void QCOM_ExpertTextMessageCCNumberBoxMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Ten-digit phone number to CC a text message when an event requires it");
	}
	private void QCOM_ExpertTextMessageToNumberBoxMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Ten-digit phone number to send a text message when an event requires it");
	}
	private void QCOM_ExpertTransducerPowerButtonClicked(object sender, EventArgs evt)
	{
		uint unitNumber = (uint) (sender as Button).Tag;
		string functionName = "QCOM_ExpertTransducerPowerButtonClicked";
		if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			// The logged power state is read before the toggle: with bit 0x80000000 set it reports
			// "disabled", otherwise "enabled".
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Transducer Power button clicked for module {0}...power {1}", unit.moduleSerialNumber, (unit.flags & 0x80000000u) != 0 ? "disabled" : "enabled");
			QCOM_ToggleTransducerPowerState(unit);
		}
		else
		{
			// Unlike the coefficient handlers, an invalid unit here raises a modal error as well
			// as a log entry.
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);
		}
	}
	private void QCOM_ExpertTransducerPowerButtonMouseEntered(object sender, EventArgs evt)
	{
		uint unitNumber = (uint) (sender as Button).Tag;
		// This generic text stays in place when the unit is invalid or flag bit 0x400 is clear.
		string transducerString = "this transducer";
		if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if (unit != null && (unit.flags & 0x400u) != 0)
			{
				transducerString = "transducer " + unit.transducerSerialNumber;
			}
		}
		QCOM_UpdateStatusLine("Enables / disables power supplied to " + transducerString);
	}
	private void QCOM_ExpertVerboseMessagesChecked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Verbose Messages {0}", (Module1.QCOM_VerboseMessagesEnabled = !Module1.QCOM_VerboseMessagesEnabled) ? "checked" : "un-checked");
		// Enabling verbose messages also enables basic and error messages; disabling verbose
		// leaves both as they were.
		if (Module1.QCOM_VerboseMessagesEnabled)
		{
			Module1.QCOM_BasicMessagesEnabled = true;
			Module1.QCOM_ErrorMessagesEnabled = true;
		}
		QCOM_UpdateMessageChecks();
	}
	private void QCOM_ExpertVerboseMessagesCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Enables verbose modal messages");
	}
	private void QCOM_ExportCoefficientDataFileButtonClicked(object sender, EventArgs evt)
	{
		uint unitNumber = (uint) (sender as Button).Tag;
		string functionName = "QCOM_ExportCoefficientDataFileButtonClicked";
		if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Export Coefficient Data File button clicked for module {0}", unit.moduleSerialNumber);
			QCOM_ExportCoefficientDataToFile(unit);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! {0} called with invalid unit number {1:D}", functionName, unitNumber);
		}
	}
	
	
	/// <summary>
	/// Shutdown sequence: the configuration is saved while logging is still open, the "concluded"
	/// entry is recorded before the general logs are closed with the caller's final entry, and the
	/// shared elements are freed last, after every logging call.
	/// </summary>
	private void QCOM_Finalize(string finalEventEntry)
	{
		string functionName = "QCOM_Finalize";
		
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		
		QCOM_SaveConfigData();
		
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		
		QCOM_ConcludeGeneralLogs(finalEventEntry);
		QCOM_FreeGeneralElements();
		
		// end of QCOM_Finalize()
	}
	
	
	private void QCOM_GetOperatingEnvironment()
	{
		string functionName = "QCOM_GetOperatingEnvironment";
		
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		
		QCOM_GetWindowsVersion();

		// Written only at verbose or detailed level; the suffix makes the count plural except for
		// exactly one processor, e.g. "(4 processors)" but "(1 processor)".
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    Operator {0} is using computer {1} ({2:D} processor{3})", System.Environment.UserName, System.Environment.MachineName, System.Environment.ProcessorCount, (System.Environment.ProcessorCount == 1) ? "" : "s");
		
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		
		// end of QCOM_GetOperatingEnvironment()
	}
	
	
	/// <summary>
	/// Returns the unit's temperature in the units chosen by index: 0 Celsius, 1 Fahrenheit, 2
	/// Kelvin, 3 Rankine. It returns 0.0 for a null or non-existent unit and for an unknown index,
	/// after raising a modal error.
	/// </summary>
	private double QCOM_GetTemperatureValue(UnitInfo unit, int units)
	{
		double temperatureValue = 0.0;
		
		string functionName = "QCOM_GetTemperatureValue";
		
		QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);
		
		if((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			switch(units)
			{
			case 0:
				temperatureValue = unit.temperatureValueCelsius;
				break;
			case 1:
				// Example: 25 °C gives 25 × 9 / 5 + 32 = 77 °F.
				temperatureValue = ((unit.temperatureValueCelsius * 9.0) / 5.0) + 32.0;
				break;
			case 2:
				// For a nonzero reading 273.15 is added, e.g. 25 °C gives 298.15 K; a reading of
				// exactly 0.0 leaves the result at its initial 0.0.
				if(unit.temperatureValueCelsius != 0.0)
				{
					temperatureValue = unit.temperatureValueCelsius + 273.15;
				}
				break;
			case 3:
				if(unit.temperatureValueCelsius != 0.0)
				{
					// The Fahrenheit value is shifted by 459.67, e.g. 25 °C gives 77 + 459.67 =
					// 536.67; a reading of exactly 0.0 again leaves the result at 0.0.
					temperatureValue = (((unit.temperatureValueCelsius * 9.0) / 5.0) + 32.0) + 459.67;
				}
				break;
			default:
				QCOM_RecordAndModalErrorEvent("{0}({1:D}) :\nEncountered invalid temperature units {2:D}", functionName, unit.unitNumber, units);
				break;
			}
			
			// The units index is checked against the label array length before it is used to look
			// up the label for the detailed log line.
			if(units < QCOM_TemperatureUnitsStringArray.Length)
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "    {0}({1:D}) : Temperature = {2:F4} {3}", functionName, unit.unitNumber, temperatureValue, QCOM_TemperatureUnitsStringArray[units]);
			}
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
		
		QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} concluded, returning {1:F4}", functionName, temperatureValue);
		
		return temperatureValue;
	}
	
	
	/// <summary>
	/// The bool result is marshalled as a single byte for interop callers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	private bool QCOM_GlobalFileSearch(string fileName, StringBuilder filePathBuilder)
	{
		FileInfo fileInfo = null;
		bool result = false;
		
		string functionName = "QCOM_GlobalFileSearch";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		if(((fileName != null) && !(fileName.Length == 0)) && ((filePathBuilder != null) && Directory.Exists(filePathBuilder.ToString())))
		{
			var directoryInfo = new DirectoryInfo(filePathBuilder.ToString());
			
			// The name is wrapped in wildcards, so any file whose name contains it matches, and
			// all subdirectories are searched.
			var fileInfos = directoryInfo.GetFiles(("*" + fileName) + "*", SearchOption.AllDirectories);

			// A default DateTime is the earliest possible value, so the first file found is always
			// later and becomes the first candidate.
			DateTime mostRecentTime = new DateTime();
			
			for(int count = 0; count < fileInfos.Length; count++)
			{
				FileInfo scratchFileInfo = fileInfos[count];
				
				// The comparison is strict, so when two files have the same write time the one
				// enumerated first is kept.
				if(DateTime.Compare(scratchFileInfo.LastWriteTime, mostRecentTime) > 0)
				{
					mostRecentTime = scratchFileInfo.LastWriteTime;
					
					fileInfo = scratchFileInfo;
					result = true;
				}
			}
			
			if(result)
			{
				filePathBuilder.Length = 512;
				
				if((fileInfo.FullName != null) && !(fileInfo.FullName.Length == 0))
				{
					filePathBuilder.Clear();
					// The builder is cleared before the path is inserted, so it ends up holding
					// just the found path.
					filePathBuilder.Insert(0, fileInfo.FullName);
				}
			}
		}

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded, returning {1}", functionName, result ? "Found" : "Not Found");
		
		return result;
	}
}
