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

	//	builds, hidden, the data log window of each valid unit and the All data-logging window with a tab per unit
	private void QCOM_SetUpAllDataLoggingWindows()
	{
		string functionName = "QCOM_SetUpAllDataLoggingWindows";
		UnitInfo unit;

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);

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

		loggingTabControl = new TabControl();
		loggingTabControl.Location = new System.Drawing.Point(10, 205);
		loggingTabControl.Size = new System.Drawing.Size(865, 280);
		logAllDataWindow.Controls.Add(loggingTabControl);

		logAllCloseButton = NewLogButton(logAllDataWindow, "Close", 800, 492, 75, null, QCOM_LogAllCloseWindow);
		logAllDataWindow.CancelButton = logAllCloseButton;

		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit == null) || ((unit.flags & 0x00000001) == 0))
				continue;
			uint checks = unit.dataLogFlags;
			uint points = unit.dataLogPoints;
			bool allPoints = ((points & QCOM_LOG_ALL_POINTS) == QCOM_LOG_ALL_POINTS);
			bool defaultPoints = (!allPoints && ((points & QCOM_LOG_ALL_POINTS) == QCOM_LOG_DEFAULT_POINTS) && ((checks & QCOM_DATA_LOG_MILLISECONDS) == 0));
			bool append = ((checks & QCOM_DATA_LOG_APPEND_FILES) != 0);
			bool autoSave = ((checks & QCOM_DATA_LOG_AUTO_SAVE) != 0);
			string startStopText = ((checks & 0x00000002) != 0) ? "Stop Logging" : "Start Logging";

			// the unit's tab in the All window, whose group box is built hidden
			QCOM_ConstructUnitLogTabInAllWindow(unit);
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
			logUnitPauseResumeButtonArray[unitNumber] = NewLogButton(window, logAllPauseResumeButton.Text, 140, 10, 120, unitNumber, QCOM_PauseResumeButtonClicked);
			logUnitClearButtonArray[unitNumber] = NewLogButton(window, "Clear Data Log", 270, 10, 120, unitNumber, QCOM_LogUnitClearDataButtonClicked);
			logUnitSnapshotDataButtonArray[unitNumber] = NewLogButton(window, "Snapshot Data Log", 400, 10, 120, unitNumber, QCOM_LogUnitSnapshotDataButtonClicked);
			logUnitSelectFileButtonArray[unitNumber] = NewLogButton(window, "Select Data Log File", 530, 10, 120, unitNumber, QCOM_LogUnitSelectDataLogFileButtonClicked);
			logUnitFileLabelArray[unitNumber] = NewLogLabel(window, "", 10, 42, 640);

			// the data points to log (the code has handlers only for the milliseconds)
			GroupBox pointsGB = NewLogGroupBox(window, "Data Points to Log", 10, 62, 640, 100);
			logUnitPressureCountCheckArray[unitNumber] = NewLogCheck(pointsGB, "Pressure counts", 10, 18, 160, unitNumber, null, (points & QCOM_LOG_PRESSURE_COUNT) != 0);
			logUnitTemperatureCountCheckArray[unitNumber] = NewLogCheck(pointsGB, "Temperature counts", 10, 38, 160, unitNumber, null, (points & QCOM_LOG_TEMPERATURE_COUNT) != 0);
			logUnitPressureFrequencyCheckArray[unitNumber] = NewLogCheck(pointsGB, "Pressure frequency", 10, 58, 160, unitNumber, null, (points & QCOM_LOG_PRESSURE_TO_FREQUENCY) != 0);
			logUnitTemperatureFrequencyCheckArray[unitNumber] = NewLogCheck(pointsGB, "Temperature frequency", 10, 78, 160, unitNumber, null, (points & QCOM_LOG_TEMPERATURE_TO_FREQUENCY) != 0);
			logUnitDefPressureCheckArray[unitNumber] = NewLogCheck(pointsGB, "Default pressure", 175, 18, 150, unitNumber, null, (points & QCOM_LOG_PRESSURE_DEFAULT) != 0);
			logUnitAltPressureCheckArray[unitNumber] = NewLogCheck(pointsGB, "Alternate pressure", 175, 38, 150, unitNumber, null, (points & QCOM_LOG_PRESSURE_ALTERNATE) != 0);
			logUnitDefTemperatureCheckArray[unitNumber] = NewLogCheck(pointsGB, "Default temperature", 175, 58, 150, unitNumber, null, (points & QCOM_LOG_TEMPERATURE_DEFAULT) != 0);
			logUnitAltTemperatureCheckArray[unitNumber] = NewLogCheck(pointsGB, "Alternate temperature", 175, 78, 150, unitNumber, null, (points & QCOM_LOG_TEMPERATURE_ALTERNATE) != 0);
			logUnitDateStampCheckArray[unitNumber] = NewLogCheck(pointsGB, "Date stamp", 330, 18, 150, unitNumber, null, (points & QCOM_LOG_DATE) != 0);
			logUnitTimeStampLogCheckArray[unitNumber] = NewLogCheck(pointsGB, "Time stamp", 330, 38, 150, unitNumber, null, (points & QCOM_LOG_TIME) != 0);
			logUnitMillisecondsCheckArray[unitNumber] = NewLogCheck(pointsGB, "Milliseconds", 330, 58, 150, unitNumber, QCOM_DLMillisecondsChecked, (checks & QCOM_DATA_LOG_MILLISECONDS) != 0);
			logUnitTransducerVoltageCheckArray[unitNumber] = NewLogCheck(pointsGB, "Transducer voltage", 330, 78, 150, unitNumber, null, (points & QCOM_LOG_VOLTAGE) != 0);
			logUnitTransducerAmperageCheckArray[unitNumber] = NewLogCheck(pointsGB, "Transducer current", 485, 18, 150, unitNumber, null, (points & QCOM_LOG_AMPERAGE) != 0);
			logUnitAllCheckArray[unitNumber] = NewLogCheck(pointsGB, "All data points", 485, 38, 150, unitNumber, null, allPoints);
			logUnitDefaultsCheckArray[unitNumber] = NewLogCheck(pointsGB, "Default data points", 485, 58, 150, unitNumber, null, defaultPoints);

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

			GroupBox autoSaveGB = NewLogGroupBox(window, "", 660, 190, 220, 44);
			logUnitAutoSaveRadioArray[unitNumber] = NewLogRadio(autoSaveGB, "Auto-save the data log", 2, 8, 180, unitNumber, QCOM_LogFileAutoSaveRadioSelected, autoSave);
			logUnitPromptRadioArray[unitNumber] = NewLogRadio(autoSaveGB, "Prompt to save the data log", 2, 26, 180, unitNumber, QCOM_LogFilePromptRadioSelected, !autoSave);
			GroupBox appendOverwriteGB = NewLogGroupBox(window, "", 660, 240, 220, 44);
			logUnitAppendRadioArray[unitNumber] = NewLogRadio(appendOverwriteGB, "Append the data log", 2, 8, 180, unitNumber, QCOM_LogFileAppendRadioSelected, append);
			logUnitOverwriteRadioArray[unitNumber] = NewLogRadio(appendOverwriteGB, "Over-write the data log", 2, 26, 180, unitNumber, QCOM_LogFileOverwriteRadioSelected, !append);
			logUnitAppendOverwriteGroupBoxArray[unitNumber] = appendOverwriteGB;

			Button closeButton = NewLogButton(window, "Close", 800, 508, 75, unitNumber, QCOM_LogUnitCloseWindow);
			window.CancelButton = closeButton;
		}

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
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
