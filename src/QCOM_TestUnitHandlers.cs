/*
 * Event handlers and helpers for each unit's test controls on the form, plus the About drop-down.
 * Every per-unit control carries its unit number in Tag, and each handler uses it to look up
 * QCOM_UnitInfoArray, acting only when that number is at most 20 and the entry has bit 0 of flags
 * set. Mouse-enter handlers write help text to the status line. Checkbox handlers pass one
 * test-selection bit of unit.testFlags to the toggle helper. Other methods save the detailed
 * results log, update the progress controls or switch boot loader mode, writing to controls
 * indexed by unit.unitNumber.
 */
using System;
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form
{
	private void QCOM_TestUnitRunningTimeLabelMouseEntered(object sender, EventArgs evt)
	{
		// Tag must hold a boxed uint, because unboxing to uint fails for any other boxed type such
		// as int. If the sender is not a Label, the as-cast yields null and reading Tag throws.
		uint	unitNumber = (uint)((sender as Label).Tag);	// Type casting!!!
		// Generic wording is kept whenever the unit can't be resolved, so the hint still reads
		// sensibly.
		string	unitNumberString = "this unit";

		// Numbers above 20 are never used as an index, so an out-of-range Tag just falls back to
		// "this unit".
		if (unitNumber <= 20)
		{
			UnitInfo	unit = QCOM_UnitInfoArray[unitNumber];

			if (unit != null)
			{
				// Only a unit with bit 0 of flags set gets its number named; a present entry
				// without that bit is treated like a missing one.
				if ((unit.flags & 1) == 1)
					unitNumberString = "unit " + unit.unitNumber;
			}
		}

		QCOM_UpdateStatusLine("The amount of time " + unitNumberString + " has been continuously testing");
	}

	private void QCOM_TestUnitSaveResultsButtonMouseEntered(object sender, EventArgs evt)
	{
		// Same unboxing precondition as the label handler, with the sender expected to be a
		// Button.
		uint	unitNumber = (uint)((sender as Button).Tag);	// Type casting!!!
		string	unitNumberString = "this unit";

		if (unitNumber <= 20)
		{
			UnitInfo	unit = QCOM_UnitInfoArray[unitNumber];

			if (unit != null)
			{
				if ((unit.flags & 1) == 1)
					unitNumberString = "unit " + unit.unitNumber;
			}
		}

		QCOM_UpdateStatusLine("Saves the test results for " + unitNumberString + " in the results file");
	}

	/// <summary>
	/// Returns 0 on success, and also when the unit is invalid or has no test data; it returns 21
	/// only on the branch where the opened file is null.
	/// </summary>
	private uint QCOM_TestUnitSaveResultsLog(UnitInfo unit, string pathString)
	{
		// Status starts at 0 and changes only in the file-open failure branch, so callers can't
		// tell "nothing to save" from "saved" by status alone.
		uint	status = 0;

		string	functionName = "QCOM_TestUnitSaveResultsLog";

		// Validate the parameters.

		if (unit != null && (unit.flags & 1) == 1)
		{
			// Logging happens only after the unit check, because unit.unitNumber would throw on a
			// null unit.
			QCOM_RecordEvent((Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled), "{0}({1:D}) called", functionName, unit.unitNumber);

			// Check if the pathString parameter is empty. If so then re-use the existing unit file path string.

			if (String.IsNullOrEmpty(pathString))
				pathString = unit.testResultsFilePath;

			// Bit 0x4 of testFlags must be set for anything to be written; otherwise only a
			// verbose or detailed log line is recorded.
			if ((unit.testFlags & 0x4) != 0)
			{
				System.IO.StreamWriter	file;
				// The whole StringBuilder contents are written in one go, so the log is not
				// cleared here and a later save writes it again.
				string		outputString = unit.testDetailedResultsLog.ToString();

				// The superscript-two character U+00B2 is replaced by a plain digit 2 before
				// writing, so the file holds the digit instead of that symbol.
				if (outputString.Contains("\u00B2"))
					outputString = outputString.Replace("\u00B2", "2");

				// Open the pathname file.

				if ((unit.testFlags & 0x400) != 0)
					file = System.IO.File.AppendText(pathString);
				else
					file = System.IO.File.CreateText(pathString);

				// Bit 0x400 of testFlags has already chosen between AppendText, which adds to an
				// existing file, and CreateText, which replaces it.
				if (file != null)
				{
					// WriteLine adds its own line ending, so one trailing CRLF is removed first to
					// avoid a blank line at the end. For "a\r\nb\r\n", the last CRLF is at index
					// 4, so "a\r\nb" is written and WriteLine ends it.
					if (outputString.Length >= 2 && outputString.EndsWith("\r\n"))
						outputString = outputString.Substring(0, outputString.LastIndexOf("\r\n"));

					file.WriteLine(outputString);

					// Close flushes the text to disk before the drop-down refresh below reads the
					// set of log files.
					file.Close();

					// The delete-log-files list is rebuilt so that a newly created file appears
					// there.
					QCOM_UpdateDeleteLogFilesDropDown();

					// The success message is shown or logged depending on the verbose and
					// detailed-messages flags, not always as a modal box.
					QCOM_RecordAndModalEventByFlags(Module1.QCOM_EventLogVerboseEnabled, Module1.QCOM_DetailedMessagesEnabled, functionName, "Test results for module {0} transducer {1} saved successfully", unit.moduleSerialNumber, unit.transducerSerialNumber);

					// Dispose after Close has no further effect on the StreamWriter.
					file.Dispose();
				}
				else
				{
					QCOM_RecordAndModalErrorEvent("{0}({1:D}) :\nFile cannot be opened for writing:\n{2}", functionName, unit.unitNumber, pathString);

					status = 21;
				}
			}
			else
				QCOM_RecordEvent((Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled), "    {0}({1:D}) : No test data present for transducer {2} to save", functionName, unit.unitNumber, unit.transducerSerialNumber);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);

		return (status);
	}

	/// <summary>
	/// Opening the results-file selection is delegated to QCOM_SelectTestResultsFile once the Tag
	/// resolves to a valid unit.
	/// </summary>
	private void QCOM_TestUnitSelectResultsFileButtonClicked(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as Button).Tag);	// Type casting!!!

		string	functionName = "QCOM_TestUnitSelectResultsFileButtonClicked";

		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} called", functionName);

		// Numbers above 20 resolve to null, so an out-of-range Tag reaches the error branch
		// instead of indexing the array.
		UnitInfo	unit = (unitNumber <= 20) ? QCOM_UnitInfoArray[unitNumber] : null;

		if (unit != null && (unit.flags & 1) == 1)
		{
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Select Test Results File button clicked for module {0}", unit.moduleSerialNumber);

			QCOM_SelectTestResultsFile(unit);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);

		// The "concluded" line is logged on both the success and the error paths.
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} concluded", functionName);
	}

	private void QCOM_TestUnitSelectResultsFileButtonMouseEntered(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as Button).Tag);	// Type casting!!!
		string	unitNumberString = "this unit";

		if (unitNumber <= 20)
		{
			UnitInfo	unit = QCOM_UnitInfoArray[unitNumber];

			if (unit != null)
			{
				if ((unit.flags & 1) == 1)
					unitNumberString = "unit " + unit.unitNumber;
			}
		}

		QCOM_UpdateStatusLine("Allows you to select or change the name of the file in which to store the test results for " + unitNumberString);
	}

	/// <summary>
	/// The wording logged here depends on the unit's current running state, but the actual start or
	/// stop is left to QCOM_TestUnitStartStopTests.
	/// </summary>
	private void QCOM_TestUnitStartStopButtonClicked(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as Button).Tag);	// Type casting!!!

		string	functionName = "QCOM_TestUnitStartStopButtonClicked";

		UnitInfo	unit = (unitNumber <= 20) ? QCOM_UnitInfoArray[unitNumber] : null;

		if (unit != null && (unit.flags & 1) == 1)
		{
			// Bit 0x2 of testFlags is read before the call below, so the log names the action the
			// click requests: "Stop" when the bit is set, "Start" when it is clear.
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} Test button clicked for module {1}", ((unit.testFlags & 0x2) != 0) ? "Stop" : "Start", unit.moduleSerialNumber);

			QCOM_TestUnitStartStopTests(unit);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);
	}

	private void QCOM_TestUnitStartStopButtonMouseEntered(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as Button).Tag);	// Type casting!!!
		string	unitNumberString = "this unit";

		if (unitNumber <= 20)
		{
			UnitInfo	unit = QCOM_UnitInfoArray[unitNumber];

			if (unit != null)
			{
				if ((unit.flags & 1) == 1)
					unitNumberString = "unit " + unit.unitNumber;
			}
		}

		// The Starts/Stops word comes from bit 0x100 of the general testFlags, not from this
		// unit's own testFlags.
		QCOM_UpdateStatusLine((((QCOM_GeneralInfo.testFlags & 0x100) != 0) ? "Stops" : "Starts") + " testing with the selected tests on " + unitNumberString);
	}

	private void QCOM_TestUnitStateAreaMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("The current or final test state or result of running the selected tests on this unit");
	}

	/// <summary>
	/// The time-stamp bit is 0x2000 of testFlags.
	/// </summary>
	private void QCOM_TestUnitTimeStampResultsChecked(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!

		string	functionName = "QCOM_TestUnitTimeStampResultsChecked";

		UnitInfo	unit = (unitNumber <= 20) ? QCOM_UnitInfoArray[unitNumber] : null;

		if (unit != null && (unit.flags & 1) == 1)
		{
			// Only the mask is passed here; the log line below reads the bit back from
			// unit.testFlags after the call, so it reports whatever state the helper left.
			QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, 0, 0x2000);

			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Time Stamp Test Results {0} for module {1}", ((unit.testFlags & 0x2000) != 0) ? "checked" : "un-checked", unit.moduleSerialNumber);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);
	}

	private void QCOM_TestUnitTimeStampResultsCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Prepends each line of the test results with a date-and-time stamp");
	}

	/// <summary>
	/// Keeps the percent label and the progress bar for one unit in step, both indexed by
	/// unit.unitNumber.
	/// </summary>
	private void QCOM_TestUnitUpdateProgressBar(UnitInfo unit)
	{
		string	functionName = "QCOM_TestUnitUpdateProgressBar";

		// Validate the parameters.

		if (unit != null && (unit.flags & 1) == 1)
		{
			// A zero test count skips the percentage calculation and resets both controls to zero,
			// so there is no division by zero.
			if (unit.testsToComplete != 0)
			{
				// For example, with testsToComplete = 12 and testsCompleted = 12 the label reads
				// "Completed". Below that, the label shows the percentage returned by
				// QCOM_CalculatePercentage.
				int	testingPercentComplete = Module1.QCOM_CalculatePercentage(unit.testsCompleted, unit.testsToComplete);

				// Check the percentage to make sure that it is valid.

				if (testingPercentComplete <= 100 && unit.testsCompleted <= unit.testsToComplete)
				{
					// Update both the label and the progress bar fields.

					if (unit.testsCompleted == unit.testsToComplete)
						testingPercentCompleteLabelArray[unit.unitNumber].Text = "Completed";
					else
						testingPercentCompleteLabelArray[unit.unitNumber].Text = String.Format("{0:D}% Complete", testingPercentComplete);

					// The bar gets the same percentage even when the label says "Completed".
					testingPercentCompleteProgressArray[unit.unitNumber].Value = testingPercentComplete;
				}
				else
					QCOM_ErrorAlert(functionName, null, 0, 256, "Unit {0:D} test percentage out of range:\nCompleted = {1:D} to complete = {2:D}", unit.unitNumber, unit.testsCompleted, unit.testsToComplete);
			}
			else
			{
				// Label and bar are set together so the two controls never disagree after a reset.
				testingPercentCompleteLabelArray[unit.unitNumber].Text = "0% Complete";
				testingPercentCompleteProgressArray[unit.unitNumber].Value = 0;
			}
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
	}

	private void QCOM_TestUnitXDCommChecked(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!

		string	functionName = "QCOM_TestUnitXDCommChecked";

		UnitInfo	unit = (unitNumber <= 20) ? QCOM_UnitInfoArray[unitNumber] : null;

		if (unit != null && (unit.flags & 1) == 1)
		{
			// The transducer communications test uses bit 0x10000000 of testFlags.
			QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, 0, 0x10000000);

			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Transducer Communications Test {0} for module {1}", ((unit.testFlags & 0x10000000) != 0) ? "checked" : "un-checked", unit.moduleSerialNumber);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);
	}

	private void QCOM_TestUnitXDCommCheckMouseEntered(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!
		// Transducer hints name the transducer serial number, not the unit number.
		string	transducerNumberString = "this transducer";

		if (unitNumber <= 20)
		{
			UnitInfo	unit = QCOM_UnitInfoArray[unitNumber];

			if (unit != null)
			{
				if ((unit.flags & 1) == 1)
					transducerNumberString = "transducer " + unit.transducerSerialNumber;
			}
		}

		QCOM_UpdateStatusLine("Selects the Transducer Communication Test for " + transducerNumberString);
	}

	private void QCOM_TestUnitXDIntegrityChecked(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!

		string	functionName = "QCOM_TestUnitXDIntegrityChecked";

		UnitInfo	unit = (unitNumber <= 20) ? QCOM_UnitInfoArray[unitNumber] : null;

		if (unit != null && (unit.flags & 1) == 1)
		{
			// The transducer integrity test uses bit 0x20000000 of testFlags.
			QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, 0, 0x20000000);

			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Transducer Integrity Test {0} for module {1}", ((unit.testFlags & 0x20000000) != 0) ? "checked" : "un-checked", unit.moduleSerialNumber);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);
	}

	private void QCOM_TestUnitXDIntegrityCheckMouseEntered(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!
		string	transducerNumberString = "this transducer";

		if (unitNumber <= 20)
		{
			UnitInfo	unit = QCOM_UnitInfoArray[unitNumber];

			if (unit != null)
			{
				if ((unit.flags & 1) == 1)
					transducerNumberString = "transducer " + unit.transducerSerialNumber;
			}
		}

		QCOM_UpdateStatusLine("Selects the Transducer Integrity Test for " + transducerNumberString);
	}

	private void QCOM_TestUnitXDMemoryChecked(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!

		string	functionName = "QCOM_TestUnitXDMemoryChecked";

		UnitInfo	unit = (unitNumber <= 20) ? QCOM_UnitInfoArray[unitNumber] : null;

		if (unit != null && (unit.flags & 1) == 1)
		{
			// The transducer memory test uses bit 0x40000000 of testFlags.
			QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, 0, 0x40000000);

			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Transducer Memory Test {0} for module {1}", ((unit.testFlags & 0x40000000) != 0) ? "checked" : "un-checked", unit.moduleSerialNumber);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);
	}

	private void QCOM_TestUnitXDMemoryCheckMouseEntered(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!
		string	transducerNumberString = "this transducer";

		if (unitNumber <= 20)
		{
			UnitInfo	unit = QCOM_UnitInfoArray[unitNumber];

			if (unit != null)
			{
				if ((unit.flags & 1) == 1)
					transducerNumberString = "transducer " + unit.transducerSerialNumber;
			}
		}

		QCOM_UpdateStatusLine("Selects the Transducer Memory Test for " + transducerNumberString);
	}

	private void QCOM_TestUnitX2Checked(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!

		string	functionName = "QCOM_TestUnitX2Checked";

		UnitInfo	unit = (unitNumber <= 20) ? QCOM_UnitInfoArray[unitNumber] : null;

		if (unit != null && (unit.flags & 1) == 1)
		{
			// The X2 test uses bit 0x1000000 of testFlags.
			QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, 0, 0x1000000);

			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "X2 Test {0} for module {1}", ((unit.testFlags & 0x1000000) != 0) ? "checked" : "un-checked", unit.moduleSerialNumber);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);
	}

	private void QCOM_TestUnitX2CheckMouseEntered(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!
		// The X2, X3 and X4 hints name the module serial number.
		string	moduleNumberString = "this module";

		if (unitNumber <= 20)
		{
			UnitInfo	unit = QCOM_UnitInfoArray[unitNumber];

			if (unit != null)
			{
				if ((unit.flags & 1) == 1)
					moduleNumberString = "module " + unit.moduleSerialNumber;
			}
		}

		QCOM_UpdateStatusLine("Selects the X2 Test for " + moduleNumberString);
	}

	private void QCOM_TestUnitX3Checked(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!

		string	functionName = "QCOM_TestUnitX3Checked";

		UnitInfo	unit = (unitNumber <= 20) ? QCOM_UnitInfoArray[unitNumber] : null;

		if (unit != null && (unit.flags & 1) == 1)
		{
			// The X3 test uses bit 0x2000000 of testFlags.
			QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, 0, 0x2000000);

			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "X3 Test {0} for module {1}", ((unit.testFlags & 0x2000000) != 0) ? "checked" : "un-checked", unit.moduleSerialNumber);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);
	}

	private void QCOM_TestUnitX3CheckMouseEntered(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!
		string	moduleNumberString = "this module";

		if (unitNumber <= 20)
		{
			UnitInfo	unit = QCOM_UnitInfoArray[unitNumber];

			if (unit != null)
			{
				if ((unit.flags & 1) == 1)
					moduleNumberString = "module " + unit.moduleSerialNumber;
			}
		}

		QCOM_UpdateStatusLine("Selects the X3 Test for " + moduleNumberString);
	}

	private void QCOM_TestUnitX4Checked(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!

		string	functionName = "QCOM_TestUnitX4Checked";

		UnitInfo	unit = (unitNumber <= 20) ? QCOM_UnitInfoArray[unitNumber] : null;

		if (unit != null && (unit.flags & 1) == 1)
		{
			// The X4 test uses bit 0x4000000 of testFlags.
			QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, 0, 0x4000000);

			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "X4 Test {0} for module {1}", ((unit.testFlags & 0x4000000) != 0) ? "checked" : "un-checked", unit.moduleSerialNumber);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);
	}

	private void QCOM_TestUnitX4CheckMouseEntered(object sender, EventArgs evt)
	{
		uint	unitNumber = (uint)((sender as CheckBox).Tag);	// Type casting!!!
		string	moduleNumberString = "this module";

		if (unitNumber <= 20)
		{
			UnitInfo	unit = QCOM_UnitInfoArray[unitNumber];

			if (unit != null)
			{
				if ((unit.flags & 1) == 1)
					moduleNumberString = "module " + unit.moduleSerialNumber;
			}
		}

		QCOM_UpdateStatusLine("Selects the X4 Test for " + moduleNumberString);
	}

	/// <summary>
	/// Switches a unit into or out of boot loader mode based on bit 0x200000 of flags, then
	/// refreshes that unit's button and tab.
	/// </summary>
	private void QCOM_ToggleBootLoaderMode(UnitInfo unit)
	{
		string	functionName = "QCOM_ToggleBootLoaderMode";

		if (unit != null)
		{
			// A unit without bit 0 of flags set is ignored silently, with no log entry.
			if ((unit.flags & 1) == 1)
			{
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0}({1:D}) called", functionName, unit.unitNumber);

				// The button stays disabled while the switch runs and is re-enabled only after the
				// labels are refreshed.
				miscBootLoaderButtonArray[unit.unitNumber].Enabled = false;

				// A set 0x200000 bit means the unit is taken out of boot loader mode; a clear bit
				// means it is put into it.
				if ((unit.flags & 0x200000) != 0)
					QCOM_SwitchFromBootLoaderMode(unit);
				else
					QCOM_SwitchToBootLoaderMode(unit);

				// The flag is read again after the switch, so the caption reflects the resulting
				// state rather than the requested one.
				miscBootLoaderButtonArray[unit.unitNumber].Text = ((unit.flags & 0x200000) != 0) ? "Reset Boot Loader Mode" : "Enter Boot Loader Mode";

				// The tab caption is reset to the module serial number after every switch.
				miscTabPageArray[unit.unitNumber].Text = unit.moduleSerialNumber;

				miscBootLoaderButtonArray[unit.unitNumber].Enabled = true;

				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} concluded", functionName);
			}
		}
		else
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "!!! " + "{0} called with an invalid unit pointer", functionName);
	}

	/// <summary>
	/// Logs the click and then hands off to QCOM_AboutHelp.
	/// </summary>
	private void QCOM_ToolStripAboutDropDownClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "About drop-down button clicked");

		QCOM_AboutHelp();
	}
}
