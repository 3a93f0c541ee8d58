/*
 * Builds the modal and status displays for this form: coefficient data, message boxes, the most
 * recent event log, native coefficient file parameters, stack traces and the status line, plus one
 * data-log checkbox handler. Button and checkbox handlers read a unit number or file path from the
 * control's Tag and pass it to the display methods here or to other members of the class. The
 * event log and coefficient parameter windows are kept in shared fields (eventLogWindow,
 * displayNativeCFParametersWindow), and their close-button handlers act on those fields while the
 * window is open. Most methods write "called" and "concluded" entries through QCOM_RecordEvent
 * around their work.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form
{
    /// <summary>
    /// Handles a "Display Coefficient Data" button. The coefficient data is shown only when the
    /// unit number is in range, the unit slot exists and bit 0x00008000 of the unit flags is set.
    /// In every other case the handler only logs a "!!!" event.
    /// </summary>
    private void QCOM_DisplayLoadedCoefficientDataButtonClicked(object sender, EventArgs evt)
    {
        // The unboxing cast needs Tag to hold a boxed uint. Any other type throws
        // InvalidCastException before any check runs.
        uint unitNumber = (uint)((Button)sender).Tag; string nameString = "QCOM_DisplayLoadedCoefficientDataButtonClicked";
        
        // The range test comes first so that indexing QCOM_UnitInfoArray cannot go past
        // QCOM_MAX_UNIT_NUM. The null test skips unit slots that were never filled.
        if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null)
        {
            UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];
            
            if ((unitInfo.flags & 0x00008000u) == 0x00008000u)    // coefficient data is loaded
            {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Display Coefficient Data button clicked for module {0}", unitInfo.moduleSerialNumber);
                
                QCOM_DisplayLoadedCoefficientData(unitInfo);
            }
            else
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", nameString, unitNumber);
        }
        else
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", nameString, unitNumber);
    }
    
    /// <summary>
    /// Shows a single-OK message box and returns its result. If allow is false, or the title or
    /// format string is null or empty, nothing is shown or logged and the method returns
    /// DialogResult.OK. The flag selects the icon: 1 Information, 2 Warning, 3 Error, 4 Stop, and
    /// any other value no icon.
    /// </summary>
    private DialogResult QCOM_DisplayModalMessage(bool allow, uint flag, string titleString, string formatString, params object[] parameters)
    {
        DialogResult result = DialogResult.OK; string nameString = "QCOM_DisplayModalMessage";
        
        if (allow && titleString != null && titleString.Length != 0 && formatString != null && formatString.Length != 0)
        {
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", nameString);
            
            // String.Format throws FormatException if formatString refers to more placeholders
            // than there are parameters.
            string formattedString = String.Format(formatString, parameters); MessageBoxIcon icon;
            
            switch (flag)
            {
                case 1u: icon = MessageBoxIcon.Information; break;
                case 2u: icon = MessageBoxIcon.Warning; break;
                case 3u: icon = MessageBoxIcon.Error; break;
                case 4u: icon = MessageBoxIcon.Stop; break;
                default: icon = MessageBoxIcon.None; break;
            }
            
            // A 1x1 owner form marked TopMost and TopLevel is used as the message box owner. It is
            // disposed once the box is closed.
            Form window = new Form(); window.Size = new Size(1, 1); window.Location = new Point(1, 1); window.Focus();
            
            window.BringToFront(); window.TopMost = true; if (window.CanSelect) window.Select(); window.TopLevel = true; window.Visible = false;
            
            // MessageBox.Show blocks until the user dismisses the box. QCOM_PauseElapsedTime and
            // QCOM_ResumeElapsedTime bracket that wait, so the resume runs only after dismissal.
            QCOM_PauseElapsedTime(); result = MessageBox.Show(window, formattedString, titleString, MessageBoxButtons.OK, icon); QCOM_ResumeElapsedTime();
            
            if (window != null) window.Dispose();
            
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Title '{0}' and text\n'{1}'\nresulted in '{2}'", titleString, formattedString, result);
            
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded, returning {1}", nameString, result);
        }
        
        // Still DialogResult.OK when the box was skipped, so callers cannot tell a skipped message
        // from an acknowledged one.
        return result;
    }
    
    /// <summary>
    /// Opens the file at QCOM_GeneralInfo.mostRecentEventLogPath in a modal window. The file is
    /// read twice: first to size the text label, then to load its full text. If the file does not
    /// exist, only the called and concluded events are logged.
    /// </summary>
    private void QCOM_DisplayMostRecentEventLog()
    {
        string nameString = "QCOM_DisplayMostRecentEventLog"; QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", nameString);

        int windowHeight = 0, windowWidth = 0;

        if (File.Exists(QCOM_GeneralInfo.mostRecentEventLogPath))
        {
            StreamReader fileStream = new StreamReader(QCOM_GeneralInfo.mostRecentEventLogPath);

            if (fileStream != null)
            {
                // The loop increments numberOfLines only after a line has been read. An empty file
                // therefore leaves both the count and the longest length at 0, and the label gets
                // a zero size.
                string textString = fileStream.ReadLine(); int longestStringLength = 0, numberOfLines = 0;

                if (textString != null)
                    for (; textString != null; textString = fileStream.ReadLine(), numberOfLines++)
                    {
                        longestStringLength = Math.Max(longestStringLength, textString.Length);
                    }
                
                fileStream.Close();
                
                // Integer pixel estimates of 15.3 per line and 8.6 per character. For example, 100
                // lines with a longest line of 80 characters give a height of 100*153/10 = 1530
                // and a width of 80*86/10 = 688.
                windowHeight = numberOfLines * 153 / 10; windowWidth = longestStringLength * 86 / 10;
            }

            fileStream = new StreamReader(QCOM_GeneralInfo.mostRecentEventLogPath);

            if (fileStream != null)
            {
                string textString = fileStream.ReadToEnd(); fileStream.Close();

                eventLogWindow = new Form(); eventLogWindow.HelpButton = false; eventLogWindow.Icon = QCOM_SoftwareIcon;

                // The Bitmap constructor throws if QCOM-BG-WhiteSand.jpg is not in the application
                // startup folder.
                eventLogWindow.BackgroundImage = new Bitmap(Application.StartupPath + "/QCOM-BG-WhiteSand.jpg", true); eventLogWindow.Text = "Event Log " +
                                                            QCOM_GeneralInfo.mostRecentEventLogPath; eventLogWindow.Size = new Size(1000, 500);

                eventLogWindow.Font = new Font(FontFamily.GenericMonospace, 10.0f, FontStyle.Regular); eventLogWindow.FormBorderStyle = FormBorderStyle.Sizable;
                
                eventLogWindow.SizeGripStyle = SizeGripStyle.Hide;                    

                Label textLabel = new Label(); textLabel.Location = new Point(10, 10); textLabel.Size = new Size(windowWidth, windowHeight);
                
                textLabel.Text = textString; textLabel.BackColor = Color.Transparent; eventLogWindow.Controls.Add(textLabel);

                // The close button is 1x1 at the origin, so it is practically invisible. As both
                // AcceptButton and CancelButton it lets Enter or Escape close the window, and its
                // Click handler QCOM_EventLogCloseWindow runs as well.
                Button closeButton = new Button(); closeButton.Location = new Point(0, 0); closeButton.Size = new Size(1, 1);

                closeButton.DialogResult = DialogResult.OK;

                if (closeButton != null)
                {
                    closeButton.BackColor = Color.Transparent; closeButton.Cursor = Cursors.Hand;
                }

                closeButton.Click += new EventHandler(QCOM_EventLogCloseWindow); eventLogWindow.Controls.Add(closeButton);

                eventLogWindow.AcceptButton = closeButton; eventLogWindow.CancelButton = closeButton; eventLogWindow.AutoScroll = true;

                // The vertical scroll maximum is set to the estimated text height so that long
                // logs can be scrolled to their end.
                eventLogWindow.VerticalScroll.Visible = true; eventLogWindow.VerticalScroll.Enabled = true; eventLogWindow.VerticalScroll.Maximum = windowHeight;

                ScrollToControl(closeButton); eventLogWindow.ShowDialog();

                // Runs after ShowDialog returns. It releases the background image, the monospace
                // font and the form that were created for this one viewing.
                eventLogWindow.BackgroundImage.Dispose(); eventLogWindow.Font.Dispose(); eventLogWindow.Dispose();
            }
        }

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", nameString);
    }
    
    /// <summary>
    /// Shows two columns of coefficient file parameters side by side: a non-reference file (.crf or
    /// .cff) and its reference partner (.crt or .cft) in the same folder. When primaryDisplay is
    /// true and a same-named .hex file exists, a button to display it is added. A null, empty or
    /// missing path is reported through QCOM_ErrorAlert with code 256.
    /// </summary>
    private void QCOM_DisplayNativeCFParameters(string filePathString, bool primaryDisplay)
    {
        string nameString = "QCOM_DisplayNativeCFParameters"; QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", nameString);
        
        if (filePathString != null && filePathString.Length != 0 && File.Exists(filePathString))
        {
            // A table of 44 labels: 11 header fields (indices 0–10), Coefficient 0 to 24 (indices
            // 11–35) and 8 trailing fields (indices 36–43).
            string[] nonrefLabelArray = { "Transducer serial number / sensor ID", "Calibration type", "Calibration units",
                                          "Temperature polynomial order", "Temperature prescale value", "Temperature scale factor",
                                          "Temperature offset frequency", "Pressure polynomial order", "Pressure prescale value",
                                          "Pressure scale factor", "Pressure offset frequency", "Coefficient 0", "Coefficient 1", "Coefficient 2",
                                          "Coefficient 3", "Coefficient 4", "Coefficient 5", "Coefficient 6", "Coefficient 7", "Coefficient 8", "Coefficient 9", "Coefficient 10",
                                          "Coefficient 11", "Coefficient 12", "Coefficient 13", "Coefficient 14", "Coefficient 15", "Coefficient 16", "Coefficient 17", "Coefficient 18",
                                          "Coefficient 19", "Coefficient 20", "Coefficient 21", "Coefficient 22", "Coefficient 23", "Coefficient 24", "Span", "Zero",
                                          "Minimum temperature", "Maximum temperature", "Minimum pressure",
                                          "Maximum pressure", "Calibration date", "Transducer model / part number"
                                        };
            
            // Builds the file pair from the given path. ".crf" pairs with ".crt", ".cff" with
            // ".cft", ".crt" with ".crf", and any other extension with ".cff"/".cft". The
            // extension tests ignore case.
            bool nonrefStyleB = (filePathString.ToLower().EndsWith(".crf") || filePathString.ToLower().EndsWith(".cff")); string[] fileNameArray = new string[2];

            if (nonrefStyleB) {fileNameArray[0] = Path.GetFileName(filePathString); fileNameArray[1] = filePathString.ToLower().EndsWith(".crf") ?
                                                         Path.GetFileNameWithoutExtension(filePathString) + ".crt" : Path.GetFileNameWithoutExtension(filePathString) + ".cft";}
            
            else if (filePathString.ToLower().EndsWith(".crt")) {fileNameArray[0] = Path.GetFileNameWithoutExtension(filePathString) + ".crf";
                                                                 fileNameArray[1] = Path.GetFileName(filePathString);}
            
            else {fileNameArray[0] = Path.GetFileNameWithoutExtension(filePathString) + ".cff"; fileNameArray[1] = Path.GetFileNameWithoutExtension(filePathString) + ".cft";}
            
            // Only the file name goes into fileNameArray. The directory of the given path is
            // joined back on here, so both files must share that folder.
            string nonrefFileString = Path.GetDirectoryName(filePathString) + "/" + fileNameArray[0];
            
            // nLines starts at 25, the full coefficient count. It keeps that value when the
            // non-reference file is missing.
            StreamReader fileStream = File.Exists(nonrefFileString) ? File.OpenText(nonrefFileString) : null; uint errorCode = 0u; int nLabels, nLines = 25; string lineString = null;
            
            if (fileStream != null)
            {
                // The fourth line is parsed as hexadecimal to get nLabels, and the eighth line is
                // parsed below. A file with fewer than eight lines makes lineString null, and Trim
                // then throws.
                for (int j = 0; j < 4; j++) lineString = fileStream.ReadLine(); nLabels = Convert.ToInt32(lineString.Trim(), 16);

                for (int j = 0; j < 4; j++) lineString = fileStream.ReadLine();

                // The coefficient count is (eighth-line value + 1) * (nLabels + 1). For example,
                // values 4 and 1 give 5 * 2 = 10 coefficients.
                nLines = (Convert.ToInt32(lineString.Trim(), 16) + 1) * (nLabels + 1); fileStream.Close();
            }
            
            // Adds the 11 header and 8 trailing labels to the coefficient count. The extra array
            // slot beyond the count is never filled by the loop.
            int nonrefLineCount = nLines + 19;
            string[] nonrefLabels = new string[nonrefLineCount + 1];

            // Indices up to nLines + 10 take the header and coefficient labels directly. Later
            // indices shift to the 8 trailing labels. With nLines = 10, indices 0–20 are the
            // header plus Coefficient 0–9, and indices 21–28 map to entries 36–43 (Span through
            // model). This stays inside the 44-entry table only while nLines is at most 25.
            for (int j = 0; j < nonrefLineCount; j++) {if (j > nLines + 10) nonrefLabels[j] = nonrefLabelArray[25 - nLines + j];
                                                       else nonrefLabels[j] = nonrefLabelArray[j];}

            #region retrieve Reference data
            
            string refFileString = Path.GetDirectoryName(filePathString) + "/" + fileNameArray[1];
            
            // If the reference file is missing, nLines keeps the value taken from the
            // non-reference file (or 25). The reference column then gets the same label layout.
            fileStream = File.Exists(refFileString) ? File.OpenText(refFileString) : null;
            
            if (fileStream != null)
            {
                for (int j = 0; j < 4; j++) lineString = fileStream.ReadLine(); nLabels = Convert.ToInt32(lineString.Trim(), 16);

                for (int j = 0; j < 4; j++) lineString = fileStream.ReadLine();

                nLines = (Convert.ToInt32(lineString.Trim(), 16) + 1) * (nLabels + 1); fileStream.Close();
            }
            
            int refLineCount = nLines + 19;
            string[] fileLabels = new string[refLineCount + 1];
                
            for (int j = 0; j < refLineCount; j++) {if (j > nLines + 10) fileLabels[j] = nonrefLabelArray[25 - nLines + j];
                                                    else fileLabels[j] = nonrefLabelArray[j];}

            string[] nonrefParameters = new string[nonrefLineCount + 1];

            // The two error codes are OR-ed together. A nonzero code from either file skips the
            // window and raises QCOM_ErrorAlert with code 257.
            errorCode = QCOM_RetrieveCoefficientFileParameters(nonrefFileString, nonrefParameters); string[] fileParameters = new string[refLineCount + 1];
            
            errorCode |= QCOM_RetrieveCoefficientFileParameters(refFileString, fileParameters);
            
            #endregion

            if (errorCode == 0u) // if no error
            {
                displayNativeCFParametersWindow = new Form();

                displayNativeCFParametersWindow.MaximizeBox = false; displayNativeCFParametersWindow.HelpButton = false; displayNativeCFParametersWindow.Icon = QCOM_SoftwareIcon;

                displayNativeCFParametersWindow.BackgroundImage = whiteSandBackground;

                displayNativeCFParametersWindow.Text = "Coefficient File Parameters from " + Path.GetDirectoryName(filePathString);
                
                // The taller of the two columns sets the window height: 20 pixels per row plus 70.
                // For example, 44 rows give 950. The width is the title width plus 440, with a
                // minimum of 770.
                int labelCount = (nonrefLineCount > refLineCount) ? nonrefLineCount : refLineCount;

                displayNativeCFParametersWindow.Size = new Size((int)(QCOM_StringWidth(displayNativeCFParametersWindow.Text) + 440u > 770u ?
                                                                     QCOM_StringWidth(displayNativeCFParametersWindow.Text) + 440u : 770u), labelCount * 20 + 70);
                
                displayNativeCFParametersWindow.Font = new Font(FontFamily.GenericSansSerif, 10.0f, FontStyle.Regular);
                
                displayNativeCFParametersWindow.FormBorderStyle = FormBorderStyle.Fixed3D;

                // Column j starts at x = j*430 + 10, so x is 10 for the non-reference column and
                // 440 for the reference column. Each column has a 420-pixel file-name header at y
                // = 10, followed by rows every 20 pixels from y = 30.
                for (int j = 0; j < 2; j++)
                {
                    Label textLabel = new Label(); textLabel.Text = "File name : " + fileNameArray[j].ToUpper();
                    int xPosition = j * 430 + 10; textLabel.Location = new Point(xPosition, 10); textLabel.Size = new Size(420, 16);

                    textLabel.BackColor = Color.Transparent; textLabel.TextAlign = ContentAlignment.MiddleLeft;

                    displayNativeCFParametersWindow.Controls.Add(textLabel);

                    if (j == 0)
                    {
                        for (int k = 0, i = 30; k < nonrefLineCount; k += 1)
                        {
                            Label l = new Label(); l.Text = string.Format("{0} : {1}", nonrefLabels[k], nonrefParameters[k]);

                            l.Location = new Point(10, i); l.Size = textLabel.Size; l.BackColor = Color.Transparent; l.TextAlign = ContentAlignment.MiddleLeft;

                            displayNativeCFParametersWindow.Controls.Add(l); i = i + 20;
                        }
                    }
                    else
                    {
                        for (int k = 0, i = 30; k < refLineCount; k = k + 1)
                        {
                            Label l = new Label(); l.Text = string.Format("{0} : {1}", fileLabels[k], fileParameters[k]);

                            l.Location = new Point(xPosition, i); l.Size = textLabel.Size; l.BackColor = Color.Transparent; l.TextAlign = ContentAlignment.MiddleLeft;

                            displayNativeCFParametersWindow.Controls.Add(l); i += 20;
                        }
                    }
                }
                
                // Both button handlers in this file pass false, so only callers that pass true can
                // get the hex button.
                if (primaryDisplay)
                {
                    string hexFilePath = Path.GetDirectoryName(filePathString) + "/" + Path.GetFileNameWithoutExtension(filePathString) + ".hex";
                    
                    if (File.Exists(hexFilePath))
                    {
                        // The Tag carries the hex file path to
                        // QCOM_DisplayHexCFParametersButtonClicked.
                        Button hexButton = new Button(); hexButton.Tag = hexFilePath; hexButton.Text = "Display Hex\nCoefficient File";

                        hexButton.Location = new Point(displayNativeCFParametersWindow.Right - 215, displayNativeCFParametersWindow.Bottom - 77);

                        hexButton.Size = new Size(100, 32);
                        
                        hexButton.Font = new Font(FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);

                        if (hexButton != null)
                        {
                            hexButton.BackgroundImage = sandBackground; hexButton.BackColor = Color.Transparent; hexButton.Cursor = Cursors.Hand;
                        }

                        hexButton.Click += new EventHandler(QCOM_DisplayHexCFParametersButtonClicked); displayNativeCFParametersWindow.Controls.Add(hexButton);
                    }
                }

                Button closeButton = new Button(); closeButton.Text = "Close";

                closeButton.Location = new Point(displayNativeCFParametersWindow.Right - 100, displayNativeCFParametersWindow.Bottom - 70);

                closeButton.Size = new Size(75, 25);

                closeButton.Font = new Font(FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);

                if (closeButton != null)
                {
                    closeButton.BackgroundImage = sandBackground; closeButton.BackColor = Color.Transparent; closeButton.Cursor = Cursors.Hand;
                }

                // As both AcceptButton and CancelButton, the Close button also responds to Enter
                // and Escape. Its Click handler closes the window through the shared field.
                closeButton.DialogResult = DialogResult.OK;

                closeButton.Click += new EventHandler(QCOM_DisplayNativeCFParametersCloseWindow);

                displayNativeCFParametersWindow.Controls.Add(closeButton);

                displayNativeCFParametersWindow.AcceptButton = closeButton; displayNativeCFParametersWindow.CancelButton = closeButton;

                displayNativeCFParametersWindow.ShowDialog();
            }
            else QCOM_ErrorAlert(nameString, null, errorCode, 257u, String.Format("QCOM_RetrieveCoefficientFileParameters(native) for\n{0}", filePathString));
        }
        else
        {
            // A non-empty path that reached this branch was not found on disk. A null or empty
            // path gets the "Invalid filename pointer" message instead.
            if (filePathString != null && filePathString.Length != 0) QCOM_ErrorAlert(nameString, null, 0u, 256u, "File '{0}'\ncould not be found", filePathString);
            else QCOM_ErrorAlert(nameString, null, 0u, 256u, "Invalid filename pointer");
        }

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", nameString);
    }

    /// <summary>
    /// Closes the coefficient parameter window held in displayNativeCFParametersWindow. The field
    /// must still refer to the open window when the handler runs.
    /// </summary>
    private void QCOM_DisplayNativeCFParametersCloseWindow(object sender, EventArgs evt)
    {
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Native Coefficient File Parameters window closed");

        displayNativeCFParametersWindow.Close();
    }

    /// <summary>
    /// Reads the coefficient file path from the button's Tag and opens the parameter window without
    /// the hex button. The reference-file handler below behaves the same way.
    /// </summary>
    private void QCOM_DisplayNativeNonRefCFParametersButtonClicked(object sender, EventArgs evt)
    {
        string filePathString = (string)((Button)sender).Tag;

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Display Native Non-ref Coefficient File Parameters button clicked");
        
        QCOM_DisplayNativeCFParameters(filePathString, false);
    }

    private void QCOM_DisplayNativeRefCFParametersButtonClicked(object sender, EventArgs evt)
    {
        string filePathString = (string)((Button)sender).Tag;

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Display Native Ref Coefficient File Parameters button clicked");
        
        QCOM_DisplayNativeCFParameters(filePathString, false);
    }
    
    /// <summary>
    /// Shows the current call stack in a warning message box. If a message is supplied, it appears
    /// on the lines above the stack. Environment.StackTrace also includes the frame of this method.
    /// </summary>
    private void QCOM_DisplayStackTrace(string messageString)
    {
        string outputString;
        
        if (messageString != null && messageString.Length != 0) outputString = messageString + Environment.NewLine + Environment.StackTrace;
        
        else outputString = string.Concat(Environment.StackTrace);

        // A 1x1 owner form is shown, raised and made TopMost, then hidden before the message box
        // opens. It is disposed after the box closes.
        Form window = new Form(); window.Size = new Size(1, 1); window.Location = new Point(1, 1); window.Show();

        window.Focus(); window.BringToFront(); window.TopMost = true; if (window.CanSelect) window.Select(); window.Visible = false;

        MessageBox.Show(window, outputString, "Stack Trace", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        if (window != null) window.Dispose();
    }

    /// <summary>
    /// Writes a formatted message to the home status strip only when bit 16 of
    /// QCOM_GeneralInfo.flags is set. Otherwise the call does nothing, and a null or empty format
    /// string is ignored.
    /// </summary>
    private void QCOM_DisplayStatusLine(string formatString, params object[] parameters)
    {
        if (formatString != null && formatString.Length != 0)
        {
            if ((QCOM_GeneralInfo.flags & 16u) != 0u)
            {
                string outputString = String.Format(formatString, parameters);

                if (outputString != null && outputString.Length != 0)
                {
                    // homeStatusStrip.Update() repaints the strip immediately, so the text shows
                    // even while the UI thread stays busy.
                    homeStatusLineTSSLabel.Text = string.Concat(outputString); homeStatusStrip.Update();
                }
                else
                    homeStatusLineTSSLabel.Text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Handles the "Log Counts in Hex" checkbox for the unit whose number is stored as a boxed uint
    /// in the Tag. The QCOM_DATA_LOG_COUNTS_IN_HEX log flag is toggled before the logged state is
    /// read, so the event records the new state. The captions are refreshed after that.
    /// </summary>
    private void QCOM_DLCountsInHexChecked(object sender, EventArgs evt)
    {
        uint unitNumber = (uint)((CheckBox)sender).Tag;
        string nameString = "QCOM_DLCountsInHexChecked";
        
        if (unitNumber <= QCOM_MAX_UNIT_NUM)
        {
            if (QCOM_UnitInfoArray[unitNumber] != null)
            {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", nameString, unitNumber);
                
                UnitInfo unitInfo = QCOM_UnitInfoArray[unitNumber];

                // The unit flag is toggled first and the general flag is then set, as
                // QCOM_ToggleUnitLogFlagThenSetGeneralFlag describes. 0u is passed as its second
                // argument.
                QCOM_ToggleUnitLogFlagThenSetGeneralFlag(unitInfo, 0u, QCOM_DATA_LOG_COUNTS_IN_HEX);

                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Log Counts in Hex {0} for module {1}", (unitInfo.dataLogFlags &
                                                            QCOM_DATA_LOG_COUNTS_IN_HEX) != 0u ? "checked" : "un-checked", unitInfo.moduleSerialNumber);
                
                // Refreshes the unit's log captions after the toggle so they match the new hex
                // setting.
                QCOM_LogUnitUpdateCaptions(unitInfo);
                
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", nameString);

            }
            else
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", nameString, unitNumber);
        }
        else
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", nameString, unitNumber);
    }
}
