/*
 * Builds each unit's Utilities tab page with its seven buttons, converts text between a numbered,
 * space-separated log layout and a comma-separated layout, deletes groups of log files chosen by a
 * bitmask, and adds lines to help windows. The per-unit builder stores every control it creates in
 * arrays indexed by unit number, and each button's Tag holds that same number as a boxed uint. The
 * two converters are near inverses: CSV to log numbers each line, while log to CSV strips that
 * number, drops header lines and rebuilds the date field. Most methods bracket their work with
 * "called" and "concluded" event records, passing the enabled state of the event-log levels along
 * with the procedure name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form
{
    /// <summary>
    /// Creates the Utilities tab page and group box for one unit and fills it with seven buttons
    /// laid out in three columns. Controls are placed relative to earlier ones, so their creation
    /// order matters. When unit is null nothing is built, and only the "concluded" record is
    /// written.
    /// </summary>
    private void QCOM_ConstructUnitUtilitiesGroupBox(UnitInfo unit)
    {
        string procName                      = "QCOM_ConstructUnitUtilitiesGroupBox";
        if (unit != null)
        {
            // The unit number indexes all of the per-unit control arrays below, so it must be
            // within their bounds.
            uint unitNumber                  = unit.unitNumber;

            object[] args                   = new object[2];
            args[0]                         = procName;
            args[1]                         = unitNumber;
            // The "called" record is written only for a real unit, and it is gated on verbose or
            // detailed event logging.
            QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", args);

            // The tab page is stored in utilitiesUnitTabPageArray but is not added to any tab
            // control here. Its TabIndex is set to the unit number.
            TabPage   unitMemoryTabPage     = new TabPage();
            unitMemoryTabPage.TabIndex      = (int)unitNumber;
            unitMemoryTabPage.BackgroundImage = whiteMarbleBackground;
            // Later code finds this unit's page through this array slot.
            utilitiesUnitTabPageArray[(int)unitNumber] = unitMemoryTabPage;

            // The group box is inset 10 pixels from the left and 6 from the top of the tab page,
            // and all seven buttons are added to it at the end.
            GroupBox newGroupBox            = new GroupBox();
            newGroupBox.Location            = new Point(10, 6);
            newGroupBox.Size                = new Size(850, 165);
            newGroupBox.ForeColor           = Color.Black;
            newGroupBox.BackColor           = Color.Transparent;
            unitMemoryTabPage.Controls.Add(newGroupBox);

            // The first column holds this taller 110x32 button at (15,20). Its two-line caption
            // uses an embedded newline.
            Button    utilLogUnitDisplayButton = new Button();
            utilLogUnitDisplayButton.Text   = "Display Unit Data\nLogging Controls";
            utilLogUnitDisplayButton.Location = new Point(15, 20);
            utilLogUnitDisplayButton.Size   = new Size(110, 32);
            // Each button's Tag carries the unit number as a boxed uint, so a shared handler can
            // tell which unit's button raised the event.
            if (utilLogUnitDisplayButton != null)       { utilLogUnitDisplayButton.Tag = unitNumber;
                                                    utilLogUnitDisplayButton.BackgroundImage = sandBackground;
                                                    utilLogUnitDisplayButton.BackColor = Color.Transparent;
                                                    utilLogUnitDisplayButton.Cursor = Cursors.Hand;}
            // Each button has its own Click and MouseEnter handlers. MouseLeave is shared, and
            // every button uses QCOM_AnyObjectMouseExited.
            utilLogUnitDisplayButton.Click  += new EventHandler(QCOM_LogUnitDisplayButtonClicked);
            utilLogUnitDisplayButton.MouseEnter
                                            += new EventHandler(QCOM_UtilLogUnitDisplayButtonMouseEntered);
            utilLogUnitDisplayButton.MouseLeave
                                            += new EventHandler(QCOM_AnyObjectMouseExited);
            // Each button is kept in its own per-unit array so other code can reach this unit's
            // controls later.
            utilLogUnitDisplayButtonArray[(int)unitNumber] = utilLogUnitDisplayButton;

            Button    utilImportCoefficientDataFileButton = new Button();
            utilImportCoefficientDataFileButton.Text = "Import Coefficient Data File";
            // Worked layout: the log button's Right is 15+110=125, so this button starts at x=140
            // on the same top, y=20. At 160x25 its Bottom is 45.
            utilImportCoefficientDataFileButton.Location = new Point(utilLogUnitDisplayButton.Right + 15, utilLogUnitDisplayButton.Top);
            utilImportCoefficientDataFileButton.Size   = new Size(160, 25);
            if (utilImportCoefficientDataFileButton != null)       { utilImportCoefficientDataFileButton.Tag = unitNumber;
                                                    utilImportCoefficientDataFileButton.BackgroundImage = sandBackground;
                                                    utilImportCoefficientDataFileButton.BackColor = Color.Transparent;
                                                    utilImportCoefficientDataFileButton.Cursor = Cursors.Hand;}
            utilImportCoefficientDataFileButton.Click  += new EventHandler(QCOM_UtilImportCoefficientDataFileButtonClicked);
            utilImportCoefficientDataFileButton.MouseEnter
                                            += new EventHandler(QCOM_UtilImportCoefficientDataFileButtonMouseEntered);
            utilImportCoefficientDataFileButton.MouseLeave
                                            += new EventHandler(QCOM_AnyObjectMouseExited);
            utilImportCoefficientDataFileButtonArray[(int)unitNumber] = utilImportCoefficientDataFileButton;

            Button    utilExportCoefficientDataFileButton = new Button();
            utilExportCoefficientDataFileButton.Text = "Export Coefficient Data File";
            // Stacked 10 pixels under the import button (top 55, bottom 80), with the same width
            // and left edge.
            utilExportCoefficientDataFileButton.Location = new Point(utilImportCoefficientDataFileButton.Left, utilImportCoefficientDataFileButton.Bottom + 10);
            utilExportCoefficientDataFileButton.Size = utilImportCoefficientDataFileButton.Size;
            if (utilExportCoefficientDataFileButton != null)       { utilExportCoefficientDataFileButton.Tag = unitNumber;
                                                    utilExportCoefficientDataFileButton.BackgroundImage = sandBackground;
                                                    utilExportCoefficientDataFileButton.BackColor = Color.Transparent;
                                                    utilExportCoefficientDataFileButton.Cursor = Cursors.Hand;}
            utilExportCoefficientDataFileButton.Click  += new EventHandler(QCOM_ExportCoefficientDataFileButtonClicked);
            utilExportCoefficientDataFileButton.MouseEnter
                                            += new EventHandler(QCOM_UtilExportCoefficientDataFileButtonMouseEntered);
            utilExportCoefficientDataFileButton.MouseLeave
                                            += new EventHandler(QCOM_AnyObjectMouseExited);
            utilExportCoefficientDataFileButtonArray[(int)unitNumber] = utilExportCoefficientDataFileButton;

            Button    utilDisplayTCCheckButton = new Button();
            utilDisplayTCCheckButton.Text = "Coefficient Check";
            // Third in the column, at top 90. It reuses the import button's size so the column
            // stays aligned.
            utilDisplayTCCheckButton.Location = new Point(utilExportCoefficientDataFileButton.Left, utilExportCoefficientDataFileButton.Bottom + 10);
            utilDisplayTCCheckButton.Size = utilImportCoefficientDataFileButton.Size;
            if (utilDisplayTCCheckButton != null)       { utilDisplayTCCheckButton.Tag = unitNumber;
                                                    utilDisplayTCCheckButton.BackgroundImage = sandBackground;
                                                    utilDisplayTCCheckButton.BackColor = Color.Transparent;
                                                    utilDisplayTCCheckButton.Cursor = Cursors.Hand;}
            utilDisplayTCCheckButton.Click  += new EventHandler(QCOM_UtilDisplayTCCheckButtonClicked);
            utilDisplayTCCheckButton.MouseEnter
                                            += new EventHandler(QCOM_UtilDisplayTCCheckButtonMouseEntered);
            utilDisplayTCCheckButton.MouseLeave
                                            += new EventHandler(QCOM_AnyObjectMouseExited);
            utilDisplayTCCheckButtonArray[(int)unitNumber] = utilDisplayTCCheckButton;

            Button    utilResetModuleButton = new Button();
            utilResetModuleButton.Text      = "Reset Module";
            // Starts the third column 15 pixels right of the import button, at x=140+160+15=315
            // and y=20. It is narrower, at 110x25.
            utilResetModuleButton.Location  = new Point(utilImportCoefficientDataFileButton.Right + 15, utilImportCoefficientDataFileButton.Top);
            utilResetModuleButton.Size      = new Size(110, 25);
            if (utilResetModuleButton != null)       { utilResetModuleButton.Tag = unitNumber;
                                                    utilResetModuleButton.BackgroundImage = sandBackground;
                                                    utilResetModuleButton.BackColor = Color.Transparent;
                                                    utilResetModuleButton.Cursor = Cursors.Hand;}
            utilResetModuleButton.Click  += new EventHandler(QCOM_UtilResetModuleButtonClicked);
            utilResetModuleButton.MouseEnter
                                           += new EventHandler(QCOM_UtilResetModuleButtonMouseEntered);
            utilResetModuleButton.MouseLeave
                                            += new EventHandler(QCOM_AnyObjectMouseExited);
            utilResetModuleButtonArray[(int)unitNumber] = utilResetModuleButton;

            Button    utilResetTransducerButton     = new Button();
            utilResetTransducerButton.Text  = "Reset Transducer";
            // Sits under Reset Module at y=55 and copies its size.
            utilResetTransducerButton.Location  = new Point(utilResetModuleButton.Left, utilResetModuleButton.Bottom + 10);
            utilResetTransducerButton.Size      = utilResetModuleButton.Size;
            if (utilResetTransducerButton != null)       { utilResetTransducerButton.Tag = unitNumber;
                                                    utilResetTransducerButton.BackgroundImage = sandBackground;
                                                    utilResetTransducerButton.BackColor = Color.Transparent;
                                                    utilResetTransducerButton.Cursor = Cursors.Hand;}
            utilResetTransducerButton.Click  += new EventHandler(QCOM_UtilResetTransducerButtonClicked);
            utilResetTransducerButton.MouseEnter
                                           += new EventHandler(QCOM_UtilResetTransducerButtonMouseEntered);
            utilResetTransducerButton.MouseLeave
                                            += new EventHandler(QCOM_AnyObjectMouseExited);
            utilResetTransducerButtonArray[(int)unitNumber] = utilResetTransducerButton;

            Button    utilUpdateFirmwareButton = new Button();
            utilUpdateFirmwareButton.Text   = "Update Firmware";
            // A fourth column at x=315+110+15=440, level with Reset Module.
            utilUpdateFirmwareButton.Location  = new Point(utilResetModuleButton.Right + 15, utilResetModuleButton.Top);
            utilUpdateFirmwareButton.Size   = utilResetModuleButton.Size;
            if (utilUpdateFirmwareButton != null)       { utilUpdateFirmwareButton.Tag = unitNumber;
                                                    utilUpdateFirmwareButton.BackgroundImage = sandBackground;
                                                    utilUpdateFirmwareButton.BackColor = Color.Transparent;
                                                    utilUpdateFirmwareButton.Cursor = Cursors.Hand;}
            utilUpdateFirmwareButton.Click  += new EventHandler(QCOM_UtilUpdateFirmwareButtonClicked);
            utilUpdateFirmwareButton.MouseEnter
                                            += new EventHandler(QCOM_UtilUpdateFirmwareButtonMouseEntered);
            utilUpdateFirmwareButton.MouseLeave
                                            += new EventHandler(QCOM_AnyObjectMouseExited);
            utilUpdateFirmwareButtonArray[(int)unitNumber] = utilUpdateFirmwareButton;

            // The array order sets the order in which the buttons join the group box's control
            // collection.
            Button[] buttons          = new Button[7];
            buttons[0]                    = utilLogUnitDisplayButton;
            buttons[1]                    = utilImportCoefficientDataFileButton;
            buttons[2]                    = utilExportCoefficientDataFileButton;
            buttons[3]                    = utilDisplayTCCheckButton;
            buttons[4]                    = utilResetModuleButton;
            buttons[5]                    = utilResetTransducerButton;
            buttons[6]                    = utilUpdateFirmwareButton;
            newGroupBox.Controls.AddRange(buttons);

            // The group box is stored last, after all of its buttons have been attached.
            utilitiesGroupBoxArray[(int)unitNumber] = newGroupBox;
        }

        // This "concluded" record is written whether or not unit was null.
        object[] args3                   = new object[1];
        args3[0]                         = procName;
        QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", args3);
    }

    /// <summary>
    /// Turns comma-separated text into the numbered log layout. Commas become spaces, a leading
    /// "DD-Mon-" date becomes "DD Mon ", and each line gets a six-digit, 1-based sequence number.
    /// Example: "05-Mar-2021,12:00:00,1.5" becomes "000001  05 Mar 2021 12:00:00 1.5". Null or
    /// empty input is returned unchanged.
    /// </summary>
    private string QCOM_ConvertCSVToLogData(string preFormattedData)
    {
        DateTime now                     = DateTime.Now;
        string procName                  = "QCOM_ConvertCSVToLogData";

        object[] args2                   = new object[1];
        args2[0]                         = procName;
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", args2);

        if ((preFormattedData != null) && (preFormattedData.Length > 0))
        {
            // Splitting on both CR and LF with RemoveEmptyEntries treats CRLF, lone CR and lone LF
            // alike, and blank lines are dropped before numbering. This means numbers count only
            // non-blank lines.
            string[] lines                = preFormattedData.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int lineNumber = 0;  lineNumber < lines.Length;  ++lineNumber)
            {
                string lineData        = lines[lineNumber];
                // Commas are replaced first so the date pattern sees "DD-Mon-" only at the very
                // start of the line. Only a two-digit day followed by three letters matches. Other
                // dates keep their hyphens.
                lineData               = System.Text.RegularExpressions.Regex.Replace(lineData.Replace(",", " "), @"^(\d\d)-([A-Za-z]{3})-", "$1 $2 ").Trim();
                // D6 pads the 1-based index to six digits, so 1 becomes "000001". Two spaces
                // follow, and QCOM_ConvertLogDataToCSV relies on them to recognise and strip the
                // number.
                lines[lineNumber]         = string.Format("{0:D6}  {1}", (lineNumber + 1), lineData);
            }
            preFormattedData              = string.Join("\r\n", lines);

            // Splitting and rejoining again leaves CRLF-separated lines with no empty entries and
            // no trailing line break.
            string[] splitLines           = preFormattedData.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            preFormattedData              = string.Join("\r\n", splitLines);
        }

        object[] args                   = new object[1];
        args[0]                         = procName;
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", args);

        return preFormattedData;
    }

    /// <summary>
    /// Converts the numbered log layout back to comma-separated text, one output line per data
    /// line. Comment lines starting with "#", lines containing "Logging" and lines containing four
    /// consecutive spaces are emptied and then dropped. A line with no "DD Mon" date in front gets
    /// the current date prepended. Null or empty input is returned unchanged.
    /// </summary>
    private string QCOM_ConvertLogDataToCSV(string preFormattedData)
    {
        DateTime now                     = DateTime.Now;
        string procName                  = "QCOM_ConvertLogDataToCSV";

        object[] args2                   = new object[1];
        args2[0]                         = procName;
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", args2);


        if ((preFormattedData != null) && (preFormattedData.Length > 0))
        {
            // Blank lines are discarded here, so line positions in the output do not match the
            // input's blank lines.
            string[] linesInData          = preFormattedData.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int lineNumber = 0;  lineNumber < linesInData.Length;  ++lineNumber)
            {
                bool dayInFirstPosition   = false;
                string lineData        = linesInData[lineNumber];
                // The four-space test rejects lines padded with wider gaps. A normal data line has
                // only the two spaces after its sequence number.
                if (!lineData.StartsWith("#") && !lineData.Contains("Logging") && !lineData.Contains("    "))
                {
                    // Double spaces collapse to single ones. If the original line starts with
                    // digits and then two spaces, the text is cut at the first space and trimmed,
                    // which removes the sequence number. Example: "000001  05 Mar 2021 12:00:00
                    // 1.5" gives IndexOf(' ')=6, and the trimmed result is "05 Mar 2021 12:00:00
                    // 1.5". The index is taken from the uncollapsed line, but the digits hold no
                    // space, so it is the same position.
                    lineData           = lineData.Replace("  ", " ").Substring(System.Text.RegularExpressions.Regex.IsMatch(lineData, @"^\d+  ") ? lineData.IndexOf(' ') : 0).Trim();
                    foreach (string monthString in QCOM_MonthStringArray)
                    {
                        // The text at offsets 3 to 5 is compared case-insensitively with each
                        // month name. The length test keeps this three-character probe in range.
                        if ((lineData.Length > 5) && (string.Compare(lineData.Substring(3, 3), monthString, true) == 0))
                        {
                            dayInFirstPosition    = true;
                            break;
                        }
                    }
                    if (dayInFirstPosition)
                    {
                        // Rebuilds the date as "DD-Mon-YYYY" from fixed offsets 0, 3 and 7, then
                        // appends ",~" and everything from offset 12. Example: "05 Mar 2021
                        // 12:00:00 1.5" becomes "05-Mar-2021,~12:00:00 1.5".
                        lineData       = lineData.Substring(0, 2) + "-" + lineData.Substring(3, 3) + "-" + lineData.Substring(7, 4) + ",~" + lineData.Substring(12);
                    }
                    else
                    {
                        char firstCharacter = (lineData.Length > 2) ? lineData[2] : ' ';
                        // Without a leading date, today's date is prepended. The day is padded
                        // with D2 (7 gives "07") and the year with D4. The month name is looked up
                        // with DateTime.Month, which runs from 1 to 12, so entries from index 1 up
                        // are used.
                        lineData       = string.Format("{0:D2}-{1}-{2:D4},~{3}", now.Day, QCOM_MonthStringArray[now.Month], now.Year, lineData);
                    }
                    // Every remaining space becomes a field separator. The "~" placed after the
                    // date comma was not a space, so it survives this step, and the next line
                    // turns it back into a space. The example ends as "05-Mar-2021, 12:00:00,1.5".
                    // Any "~" already in the data also becomes a space.
                    lineData           = lineData.Replace(' ', ',');
                    lineData           = lineData.Replace('~', ' ');
                }
                else
                {
                    // Remove(0) leaves an empty string, which the re-split below then discards.
                    lineData           = lineData.Remove(0);
                }
                linesInData[lineNumber]    = lineData;
            }
            preFormattedData              = string.Join("\r\n", linesInData);

            // The re-split drops the emptied header lines, and the output again uses CRLF
            // separators with no empty lines.
            string[] splitLines           = preFormattedData.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            preFormattedData              = string.Join("\r\n", splitLines);
        }

        object[] args                   = new object[1];
        args[0]                         = procName;
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", args);

        return preFormattedData;
    }


    /// <summary>
    /// Handler for unhandled exceptions. It shows the exception's message in an error alert titled
    /// "QCOM Exception", then shuts the program down.
    /// </summary>
    private void QCOM_DefaultExceptionHandler(object sender, UnhandledExceptionEventArgs evt)
    {
        Exception exception         = evt.ExceptionObject as Exception;
        object[] args               = new object[0];

        // The exception object is cast with "as", so a non-Exception object would leave this null.
        // The alert gets an empty argument array, so the message is shown as given.
        QCOM_ErrorAlert("QCOM Exception", null, 0, 272, exception.Message, args);

        QCOM_ShutDownSoftware();  // software will not recover from this exception, so shut down QCOM
    }

    /// <summary>
    /// Deletes log files in the log directory by category. Mask bits: 0x01 data .log, 0x02 data
    /// .csv, 0x04 test results, 0x08 event logs, 0x10 error logs, 0x20 snapshot .log, 0x40 snapshot
    /// .csv. Bits 0x01 and 0x02 also remove the snapshot files with the same extension. A zero mask
    /// does nothing but log.
    /// </summary>
    private void QCOM_DeleteLogFiles(uint logFileSetMask)
    {
        bool bulk_delete_permitted  = true;

        bool first_action           = true;
        // result starts as true, so when no prompt is shown for a category, that category is
        // deleted.
        bool result                 = first_action;
        string procName             = "QCOM_DeleteLogFiles";

        object[] args               = new object[2];
        args[0]                     = procName;
        args[1]                     = logFileSetMask;
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}(0x{1:X2}) called", args);

        // The directory path is built with a forward slash, and Directory.GetFiles matches the
        // fixed "QCOM-...-*" patterns inside it.
        if (logFileSetMask != 0)
        {
            string directoryPath      = QCOM_GeneralInfo.logDirectory + "/";
            // When all seven bits (0x7F) are set and bit 0x80000000 of the general flags is clear,
            // one bulk prompt replaces the per-category prompts. Answering Delete clears
            // first_action, so no category asks again. Cancel stops every deletion.
            if (((logFileSetMask & 0x7Fu) == 0x7Fu) && ((QCOM_GeneralInfo.flags & 0x80000000u) == 0))
            {
                object[] args2      = new object[1];
                args2[0]            = "QLog";
                bulk_delete_permitted = QCOM_PromptYesNoModal("Delete All Log Files", "Delete", "Cancel", "Delete all data, test, event, and\nerror log files in {0} ?", args2);
                if (bulk_delete_permitted)
                    first_action    = false;
            }

            // If the bulk prompt was not shown, bulk_delete_permitted stays true and each category
            // decides on its own.
            if (bulk_delete_permitted)
            {
                if ((logFileSetMask & 0x01u) != 0)
                {
                    // A category prompts only when no bulk confirmation was given and bit
                    // 0x80000000 of the general flags is clear. With that bit set, nothing prompts
                    // and result keeps its last value.
                    if (first_action && ((QCOM_GeneralInfo.flags & 0x80000000u) == 0))
                    {
                        object[] args2      = new object[1];
                        args2[0]            = "QLog";
                        result              = QCOM_PromptYesNoModal("Delete Data Log Files", "Delete", "Cancel", "Delete all data log files in {0} ?", args2);
                    }

                    // result is shared across categories, so with prompts off a category uses the
                    // value left by an earlier prompt, or the initial true.
                    if (result)
                    {
                        // Deletion stops at the first File.Delete that throws, because nothing
                        // here catches it.
                        string[] logDataFiles   = Directory.GetFiles(directoryPath, "QCOM-DataLog-*.log");
                        if (logDataFiles != null)
                        {
                            int fileCount       = logDataFiles.Length;
                            if (fileCount > 0)
                            {
                                for (int fileNumber = 0;  fileNumber < logDataFiles.Length;  ++fileNumber)
                                {
                                    File.Delete(logDataFiles[fileNumber]);
                                }
                            }
                        }

                    // delete associated SnapshotLogFiles
                        string[] snapshotLogFiles = Directory.GetFiles(directoryPath, "QCOM-SnapshotLog-*.log");
                        if (snapshotLogFiles != null)
                        {
                            int fileCount       = snapshotLogFiles.Length;
                            if (fileCount > 0)
                            {
                                for (int fileNumber = 0;  fileNumber < snapshotLogFiles.Length;  ++fileNumber)
                                {
                                    File.Delete(snapshotLogFiles[fileNumber]);
                                }
                            }
                        }
                    }

                }


                // Same prompt-then-delete steps as the data .log category, for data .csv files and
                // their snapshot .csv partners.
                if ((logFileSetMask & 0x02u) != 0)
                {
                    if (first_action && ((QCOM_GeneralInfo.flags & 0x80000000u) == 0))
                    {
                        object[] args2      = new object[1];
                        args2[0]            = "QLog";
                        result              = QCOM_PromptYesNoModal("Delete Data CSV Files", "Delete", "Cancel", "Delete all data .csv files in {0} ?", args2);
                    }

                    if (result)
                    {
                        string[] csvLogDataFiles = Directory.GetFiles(directoryPath, "QCOM-DataLog-*.csv");
                        if (csvLogDataFiles != null)
                        {
                            int fileCount   = csvLogDataFiles.Length;
                            if (fileCount > 0)
                            {
                                for (int fileNumber = 0;  fileNumber < csvLogDataFiles.Length;  ++fileNumber)
                                {
                                    File.Delete(csvLogDataFiles[fileNumber]);
                                }
                            }
                        }

                    // delete associated SnapshotLogFiles
                        string[] snapshotLogFiles = Directory.GetFiles(directoryPath, "QCOM-SnapshotLog-*.csv");
                        if (snapshotLogFiles != null)
                        {
                            int fileCount       = snapshotLogFiles.Length;
                            if (fileCount > 0)
                            {
                                for (int fileNumber = 0;  fileNumber < snapshotLogFiles.Length;  ++fileNumber)
                                {
                                    File.Delete(snapshotLogFiles[fileNumber]);
                                }
                            }
                        }
                    }

                }


                // Test results files have no snapshot partners, so only the one pattern is
                // removed.
                if ((logFileSetMask & 0x04u) != 0)
                {
                    if (first_action && ((QCOM_GeneralInfo.flags & 0x80000000u) == 0))
                    {
                        object[] args2      = new object[1];
                        args2[0]            = "QLog";
                        result              = QCOM_PromptYesNoModal("Delete Test Results Files", "Delete", "Cancel", "Delete all test results files in {0} ?", args2);
                    }

                    if (result)
                    {
                        string[] logTestFiles = Directory.GetFiles(directoryPath, "QCOM-TestResults-*.log");
                        if (logTestFiles != null)
                        {
                            int fileCount       = logTestFiles.Length;
                            if (fileCount > 0)
                            {
                                for (int fileNumber = 0;  fileNumber < logTestFiles.Length;  ++fileNumber)
                                {
                                    File.Delete(logTestFiles[fileNumber]);
                                }
                            }
                        }
                    }
                }


                // Event logs are deleted except the one whose path equals
                // QCOM_GeneralInfo.eventLogPath. That comparison ignores case.
                if ((logFileSetMask & 0x08u) != 0)
                {
                    if (first_action && ((QCOM_GeneralInfo.flags & 0x80000000u) == 0))
                    {
                        object[] args2      = new object[1];
                        args2[0]            = "QLog";
                        result              = QCOM_PromptYesNoModal("Delete Event Log Files", "Delete", "Cancel", "Delete all event log files in {0} ?", args2);
                    }

                    if (result)
                    {
                        string[] logEventFiles = Directory.GetFiles(directoryPath, "QCOM-EventLog-*.log");
                        if (logEventFiles != null)
                        {
                            int fileCount       = logEventFiles.Length;
                            if (fileCount > 0)
                            {
                                for (int fileNumber = 0;  fileNumber < logEventFiles.Length;  ++fileNumber)
                                {
                                    string filepath  = logEventFiles[fileNumber];
                                    // The case-insensitive match skips the current event log path,
                                    // so it must be spelled the same way as GetFiles returns it
                                    // for the file to be kept.
                                    if (string.Compare(filepath, QCOM_GeneralInfo.eventLogPath, true) != 0)  File.Delete(filepath);
                                }
                            }
                        }
                    }

                }


                // Error logs are handled like event logs, keeping the file that matches
                // QCOM_GeneralInfo.errorLogPath.
                if ((logFileSetMask & 0x10u) != 0)
                {
                    if (first_action && ((QCOM_GeneralInfo.flags & 0x80000000u) == 0))
                    {
                        object[] args2      = new object[1];
                        args2[0]            = "QLog";
                        result              = QCOM_PromptYesNoModal("Delete Error Log Files", "Delete", "Cancel", "Delete all error log files in {0} ?", args2);
                    }

                    if (result)
                    {
                        string[] logErrorFiles = Directory.GetFiles(directoryPath, "QCOM-ErrorLog-*.log");
                        if (logErrorFiles != null)
                        {
                            int fileCount       = logErrorFiles.Length;
                            if (fileCount > 0)
                            {
                                for (int fileNumber = 0;  fileNumber < logErrorFiles.Length;  ++fileNumber)
                                {
                                    string filepath  = logErrorFiles[fileNumber];
                                    if (string.Compare(filepath, QCOM_GeneralInfo.errorLogPath, true) != 0)  File.Delete(filepath);
                                }
                            }
                        }
                    }
                }


                // Snapshot .log files on their own, the same pattern that bit 0x01 also clears.
                if ((logFileSetMask & 0x20u) != 0)
                {
                    if (first_action && ((QCOM_GeneralInfo.flags & 0x80000000u) == 0))
                    {
                        object[] args2      = new object[1];
                        args2[0]            = "QLog";
                        result              = QCOM_PromptYesNoModal("Delete Snapshot Data Log Files", "Delete", "Cancel", "Delete all snapshot data log files in {0} ?", args2);
                    }

                    if (result)
                    {
                        string[] snapshotLogFiles = Directory.GetFiles(directoryPath, "QCOM-SnapshotLog-*.log");
                        if (snapshotLogFiles != null)
                        {
                            int fileCount       = snapshotLogFiles.Length;
                            if (fileCount > 0)
                            {
                                for (int fileNumber = 0;  fileNumber < snapshotLogFiles.Length;  ++fileNumber)
                                {
                                    File.Delete(snapshotLogFiles[fileNumber]);
                                }
                            }
                        }
                    }
                }


                // Snapshot .csv files on their own, the same pattern that bit 0x02 also clears.
                if ((logFileSetMask & 0x40u) != 0)
                {
                    if (first_action && ((QCOM_GeneralInfo.flags & 0x80000000u) == 0))
                    {
                        object[] args2      = new object[1];
                        args2[0]            = "QLog";
                        result              = QCOM_PromptYesNoModal("Delete Snapshot Data CSV Files", "Delete", "Cancel", "Delete all snapshot data .csv files in {0} ?", args2);
                    }

                    if (result)
                    {
                        string[] snapshotLogFiles = Directory.GetFiles(directoryPath, "QCOM-SnapshotLog-*.csv");
                        if (snapshotLogFiles != null)
                        {
                            int fileCount       = snapshotLogFiles.Length;
                            if (fileCount > 0)
                            {
                                for (int fileNumber = 0;  fileNumber < snapshotLogFiles.Length;  ++fileNumber)
                                {
                                    File.Delete(snapshotLogFiles[fileNumber]);
                                }
                            }
                        }
                    }
                }

                // The delete drop-down is refreshed whenever the bulk step did not cancel, even if
                // every category prompt was declined.
                QCOM_UpdateDeleteLogFilesDropDown();
            }
        }

        object[] args3                   = new object[1];
        args3[0]                         = procName;
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", args3);
    }

    /// <summary>
    /// Checkbox handler that toggles a unit's caption-in-log flag, records the new state with the
    /// module serial number, and refreshes that unit's captions.
    /// </summary>
    private void QCOM_DisplayCaptionInLogChecked(object sender, EventArgs evt)
    {
        // The unboxing cast needs the checkbox Tag to hold a boxed uint, as the builder above
        // stores on its buttons. Any other type throws here.
        uint unitNumber                  = (uint)(sender as CheckBox).Tag;
        string procName                  = "QCOM_DisplayCaptionInLogChecked";
        // Accepts unit numbers 0 to 20 that have an entry in QCOM_UnitInfoArray. Anything else
        // only writes a "!!!" record.
        if ((unitNumber <= 20) && (QCOM_UnitInfoArray[unitNumber] != null))
        {

            object[] args                   = new object[2];
            args[0]                         = procName;
            args[1]                         = unitNumber;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", args);

            UnitInfo unit                   = QCOM_UnitInfoArray[unitNumber];

            // The toggle helper updates the unit's flag, and the record below reads it back, so
            // the logged state is the state after the toggle.
            QCOM_ToggleUnitLogFlagThenSetGeneralFlag(unit, 0, QCOM_DATA_LOG_DISPLAY_CAPTIONS);

            object[] args2                   = new object[2];
            args2[0]                         = ((unit.dataLogFlags & QCOM_DATA_LOG_DISPLAY_CAPTIONS) != 0) ? "checked" : "un-checked";
            args2[1]                         = unit.moduleSerialNumber;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Display Caption in Log {0} for module {1}", args2);

            // Captions are refreshed after the flag has changed, so the update sees the new
            // setting.
            QCOM_LogUnitUpdateCaptions(unit);

            object[] args3                   = new object[1];
            args3[0]                         = procName;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", args3);
        }
        else
        {
            object[] args                   = new object[2];
            args[0]                         = procName;
            args[1]                         = unitNumber;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! {0} called with invalid unit number {1:D}", args);
        }
    }

    /// <summary>
    /// Adds a 12-point bold link label at x=10 and the given y to a help window. The clickable span
    /// runs numberOfLinkCharacters characters from firstLinkCharacterOffset.
    /// </summary>
    private void QCOM_DisplayHelpLink(Form helpWindow, string textString, uint yPosition, uint fieldWidth, uint firstLinkCharacterOffset, uint numberOfLinkCharacters)
    {
        LinkLabel linkLabel              = new LinkLabel();
        linkLabel.Text                   = textString;
        // Setting LinkArea leaves exactly one link in the Links collection, which is why Links[0]
        // below is valid.
        linkLabel.LinkArea               = new LinkArea((int)firstLinkCharacterOffset, (int)numberOfLinkCharacters);
        linkLabel.Font                   = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
        linkLabel.Location               = new Point(10, (int)yPosition);
        linkLabel.Size                   = new Size((int)fieldWidth, 22);
        // With AutoSize on, the label sizes itself to its text, so the width and height set above
        // are only initial values.
        linkLabel.AutoSize               = true;
        linkLabel.BackColor              = Color.Transparent;
        linkLabel.LinkColor              = Color.Blue;
        linkLabel.DisabledLinkColor      = Color.Red;
        linkLabel.VisitedLinkColor       = Color.Purple;
        linkLabel.LinkBehavior           = LinkBehavior.HoverUnderline;
        linkLabel.TabIndex               = 0;
        linkLabel.TabStop                = true;
        // The link data comes from QCOM_WebAddress for a fixed address, and the LinkClicked
        // handler reads it back.
        linkLabel.Links[0].LinkData      = QCOM_WebAddress("http://www.lorvarix.example/");
        linkLabel.LinkClicked           += new LinkLabelLinkClickedEventHandler(QCOM_InternetHyperLinkClicked);
        linkLabel.MouseEnter            += new EventHandler(QCOM_HelpAboutLorvarixLogoMouseEntered);
        linkLabel.MouseLeave            += new EventHandler(QCOM_AnyObjectMouseExited);
        helpWindow.Controls.Add(linkLabel);
    }

    /// <summary>
    /// Adds one 12-point bold, transparent text line at x=10 and the given y. The fixed 22-pixel
    /// height fits a single line, so lines stack only if the caller advances yPosition.
    /// </summary>
    private void QCOM_DisplayHelpTextLine(Form helpWindow, string textString, uint yPosition, uint fieldWidth)
    {
        Label helpLabel                  = new Label();
        helpLabel.Text                   = textString;
        helpLabel.Font                   = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
        helpLabel.Location               = new Point(10, (int)yPosition);
        // AutoSize is not set, so the label keeps this size, and text wider than fieldWidth does
        // not widen it.
        helpLabel.Size                   = new Size((int)fieldWidth, 22);
        helpLabel.BackColor              = Color.Transparent;
        helpWindow.Controls.Add(helpLabel);
    }

}
