/*
 * Keeps a data log in memory for each QCOM unit and drives the windows that show it. Each entry
 * goes in through QCOM_LogUnitUpdateDataLog, which appends it to the unit's dataLog builder, shows
 * it in both of the unit's displays (its own window and its tab in the All window), counts samples
 * for the summary, and saves when a full log or the save-immediately option calls for it.
 * Starting, stopping, clearing, snapshots and saves all work on the same unit state: dataLog,
 * dataLogFlags and loggingStats. After each change the general logFlags in QCOM_GeneralInfo are
 * rebuilt from those units. Saves write a chosen or default file in the log directory, either
 * over-writing it or appending only the unsaved entries, with a CSV copy beside it when both
 * formats are chosen. QCOM_SetUpAllDataLoggingWindows must build the windows and control arrays
 * before the handlers run, because the handlers index those arrays by the unit number held in each
 * control's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: data logging and the data-log/CSV conversions
public unsafe partial class QCOM_GUIClass : Form
{
	/// <summary>
	/// Clears the log of each unit counted in QCOM_CurrentNumberOfUnits through QCOM_ClearDataLog.
	/// A null slot, or one without bit 0x1 in its unit flags, raises a modal error event for that
	/// number, and the loop then goes on to the next unit, so one bad slot does not keep the others
	/// from being cleared.
	/// </summary>
	private void QCOM_ClearAllDataLogs()
	{
		string functionName = "QCOM_ClearAllDataLogs";

		// The entry and exit events are recorded when any one of the four event-log levels is on;
		// the same condition guards most of the events below.
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
				QCOM_ClearDataLog(unit);
			else
				QCOM_RecordAndModalErrorEvent("{0}\nUnit number {1:D} should be valid,\nbut is not (number of units = {2:D})", functionName, unitNumber, Module1.QCOM_CurrentNumberOfUnits);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	"Stop Logging" stops the sampling and the logging of the unit, then saves its log as the options say (or asks)
	private void QCOM_ConcludeDataLoggingUnit(UnitInfo unit)
	{
		string functionName = "QCOM_ConcludeDataLoggingUnit";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// Sampling is stopped first, and only when bit 0x10000000 of the unit flags is set;
			// logging is stopped in every case, and doing so on a unit that is not logging only
			// records events.
			if ((unit.flags & 0x10000000) != 0)
				QCOM_StopSamplingUnit(unit);
			// Logging stops before the save is offered, so the stop stamp is already in the log
			// when QCOM_QuerySaveDataLog writes it out.
			QCOM_StopDataLoggingUnit(unit);
			QCOM_QuerySaveDataLog(unit);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
	}

	//	the data log file a unit gets when none is chosen, and the file of its snapshots, in the QLog folder
	private string QCOM_LogUnitDefaultFilePath(UnitInfo unit, string logKind, bool timeOfDay)
	{
		// A single DateTime.Now reading feeds both the date and the optional time, so the parts of
		// the name cannot come from different seconds or days.
		DateTime now = DateTime.Now;

		// Builds logDirectory/QCOM-<logKind>-<serial>-<yymmdd>[-<hhmmss>].log, each date and time
		// part being two digits. The serial is the transducer's when bit 0x400 of the unit flags
		// is set, else the module's. Without the time part, every call on the same day for the
		// same kind and serial gives the same path, so saves that day all use one default DataLog
		// file.
		return String.Format("{0}/QCOM-{1}-{2}-{3:D2}{4:D2}{5:D2}{6}.log", QCOM_GeneralInfo.logDirectory, logKind,
			((unit.flags & 0x00000400) != 0) ? unit.transducerSerialNumber : unit.moduleSerialNumber, now.Year % 100, now.Month, now.Day,
			timeOfDay ? String.Format("-{0:D2}{1:D2}{2:D2}", now.Hour, now.Minute, now.Second) : "");
	}

	//	a data-point check sets or clears its point in the unit's data points (All data points all of them, Default data points the default ones only), then the checks show them
	private void QCOM_LogUnitDataPointChecked(object sender, EventArgs evt)
	{
		string functionName = "QCOM_LogUnitDataPointChecked";
		// The Tag was set to the unit number as a boxed uint when the check was built; unboxing
		// with (uint) needs exactly that type.
		CheckBox check = (CheckBox)sender;
		uint unitNumber = (uint)check.Tag;
		// checkArrays and points are parallel. The check found at index i, in this unit's slot,
		// selects points[i], so an entry added to one array needs its partner at the same index in
		// the other.
		CheckBox[][] checkArrays = { logUnitPressureCountCheckArray, logUnitTemperatureCountCheckArray, logUnitPressureFrequencyCheckArray, logUnitTemperatureFrequencyCheckArray,
			logUnitDefPressureCheckArray, logUnitAltPressureCheckArray, logUnitDefTemperatureCheckArray, logUnitAltTemperatureCheckArray, logUnitDateStampCheckArray,
			logUnitTimeStampLogCheckArray, logUnitTransducerVoltageCheckArray, logUnitTransducerAmperageCheckArray, logUnitAllCheckArray, logUnitDefaultsCheckArray };
		uint[] points = { QCOM_LOG_PRESSURE_COUNT, QCOM_LOG_TEMPERATURE_COUNT, QCOM_LOG_PRESSURE_TO_FREQUENCY, QCOM_LOG_TEMPERATURE_TO_FREQUENCY,
			QCOM_LOG_PRESSURE_DEFAULT, QCOM_LOG_PRESSURE_ALTERNATE, QCOM_LOG_TEMPERATURE_DEFAULT, QCOM_LOG_TEMPERATURE_ALTERNATE, QCOM_LOG_DATE,
			QCOM_LOG_TIME, QCOM_LOG_VOLTAGE, QCOM_LOG_AMPERAGE, QCOM_LOG_ALL_POINTS, QCOM_LOG_DEFAULT_POINTS };

		// An out-of-range number or an empty slot is only recorded as an event; unlike the other
		// handlers, this one does not test the unit's valid bit.
		if ((unitNumber <= QCOM_MAX_UNIT_NUM) && (QCOM_UnitInfoArray[unitNumber] != null))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unitNumber);
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			for (int pointNumber = 0; pointNumber < points.Length; pointNumber++)
			{
				// The sender is matched by reference against each array's control for this unit.
				if (checkArrays[pointNumber][unitNumber] != check)
					continue;
				// Unchecking clears that point's bits, so unchecking All clears every bit of
				// QCOM_LOG_ALL_POINTS and unchecking Default clears the default bits. Checking
				// Default replaces the points with the defaults while bits outside
				// QCOM_LOG_ALL_POINTS stay. Any other check, All included, just adds its bits.
				if (!check.Checked)
					unit.dataLogPoints &= ~points[pointNumber];
				else if (points[pointNumber] == QCOM_LOG_DEFAULT_POINTS)
					unit.dataLogPoints = (unit.dataLogPoints & ~QCOM_LOG_ALL_POINTS) | QCOM_LOG_DEFAULT_POINTS;
				else
					unit.dataLogPoints |= points[pointNumber];
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"    Log {0} {1} for module {2}", check.Text, check.Checked ? "checked" : "un-checked", unit.moduleSerialNumber);
			}
			// The checks and captions are refreshed once, after the loop, from the changed
			// dataLogPoints.
			QCOM_LogUnitUpdateChecks(unit);
			QCOM_LogUnitUpdateCaptions(unit);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! {0} called with invalid unit number {1:D}", functionName, unitNumber);
	}

	//	shows, below the log, the lowest, highest and average value of each data point logged since the log was cleared
	private void QCOM_LogUnitDisplaySummary(UnitInfo unit)
	{
		LoggingStatsInfo stats = unit.loggingStats;
		// numberOfSamples holds the number of the next sample, so one less is the count taken: 6
		// means 5 samples. A value of 0 or 1 gives 0, and then no summary line is built, which
		// also keeps the averages from dividing by zero.
		uint samples = (stats.numberOfSamples > 1) ? stats.numberOfSamples - 1 : 0;
		// With the counts-in-hex option, counts show as 0x and eight hex digits, else as decimals;
		// this choice covers low and high only.
		string countFormat = ((unit.dataLogFlags & QCOM_DATA_LOG_COUNTS_IN_HEX) != 0) ? "0x{0:X8}" : "{0:D}";
		List<string> lines = new List<string>();

		// Adds a summary line only for a point that is being logged. Low and high use the point's
		// own format. The average is total divided by samples and takes one decimal when the point
		// is a count (an int), because a hex format throws on a double and an average of counts
		// need not be whole: a total of 10 over 4 samples shows 2.5.
		void AddPoint(uint point, string caption, string valueFormat, object low, object high, double total)
		{
			if ((unit.dataLogPoints & point) != 0)
				lines.Add(String.Format("    {0} : low {1}, high {2}, average {3}", caption, String.Format(valueFormat, low), String.Format(valueFormat, high),
					String.Format((low is int) ? "{0:F1}" : valueFormat, total / samples)));
		}

		if (samples != 0)
		{
			// The heading says "sample" without the s only when the count is exactly 1.
			lines.Add(String.Format("Summary of {0:D} sample{1} for Transducer {2} on QCOM Module {3}", samples, (samples == 1) ? "" : "s", unit.transducerSerialNumber, unit.moduleSerialNumber));
			AddPoint(QCOM_LOG_PRESSURE_DEFAULT, QCOM_PressureUnitsStringArray[Module1.QCOM_DefaultPressureUnits], QCOM_PrecisionFormatString, stats.lowDefPres, stats.highDefPres, stats.totalDefPres);
			AddPoint(QCOM_LOG_PRESSURE_ALTERNATE, QCOM_PressureUnitsStringArray[Module1.QCOM_AlternatePressureUnits], QCOM_PrecisionFormatString, stats.lowAltPres, stats.highAltPres, stats.totalAltPres);
			AddPoint(QCOM_LOG_TEMPERATURE_DEFAULT, QCOM_TemperatureUnitsStringArray[Module1.QCOM_DefaultTemperatureUnits], QCOM_PrecisionFormatString, stats.lowDefTemp, stats.highDefTemp, stats.totalDefTemp);
			AddPoint(QCOM_LOG_TEMPERATURE_ALTERNATE, QCOM_TemperatureUnitsStringArray[Module1.QCOM_AlternateTemperatureUnits], QCOM_PrecisionFormatString, stats.lowAltTemp, stats.highAltTemp, stats.totalAltTemp);
			AddPoint(QCOM_LOG_PRESSURE_COUNT, "P-Count", countFormat, stats.lowPCount, stats.highPCount, stats.totalPCount);
			AddPoint(QCOM_LOG_TEMPERATURE_COUNT, "T-Count", countFormat, stats.lowTCount, stats.highTCount, stats.totalTCount);
			AddPoint(QCOM_LOG_PRESSURE_TO_FREQUENCY, "P-Freq", "{0:F3}", stats.lowPFreq, stats.highPFreq, stats.totalPFreq);
			AddPoint(QCOM_LOG_TEMPERATURE_TO_FREQUENCY, "T-Freq", "{0:F3}", stats.lowTFreq, stats.highTFreq, stats.totalTFreq);
			AddPoint(QCOM_LOG_VOLTAGE, "Volts", "{0:F2}", stats.lowVoltage, stats.highVoltage, stats.totalVoltage);
			AddPoint(QCOM_LOG_AMPERAGE, QCOM_AmperageUnitsStringArray[0], "{0:F2}", stats.lowAmperage, stats.highAmperage, stats.totalAmperage);
		}
		// Each summary line passes alone through dataLogDisplay, which is cleared first so nothing
		// left there prefixes it. Update flags 0x11 show it in both displays, but 0x10 keeps it
		// out of the log, so the summary never reaches a saved file through this path.
		foreach (string line in lines)
		{
			unit.dataLogDisplay.Clear();
			unit.dataLogDisplay.Append(line);
			QCOM_LogUnitUpdateDataLog(unit, 0x00000011);
		}
	}

	//	the buttons of a unit's log, of the All window and of the readout show whether it logs
	private void QCOM_LogUnitReflectLogging(UnitInfo unit)
	{
		// Bit 0x2 of the unit's log flags is what marks a logging unit throughout this code; both
		// of the unit's start/stop buttons get the same text.
		string startStopText = ((unit.dataLogFlags & 0x00000002) != 0) ? "Stop Logging" : "Start Logging";

		logUnitStartStopButtonArray[unit.unitNumber].Text = startStopText;
		logAllStartStopButtonArray[unit.unitNumber].Text = startStopText;
		// The All button follows the general bit 0x2, which QCOM_StartDataLoggingUnit sets and
		// QCOM_StopDataLoggingUnit rebuilds from the units still logging.
		logAllStartStopButton.Text = ((QCOM_GeneralInfo.logFlags & 0x00000002) != 0) ? "Stop All Logging" : "Start All Logging";
		QCOM_UpdateGlobalObjects(0x007F007F);
	}

	//	the checks, radio buttons and displays of a unit's log show its log flags
	private void QCOM_LogUnitReflectFlags(UnitInfo unit)
	{
		// Wrapped displays need only a vertical scroll bar. Unwrapped ones also get a horizontal
		// bar for lines wider than the box. The unit's window box and its All-window box are set
		// alike.
		bool wrap = ((unit.dataLogFlags & QCOM_DATA_LOG_DISPLAY_WRAP) != 0);

		QCOM_LogUnitUpdateChecks(unit);
		foreach (TextBox box in new TextBox[] { logUnitBoxArray[unit.unitNumber], logAllBoxArray[unit.unitNumber] })
		{
			box.WordWrap = wrap;
			box.ScrollBars = wrap ? ScrollBars.Vertical : ScrollBars.Both;
		}
	}

	//	the checks of the All data-logging window show the general log flags
	private void QCOM_LogReflectGeneralFlags()
	{
		uint logFlags = QCOM_GeneralInfo.logFlags;

		// Setting Checked from code does not raise the Click events these checks are wired to, so
		// reflecting the flags does not toggle them a second time.
		logAllBothFileFormatsCheck.Checked = ((logFlags & QCOM_DATA_LOG_SAVE_BOTH_FORMATS) != 0);
		logAllDisplaySummariesCheck.Checked = ((logFlags & QCOM_DATA_LOG_DISPLAY_SUMMARY) != 0);
		logAllDisplayWrapCheck.Checked = ((logFlags & QCOM_DATA_LOG_DISPLAY_WRAP) != 0);
		logAllPrependEntryNumbersCheck.Checked = ((logFlags & QCOM_DATA_LOG_PREPEND_NUMBERS) != 0);
		logAllSaveLoggedDataImmediatelyCheck.Checked = ((logFlags & QCOM_DATA_LOG_SAVE_IMMEDIATELY) != 0);
		logAllInsertCommentTimeStampCheck.Checked = ((logFlags & QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP) != 0);
	}

	private void QCOM_LogAllSnapshotData()
	{
		string functionName = "QCOM_LogAllSnapshotData";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		// Only valid units whose log holds data (bit 0x4 of their log flags) are snapshotted, so
		// an empty log gets no snapshot file.
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001) && ((unit.dataLogFlags & 0x00000004) != 0))
				QCOM_LogUnitSnapshotData(unit);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	the file radio buttons of a unit (in its log window and in the All window) set or clear one of its log flags
	private void QCOM_LogFileRadioSelected(object sender, uint logFlag, bool setFlag, string choice)
	{
		// The Tag holds the unit number as a uint. A number above QCOM_MAX_UNIT_NUM gives a null
		// unit, which falls through to the invalid-unit event.
		uint unitNumber = (uint) ((sender as RadioButton).Tag);
		UnitInfo unit = (unitNumber <= QCOM_MAX_UNIT_NUM) ? QCOM_UnitInfoArray[unitNumber] : null;

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			// The flag is toggled only when its state differs from the wanted one, with logFlag
			// passed as both the general and the unit flag. Clicking the choice already in force
			// only resyncs the controls. Example: Over-write on a unit with append set turns
			// QCOM_DATA_LOG_APPEND_FILES off for it, and the general append flag is cleared
			// because that unit no longer has it.
			if (((unit.dataLogFlags & logFlag) != 0) != setFlag)
				QCOM_ToggleUnitLogFlagThenSetGeneralFlag(unit, logFlag, logFlag);
			else
				QCOM_LogUnitReflectFlags(unit);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"    {0} selected for module {1}", choice, unit.moduleSerialNumber);
		}
		else
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", "QCOM_LogFileRadioSelected", unitNumber);
	}

	/// <summary>
	/// Append and Over-write share QCOM_DATA_LOG_APPEND_FILES with opposite wanted states;
	/// Auto-save and Prompt share QCOM_DATA_LOG_AUTO_SAVE in the same way.
	/// </summary>
	private void QCOM_LogFileAppendRadioSelected(object sender, EventArgs evt)
	{
		QCOM_LogFileRadioSelected(sender, QCOM_DATA_LOG_APPEND_FILES, true, "Append the data log");
	}

	private void QCOM_LogFileAutoSaveRadioSelected(object sender, EventArgs evt)
	{
		QCOM_LogFileRadioSelected(sender, QCOM_DATA_LOG_AUTO_SAVE, true, "Auto-save the data log");
	}

	private void QCOM_LogFileOverwriteRadioSelected(object sender, EventArgs evt)
	{
		QCOM_LogFileRadioSelected(sender, QCOM_DATA_LOG_APPEND_FILES, false, "Over-write the data log");
	}

	private void QCOM_LogFilePromptRadioSelected(object sender, EventArgs evt)
	{
		QCOM_LogFileRadioSelected(sender, QCOM_DATA_LOG_AUTO_SAVE, false, "Prompt to save the data log");
	}

	//	writes a data log file converted to CSV, or a CSV file converted to a data log, into a new file
	private void QCOM_LogConvertFile(string sourcePath, string destinationPath, bool toCSV)
	{
		// The whole source is read into memory and converted in one call. A missing or unreadable
		// file throws from File.ReadAllText, and nothing here catches it.
		string convertedData = toCSV ? QCOM_ConvertLogDataToCSV(File.ReadAllText(sourcePath)) : QCOM_ConvertCSVToLogData(File.ReadAllText(sourcePath));

		// The destination is created or over-written. A final CRLF follows only non-empty output,
		// so an empty conversion gives an empty file.
		File.WriteAllText(destinationPath, String.IsNullOrEmpty(convertedData) ? "" : convertedData + "\r\n");
		// The list of log files is refreshed once the new file exists.
		QCOM_UpdateDeleteLogFilesDropDown();
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"    Converted\n    {0}\n    to\n    {1}", sourcePath, destinationPath);
	}

	//	asks for the file to convert (data log or CSV) and for the new file, then converts it
	private void QCOM_LogPromptAndConvertFile(bool toCSV)
	{
		// The recorded function name follows the wrapper that called, so the event log shows which
		// way the conversion ran.
		string functionName = toCSV ? "QCOM_LogPromptAndConvertDataLogToCSVFormat" : "QCOM_LogPromptAndConvertCSVToDataLogFormat";
		OpenFileDialog fileDialog = new OpenFileDialog();
		StringBuilder destinationPathBuilder = new StringBuilder();

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		fileDialog.Title = toCSV ? "Select the data log file to convert to CSV" : "Select the CSV file to convert to a data log";
		fileDialog.InitialDirectory = QCOM_GeneralInfo.logDirectory;
		fileDialog.Filter = toCSV ? "Data log files (*.log)|*.log|All files (*.*)|*.*" : "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
		// Elapsed time is paused while the modal dialog is open and resumed as soon as it returns,
		// whatever the user chose.
		QCOM_PauseElapsedTime();
		bool sourceSelected = (fileDialog.ShowDialog() == DialogResult.OK);
		QCOM_ResumeElapsedTime();
		// The save prompt runs only when a source was chosen. It proposes the source path with its
		// extension swapped to .csv or .log, and the conversion runs only when that prompt also
		// succeeds.
		if (sourceSelected && QCOM_PromptForSaveFile(toCSV ? "Save the CSV file as" : "Save the data log file as", destinationPathBuilder,
			Path.ChangeExtension(fileDialog.FileName, toCSV ? ".csv" : ".log"), toCSV ? 2u : 1u))
		{
			QCOM_LogConvertFile(fileDialog.FileName, destinationPathBuilder.ToString(), toCSV);
		}
		// The dialog is disposed whether or not a file was chosen.
		fileDialog.Dispose();
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	private void QCOM_LogPromptAndConvertCSVToDataLogFormat()
	{
		QCOM_LogPromptAndConvertFile(false);
	}

	private void QCOM_LogPromptAndConvertDataLogToCSVFormat()
	{
		QCOM_LogPromptAndConvertFile(true);
	}

	//	writes the log so far to a snapshot file of its own (a CSV one beside it too when both formats are chosen); the log stays unsaved
	private void QCOM_LogUnitSnapshotData(UnitInfo unit)
	{
		string functionName = "QCOM_LogUnitSnapshotData";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// The log text is written as it stands, since each entry already ends in CRLF.
			string logData = unit.dataLog.ToString();
			// Each snapshot gets a name that includes the time of day, and that name is kept in
			// dataLogSnapshotFilePath.
			unit.dataLogSnapshotFilePath = QCOM_LogUnitDefaultFilePath(unit, "SnapshotLog", true);
			File.WriteAllText(unit.dataLogSnapshotFilePath, logData);
			// The CSV copy takes the snapshot's name with .csv and gets a final CRLF only when the
			// conversion is not empty.
			if ((unit.dataLogFlags & QCOM_DATA_LOG_SAVE_BOTH_FORMATS) != 0)
			{
				string csvData = QCOM_ConvertLogDataToCSV(logData);
				File.WriteAllText(Path.ChangeExtension(unit.dataLogSnapshotFilePath, ".csv"), String.IsNullOrEmpty(csvData) ? "" : csvData + "\r\n");
			}
			QCOM_UpdateDeleteLogFilesDropDown();
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"    Snapshot of the data log for module {0} written to {1}", unit.moduleSerialNumber, unit.dataLogSnapshotFilePath);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
	}

	//	update flags : 0x1 adds the unit's data log line to its log (a sample when no other flag goes with it), shown in the displays as its
	//	display line, or as the line itself with 0x8; 0x10 only shows the display line, 0x200 only logs the line; 0x20 time stamps the line
	//	and 0x80000000 marks it as a comment ("#", which the CSV conversion leaves out); 0x2 clears the log and its counts, 0x4 the displays.
	//	The sample counter holds the number of the next sample (QCOM_LogUnitDataSample numbers each sample with it)
	private void QCOM_LogUnitUpdateDataLog(UnitInfo unit, uint updateFlags)
	{
		string functionName = "QCOM_LogUnitUpdateDataLog";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			uint unitNumber = unit.unitNumber;
			// Keeps the has-data bit 0x4 as it was before this call, so the data-presence controls
			// are refreshed only when that bit changes.
			uint dataFlags = unit.dataLogFlags & 0x00000004;
			// The pending line and display text are taken first and both builders are then
			// emptied, so whichever branches run below, the caller's next entry starts from empty
			// builders.
			string line = unit.dataLogLine.ToString();
			string display = unit.dataLogDisplay.ToString();
			bool logged = false;

			// Entry and exit are recorded only at the detailed event-log level.
			QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}, 0x{2:X8}) called", functionName, unitNumber, updateFlags);
			unit.dataLogLine.Clear();
			unit.dataLogDisplay.Clear();
			if ((updateFlags & 0x00000002) != 0)
			{
				// Clearing keeps the start time and cumulative time of the run but resets every
				// tally; numberOfSamples restarts at 1, the number the next sample gets.
				LoggingStatsInfo stats = new LoggingStatsInfo();
				stats.startTime = unit.loggingStats.startTime;
				stats.cumulative = unit.loggingStats.cumulative;
				stats.numberOfSamples = 1;
				unit.loggingStats = stats;
				unit.dataLog.Clear();
				// The has-data and unsaved bits are cleared along with the log.
				unit.dataLogFlags &= ~0x0000000Cu;
			}
			// Clearing the displays is a separate flag, so 0x2 alone empties the log but leaves
			// its text on screen.
			if ((updateFlags & 0x00000004) != 0)
			{
				logUnitBoxArray[unitNumber].Clear();
				logAllBoxArray[unitNumber].Clear();
			}
			// A line enters the log only with 0x1, without 0x10 and when it is not empty. Clearing
			// runs first, so 0x3 makes the line the first entry of a fresh log.
			if (((updateFlags & 0x00000001) != 0) && (line.Length != 0) && ((updateFlags & 0x00000010) == 0))
			{
				DateTime now = DateTime.Now;
				// The stamp is a two-digit day, the month name from QCOM_MonthStringArray indexed
				// 1 to 12 by DateTime.Month, a four-digit year and hh:mm:ss, then " : " and the
				// line.
				if ((updateFlags & 0x00000020) != 0)
					line = String.Format("{0:D2} {1} {2:D4} {3:D2}:{4:D2}:{5:D2} : {6}", now.Day, QCOM_MonthStringArray[now.Month], now.Year, now.Hour, now.Minute, now.Second, line);
				// The comment mark is added after the time stamp, so "#" always leads a comment
				// line.
				if ((updateFlags & 0x80000000) != 0)
					line = "# " + line;

				//	a full log is saved first when auto-saved (or already saved), then cleared, and the displays say where its lines went
				if (unit.dataLog.Length + line.Length + 2 > unit.dataLogSize)
				{
					// The 2 counts the CRLF appended after the line. Example: with a dataLogSize
					// of 1000, a 990-character log and a 9-character line give 1001, so the log is
					// emptied before the line goes in. A save is tried only when there is unsaved
					// data and auto-save is on; otherwise unsaved entries are dropped and the
					// truncation stamp says so.
					bool logWasSaved = ((unit.dataLogFlags & 0x00000008) == 0) || (((unit.dataLogFlags & QCOM_DATA_LOG_AUTO_SAVE) != 0) && QCOM_LogUnitSaveDataLog(unit));
					unit.dataLog.Clear();
					unit.loggingStats.numberOfUnsavedSamples = 0;
					QCOM_StampDataLogTruncated(unit, logWasSaved);
				}
				// Each entry ends in CRLF, which QCOM_LogUnitSaveDataLog splits on.
				// numberOfUnsavedSamples counts every line logged here, comments included, not
				// samples only.
				unit.dataLog.Append(line).Append("\r\n");
				unit.loggingStats.numberOfUnsavedSamples++;
				// The log now holds data (0x4) that is unsaved (0x8).
				unit.dataLogFlags |= 0x0000000C;
				logged = true;
				// Only a bare 0x1 call counts as a sample in the tallies; a time stamp, comment
				// mark or any other extra flag logs the line without counting it.
				if (updateFlags == 0x00000001)
					QCOM_LogUnitCountSample(unit);
			}
			// Showing is separate from logging: 0x10 lines are shown but not logged, and 0x200
			// lines are logged but not shown. With 0x8 the displays show the line as logged, time
			// stamp and "#" included; otherwise they show the separate display text.
			if (((updateFlags & 0x00000001) != 0) && ((updateFlags & 0x00000200) == 0))
			{
				string shownText = ((updateFlags & 0x00000008) != 0) ? line : display;
				if (shownText.Length != 0)
				{
					logUnitBoxArray[unitNumber].AppendText(shownText + Environment.NewLine);
					logAllBoxArray[unitNumber].AppendText(shownText + Environment.NewLine);
				}
			}
			// With save-immediately on, each logged line is saved at once; with append on, that
			// writes only the new entry.
			if (logged && ((unit.dataLogFlags & QCOM_DATA_LOG_SAVE_IMMEDIATELY) != 0))
				QCOM_LogUnitSaveDataLog(unit);
			// Math.Min keeps the unsigned subtraction from wrapping when the log is longer than
			// its size. That happens when a single line longer than dataLogSize goes into an
			// emptied log, and remaining is then 0.
			unit.dataLogRemaining = unit.dataLogSize - (uint) Math.Min(unit.dataLog.Length, unit.dataLogSize);
			QCOM_LogUnitUpdateFullProgressBars(unit);
			// The general has-data and unsaved bits are rebuilt after every update so they follow
			// this unit's new state.
			QCOM_LogUpdateGeneralDataFlags();
			if ((unit.dataLogFlags & 0x00000004) != dataFlags)
				QCOM_LogUnitReflectDataPresence(unit);
			QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
	}

	//	counts a logged sample in the lowest, highest and total values of each data point, and shows the time logged
	private void QCOM_LogUnitCountSample(UnitInfo unit)
	{
		LoggingStatsInfo stats = unit.loggingStats;
		// The first sample (counter at 0 or 1) sets low and high outright, so whatever they held
		// before never counts as an extreme.
		bool first = (stats.numberOfSamples <= 1);
		uint longestSeconds = 0;

		string LoggingTime(uint seconds)
		{
			// Hours do not wrap at 24: 3725 seconds give 1:02:05, and 90000 give 25:00:00.
			return String.Format("{0:D}:{1:D2}:{2:D2}", seconds / 3600, (seconds / 60) % 60, seconds % 60);
		}

		void Count(ref double low, ref double high, ref double total, double value)
		{
			low = (first || (value < low)) ? value : low;
			high = (first || (value > high)) ? value : high;
			total += value;
		}

		// Counts are summed into an Int64, because the sum of many int counts can pass the int
		// range.
		void CountCounts(ref int low, ref int high, ref Int64 total, int value)
		{
			low = (first || (value < low)) ? value : low;
			high = (first || (value > high)) ? value : high;
			total += value;
		}

		Count(ref stats.lowDefPres, ref stats.highDefPres, ref stats.totalDefPres, QCOM_GetPressureValue(unit, Module1.QCOM_DefaultPressureUnits));
		Count(ref stats.lowAltPres, ref stats.highAltPres, ref stats.totalAltPres, QCOM_GetPressureValue(unit, Module1.QCOM_AlternatePressureUnits));
		Count(ref stats.lowDefTemp, ref stats.highDefTemp, ref stats.totalDefTemp, QCOM_GetTemperatureValue(unit, Module1.QCOM_DefaultTemperatureUnits));
		Count(ref stats.lowAltTemp, ref stats.highAltTemp, ref stats.totalAltTemp, QCOM_GetTemperatureValue(unit, Module1.QCOM_AlternateTemperatureUnits));
		CountCounts(ref stats.lowPCount, ref stats.highPCount, ref stats.totalPCount, unit.pressureCount);
		CountCounts(ref stats.lowTCount, ref stats.highTCount, ref stats.totalTCount, unit.temperatureCount);
		Count(ref stats.lowPFreq, ref stats.highPFreq, ref stats.totalPFreq, unit.pressureCount * QCOM_TIMEBASE_PERIOD_FOR_CALC);
		Count(ref stats.lowTFreq, ref stats.highTFreq, ref stats.totalTFreq, unit.temperatureCount * QCOM_TIMEBASE_PERIOD_FOR_CALC);
		Count(ref stats.lowVoltage, ref stats.highVoltage, ref stats.totalVoltage, unit.transducerVoltage);
		Count(ref stats.lowAmperage, ref stats.highAmperage, ref stats.totalAmperage, unit.transducerAmperage);
		// The counter moves on to the next sample's number only after the tallies, and
		// QCOM_LogUnitDisplaySummary subtracts one from it to get the count.
		stats.numberOfSamples++;
		// Seconds since this unit's logging started are the tick difference in milliseconds
		// divided by 1000.
		logUnitTimeLabelArray[unit.unitNumber].Text = "Logging time: " + LoggingTime((Module1.GetTickCount() - stats.startTime) / 1000);
		// The continuous logging time is the longest current run among the valid units that are
		// logging (log bit 0x2). It is 0 when none is, and it is recomputed on each counted sample
		// of any unit.
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo otherUnit = QCOM_UnitInfoArray[unitNumber];
			if ((otherUnit != null) && ((otherUnit.flags & 0x00000001) == 0x00000001) && ((otherUnit.dataLogFlags & 0x00000002) != 0))
				longestSeconds = Math.Max(longestSeconds, (Module1.GetTickCount() - otherUnit.loggingStats.startTime) / 1000);
		}
		logAllContinuousLoggingTimeLabel.Text = "Continuous logging time: " + LoggingTime(longestSeconds);
	}

	//	the general log flags 0x4 and 0x8 say whether any unit's log holds data, and unsaved data
	private void QCOM_LogUpdateGeneralDataFlags()
	{
		// The bits are cleared and then ORed back from each valid unit, so a general bit drops as
		// soon as no unit has it.
		QCOM_GeneralInfo.logFlags &= ~0x0000000Cu;
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
				QCOM_GeneralInfo.logFlags |= unit.dataLogFlags & 0x0000000C;
		}
	}

	//	saves the unsaved log data of a unit, without asking when auto-save is on
	private void QCOM_QuerySaveDataLog(UnitInfo unit)
	{
		string functionName = "QCOM_QuerySaveDataLog";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// Nothing happens unless the log has unsaved data (bit 0x8). Auto-save skips the
			// question, and a No answer leaves the data unsaved with bit 0x8 still set.
			if (((unit.dataLogFlags & 0x00000008) != 0) && (((unit.dataLogFlags & QCOM_DATA_LOG_AUTO_SAVE) != 0) ||
				QCOM_PromptYesNoModal("Unsaved Data Log", "", "", "Transducer {0} on module {1} has unsaved logged data. Save it now?", unit.transducerSerialNumber, unit.moduleSerialNumber)))
			{
				QCOM_LogUnitSaveDataLog(unit);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
	}

	//	saves the log of a unit in its data log file (the default one when auto-saved or saved immediately, else asking for one): over-writes
	//	the file with the whole log, or appends the unsaved entries to it, and does the same with the CSV file beside it when both formats are
	//	chosen; returns whether the log was saved
	private bool QCOM_LogUnitSaveDataLog(UnitInfo unit)
	{
		string functionName = "QCOM_LogUnitSaveDataLog";
		bool saved = false;

		// The unit is used without a null check, so callers must pass a real unit.
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
		// A default DataLog path for today is set only when no file is set and auto-save or
		// save-immediately is on. Otherwise an empty path hands the choice to
		// QCOM_QuerySelectDataLogFile, and the method returns false when that fails.
		if (String.IsNullOrEmpty(unit.dataLogFilePath) && ((unit.dataLogFlags & (QCOM_DATA_LOG_AUTO_SAVE | QCOM_DATA_LOG_SAVE_IMMEDIATELY)) != 0))
			QCOM_LogUnitSetDataLogFilePath(unit, QCOM_LogUnitDefaultFilePath(unit, "DataLog", false));
		if (!String.IsNullOrEmpty(unit.dataLogFilePath) || QCOM_QuerySelectDataLogFile(unit))
		{
			bool append = ((unit.dataLogFlags & QCOM_DATA_LOG_APPEND_FILES) != 0);
			// The log ends in CRLF, so the split leaves an empty last element and lines.Length - 1
			// real entries. Example: three entries with 2 unsaved give four elements, so appending
			// writes indexes 1 and 2 and over-writing writes 0 to 2. An empty log splits to one
			// empty element and writes nothing, so over-writing leaves an empty file.
			string[] lines = unit.dataLog.ToString().Split(new string[] { "\r\n" }, StringSplitOptions.None);
			// The unsaved count is capped at the number of entries held, so the start index never
			// drops below 0.
			int unsavedLines = (int) Math.Min(unit.loggingStats.numberOfUnsavedSamples, (uint) lines.Length - 1);
			StringBuilder logLines = new StringBuilder();
			for (int lineIndex = append ? lines.Length - 1 - unsavedLines : 0; lineIndex < lines.Length - 1; lineIndex++)
				logLines.Append(lines[lineIndex] + "\r\n");
			string logData = logLines.ToString();

			// Appending adds only the unsaved entries to the file; over-writing replaces the file
			// with every entry the log holds now.
			if (append)
				File.AppendAllText(unit.dataLogFilePath, logData);
			else
				File.WriteAllText(unit.dataLogFilePath, logData);
			// The CSV file sits beside the log file with the .csv extension and follows the same
			// append or over-write choice; it gets a final CRLF only when the converted text is
			// not empty.
			if ((unit.dataLogFlags & QCOM_DATA_LOG_SAVE_BOTH_FORMATS) != 0)
			{
				string csvData = QCOM_ConvertLogDataToCSV(logData);
				csvData = String.IsNullOrEmpty(csvData) ? "" : csvData + "\r\n";
				if (append)
					File.AppendAllText(Path.ChangeExtension(unit.dataLogFilePath, ".csv"), csvData);
				else
					File.WriteAllText(Path.ChangeExtension(unit.dataLogFilePath, ".csv"), csvData);
			}
			// Once written, nothing counts as unsaved: bit 0x8 is cleared, and the general bits
			// are rebuilt from all units.
			unit.loggingStats.numberOfUnsavedSamples = 0;
			unit.dataLogFlags &= ~0x00000008u;
			QCOM_LogUpdateGeneralDataFlags();
			QCOM_UpdateDeleteLogFilesDropDown();
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    Data log for module {0} {1} {2}", unit.moduleSerialNumber, append ? "appended to" : "saved in", unit.dataLogFilePath);
			saved = true;
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
		return saved;
	}

	//	a unit's data log file, shown in its log window and in the All window
	private void QCOM_LogUnitSetDataLogFilePath(UnitInfo unit, string pathString)
	{
		unit.dataLogFilePath = pathString;
		// An empty or null path blanks the label; otherwise the path is shortened to fit the unit
		// label's width.
		logUnitFileLabelArray[unit.unitNumber].Text = String.IsNullOrEmpty(pathString) ? "" : "Data log file : " + QCOM_LimitFilePathStringWidth(pathString, (uint) logUnitFileLabelArray[unit.unitNumber].Width);
		// The All-window label copies the unit label's text, so the unit label must be set first,
		// and both show the same shortened path.
		logAllFileLabelArray[unit.unitNumber].Text = logUnitFileLabelArray[unit.unitNumber].Text;
	}

	//	selects the data log file of a unit; a file (and its CSV file) already in use moves to the new name
	private bool QCOM_SelectDataLogFile(UnitInfo unit)
	{
		string functionName = "QCOM_SelectDataLogFile";
		bool fileSelected = false;

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// The prompt starts from the current file, or from today's default DataLog path when
			// there is none.
			string pathString = String.IsNullOrEmpty(unit.dataLogFilePath) ? QCOM_LogUnitDefaultFilePath(unit, "DataLog", false) : unit.dataLogFilePath;
			StringBuilder filePathBuilder = new StringBuilder(pathString);
			fileSelected = QCOM_PromptForSaveFile(String.Format("Select the data log file for transducer {0}", unit.transducerSerialNumber), filePathBuilder, pathString, 1);
			if (fileSelected)
			{
				// The old file is moved only when one was set and the new name differs; choosing
				// the same name just keeps it.
				if (!String.IsNullOrEmpty(unit.dataLogFilePath) && (filePathBuilder.ToString() != unit.dataLogFilePath))
					QCOM_LogFileMovePair(unit.dataLogFilePath, filePathBuilder.ToString());
				QCOM_LogUnitSetDataLogFilePath(unit, filePathBuilder.ToString());
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"    Data log file for module {0} : {1}", unit.moduleSerialNumber, unit.dataLogFilePath);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		// Returns false for an invalid unit or when the prompt is declined.
		return fileSelected;
	}

	//	builds, hidden, the data log window of each valid unit and the All data-logging window with a tab per unit
	private void QCOM_SetUpAllDataLoggingWindows()
	{
		string functionName = "QCOM_SetUpAllDataLoggingWindows";
		UnitInfo unit;

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);

		// Makes a 25-pixel-high button with the sand background, adds it to its parent and returns
		// it. The tag carries the unit number for the per-unit handlers, or null in the All
		// window.
		Button NewLogButton(Control parent, string text, int left, int top, int width, object tag, EventHandler clickHandler)
		{
			Button button = new Button();
			button.Text = text;
			button.Location = new System.Drawing.Point(left, top);
			button.Size = new System.Drawing.Size(width, 25);
			button.Tag = tag;
			button.BackgroundImage = sandBackground;
			button.BackColor = System.Drawing.Color.Transparent;
			button.Cursor = Cursors.Hand;
			button.Click += clickHandler;
			parent.Controls.Add(button);
			return button;
		}

		//	a check without a click handler is one whose handler the code does not have
		CheckBox NewLogCheck(Control parent, string text, int left, int top, int width, object tag, EventHandler clickHandler, bool isChecked)
		{
			CheckBox check = new CheckBox();
			check.Text = text;
			check.Location = new System.Drawing.Point(left, top);
			check.Size = new System.Drawing.Size(width, 16);
			check.Tag = tag;
			check.Checked = isChecked;
			check.BackColor = System.Drawing.Color.Transparent;
			check.Cursor = Cursors.Hand;
			if (clickHandler != null)
				check.Click += clickHandler;
			parent.Controls.Add(check);
			return check;
		}

		// Makes a 16-pixel-high radio button wired to its click handler. Radio buttons in one
		// parent act as one group, so each pair below gets its own group box.
		RadioButton NewLogRadio(Control parent, string text, int left, int top, int width, object tag, EventHandler clickHandler, bool isChecked)
		{
			RadioButton radio = new RadioButton();
			radio.Text = text;
			radio.Location = new System.Drawing.Point(left, top);
			radio.Size = new System.Drawing.Size(width, 16);
			radio.Tag = tag;
			radio.Checked = isChecked;
			radio.BackColor = System.Drawing.Color.Transparent;
			radio.Cursor = Cursors.Hand;
			radio.Click += clickHandler;
			parent.Controls.Add(radio);
			return radio;
		}

		Label NewLogLabel(Control parent, string text, int left, int top, int width)
		{
			Label label = new Label();
			label.Text = text;
			label.Location = new System.Drawing.Point(left, top);
			label.Size = new System.Drawing.Size(width, 16);
			label.BackColor = System.Drawing.Color.Transparent;
			parent.Controls.Add(label);
			return label;
		}

		GroupBox NewLogGroupBox(Control parent, string text, int left, int top, int width, int height)
		{
			GroupBox gBox = new GroupBox();
			gBox.Text = text;
			gBox.Location = new System.Drawing.Point(left, top);
			gBox.Size = new System.Drawing.Size(width, height);
			gBox.ForeColor = System.Drawing.Color.Black;
			gBox.BackColor = System.Drawing.Color.Transparent;
			parent.Controls.Add(gBox);
			return gBox;
		}

		// A single-line text box, 20 pixels high, that takes neither Return nor Tab.
		TextBox NewLogBox(Control parent, int left, int top, int width)
		{
			TextBox box = new TextBox();
			box.Location = new System.Drawing.Point(left, top);
			box.Size = new System.Drawing.Size(width, 20);
			box.Multiline = false;
			box.AcceptsReturn = false;
			box.AcceptsTab = false;
			box.WordWrap = false;
			parent.Controls.Add(box);
			return box;
		}

		// the All data-logging window
		uint logFlags = QCOM_GeneralInfo.logFlags;
		// Bit 0x80 of the general flags sets both the Limit-the-logging-time check and whether the
		// Run-for controls are shown.
		bool timed = ((QCOM_GeneralInfo.flags & 0x00000080) != 0);

		logAllDataWindow = new Form();
		logAllDataWindow.Text = "Data Logging for All Units";
		logAllDataWindow.Icon = QCOM_SoftwareIcon;
		logAllDataWindow.BackgroundImage = whiteSandBackground;
		logAllDataWindow.Size = new System.Drawing.Size(900, 560);
		logAllDataWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
		logAllDataWindow.MaximizeBox = false;
		logAllDataWindow.HelpButton = false;
		logAllDataWindow.FormClosing += new FormClosingEventHandler(QCOM_LogAllClosingWindow);

		logAllHeaderGroupBox = NewLogGroupBox(logAllDataWindow, "Data Logging for All Units", 10, 5, 865, 130);
		// The All start/stop and pause/resume texts come from the general log bit 0x2 and the
		// general flag 0x10000000 as they stand now.
		logAllStartStopButton = NewLogButton(logAllHeaderGroupBox, ((logFlags & 0x00000002) != 0) ? "Stop All Logging" : "Start All Logging", 10, 20, 120, null, QCOM_LogAllStartStopButtonClicked);
		logAllPauseResumeButton = NewLogButton(logAllHeaderGroupBox, ((QCOM_GeneralInfo.flags & 0x10000000) != 0) ? "Resume All" : "Pause All", logAllStartStopButton.Right + 10, 20, 120, null, QCOM_PauseResumeButtonClicked);
		logAllClearButton = NewLogButton(logAllHeaderGroupBox, "Clear All Data Logs", logAllPauseResumeButton.Right + 10, 20, 120, null, QCOM_ClearAllDataLogsButtonClicked);
		logAllSnapshotDataButton = NewLogButton(logAllHeaderGroupBox, "Snapshot All Data", logAllClearButton.Right + 10, 20, 120, null, QCOM_LogAllSnapshotDataButtonClicked);

		logAllBothFileFormatsCheck = NewLogCheck(logAllHeaderGroupBox, "Log both CSV and Text formats", 10, 55, 200, null, QCOM_LogAllBothFileFormatsChecked, (logFlags & QCOM_DATA_LOG_SAVE_BOTH_FORMATS) != 0);
		logAllDisplaySummariesCheck = NewLogCheck(logAllHeaderGroupBox, "Display all summaries", 215, 55, 150, null, QCOM_LogAllDisplayAllSummariesChecked, (logFlags & QCOM_DATA_LOG_DISPLAY_SUMMARY) != 0);
		logAllDisplayWrapCheck = NewLogCheck(logAllHeaderGroupBox, "Wrap all displays", 370, 55, 150, null, QCOM_LogAllWrapDisplayChecked, (logFlags & QCOM_DATA_LOG_DISPLAY_WRAP) != 0);
		logAllPrependEntryNumbersCheck = NewLogCheck(logAllHeaderGroupBox, "Prepend entry numbers", 10, 78, 200, null, QCOM_LogAllPrependEntryNumbersChecked, (logFlags & QCOM_DATA_LOG_PREPEND_NUMBERS) != 0);
		logAllSaveLoggedDataImmediatelyCheck = NewLogCheck(logAllHeaderGroupBox, "Save logged data immediately", 215, 78, 200, null, QCOM_LogAllSaveLoggedDataImmediatelyChecked, (logFlags & QCOM_DATA_LOG_SAVE_IMMEDIATELY) != 0);
		logAllContinuousLoggingTimeLabel = NewLogLabel(logAllHeaderGroupBox, "", 10, 104, 510);

		// the sampling settings, as on the readout
		NewLogLabel(logAllHeaderGroupBox, "Sampling interval:", 545, 23, 105);
		logAllIntervalBox = NewLogBox(logAllHeaderGroupBox, 652, 20, 50);
		logAllIntervalBox.Text = Module1.QCOM_CurrentSamplingInterval.ToString();
		logAllIntervalBox.TextAlign = HorizontalAlignment.Right;
		logAllIntervalUnitsLabel = NewLogLabel(logAllHeaderGroupBox, QCOM_IntervalUnitsStringArray[Module1.QCOM_CurrentIntervalUnitsOffset], 704, 23, 40);
		logAllIntervalRangeLabel = NewLogLabel(logAllHeaderGroupBox, "", 746, 23, 110);
		// The four radios match interval-unit offsets 0 to 3 in order, the same offset that picks
		// the units label text above.
		logAllMillisecondsRadio = NewLogRadio(logAllHeaderGroupBox, "Milliseconds", 545, 50, 90, null, QCOM_SamplingMillisecondsRadioSelected, Module1.QCOM_CurrentIntervalUnitsOffset == 0);
		logAllSecondsRadio = NewLogRadio(logAllHeaderGroupBox, "Seconds", 635, 50, 70, null, QCOM_SamplingSecondsRadioSelected, Module1.QCOM_CurrentIntervalUnitsOffset == 1);
		logAllMinutesRadio = NewLogRadio(logAllHeaderGroupBox, "Minutes", 705, 50, 70, null, QCOM_SamplingMinutesRadioSelected, Module1.QCOM_CurrentIntervalUnitsOffset == 2);
		logAllHoursRadio = NewLogRadio(logAllHeaderGroupBox, "Hours", 775, 50, 70, null, QCOM_SamplingHoursRadioSelected, Module1.QCOM_CurrentIntervalUnitsOffset == 3);
		NewLogLabel(logAllHeaderGroupBox, "Precision:", 545, 78, 55);
		logAllPrecisionNumeric = new NumericUpDown();
		logAllPrecisionNumeric.Location = new System.Drawing.Point(600, 75);
		logAllPrecisionNumeric.Size = new System.Drawing.Size(40, 20);
		logAllPrecisionNumeric.Minimum = 0;
		logAllPrecisionNumeric.Maximum = 7;
		// NumericUpDown throws when Value is set outside Minimum and Maximum, so
		// QCOM_CurrentPrecision must be within 0 to 7 here.
		logAllPrecisionNumeric.Value = Module1.QCOM_CurrentPrecision;
		logAllPrecisionNumeric.Cursor = Cursors.Hand;
		logAllPrecisionNumeric.Click += new EventHandler(QCOM_PrecisionUpDownClicked);
		logAllPrecisionNumeric.MouseDoubleClick += new MouseEventHandler(QCOM_PrecisionUpDownDoubleClicked);
		logAllHeaderGroupBox.Controls.Add(logAllPrecisionNumeric);
		logAllRunLoggingTimedCheck = NewLogCheck(logAllHeaderGroupBox, "Limit the logging time", 655, 77, 200, null, QCOM_ReadoutLimitSamplingTimeChecked, timed);
		logAllLimitLoggingTimeLabel = NewLogLabel(logAllHeaderGroupBox, "Run for", 545, 104, 50);
		logAllLimitLoggingTimeBox = NewLogBox(logAllHeaderGroupBox, 597, 101, 50);
		logAllLimitLoggingTimeBox.TextAlign = HorizontalAlignment.Right;
		logAllLimitLoggingTimeMinutesLabel = NewLogLabel(logAllHeaderGroupBox, "minutes", 650, 104, 50);
		logAllLimitLoggingTimeMinutesRemainingLabel = NewLogLabel(logAllHeaderGroupBox, "", 700, 104, 155);
		logAllLimitLoggingTimeLabel.Visible = timed;
		logAllLimitLoggingTimeBox.Visible = timed;
		logAllLimitLoggingTimeMinutesLabel.Visible = timed;
		logAllLimitLoggingTimeMinutesRemainingLabel.Visible = timed;

		logAllInsertCommentGroupBox = NewLogGroupBox(logAllDataWindow, "Insert a Comment in All Data Logs", 10, 140, 865, 55);
		logAllInsertCommentBox = NewLogBox(logAllInsertCommentGroupBox, 10, 22, 570);
		NewLogButton(logAllInsertCommentGroupBox, "Insert", 590, 20, 80, null, QCOM_LogAllInsertCommentButtonClicked);
		NewLogButton(logAllInsertCommentGroupBox, "Clear", 680, 20, 60, null, QCOM_LogAllClearCommentButtonClicked);
		logAllInsertCommentTimeStampCheck = NewLogCheck(logAllInsertCommentGroupBox, "Time stamp", 750, 24, 105, null, QCOM_LogAllCommentTimeStampChecked, (logFlags & QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP) != 0);

		// The tab control gets one page for each valid unit, added in unit order by the loop
		// below.
		loggingTabControl = new TabControl();
		loggingTabControl.Location = new System.Drawing.Point(10, 205);
		loggingTabControl.Size = new System.Drawing.Size(865, 280);
		logAllDataWindow.Controls.Add(loggingTabControl);

		logAllCloseButton = NewLogButton(logAllDataWindow, "Close", 800, 492, 75, null, QCOM_LogAllCloseWindow);
		// CancelButton lets Escape close the window through the Close button's handler.
		logAllDataWindow.CancelButton = logAllCloseButton;

		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			unit = QCOM_UnitInfoArray[unitNumber];
			// Units failing the valid check get neither a tab nor a window.
			if ((unit == null) || ((unit.flags & 0x00000001) == 0))
				continue;
			uint checks = unit.dataLogFlags;
			uint points = unit.dataLogPoints;
			// All starts checked when every bit of QCOM_LOG_ALL_POINTS is set. Default starts
			// checked only when the points within that mask equal the defaults exactly, All is not
			// checked and the milliseconds option is off, so at most one of the two starts
			// checked.
			bool allPoints = ((points & QCOM_LOG_ALL_POINTS) == QCOM_LOG_ALL_POINTS);
			bool defaultPoints = (!allPoints && ((points & QCOM_LOG_ALL_POINTS) == QCOM_LOG_DEFAULT_POINTS) && ((checks & QCOM_DATA_LOG_MILLISECONDS) == 0));
			bool append = ((checks & QCOM_DATA_LOG_APPEND_FILES) != 0);
			bool autoSave = ((checks & QCOM_DATA_LOG_AUTO_SAVE) != 0);
			string startStopText = ((checks & 0x00000002) != 0) ? "Stop Logging" : "Start Logging";

			// the unit's tab in the All window, whose group box is built hidden
			QCOM_ConstructUnitLogTabInAllWindow(unit);
			// These tab controls are set only after QCOM_ConstructUnitLogTabInAllWindow has made
			// them.
			logAllStartStopButtonArray[unitNumber].Text = startStopText;
			logAllSelectFileButtonArray[unitNumber].Text = "Select Data Log File";
			logAllDisplayCaptionCheckArray[unitNumber].Checked = ((checks & QCOM_DATA_LOG_DISPLAY_CAPTIONS) != 0);
			logAllEmbedCaptionCheckArray[unitNumber].Checked = ((checks & QCOM_DATA_LOG_EMBED_CAPTIONS) != 0);
			logAllAppendRadioArray[unitNumber].Checked = append;
			logAllOverwriteRadioArray[unitNumber].Checked = !append;
			logAllAutoSaveAllRadioArray[unitNumber].Checked = autoSave;
			logAllPromptRadioArray[unitNumber].Checked = !autoSave;
			logAllGroupBoxArray[unitNumber].Show();
			loggingTabControl.TabPages.Add(logAllUnitTabPageArray[unitNumber]);

			// the unit data log window
			Form window = new Form();
			// The window's Tag, like each per-unit control's, holds the unit number as a uint.
			window.Tag = unitNumber;
			window.Text = "Data Logging for " + (((unit.flags & 0x00000400) != 0) ? "Transducer " + unit.transducerSerialNumber + " on " : "") + "Module " + unit.moduleSerialNumber;
			window.Icon = QCOM_SoftwareIcon;
			window.BackgroundImage = whiteSandBackground;
			window.Size = new System.Drawing.Size(900, 590);
			window.FormBorderStyle = FormBorderStyle.Fixed3D;
			window.MaximizeBox = false;
			window.HelpButton = false;
			window.FormClosing += new FormClosingEventHandler(QCOM_LogUnitClosingWindow);
			logUnitWindowArray[unitNumber] = window;

			logUnitStartStopButtonArray[unitNumber] = NewLogButton(window, startStopText, 10, 10, 120, unitNumber, QCOM_LogUnitStartStopButtonClicked);
			// The pause/resume button copies the All button's text, so the All header must be
			// built before this loop.
			logUnitPauseResumeButtonArray[unitNumber] = NewLogButton(window, logAllPauseResumeButton.Text, 140, 10, 120, unitNumber, QCOM_PauseResumeButtonClicked);
			logUnitClearButtonArray[unitNumber] = NewLogButton(window, "Clear Data Log", 270, 10, 120, unitNumber, QCOM_LogUnitClearDataButtonClicked);
			logUnitSnapshotDataButtonArray[unitNumber] = NewLogButton(window, "Snapshot Data Log", 400, 10, 120, unitNumber, QCOM_LogUnitSnapshotDataButtonClicked);
			logUnitSelectFileButtonArray[unitNumber] = NewLogButton(window, "Select Data Log File", 530, 10, 120, unitNumber, QCOM_LogUnitSelectDataLogFileButtonClicked);
			logUnitFileLabelArray[unitNumber] = NewLogLabel(window, "", 10, 42, 640);
			// Called once the file label exists; it fills both this label and the All-window label
			// from the unit's current path.
			QCOM_LogUnitSetDataLogFilePath(unit, unit.dataLogFilePath);

			// the data points to log
			GroupBox pointsGB = NewLogGroupBox(window, "Data Points to Log", 10, 62, 640, 100);
			logUnitPressureCountCheckArray[unitNumber] = NewLogCheck(pointsGB, "Pressure counts", 10, 18, 160, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_PRESSURE_COUNT) != 0);
			logUnitTemperatureCountCheckArray[unitNumber] = NewLogCheck(pointsGB, "Temperature counts", 10, 38, 160, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_TEMPERATURE_COUNT) != 0);
			logUnitPressureFrequencyCheckArray[unitNumber] = NewLogCheck(pointsGB, "Pressure frequency", 10, 58, 160, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_PRESSURE_TO_FREQUENCY) != 0);
			logUnitTemperatureFrequencyCheckArray[unitNumber] = NewLogCheck(pointsGB, "Temperature frequency", 10, 78, 160, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_TEMPERATURE_TO_FREQUENCY) != 0);
			logUnitDefPressureCheckArray[unitNumber] = NewLogCheck(pointsGB, "Default pressure", 175, 18, 150, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_PRESSURE_DEFAULT) != 0);
			logUnitAltPressureCheckArray[unitNumber] = NewLogCheck(pointsGB, "Alternate pressure", 175, 38, 150, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_PRESSURE_ALTERNATE) != 0);
			logUnitDefTemperatureCheckArray[unitNumber] = NewLogCheck(pointsGB, "Default temperature", 175, 58, 150, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_TEMPERATURE_DEFAULT) != 0);
			logUnitAltTemperatureCheckArray[unitNumber] = NewLogCheck(pointsGB, "Alternate temperature", 175, 78, 150, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_TEMPERATURE_ALTERNATE) != 0);
			logUnitDateStampCheckArray[unitNumber] = NewLogCheck(pointsGB, "Date stamp", 330, 18, 150, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_DATE) != 0);
			logUnitTimeStampLogCheckArray[unitNumber] = NewLogCheck(pointsGB, "Time stamp", 330, 38, 150, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_TIME) != 0);
			// Milliseconds is a log flag, not a data point, so it has its own handler and is
			// absent from the arrays QCOM_LogUnitDataPointChecked matches against.
			logUnitMillisecondsCheckArray[unitNumber] = NewLogCheck(pointsGB, "Milliseconds", 330, 58, 150, unitNumber, QCOM_DLMillisecondsChecked, (checks & QCOM_DATA_LOG_MILLISECONDS) != 0);
			logUnitTransducerVoltageCheckArray[unitNumber] = NewLogCheck(pointsGB, "Transducer voltage", 330, 78, 150, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_VOLTAGE) != 0);
			logUnitTransducerAmperageCheckArray[unitNumber] = NewLogCheck(pointsGB, "Transducer current", 485, 18, 150, unitNumber, QCOM_LogUnitDataPointChecked, (points & QCOM_LOG_AMPERAGE) != 0);
			logUnitAllCheckArray[unitNumber] = NewLogCheck(pointsGB, "All data points", 485, 38, 150, unitNumber, QCOM_LogUnitDataPointChecked, allPoints);
			logUnitDefaultsCheckArray[unitNumber] = NewLogCheck(pointsGB, "Default data points", 485, 58, 150, unitNumber, QCOM_LogUnitDataPointChecked, defaultPoints);

			// the data log, its caption and how full it is
			Label captionLabel = NewLogLabel(window, "", 10, 170, 640);
			captionLabel.Height = 14;
			captionLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8, System.Drawing.FontStyle.Regular);
			logUnitCaptionLabelArray[unitNumber] = captionLabel;
			TextBox dataBox = new TextBox();
			dataBox.Location = new System.Drawing.Point(10, 186);
			dataBox.Size = new System.Drawing.Size(640, 250);
			dataBox.MaxLength = (int)unit.dataLogSize;
			dataBox.Multiline = true;
			dataBox.ReadOnly = true;
			dataBox.ScrollBars = ScrollBars.Vertical;
			dataBox.AcceptsReturn = true;
			dataBox.AcceptsTab = true;
			window.Controls.Add(dataBox);
			logUnitBoxArray[unitNumber] = dataBox;
			Label fullLabel = NewLogLabel(window, "0% Full", 10, 440, 48);
			fullLabel.Height = 14;
			logUnitPercentFullLabelArray[unitNumber] = fullLabel;
			ProgressBar fullBar = new ProgressBar();
			// The progress bar starts where the percent label ends, runs the rest of the data
			// box's width and counts from 0 to 100.
			fullBar.Location = new System.Drawing.Point(fullLabel.Right, fullLabel.Top);
			fullBar.Size = new System.Drawing.Size(dataBox.Width - fullLabel.Width, fullLabel.Height);
			fullBar.Minimum = 0;
			fullBar.Maximum = 100;
			fullBar.Value = 0;
			fullBar.Style = ProgressBarStyle.Continuous;
			window.Controls.Add(fullBar);
			logUnitPercentFullProgressArray[unitNumber] = fullBar;
			logUnitTimeLabelArray[unitNumber] = NewLogLabel(window, "", 10, 458, 640);

			GroupBox commentGB = NewLogGroupBox(window, "Insert a Comment in the Data Log", 10, 478, 640, 55);
			logUnitInsertCommentBoxArray[unitNumber] = NewLogBox(commentGB, 10, 22, 350);
			logUnitInsertCommentButtonArray[unitNumber] = NewLogButton(commentGB, "Insert", 370, 20, 80, unitNumber, QCOM_LogUnitInsertCommentButtonClicked);
			NewLogButton(commentGB, "Clear", 460, 20, 60, unitNumber, QCOM_LogUnitClearCommentButtonClicked);
			logUnitInsertCommentTimeStampCheckArray[unitNumber] = NewLogCheck(commentGB, "Time stamp", 530, 24, 100, unitNumber, QCOM_LogUnitCommentTimeStampChecked, (checks & QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP) != 0);

			// the options of the log, its display and its file
			GroupBox optionsGB = NewLogGroupBox(window, "Options", 660, 5, 220, 175);
			logUnitCountsInHexCheckArray[unitNumber] = NewLogCheck(optionsGB, "Counts in hex", 10, 18, 205, unitNumber, QCOM_DLCountsInHexChecked, (checks & QCOM_DATA_LOG_COUNTS_IN_HEX) != 0);
			logUnitDisplaySummaryCheckArray[unitNumber] = NewLogCheck(optionsGB, "Display summary", 10, 37, 205, unitNumber, QCOM_LogUnitDisplaySummaryChecked, (checks & QCOM_DATA_LOG_DISPLAY_SUMMARY) != 0);
			logUnitDisplayWrapCheckArray[unitNumber] = NewLogCheck(optionsGB, "Wrap the display", 10, 56, 205, unitNumber, QCOM_LogUnitWrapDisplayChecked, (checks & QCOM_DATA_LOG_DISPLAY_WRAP) != 0);
			logUnitDisplayCaptionAllCheckArray[unitNumber] = NewLogCheck(optionsGB, "Display caption in log", 10, 75, 205, unitNumber, QCOM_DisplayCaptionInLogChecked, (checks & QCOM_DATA_LOG_DISPLAY_CAPTIONS) != 0);
			logUnitEmbedCaptionCheckArray[unitNumber] = NewLogCheck(optionsGB, "Embed caption in file", 10, 94, 205, unitNumber, QCOM_EmbedCaptionInFileChecked, (checks & QCOM_DATA_LOG_EMBED_CAPTIONS) != 0);
			logUnitBothFileFormatsCheckArray[unitNumber] = NewLogCheck(optionsGB, "Log both CSV and Text formats", 10, 113, 205, unitNumber, QCOM_LogUnitBothFileFormatsChecked, (checks & QCOM_DATA_LOG_SAVE_BOTH_FORMATS) != 0);
			logUnitSaveLoggedDataImmediatelyCheckArray[unitNumber] = NewLogCheck(optionsGB, "Save logged data immediately", 10, 132, 205, unitNumber, QCOM_LogUnitSaveLoggedDataImmediatelyChecked, (checks & QCOM_DATA_LOG_SAVE_IMMEDIATELY) != 0);
			logUnitPrependEntryNumbersCheckArray[unitNumber] = NewLogCheck(optionsGB, "Prepend entry numbers", 10, 151, 205, unitNumber, QCOM_LogUnitPrependEntryNumbersChecked, (checks & QCOM_DATA_LOG_PREPEND_NUMBERS) != 0);

			// The auto-save pair and the append pair sit in separate group boxes, so choosing in
			// one pair does not uncheck the other.
			GroupBox autoSaveGB = NewLogGroupBox(window, "", 660, 190, 220, 44);
			logUnitAutoSaveRadioArray[unitNumber] = NewLogRadio(autoSaveGB, "Auto-save the data log", 2, 8, 180, unitNumber, QCOM_LogFileAutoSaveRadioSelected, autoSave);
			logUnitPromptRadioArray[unitNumber] = NewLogRadio(autoSaveGB, "Prompt to save the data log", 2, 26, 180, unitNumber, QCOM_LogFilePromptRadioSelected, !autoSave);
			GroupBox appendOverwriteGB = NewLogGroupBox(window, "", 660, 240, 220, 44);
			logUnitAppendRadioArray[unitNumber] = NewLogRadio(appendOverwriteGB, "Append the data log", 2, 8, 180, unitNumber, QCOM_LogFileAppendRadioSelected, append);
			logUnitOverwriteRadioArray[unitNumber] = NewLogRadio(appendOverwriteGB, "Over-write the data log", 2, 26, 180, unitNumber, QCOM_LogFileOverwriteRadioSelected, !append);
			logUnitAppendOverwriteGroupBoxArray[unitNumber] = appendOverwriteGB;

			Button closeButton = NewLogButton(window, "Close", 800, 508, 75, unitNumber, QCOM_LogUnitCloseWindow);
			// Escape closes the unit window through its Close button's handler.
			window.CancelButton = closeButton;
		}

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	//	starts logging the samples of a unit: its log gets a start stamp (and captions), and its first sample is number 1 on a cleared log
	private void QCOM_StartDataLoggingUnit(UnitInfo unit)
	{
		string functionName = "QCOM_StartDataLoggingUnit";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// Nothing happens when the unit is already logging (bit 0x2), so a second start keeps
			// the running start time and adds no stamp.
			if ((unit.dataLogFlags & 0x00000002) == 0)
			{
				// Sets bits 0x1 and 0x2 of the unit's log flags, then the general logging bit.
				unit.dataLogFlags |= 0x00000003;
				QCOM_GeneralInfo.logFlags |= 0x00000002;
				// A nonzero counter is kept, so restarting after a stop goes on numbering from
				// where the run stopped unless the log was cleared in between.
				if (unit.loggingStats.numberOfSamples == 0)
					unit.loggingStats.numberOfSamples = 1;
				// The start time and cumulative time are reset on every start; then the start
				// stamp is written and the buttons follow.
				unit.loggingStats.startTime = Module1.GetTickCount();
				unit.loggingStats.cumulative = 0;
				QCOM_StampDataLogStarted(unit);
				QCOM_LogUnitReflectLogging(unit);
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"    Data logging started for module {0}", unit.moduleSerialNumber);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
	}

	//	stops the logging (and sampling) of every logging unit, or starts it on every unit included in sampling
	private void QCOM_StartStopDataLoggingAll()
	{
		string functionName = "QCOM_StartStopDataLoggingAll";
		// The direction is read once from the general logging bit before the loop, since starting
		// or stopping a unit here can change that bit. When logging, only units that are logging
		// are passed on; otherwise only units with bit 0x800 of their flags are.
		bool logging = ((QCOM_GeneralInfo.logFlags & 0x00000002) != 0);

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
			{
				if (logging ? ((unit.dataLogFlags & 0x00000002) != 0) : ((unit.flags & 0x00000800) != 0))
					QCOM_StartStopDataLoggingUnit(unit);
			}
		}
		QCOM_UpdateGlobalObjects(0x007F007F);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	stops logging the samples of a unit: its log gets a stop stamp, and the summary of its samples when summaries are displayed
	private void QCOM_StopDataLoggingUnit(UnitInfo unit)
	{
		string functionName = "QCOM_StopDataLoggingUnit";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			if ((unit.dataLogFlags & 0x00000002) != 0)
			{
				// Only a logging unit is stopped, and the length of the run that ends is kept in
				// cumulative.
				unit.dataLogFlags &= ~0x00000002u;
				unit.loggingStats.cumulative = Module1.GetTickCount() - unit.loggingStats.startTime;
				// The general logging bit is cleared, then set again only if another valid unit is
				// still logging.
				QCOM_GeneralInfo.logFlags &= ~0x00000002u;
				for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
				{
					UnitInfo otherUnit = QCOM_UnitInfoArray[unitNumber];
					if ((otherUnit != null) && ((otherUnit.flags & 0x00000001) == 0x00000001) && ((otherUnit.dataLogFlags & 0x00000002) != 0))
						QCOM_GeneralInfo.logFlags |= 0x00000002;
				}
				// The stop stamp comes before the summary, and the summary is shown only in the
				// displays.
				QCOM_StampDataLogStopped(unit);
				if ((unit.dataLogFlags & QCOM_DATA_LOG_DISPLAY_SUMMARY) != 0)
					QCOM_LogUnitDisplaySummary(unit);
				QCOM_LogUnitReflectLogging(unit);
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"    Data logging stopped for module {0}", unit.moduleSerialNumber);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
	}

	//	toggles a general log flag, then gives every unit the unit flag as the general flag stands
	private void QCOM_ToggleGeneralLogFlagThenSetUnitFlags(uint generalFlag, uint unitFlag)
	{
		// XOR flips the general flag. Each valid unit then has the unit flag set or cleared to
		// match the flag's new state, whatever the unit had before, and its controls are
		// refreshed.
		QCOM_GeneralInfo.logFlags ^= generalFlag;
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
			{
				if ((QCOM_GeneralInfo.logFlags & generalFlag) != 0)
					unit.dataLogFlags |= unitFlag;
				else
					unit.dataLogFlags &= ~unitFlag;
				QCOM_LogUnitReflectFlags(unit);
			}
		}
		QCOM_LogReflectGeneralFlags();
	}

	//	toggles a unit log flag; the general flag is set when every unit has the unit flag
	private void QCOM_ToggleUnitLogFlagThenSetGeneralFlag(UnitInfo unit, uint generalFlag, uint unitFlag)
	{
		// Example: with two units, turning the flag on for the first while the second lacks it
		// leaves the general flag clear; turning it on for the second as well then sets it.
		unit.dataLogFlags ^= unitFlag;
		if (QCOM_EveryUnitHasFlag(1, unitFlag))
			QCOM_GeneralInfo.logFlags |= generalFlag;
		else
			QCOM_GeneralInfo.logFlags &= ~generalFlag;
		QCOM_LogUnitReflectFlags(unit);
		QCOM_LogReflectGeneralFlags();
	}

	//	File > (Don't) Save Unsaved Log Files on Exit: the general flags that keep the unsaved data logs and test results from being saved at exit
	private void QCOM_ToolStripLogFilesSaveDropDownClicked(object sender, EventArgs evt)
	{
		// A set bit 0x10000000 means unsaved logs are not saved on exit, as the event text says;
		// test flag 0x01000000 is set or cleared to match it.
		QCOM_GeneralInfo.logFlags ^= 0x10000000;
		if ((QCOM_GeneralInfo.logFlags & 0x10000000) != 0)
			QCOM_GeneralInfo.testFlags |= 0x01000000;
		else
			QCOM_GeneralInfo.testFlags &= ~0x01000000u;
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Unsaved log files will {0}be saved on exit", ((QCOM_GeneralInfo.logFlags & 0x10000000) != 0) ? "not " : "");
		QCOM_UpdateGlobalObjectsPerFlags();
	}
}
