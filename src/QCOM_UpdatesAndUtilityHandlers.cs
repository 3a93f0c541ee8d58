/*
 * Keeps the main form's controls in step with program state and writes timestamped lines to the
 * error and event logs. The update methods read shared state and set Enabled, Visible, Checked or
 * Text on controls. That state is the QCOM_GeneralInfo flags and paths, the Module1 switches, and
 * each UnitInfo's flags. Per-unit controls sit in arrays indexed by the unit's number.
 * QCOM_URLExists probes a URL with a HEAD request. The Util button handlers either record an event
 * and hand off to a prompt-and-convert or display routine, or, on mouse-enter, pass a hint to
 * QCOM_UpdateStatusLine.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form
{

    /// <summary>
    /// Enables each "delete all" sub-item of the toolbar drop-down only when the log directory
    /// holds files it would act on, then enables the drop-down itself if any sub-item ended up
    /// enabled. QCOM_EnableDeleteLogFilesButton collects that result across the five independent
    /// blocks. A sub-button that is null is skipped and never contributes to it.
    /// </summary>
    private void QCOM_UpdateDeleteLogFilesDropDown()
    {
        var QCOM_DataDirectory = default(string);
        bool QCOM_EnableDeleteLogFilesButton = false;

        // Get the output data directory path
        QCOM_DataDirectory = QCOM_GeneralInfo.logDirectory + @"/";

        // Update the controls
        if (deleteAllDataLogFilesTSButton is object)
        {
            // Either plain data logs or snapshot logs in .log form are enough to enable the item;
            // the snapshot pattern is only checked when no data log matched.
            if (!(Directory.GetFiles(QCOM_DataDirectory, @"QCOM-DataLog-*.log") is null) && Directory.GetFiles(QCOM_DataDirectory, @"QCOM-DataLog-*.log").Length != 0)
            {
                deleteAllDataLogFilesTSButton.Enabled = true;
            }
            else if (!(Directory.GetFiles(QCOM_DataDirectory, @"QCOM-SnapshotLog-*.log") is null) && Directory.GetFiles(QCOM_DataDirectory, @"QCOM-SnapshotLog-*.log").Length != 0)
            {
                deleteAllDataLogFilesTSButton.Enabled = true;
            }
            else
            {
                deleteAllDataLogFilesTSButton.Enabled = false;
            }

            // Enable the sub-menu item based on whether or not there are any
            // data log files in the log directory
            if (deleteAllDataLogFilesTSButton.Enabled)
            {
                QCOM_EnableDeleteLogFilesButton = true;
            }
        }

        // Mirrors the .log block above, but matches the .csv variants of data and snapshot logs.
        if (deleteAllDataCSVFilesTSButton is object)
        {
            // Enable the menu item if the directory exists and contains CSV-formatted data log files
            if (!(Directory.GetFiles(QCOM_DataDirectory, @"QCOM-DataLog-*.csv") is null) && Directory.GetFiles(QCOM_DataDirectory, @"QCOM-DataLog-*.csv").Length != 0)
            {
                deleteAllDataCSVFilesTSButton.Enabled = true;
            }
            else if (!(Directory.GetFiles(QCOM_DataDirectory, @"QCOM-SnapshotLog-*.csv") is null) && Directory.GetFiles(QCOM_DataDirectory, @"QCOM-SnapshotLog-*.csv").Length != 0)
            {
                deleteAllDataCSVFilesTSButton.Enabled = true;
            }
            else
            {
                deleteAllDataCSVFilesTSButton.Enabled = false;
            }

            // Enable the sub-menu item based on whether or not there are any
            // CSV-formatted data log files in the directory
            if (deleteAllDataCSVFilesTSButton.Enabled)
            {
                QCOM_EnableDeleteLogFilesButton = true;
            }
        }
        // Test results use a single filename pattern, so there is no fallback check here.
        if (deleteAllTestResultsFilesTSButton is object)
        {
            // Enable the menu item if the directory exists and contains Test Result log files
            if (!(Directory.GetFiles(QCOM_DataDirectory, "QCOM-TestResults-*.log") is null) && Directory.GetFiles(QCOM_DataDirectory, "QCOM-TestResults-*.log").Length != 0)
            {
                deleteAllTestResultsFilesTSButton.Enabled = true;
            }
            else
            {
                deleteAllTestResultsFilesTSButton.Enabled = false;
            }

            // Enable the sub-menu item based on whether or not there are any
            // Test Result log files in the directory
            if (deleteAllTestResultsFilesTSButton.Enabled)
            {
                QCOM_EnableDeleteLogFilesButton = true;
            }
        }
        if (deleteAllEventLogFilesTSButton is object)
        {
            // Enable the menu item if the directory exists and contains other event log files
            var QCOM_EventFilenames = Directory.GetFiles(QCOM_DataDirectory, "QCOM-EventLog-*.log");
            // Starts false, so an empty result array leaves the item disabled.
            var QCOM_OtherEventLogFilesFound = default(bool);
            if (QCOM_EventFilenames is object)
            {
                int i;
                for (i = 0; i < QCOM_EventFilenames.Length; i++)
                {
                    // The full path of each match is compared, ignoring case, with the event log
                    // currently being written. The first file that is not that log sets the flag.
                    // If the only match is the active log, the loop ends without a mismatch and
                    // the item stays disabled.
                    if (string.Compare(QCOM_EventFilenames[i], QCOM_GeneralInfo.eventLogPath, true) != 0)
                    {
                        QCOM_OtherEventLogFilesFound = true;
                        break;
                    }
                }
            }

            // Update the button state and record for later
            deleteAllEventLogFilesTSButton.Enabled = QCOM_OtherEventLogFilesFound;
            if (QCOM_OtherEventLogFilesFound)
            {
                QCOM_EnableDeleteLogFilesButton = true;
            }
        }
        if (deleteAllErrorLogFilesTSButton is object)
        {
            // Enable the menu item if the directory exists and contains other error log files
            var QCOM_ErrorFilenames = Directory.GetFiles(QCOM_DataDirectory, "QCOM-ErrorLog-*.log");
            var QCOM_OtherErrorLogFilesFound = false;
            if (QCOM_ErrorFilenames is object)
            {
                int i;
                for (i = 0; i < QCOM_ErrorFilenames.Length; i++)
                {
                    // Same rule as the event logs: only an error log other than the active
                    // errorLogPath counts toward enabling the item.
                    if (string.Compare(QCOM_ErrorFilenames[i], QCOM_GeneralInfo.errorLogPath, true) != 0)
                    {
                        QCOM_OtherErrorLogFilesFound = true;
                        break;
                    }
                }
            }

            // Update the button state and record for later
            deleteAllErrorLogFilesTSButton.Enabled = QCOM_OtherErrorLogFilesFound;
            if (QCOM_OtherErrorLogFilesFound)
            {
                QCOM_EnableDeleteLogFilesButton = true;
            }
        }

        // Update the drop-down button on the toolbar
        if (deleteAllLogFilesTSButton is object)
        {
            // True only if at least one of the sub-items above was present and found matching
            // files.
            deleteAllLogFilesTSButton.Enabled = QCOM_EnableDeleteLogFilesButton;
        }
    }

    /// <summary>
    /// Appends one timestamped line to the error log, but only while general-flag bit 0x00004000 is
    /// set and the description is non-empty. Otherwise the call does nothing.
    /// </summary>
    private void QCOM_UpdateErrorLog(string descriptionString)
    {
        // Prefix for each continuation line, so later lines of a multi-line description are
        // indented under the timestamp column rather than starting at the margin.
        string NLSpaceString = Environment.NewLine + "                     :     ";
        string QCOM_TempString;
        DateTime QCOM_TimeNow;
        string QCOM_ValidDescriptionString;
        StreamWriter QCOM_LogFile;

        // Get the current time
        QCOM_TimeNow = DateTime.Now;

        // Skip if we aren't actively recording errors
        if ((QCOM_GeneralInfo.flags & 0x00004000u) != 0u)
        {
            // Continue if this is an actual record
            if (descriptionString is object && descriptionString.Length != 0)
            {
                // Set up the description
                descriptionString = descriptionString.Replace("\n", Environment.NewLine);
                // Every embedded line break, after the bare "\n" characters have been normalized,
                // is followed by the indent prefix. Single-line text passes through unchanged.
                if (descriptionString.Contains(Environment.NewLine))
                {
                    QCOM_ValidDescriptionString = descriptionString.Replace(Environment.NewLine, NLSpaceString);
                }
                else
                {
                    QCOM_ValidDescriptionString = descriptionString;
                }
                // Day, hour, minute and second are zero-padded to two digits: hour 9 prints as
                // "09". The month name is taken from QCOM_MonthStringArray indexed by
                // DateTime.Month, which runs from 1 to 12.
                QCOM_TempString = string.Format("{0:D2} {1} {2:D4} {3:D2}:{4:D2}:{5:D2} : {6}", QCOM_TimeNow.Day, QCOM_MonthStringArray[QCOM_TimeNow.Month], QCOM_TimeNow.Year, QCOM_TimeNow.Hour, QCOM_TimeNow.Minute, QCOM_TimeNow.Second, QCOM_ValidDescriptionString);

                // Add the contents to the error log file
                QCOM_LogFile = File.AppendText(QCOM_GeneralInfo.errorLogPath);
                if (QCOM_LogFile is object)
                {
                    QCOM_LogFile.WriteLine(QCOM_TempString);
                    // The writer is closed after each line. File.AppendText creates the file if
                    // needed, and every call reopens it instead of keeping it open between
                    // entries.
                    QCOM_LogFile.Close();
                }
            }
        }
    }

    /// <summary>
    /// Same formatting and append steps as QCOM_UpdateErrorLog. This one is gated on general-flag
    /// bit 0x00000020 and writes to eventLogPath instead.
    /// </summary>
    private void QCOM_UpdateEventLog(string descriptionString)
    {
        string QCOM_TempString;
        DateTime QCOM_TimeNow;
        string QCOM_ValidDescriptionString;
        StreamWriter QCOM_LogFile;

        // Get the current time
        QCOM_TimeNow = DateTime.Now;

        // Skip if we aren't actively recording events
        if ((QCOM_GeneralInfo.flags & 0x00000020u) != 0u)
        {
            // Continue if this is an actual record
            if (descriptionString is object && descriptionString.Length != 0)
            {
                // Set up the description
                descriptionString = descriptionString.Replace("\n", Environment.NewLine);
                if (descriptionString.Contains(Environment.NewLine))
                {
                    string NLSpaceString = Environment.NewLine + "                     :     ";
                    QCOM_ValidDescriptionString = descriptionString.Replace(Environment.NewLine, NLSpaceString);
                }
                else
                {
                    QCOM_ValidDescriptionString = descriptionString;
                }
                QCOM_TempString = string.Format("{0:D2} {1} {2:D4} {3:D2}:{4:D2}:{5:D2} : {6}", QCOM_TimeNow.Day, QCOM_MonthStringArray[QCOM_TimeNow.Month], QCOM_TimeNow.Year, QCOM_TimeNow.Hour, QCOM_TimeNow.Minute, QCOM_TimeNow.Second, QCOM_ValidDescriptionString);

                // Add the contents to the event log file
                QCOM_LogFile = File.AppendText(QCOM_GeneralInfo.eventLogPath);
                if (QCOM_LogFile is object)
                {
                    QCOM_LogFile.WriteLine(QCOM_TempString);
                    QCOM_LogFile.Close();
                }
            }
        }
    }

    /// <summary>
    /// Shows the unit's firmware string in its readout label when the unit exists and general-flag
    /// bit 0x00000100 is set. A null unit is only recorded as an event; nothing on screen changes.
    /// </summary>
    private void QCOM_UpdateFirmwareDisplays(UnitInfo unit)
    {
        const string kFunctionName = "QCOM_UpdateFirmwareDisplays";

        // Validate input

        if (unit is object)
        {
            // Keep track of the unit number to make the code more readable
            var QCOM_Unit = unit.unitNumber;

            // Continue only if this unit is actually connected
            if ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
            {

                // Update the firmware version for this unit
                if ((QCOM_GeneralInfo.flags & 0x00000100u) != 0u)
                {
                    // The label array is indexed by unitNumber, so it must have an entry for every
                    // unit number in use.
                    readoutFirmwareInfoLabelArray[(int)QCOM_Unit].Text = "Firmware ID and Version: " + unit.firmwareString;
                }
            }
        }
        else
        {
            // Record the invalid input error and return
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with an invalid unit pointer", kFunctionName);
        }
    }

    /// <summary>
    /// Re-applies a unit's flags to its per-unit controls on the readout, logging, expert and
    /// testing areas. It does nothing for a null or non-existent unit. The verbose/detailed event
    /// records bracket the work.
    /// </summary>
    private void QCOM_UpdateGlobalUnitObjectsPerFlags(UnitInfo unit)
    {
        const string kFunctionName = "QCOM_UpdateGlobalUnitObjectsPerFlags";
        uint QCOM_Unit;

        // Continue only if the unit object is valid
        if (unit is object && (unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
        {
            QCOM_Unit = unit.unitNumber;
            QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", kFunctionName, QCOM_Unit);
            // Readout controls are refreshed first, by the separate QCOM_ReadoutReflectUnitFlags
            // routine.
            QCOM_ReadoutReflectUnitFlags(unit);

            // Update the Logging GUI to match the status of this unit

            // The logAllPercentFullLabel & logAllPercentFullProgress are visible
            // unless this unit is a Virtual transducer
            if ((QCOM_GeneralInfo.flags & 0x80000000u) != 0u && (unit.dataLogFlags & 0x00100000u) == 0u)
            {
                // All four percent-full indicators are shown only when general-flag bit 0x80000000
                // is set and the unit's dataLogFlags bit 0x00100000 is clear.
                logUnitPercentFullLabelArray[(int)QCOM_Unit].Visible = true;
                logUnitPercentFullProgressArray[(int)QCOM_Unit].Visible = true;
                logAllPercentFullLabelArray[(int)QCOM_Unit].Visible = true;
                logAllPercentFullProgressArray[(int)QCOM_Unit].Visible = true;
            }
            else
            {
                logUnitPercentFullLabelArray[(int)QCOM_Unit].Visible = false;
                logUnitPercentFullProgressArray[(int)QCOM_Unit].Visible = false;
                logAllPercentFullLabelArray[(int)QCOM_Unit].Visible = false;
                logAllPercentFullProgressArray[(int)QCOM_Unit].Visible = false;
            }

            // Update the GUI to match the aggregation status for each unit
            if ((unit.flags & 0x20000000u) != 0u)
            {
                // The check box mirrors unit flag bit 0x20000000 directly.
                expertSendTransducerReadingsCheckArray[(int)QCOM_Unit].Checked = true;
            }
            else
            {
                expertSendTransducerReadingsCheckArray[(int)QCOM_Unit].Checked = false;
            }
            // The send-readings controls are usable only when a text-message number or an e-mail
            // address has been entered. With both boxes empty they are disabled, whatever the
            // check state.
            if (expertTextMessageToNumberBox.Text is object && expertTextMessageToNumberBox.Text.Length != 0 || expertEmailMessageToAddressBox.Text is object && expertEmailMessageToAddressBox.Text.Length != 0)
            {
                expertSendTransducerReadingsCheckArray[(int)QCOM_Unit].Enabled = true;
                expertSendEveryLabelArray[(int)QCOM_Unit].Enabled = true;
                expertSendEveryBoxArray[(int)QCOM_Unit].Enabled = true;
                expertSendEveryMinutesLabelArray[(int)QCOM_Unit].Enabled = true;
                expertSendEveryMinutesRemainingLabelArray[(int)QCOM_Unit].Enabled = true;
            }
            else
            {
                expertSendTransducerReadingsCheckArray[(int)QCOM_Unit].Enabled = false;
                expertSendEveryLabelArray[(int)QCOM_Unit].Enabled = false;
                expertSendEveryBoxArray[(int)QCOM_Unit].Enabled = false;
                expertSendEveryMinutesLabelArray[(int)QCOM_Unit].Enabled = false;
                expertSendEveryMinutesRemainingLabelArray[(int)QCOM_Unit].Enabled = false;
            }

            // Update the Testing GUI to match the test interval for each unit
            if ((QCOM_GeneralInfo.testFlags & 0x00000010u) != 0u)
            {
                // Visibility of the four per-unit test check boxes follows testFlags bit
                // 0x00000010, which is shared across all units.
                testingAllTransducerCheckArray[(int)QCOM_Unit].Visible = true;
                testingXDCommCheckArray[(int)QCOM_Unit].Visible = true;
                testingXDIntegrityCheckArray[(int)QCOM_Unit].Visible = true;
                testingXDMemoryCheckArray[(int)QCOM_Unit].Visible = true;
            }
            else
            {
                testingAllTransducerCheckArray[(int)QCOM_Unit].Visible = false;
                testingXDCommCheckArray[(int)QCOM_Unit].Visible = false;
                testingXDIntegrityCheckArray[(int)QCOM_Unit].Visible = false;
                testingXDMemoryCheckArray[(int)QCOM_Unit].Visible = false;
            }
            QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", kFunctionName);
        }
    }

    /// <summary>
    /// Copies the global message and event-log switches from Module1 onto the expert check boxes
    /// and the event-log toolbar buttons. The "All Events" button offers "Start" only when basic,
    /// verbose and detailed recording are all off; test-event recording does not affect its label.
    /// </summary>
    private void QCOM_UpdateMessageChecks()
    {
        expertDetailedMessagesCheck.Checked = Module1.QCOM_DetailedMessagesEnabled;
        expertBasicMessagesCheck.Checked = Module1.QCOM_BasicMessagesEnabled;
        expertDLLMessagesCheck.Checked = Module1.QD_DLLMessagesEnabled != 0;
        expertErrorMessagesCheck.Checked = Module1.QCOM_ErrorMessagesEnabled;
        expertExpMessagesCheck.Checked = Module1.QCOM_ExpMessagesEnabled;
        expertVerboseMessagesCheck.Checked = Module1.QCOM_VerboseMessagesEnabled;
        // Reset is enabled if any one of the six message categories is on, and disabled once all
        // are off.
        expertResetMessagesButton.Enabled = Module1.QCOM_DetailedMessagesEnabled || Module1.QCOM_BasicMessagesEnabled || Module1.QD_DLLMessagesEnabled != 0 || Module1.QCOM_ErrorMessagesEnabled || Module1.QCOM_ExpMessagesEnabled || Module1.QCOM_VerboseMessagesEnabled;
        expertStackTraceCheck.Checked = Module1.QCOM_StackTracesEnabled;
        expertProgramIntervalCheck.Checked = Module1.QCOM_ProgramIntervalEnabled;
        expertSendTextErrorMessageCheck.Checked = Module1.QCOM_SendTextErrorMessagesEnabled;
        // Error messages by text or e-mail can only be toggled when the matching destination box
        // is non-empty.
        expertSendTextErrorMessageCheck.Enabled = expertTextMessageToNumberBox.Text is object && expertTextMessageToNumberBox.Text.Length != 0;
        expertSendEmailErrorMessageCheck.Checked = Module1.QCOM_SendEmailErrorMessagesEnabled;
        expertSendEmailErrorMessageCheck.Enabled = expertEmailMessageToAddressBox.Text is object && expertEmailMessageToAddressBox.Text.Length != 0;
        expertExperimentsCheck.Checked = Module1.QCOM_ExperimentsEnabled;
        expertExperimentalButton.Visible = Module1.QCOM_ExperimentsEnabled;
        expertHaltOperationsOnErrorsCheck.Checked = Module1.QCOM_HaltOperationsOnErrors;
        expertExperimentNumberBox.Visible = Module1.QCOM_ExperimentsEnabled;
        expertExperimentsButton.Visible = Module1.QCOM_ExperimentsEnabled;

        // Update the event log controls
        eventLogAllTSButton.Text = !Module1.QCOM_EventLogBasicEnabled && !Module1.QCOM_EventLogVerboseEnabled && !Module1.QCOM_EventLogDetailedEnabled ? "Start Recording All Events" : "Stop Recording All Events";
        eventLogBasicTSButton.Text = Module1.QCOM_EventLogBasicEnabled ? "Stop Recording Basic Events" : "Start Recording Basic Events";
        eventLogVerboseTSButton.Text = Module1.QCOM_EventLogVerboseEnabled ? "Stop Recording Verbose Events" : "Start Recording Verbose Events";
        eventLogDetailedTSButton.Text = Module1.QCOM_EventLogDetailedEnabled ? "Stop Recording Detailed Events" : "Start Recording Detailed Events";
        eventLogTestTSButton.Text = Module1.QCOM_EventLogTestEnabled ? "Stop Recording Test Events" : "Start Recording Test Events";
        // The log viewer button needs a recorded most-recent event log path; a null or empty path
        // disables it.
        if (QCOM_GeneralInfo.mostRecentEventLogPath is object && QCOM_GeneralInfo.mostRecentEventLogPath.Length != 0)
        {
            displayEventLogTSButton.Enabled = true;
        }
        else
        {
            displayEventLogTSButton.Enabled = false;
        }
    }

    /// <summary>
    /// Sets the status-strip text, but only while general-flag bit 0x00000010 is set; otherwise the
    /// call is ignored. A null or empty string clears the label.
    /// </summary>
    private void QCOM_UpdateStatusLine(string statusString)
    {
        // Only update if we're configured to respond to Window Redraw events
        if ((QCOM_GeneralInfo.flags & 0x00000010u) != 0u)
        {
            // The only valid string should be a ready to be displayed line of text
            if (statusString is object && statusString.Length != 0)
            {
                homeStatusLineTSSLabel.Text = statusString;
                // Forces the strip to repaint now, so the text shows even if the UI thread stays
                // busy before its next paint.
                homeStatusStrip.Update();
            }
            else
            {

                // Use an empty line if we have no text to display
                homeStatusLineTSSLabel.Text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Refreshes one existing unit's readout boxes: pressure and temperature, their frequencies,
    /// and voltage and amperage. It also updates the graph window for that unit, then records the
    /// displayed values as a detailed event.
    /// </summary>
    private void QCOM_UpdateReadout(UnitInfo unit)
    {
        const string kFunctionName = "QCOM_UpdateReadout";
        uint QCOM_Unit;
        double QCOM_PressureFrequency;
        string QCOM_RawDisplayFormatString;
        double QCOM_TemperatureFrequency;

        // Continue only if the unit object is valid
        if (unit is object && (unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
        {
            // unitNumber indexes every readout array below.
            QCOM_Unit = unit.unitNumber;

            // Check for raw display flags
            if ((unit.flags & 0x00010000u) != 0u)
            {

                // In the case of raw display, we'll use the same units for both temperature and
                // pressure displays but will have to process pressure as a special case

                // Test to see if we need to report in hex
                if ((unit.flags & 0x00020000u) != 0u)
                {
                    // With raw hex display on, counts appear as eight zero-padded hex digits: a
                    // count of 255 shows as "0x000000FF". Pressure and temperature share the same
                    // format.
                    QCOM_RawDisplayFormatString = "0x{0:X8}";
                }
                else
                {
                    // Decimal raw display prints the count with no padding; 255 shows as "255".
                    QCOM_RawDisplayFormatString = "{0:D}";
                }
                readoutPressureBoxArray[(int)QCOM_Unit].Text = string.Format(QCOM_RawDisplayFormatString, unit.pressureCount);
                readoutTemperatureBoxArray[(int)QCOM_Unit].Text = string.Format(QCOM_RawDisplayFormatString, unit.temperatureCount);
            }
            else
            {

                // Update the pressure and temperature readings associated with the current
                // standard units selected in the display
                readoutPressureBoxArray[(int)QCOM_Unit].Text = string.Format(QCOM_PrecisionFormatString, QCOM_GetPressureValue(unit, Module1.QCOM_CurrentPressureUnits));
                // In normal mode, values are converted to the currently selected pressure and
                // temperature units, then formatted with the shared precision format string.
                readoutTemperatureBoxArray[(int)QCOM_Unit].Text = string.Format(QCOM_PrecisionFormatString, QCOM_GetTemperatureValue(unit, Module1.QCOM_CurrentTemperatureUnits));
            }

            // Update the graphing display as needed
            QCOM_GraphingUpdateDisplayWindow(unit);
            // Frequency is the raw count times the calculation timebase constant, and is shown to
            // three decimal places. It is computed the same way in raw and converted modes.
            QCOM_PressureFrequency = unit.pressureCount * QCOM_TIMEBASE_PERIOD_FOR_CALC;
            QCOM_TemperatureFrequency = unit.temperatureCount * QCOM_TIMEBASE_PERIOD_FOR_CALC;
            readoutPressureFrequencyBoxArray[(int)QCOM_Unit].Text = string.Format("{0:F3}", QCOM_PressureFrequency);
            readoutTemperatureFrequencyBoxArray[(int)QCOM_Unit].Text = string.Format("{0:F3}", QCOM_TemperatureFrequency);
            readoutVoltageBoxArray[(int)QCOM_Unit].Text = string.Format("{0:F2}", unit.transducerVoltage);
            readoutAmperageBoxArray[(int)QCOM_Unit].Text = string.Format("{0:F2}", unit.transducerAmperage);
            // The logged values are read back from the text boxes, so they match exactly what was
            // displayed.
            QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) : Pres = {2} and Temp = {3}", kFunctionName, QCOM_Unit, readoutPressureBoxArray[(int)QCOM_Unit].Text, readoutTemperatureBoxArray[(int)QCOM_Unit].Text);
        }
    }

    /// <summary>
    /// Returns true only when a HEAD request to URL gets a 200 OK response. Entry and the found or
    /// not-found outcome are recorded as events. Only WebException is caught; other exceptions from
    /// creating or sending the request reach the caller.
    /// </summary>
    private bool QCOM_URLExists(string URL)
    {
        var Result = false;
        const string kFunctionName = "QCOM_URLExists";
        HttpWebRequest QCOM_HTTPRequest;
        HttpWebResponse QCOM_HTTPResponse;
        string QCOM_Found;

        // Record the entry
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", kFunctionName);

        // Wrap in error handling
        try
        {

            // Set up the HTTP web request
            QCOM_HTTPRequest = WebRequest.Create(URL) as HttpWebRequest;
            // A URL whose scheme does not produce an HttpWebRequest fails the as-cast and yields
            // null, so the result stays false without a request being sent.
            if (QCOM_HTTPRequest is object)
            {
                // HEAD asks only for the response headers, so the resource body is not downloaded.
                QCOM_HTTPRequest.Method = "HEAD";

                // Connect to get the response
                QCOM_HTTPResponse = QCOM_HTTPRequest.GetResponse() as HttpWebResponse;
                if (QCOM_HTTPResponse is object)
                {
                    if (QCOM_HTTPResponse.StatusCode == HttpStatusCode.OK)
                    {
                        Result = true;
                        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Found {0}", URL);
                    }
                    // Disposing the response releases its connection, which is needed before
                    // further requests reuse it.
                    QCOM_HTTPResponse.Dispose();
                }
            }
        }
        catch (WebException ex)
        {
            // GetResponse throws WebException for error statuses such as 404, and for connection
            // failures. The caller sees a modal error and a false result rather than an exception.
            QCOM_RecordAndModalErrorEvent("{0} for {1} failed\nException: {2}", kFunctionName, URL, ex.Message);
        }
        // Result is still false here after a WebException or a non-200 status.
        if (Result)
        {
            QCOM_Found = "Found";
        }
        else
        {
            QCOM_Found = "Not Found";
        }
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded, returning {1}", kFunctionName, QCOM_Found);
        return Result;
    }

    /// <summary>
    /// Records the click, then hands off to QCOM_ConvertNativeCoefficientFileSet, which does the
    /// prompting and conversion.
    /// </summary>
    private void QCOM_UtilConvertNativeCoefficientFileSetButtonClicked(object sender, EventArgs evt)
    {

        // Start an event record
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Convert Native Coefficient File Set button clicked");

        // Prompt for and convert a set of native coefficient files to a hex file
        QCOM_ConvertNativeCoefficientFileSet();
    }

    /// <summary>
    /// Hover hint for the native coefficient conversion button; QCOM_UpdateStatusLine applies it
    /// only when its flag allows.
    /// </summary>
    private void QCOM_UtilConvertNativeCoefficientFileSetButtonMouseEntered(object sender, EventArgs evt)
    {
        QCOM_UpdateStatusLine("Converts a set of native (.crf / .crt) coefficient data files into a hex file");
    }

    /// <summary>
    /// Records the click, then delegates to QCOM_LogPromptAndConvertCSVToDataLogFormat.
    /// </summary>
    private void QCOM_UtilConvertCSVToDataLogButtonClicked(object sender, EventArgs evt)
    {

        // Start an event record
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Convert CSV to Data Log button clicked");

        // Prompt for and convert a CSV-formatted data file to a standard data log
        QCOM_LogPromptAndConvertCSVToDataLogFormat();
    }

    /// <summary>
    /// Hover hint for CSV-to-data-log conversion.
    /// </summary>
    private void QCOM_UtilConvertCSVToDataLogButtonMouseEntered(object sender, EventArgs evt)
    {
        QCOM_UpdateStatusLine("Converts a CSV-formatted text file into a new file with a QCOM Data Log format");
    }

    /// <summary>
    /// Records the click, then delegates to QCOM_LogPromptAndConvertDataLogToCSVFormat.
    /// </summary>
    private void QCOM_UtilConvertDataLogToCSVButtonClicked(object sender, EventArgs evt)
    {

        // Start an event record
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Convert Data Log to CSV button clicked");

        // Prompt for and convert a QCOM Data Log to a CSV-formatted file
        QCOM_LogPromptAndConvertDataLogToCSVFormat();
    }

    /// <summary>
    /// Hover hint for data-log-to-CSV conversion.
    /// </summary>
    private void QCOM_UtilConvertDataLogToCSVButtonMouseEntered(object sender, EventArgs evt)
    {
        QCOM_UpdateStatusLine("Converts a data log text file into a new file with a CSV format");
    }

    /// <summary>
    /// Hover hint for the all-units logging button.
    /// </summary>
    private void QCOM_UtilLogAllDisplayButtonMouseEntered(object sender, EventArgs evt)
    {
        QCOM_UpdateStatusLine("Presents general data logging controls for all units");
    }

    /// <summary>
    /// Names the unit's transducer serial number in the hover hint when the button's unit exists;
    /// otherwise it falls back to the generic phrase.
    /// </summary>
    private void QCOM_UtilLogUnitDisplayButtonMouseEntered(object sender, EventArgs evt)
    {
        // Tag must hold a boxed uint; unboxing any other type, an int included, throws
        // InvalidCastException.
        uint QCOM_Unit = (uint)((Button)sender).Tag;
        UnitInfo unit;
        string QCOM_TransducerString = "this transducer";
        // Accepts unit numbers 0 through QCOM_MAX_UNIT_NUM inclusive. Being unsigned, the number
        // can't be negative, so the array needs QCOM_MAX_UNIT_NUM + 1 slots.
        if (QCOM_Unit <= QCOM_MAX_UNIT_NUM)
        {
            if (QCOM_UnitInfoArray[(int)QCOM_Unit] is object)
            {
                unit = QCOM_UnitInfoArray[(int)QCOM_Unit];
                if ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
                {
                    // Only reached when the slot is non-null and the unit's exists flag is set; an
                    // empty slot keeps the fallback wording.
                    QCOM_TransducerString = "transducer " + unit.transducerSerialNumber;
                }
            }
        }
        QCOM_UpdateStatusLine("Presents detailed data logging controls for " + QCOM_TransducerString);
    }

    /// <summary>
    /// Opens the coefficient check display for the button's unit once the unit number, slot and
    /// exists flag all check out. Any failed check falls through to an error event instead.
    /// </summary>
    private void QCOM_UtilDisplayTCCheckButtonClicked(object sender, EventArgs evt)
    {
        uint QCOM_Unit = (uint)((Button)sender).Tag;
        const string kFunctionName = "QCOM_UtilDisplayTCCheckButtonClicked";
        UnitInfo unit;

        // Validate the input

        if (QCOM_Unit <= QCOM_MAX_UNIT_NUM)
        {
            if (QCOM_UnitInfoArray[(int)QCOM_Unit] is object)
            {
                unit = QCOM_UnitInfoArray[(int)QCOM_Unit];
                if ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
                {
                    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Coefficient Check button clicked for module {0}", unit.moduleSerialNumber);
                    QCOM_DisplayTCCheck(unit);
                    // Returning here keeps a successful click from also recording the invalid-unit
                    // event below.
                    return;
                }
            }
        }

        // We only get here if there was an error with the unit number
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", kFunctionName, QCOM_Unit);
    }

    /// <summary>
    /// Builds the hover hint from the module serial number of an existing unit. The transducer
    /// serial is added only when unit flag bit 0x00000400 is also set; otherwise the generic module
    /// and transducer phrases remain.
    /// </summary>
    private void QCOM_UtilDisplayTCCheckButtonMouseEntered(object sender, EventArgs evt)
    {
        uint QCOM_Unit = (uint)((Button)sender).Tag;
        UnitInfo unit;
        string QCOM_ModuleString = "this module";
        string QCOM_TransducerString = "the transducer";
        if (QCOM_Unit <= QCOM_MAX_UNIT_NUM)
        {
            if (QCOM_UnitInfoArray[(int)QCOM_Unit] is object)
            {
                unit = QCOM_UnitInfoArray[(int)QCOM_Unit];
                if ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
                {
                    QCOM_ModuleString = "module " + unit.moduleSerialNumber;
                    if (unit is object && (unit.flags & 0x00000400u) != 0u)
                    {
                        QCOM_TransducerString = "transducer " + unit.transducerSerialNumber;
                    }
                }
            }
        }
        // Both phrases fall back independently, so a module with no qualifying transducer still
        // gets its serial number named.
        QCOM_UpdateStatusLine("Displays the Transducer Coefficient Check page for " + QCOM_TransducerString + " attached to " + QCOM_ModuleString);
    }

    /// <summary>
    /// Records the click, then delegates to QCOM_PromptForDownloadCoefficientFiles.
    /// </summary>
    private void QCOM_UtilDownloadCoefficientFilesButtonClicked(object sender, EventArgs evt)
    {

        // Start an event record
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Download Coefficient Files button clicked");

        // Prompt for and download a coefficient file for a transducer
        QCOM_PromptForDownloadCoefficientFiles();
    }

    /// <summary>
    /// Hover hint for the coefficient download button.
    /// </summary>
    private void QCOM_UtilDownloadCoefficientFilesButtonMouseEntered(object sender, EventArgs evt)
    {
        QCOM_UpdateStatusLine("Downloads all available coefficient files for a particular transducer serial number from Lorvarix's repository");
    }

    /// <summary>
    /// Names the transducer serial number in the export hover hint when the button's unit exists.
    /// </summary>
    private void QCOM_UtilExportCoefficientDataFileButtonMouseEntered(object sender, EventArgs evt)
    {
        uint QCOM_Unit = (uint)((Button)sender).Tag;
        UnitInfo unit;
        string QCOM_Transducer = "this transducer";
        if (QCOM_Unit <= QCOM_MAX_UNIT_NUM)
        {
            if (QCOM_UnitInfoArray[(int)QCOM_Unit] is object)
            {
                unit = QCOM_UnitInfoArray[(int)QCOM_Unit];
                if ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
                {
                    QCOM_Transducer = "transducer " + unit.transducerSerialNumber;
                }
            }
        }
        QCOM_UpdateStatusLine("Saves the coefficient data for " + QCOM_Transducer + " to a hex file");
    }

    /// <summary>
    /// Prompts for a coefficient file to import into the button's unit after the same unit-number,
    /// slot and exists checks used by the coefficient check handler. A failed check records an
    /// invalid-unit event instead.
    /// </summary>
    private void QCOM_UtilImportCoefficientDataFileButtonClicked(object sender, EventArgs evt)
    {
        uint QCOM_Unit = (uint)((Button)sender).Tag;
        const string kFunctionName = "QCOM_UtilImportCoefficientDataFileButtonClicked";
        UnitInfo unit;

        // Validate the input

        if (QCOM_Unit <= QCOM_MAX_UNIT_NUM)
        {
            if (QCOM_UnitInfoArray[(int)QCOM_Unit] is object)
            {
                unit = QCOM_UnitInfoArray[(int)QCOM_Unit];
                if ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
                {
                    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Import Coefficient Data button clicked for module {0}", unit.moduleSerialNumber);
                    // The return skips the invalid-unit event that follows.
                    QCOM_PromptForImportCoefficientDataFromFile(unit);
                    return;
                }
            }
        }

        // We only get here if there was an error with the unit number
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", kFunctionName, QCOM_Unit);
    }

    /// <summary>
    /// Names the module serial number in the import hover hint when the button's unit exists.
    /// </summary>
    private void QCOM_UtilImportCoefficientDataFileButtonMouseEntered(object sender, EventArgs evt)
    {
        uint QCOM_Unit = (uint)((Button)sender).Tag;
        UnitInfo unit;
        string QCOM_ModuleString = "this module";
        if (QCOM_Unit <= QCOM_MAX_UNIT_NUM)
        {
            if (QCOM_UnitInfoArray[(int)QCOM_Unit] is object)
            {
                unit = QCOM_UnitInfoArray[(int)QCOM_Unit];
                if ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
                {
                    QCOM_ModuleString = "module " + unit.moduleSerialNumber;
                }
            }
        }
        QCOM_UpdateStatusLine("Imports the coefficient data for " + QCOM_ModuleString + " from a file");
    }

    /// <summary>
    /// Hover hint for the reset-all button.
    /// </summary>
    private void QCOM_UtilResetAllButtonMouseEntered(object sender, EventArgs evt)
    {
        QCOM_UpdateStatusLine("Resets all attached modules and transducers");
    }
}
