/*
 * Shows modal Yes/No or OK prompts and runs the "query" flows that ask before changing transducer
 * power, choosing log or test result files, saving unsaved data, or stopping logging, sampling or
 * testing. QCOM_PromptYesNoModal builds a throwaway dialog sized to its text, shows it while the
 * elapsed-time clock is paused, and returns true only for an accept. Each query method checks a
 * unit or global flag word, prompts through QCOM_PromptYesNoModal, calls the matching action, then
 * re-reads the flag to decide its return value. Handlers for the alternate-units readout radio
 * update the status line and redraw captions and graphs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using static Module1;

public partial class QCOM_GUIClass : Form
{
    /// <summary>
    /// The return is marshaled as a one-byte bool. When formatString is null or empty, no dialog is
    /// shown and false is returned. Passing non-null yesText and noText (even "") gives a
    /// two-button Yes/No dialog; a null in either gives an OK-only acknowledgement whose Esc maps
    /// to false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool QCOM_PromptYesNoModal(string titleString, string yesText, string noText, string formatString, params object[] parameters)
    {
        int widthTitleString = 0;
        Form aForm;
        // These stay null in whichever branch is not taken; the later result naming reads only the
        // buttons of the branch that ran.
        Button acceptButton = null, cancelButton = null;
        Button okButton = null;
        Label textLabel;
        // Defaults to false, so Esc, an empty format string or closing the dialog without
        // accepting all count as a decline.
        bool response = false;
        Button hiddenButton;
        string trimmedLabelString;
        // Smallest button width in pixels; raised below when the wider button caption is too long
        // for it.
        Int32 labelButtonMinimumWidth = 40;
        Int32 maxLabelWidth = 0;
        string functionName = "QCOM_PromptYesNoModal";

        // The same test of the four event log level flags recurs throughout: an event is recorded
        // when any of those levels is enabled.
        QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} called", functionName);
        if ((formatString != null) && (formatString.Length > 0))
        {
            // The caller's format and arguments are expanded once here, and the result is both
            // displayed and logged.
            string presentedFormatString = string.Format(formatString, parameters);


            // Look through form string for newlines to determine size of window
            Int32 formLines;
            string[] stringLabelArray;
            // Environment.NewLine is folded to a single "\n" before splitting, so a "\r\n" pair
            // yields one line rather than an extra empty one; any stray "\r" left still splits a
            // line.
            presentedFormatString = presentedFormatString.Replace(Environment.NewLine, "\n");
            stringLabelArray = presentedFormatString.Split('\r', '\n');
            // One label is made per line, so this count also drives the dialog height below.
            formLines = stringLabelArray.Length;

            aForm = new Form();
            if ((titleString != null) && (titleString.Length > 0))
            {
                aForm.Text = titleString;
                // The title width later sets a minimum form width of title width plus 100.
                widthTitleString = (int)QCOM_StringWidth(titleString);
            }
            else
            {
                aForm.Text = "QCOM";
            }
            aForm.Icon = QCOM_SoftwareIcon;
            // The bitmap is loaded from the application's startup folder; it is disposed with the
            // form after the dialog closes.
            aForm.BackgroundImage = new Bitmap(Application.StartupPath + @"/QCOM-BG-LightPoplar.bmp", true);
            aForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            aForm.StartPosition = FormStartPosition.CenterScreen;
            aForm.TopMost = true;
            aForm.MaximizeBox = false;
            aForm.MinimizeBox = false;
            aForm.HelpButton = false;

            // Widths are kept as a running maximum: each label is sized to the larger of its own
            // text width and the widest earlier line, so later labels never get narrower.
            for (Int32 lineIndex = 0; lineIndex < stringLabelArray.Length; ++lineIndex)
            {
                Int32 fullLabelStringWidth;
                // Get the string at the current position
                trimmedLabelString = stringLabelArray[lineIndex];

                // Adjust the maximum width of the labels to fit the current string
                if (maxLabelWidth > ((int)QCOM_StringWidth(trimmedLabelString) + (trimmedLabelString.Length / 2)))
                {
                    fullLabelStringWidth = maxLabelWidth;
                }
                else
                {
                    fullLabelStringWidth = ((int)QCOM_StringWidth(trimmedLabelString) + (trimmedLabelString.Length / 2));
                }

                // Create a new label
                textLabel = new Label();
                // Position labels one after the other, 17 pixels apart
                textLabel.Location = new Point(10, (((lineIndex * 17) + 10)));
                textLabel.Size = new Size(fullLabelStringWidth, 17);
                // Text within these labels will be left aligned
                textLabel.TextAlign = ContentAlignment.MiddleLeft;
                // Set the text of the label
                textLabel.Text = trimmedLabelString;
                textLabel.ForeColor = Color.Black;
                // Labels will have a transparent background and black text
                textLabel.BackColor = Color.Transparent;
                // Add the label to the form
                aForm.Controls.Add(textLabel);
                // Both operands hold the same value here, so this records the width just used as
                // the running maximum for the next line.
                maxLabelWidth = fullLabelStringWidth > textLabel.Width ? fullLabelStringWidth : textLabel.Width;
            }
            Int32 widthTitleFormula = widthTitleString + 100;

            // Calculate and set the size of the form
            aForm.Size = new Size(maxLabelWidth + 25 > widthTitleFormula ? maxLabelWidth + 25 : widthTitleFormula, (formLines + 5) * 17);

            if ((yesText != null) && (noText != null))
            {
                // Yes/No question
                if (String.IsNullOrEmpty(yesText))
                {
                    yesText = "Yes";
                }
                if (String.IsNullOrEmpty(noText))
                {
                    noText = "No";
                }

                // Only the wider of the two captions matters, since both buttons share one size.
                UInt32 stringWidth = QCOM_StringWidth(yesText);
                if (QCOM_StringWidth(yesText) > QCOM_StringWidth(noText))
                    stringWidth = QCOM_StringWidth(yesText);
                else
                    stringWidth = QCOM_StringWidth(noText);

                // A caption over 25 pixels widens both buttons to its width plus 15, e.g. 30
                // pixels gives 45.
                if (stringWidth > 25)
                    labelButtonMinimumWidth = ((int)stringWidth) + 15;

                // Buttons are laid out in quarters of the form width, each quarter at least as
                // wide as a button.
                Int32 standardButtonWidth = aForm.Width / 4;
                standardButtonWidth = standardButtonWidth > labelButtonMinimumWidth ? standardButtonWidth : labelButtonMinimumWidth;

                // The form is widened if four button-width quarters would not fit.
                aForm.Width = aForm.Width > standardButtonWidth * 4 ? aForm.Width : standardButtonWidth * 4;
                acceptButton = new Button();
                acceptButton.Text = yesText;
                acceptButton.Tag = 1;
                // The accept button is centered on the first quarter mark, 65 pixels above the
                // form's bottom edge. Example: form 240 wide, button 40 wide: quarter 60, accept
                // left edge 40.
                acceptButton.Location = new Point(standardButtonWidth - (labelButtonMinimumWidth / 2), aForm.Height - 65);
                acceptButton.Size = new Size(labelButtonMinimumWidth, 25);
                acceptButton.BackgroundImage = new Bitmap(Application.StartupPath + @"/QCOM-BG-Sand.jpg", true);
                acceptButton.DialogResult = DialogResult.OK;
                if (acceptButton != null)
                {
                    acceptButton.BackColor = Color.Transparent;
                    acceptButton.Cursor = Cursors.Hand;
                }
                acceptButton.KeyPress += QCOM_PromptKeyPressed;

                cancelButton = new Button();
                cancelButton.Text = noText;
                // The cancel button mirrors the accept button from the right edge; with the same
                // numbers its left edge is 240 - 40 - 40 = 160, centering it on the three-quarter
                // mark.
                cancelButton.Location = new Point(aForm.Width - labelButtonMinimumWidth - acceptButton.Left, acceptButton.Top);
                cancelButton.Size = acceptButton.Size;
                cancelButton.BackgroundImage = new Bitmap(Application.StartupPath + @"/QCOM-BG-Sand.jpg", true);
                cancelButton.DialogResult = DialogResult.Cancel;
                if (cancelButton != null)
                {
                    cancelButton.BackColor = Color.Transparent;
                    cancelButton.Cursor = Cursors.Hand;
                }
                cancelButton.KeyPress += QCOM_PromptKeyPressed;

                // Enter triggers the accept button. No CancelButton is set in this branch; the
                // cancel button closes the dialog through its Cancel DialogResult.
                aForm.AcceptButton = acceptButton;
                // Add the buttons to the form
                Button[] buttonArray = new Button[2];
                buttonArray[0] = acceptButton;
                buttonArray[1] = cancelButton;
                aForm.Controls.AddRange(buttonArray);
            }
            else
            {
                // Acknowledgement response
                okButton = new Button();
                okButton.Text = "OK";
                // The OK button is placed 15 pixels from the right edge and 65 pixels above the
                // bottom.
                okButton.Location = new Point(aForm.Width - 15 - okButton.Width, aForm.Height - 65);
                okButton.Size = new Size(40, 25);
                okButton.BackgroundImage = new Bitmap(Application.StartupPath + @"/QCOM-BG-Sand.jpg", true);
                okButton.DialogResult = DialogResult.OK;
                if (okButton != null)
                {
                    okButton.BackColor = Color.Transparent;
                    okButton.Cursor = Cursors.Hand;
                }
                okButton.KeyPress += QCOM_PromptKeyPressed;

                aForm.AcceptButton = okButton;
                aForm.Controls.Add(okButton);

                // Hide a 1x1 "cancel" button behind the OK button so that the Esc key will still
                // trigger the cancel action
                hiddenButton = new Button();
                hiddenButton.Location = new Point(okButton.Left, okButton.Top);
                hiddenButton.Size = new Size(1, 1);
                hiddenButton.DialogResult = DialogResult.Cancel;
                hiddenButton.KeyPress += QCOM_PromptKeyPressed;
                // The 1x1 button's Cancel DialogResult closes the dialog on Esc, and it sits at
                // the OK button's position.
                aForm.CancelButton = hiddenButton;
                aForm.Controls.Add(hiddenButton);
            }

            // The elapsed-time clock is paused for the whole time the modal dialog blocks, and
            // resumed right after it closes.
            QCOM_PauseElapsedTime();
            // The keystroke field is cleared first so a value left from an earlier prompt cannot
            // decide this one.
            QCOM_ModalKeyStroke = 0;
            aForm.ShowDialog();
            QCOM_ResumeElapsedTime();

            string buttonName;
            // A recorded keystroke overrides the dialog result: Escape keeps response false, Y
            // forces true, N forces false, and any other value falls back to whether the dialog
            // closed with OK.
            if (QCOM_ModalKeyStroke == (int)Keys.Escape)
			{
                buttonName = "Esc";
			}
            else
            {
                if (QCOM_ModalKeyStroke == (int)Keys.Y)
                {
                    response = true;
                }
                else if (QCOM_ModalKeyStroke == (int)Keys.N)
                {
                    response = false;
                }
                else
                {
                    response = (aForm.DialogResult == DialogResult.OK);
                }

                // Normalize and log the result
                if ((yesText != null) && (noText != null))
                {
                    if (response)
                    {
                        buttonName = acceptButton.Text;
                    }
                    else
                    {
                        buttonName = cancelButton.Text;
                    }
                }
                else
                {
                    if (response)
                    {
                        buttonName = okButton.Text;
                    }
                    else
                    {
                        // In the OK-only dialog any non-OK close can only come from the hidden Esc
                        // button or closing the window, so it is logged as Esc.
                        buttonName = "Esc";
                    }
                }
            }
            QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "Prompt Y/N with title '{0}' and text\n'{1}'\nresulted in '{2}'",
                titleString, presentedFormatString, buttonName);
            if (aForm != null)
            {
                // Only the buttons carry background images; the labels have none and are skipped.
                foreach (Control control in aForm.Controls)
                    if (control.BackgroundImage != null)
                        control.BackgroundImage.Dispose();
                aForm.BackgroundImage.Dispose();
                aForm.Dispose();
            }
            // Repaints the main window once the dialog is gone.
            this.Refresh();
        }

        QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded, returning {1}",
            functionName, response ? "Accept" : "Cancel");
        return (response);
    }
    /// <summary>
    /// Returns true when power is already on or was turned on here and the flag confirms it; false
    /// when the user declines, the driver call fails, the flag stays clear, or the unit is invalid.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe bool QCOM_QueryEnableTransducerPower(UnitInfo unit)
    {
        bool returnStatus = true;
        string functionName = "QCOM_QueryEnableTransducerPower";
        UInt32 result;

        // A unit is used only if it is non-null and all of its QCOM_UNIT_EXISTS bits are set.
        if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
        {
            UInt32 unitNum = unit.unitNumber;

            QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unitNum);

            // By the log messages here, bit 0x80000000 of the unit flags is the power state this
            // method checks for.
            if ((unit.flags & 0x80000000) != 0)
            {
                QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "    Power to transducer {0} is already enabled", unit.transducerSerialNumber);
            }
            else
            {
                // Set to false before the prompt so a "No" answer reports power as still off.
                returnStatus = false;
                if (QCOM_PromptYesNoModal("Transducer Power Disabled", "", "", "Power to transducer {0} has been disabled.  Enable power to it?", unit.transducerSerialNumber))
                {
                    // A return of zero from the driver call counts as success; any other value is
                    // logged in hex and the method returns false.
                    result = QD_SetTransducerPowerState(unit.unitHandle, 1);
                    if (result == 0)
                    {
                        // The flags are re-read after the set call, and only the refreshed bit
                        // decides success.
                        QCOM_GetTransducerPowerState(unit);
                        if ((unit.flags & 0x80000000) != 0)
                        {
                            // The expert-panel button for this unit is indexed by unit number and
                            // switches to offering the opposite action.
                            expertTransducerPowerButtonArray[unitNum].Text = "Disable Transducer Power";
                            expertTransducerPowerButtonArray[unitNum].BackgroundImage = sandBackground;
                            returnStatus = true;
                            QCOM_RecordEvent(QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled, "    Transducer power for {0} is now enabled", unit.transducerSerialNumber);
                        }
                        else
                        {
                            returnStatus = false;
                        }
                    }
                    else
                    {
                        QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "!!! " +
                            "    QD_SetTransducerPowerState returned 0x{0:X8}", result);
                    }
                }
            }
            QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded, returning {1}",
                functionName, returnStatus ? "Enabled" : "Disabled");
        }
        else
        {
            QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "!!! " +
                "{0} called with an invalid unit pointer", functionName);
        }
        return returnStatus;
    }
    /// <summary>
    /// Prompts to save each unit's data log only when the global log flags have bits 0x4 and 0x8
    /// set and bit 0x10000000 clear, then only for units whose own data log flags have both 0x4 and
    /// 0x8 set.
    /// </summary>
    private void QCOM_QuerySaveUnsavedLogData()
    {
        UInt32 monitorIndex;
        UnitInfo unit;
        string functionName = "QCOM_QuerySaveUnsavedLogData";

        QCOM_RecordEvent(QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled, "{0} called", functionName);

        if (((QCOM_GeneralInfo.logFlags & 0x00000004) != 0) && ((QCOM_GeneralInfo.logFlags & 0x00000008) != 0) &&
            ((QCOM_GeneralInfo.logFlags & 0x10000000) == 0))
        {
            // Every slot up to QCOM_MAX_UNIT_NUM is checked; empty slots are null and are skipped.
            for (monitorIndex = 0; monitorIndex < QCOM_MAX_UNIT_NUM; ++monitorIndex)
            {
                unit = QCOM_UnitInfoArray[monitorIndex];
                if ((unit != null) && ((unit.dataLogFlags & 0x00000004) != 0) && ((unit.dataLogFlags & 0x00000008) != 0))
                {
                    QCOM_QuerySaveDataLog(unit);
                }
            }
        }
        QCOM_RecordEvent(QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
    }
    /// <summary>
    /// Same pattern as the data log check, using global test flags 0x200, 0x400 and 0x1000000 and
    /// each unit's test flags 0x4 and 0x8.
    /// </summary>
    private void QCOM_QuerySaveUnsavedTestResults()
    {
        UInt32 monitorIndex;
        UnitInfo unit;
        string functionName = "QCOM_QuerySaveUnsavedTestResults";

        QCOM_RecordEvent(QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled, "{0} called", functionName);

        if (((QCOM_GeneralInfo.testFlags & 0x00000200) != 0) && ((QCOM_GeneralInfo.testFlags & 0x00000400) != 0) &&
            ((QCOM_GeneralInfo.testFlags & 0x01000000) == 0))
        {
            for (monitorIndex = 0; monitorIndex < QCOM_MAX_UNIT_NUM; ++monitorIndex)
            {
                unit = QCOM_UnitInfoArray[monitorIndex];
                if ((unit != null) && ((unit.testFlags & 0x00000004) != 0) && ((unit.testFlags & 0x00000008) != 0))
                {
                    QCOM_QuerySaveTestResultsFile(unit);
                }
            }
        }
        QCOM_RecordEvent(QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
    }
    /// <summary>
    /// True only if the user agrees and QCOM_SelectDataLogFile then reports success; false for a
    /// decline or an invalid unit.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool QCOM_QuerySelectDataLogFile(UnitInfo unit)
    {
        bool returnSt = false;
        string functionName = "QCOM_QuerySelectDataLogFile";

        if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
        {
            QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);

            // The message is formatted here and passed as the format string with no extra
            // arguments.
            returnSt = QCOM_PromptYesNoModal("Data Log File Missing", "", "", String.Format("A data log file for transducer {0} has not been assigned. Select one now?", unit.transducerSerialNumber));
            if (returnSt)
            {
                returnSt = QCOM_SelectDataLogFile(unit);
            }
            QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded, returning {1}",
                functionName, returnSt ? "Yes" : "No");
        }
        else
        {
            QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "!!! " +
                "{0} called with an invalid unit pointer", functionName);
        }
        return returnSt;
    }
    /// <summary>
    /// Unlike the other unit checks in this file, an invalid unit here raises a modal error event
    /// rather than only a log entry, and the "called" event is logged before the check.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool QCOM_QuerySelectTestResultsFile(UnitInfo unit)
    {
        bool returnSt = false;
        string functionName = "QCOM_QuerySelectTestResultsFile";
        QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} called", functionName);

        if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
        {
            returnSt = QCOM_PromptYesNoModal("Test Results File Missing", "", "", String.Format("A test results file for module {0} has not been assigned. Select one now?", unit.moduleSerialNumber));
            if (returnSt)
            {
                returnSt = QCOM_SelectTestResultsFile(unit);
            }
        }
        else
        {
            QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
        }
        QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded, returning {1}",
            functionName, returnSt ? "Yes" : "No");
        return returnSt;
    }
    /// <summary>
    /// Returns true while logging stays active and false when it was not active or was stopped. Bit
    /// 0x2 of the unit's data log flags is treated as the logging state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool QCOM_QueryStopLogging(UnitInfo unit, string formatString, params object[] parameters)
    {
        bool returnSt = false;
        string functionName = "QCOM_QueryStopLogging";

        if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
        {
            QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);

            if ((unit.dataLogFlags & 0x00000002) != 0)
            {
                string promptString;
                // Starts true because logging is active; a "No" answer leaves it true.
                returnSt = true;
                if ((formatString != null) && (formatString.Length > 0))
                {
                    String formatedString = String.Format(formatString, parameters);
                    // A caller's message becomes the first line, with the stop question appended
                    // as a second line.
                    promptString = String.Format("{0}\nStop logging now?", formatedString);
                }
                else
                {
                    promptString = "This function could not be performed while data is being logged\nStop logging now?";
                }

                if (QCOM_PromptYesNoModal("Data Currently Logging", "", "", promptString))
                {
                    QCOM_StartStopDataLoggingUnit(unit);
                    // Shifting right by 1 and masking with 1 reads the same 0x2 bit, so this is
                    // true only if the start/stop call left logging on.
                    returnSt = (((unit.dataLogFlags >> 1) & 0x00000001) != 0);
                }
            }
            QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded, returning {1}",
                functionName, returnSt ? "Yes" : "No");
        }
        else
        {
            QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "!!! " +
                "{0} called with an invalid unit pointer", functionName);
        }
        return returnSt;
    }
    /// <summary>
    /// Same pattern for sampling across all units: bit 0x40 of the global flags is the sampling
    /// state, and the result is true while sampling remains active.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool QCOM_QueryStopSampling(string formatString, params object[] parameters)
    {
        bool returnSt = false;

        if ((QCOM_GeneralInfo.flags & 0x00000040) != 0)
        {
            string promptString;
            returnSt = true;
            if ((formatString != null) && (formatString.Length > 0))
            {
                String formatedString = String.Format(formatString, parameters);
                promptString = String.Format("{0}\nStop sampling now?", formatedString);
            }
            else
            {
                promptString = "This function could not be performed while transducers are being sampled\nStop sampling now?";
            }

            if (QCOM_PromptYesNoModal("Transducers Currently Sampling", "", "", promptString))
            {
                QCOM_StartStopSamplingAll();
                // A shift by 6 selects bit 0x40, the same bit tested above.
                returnSt = (((QCOM_GeneralInfo.flags >> 6) & 0x00000001) != 0);
            }
        }
        return returnSt;
    }
    /// <summary>
    /// Same pattern for tests: bit 0x100 of the global test flags is the running state, and true
    /// means tests are still running afterwards.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool QCOM_QueryStopTesting(string formatString, params object[] parameters)
    {
        bool returnSt = false;

        if ((QCOM_GeneralInfo.testFlags & 0x00000100) != 0)
        {
            string promptString;
            returnSt = true;
            if ((formatString != null) && (formatString.Length > 0))
            {
                String formatedString = String.Format(formatString, parameters);
                promptString = String.Format("{0}\nStop all the tests now?", formatedString);
            }
            else
            {
                promptString = "This function could not be performed while tests are running\nStop all the tests now?";
            }

            if (QCOM_PromptYesNoModal("Tests Currently Running", "", "", promptString))
            {
                QCOM_TestStartStopTestingAllUnits();
                // A shift by 8 selects bit 0x100, the same bit tested above.
                returnSt = (((QCOM_GeneralInfo.testFlags >> 8) & 0x00000001) != 0);
            }
        }
        return returnSt;
    }
    /// <summary>
    /// Returns the text after the first occurrence of parameter, only when it is non-empty, not
    /// "None" in any letter case, and names an existing file; otherwise an empty string. Example:
    /// line "LogFile=data.log" with parameter "LogFile=" gives "data.log" if that file exists.
    /// </summary>
    private string QCOM_ReadFilePathFromLine(string lineString, string parameter)
    {
        if ((lineString != null) && (lineString.Length > 0) && (parameter != null) && (parameter.Length > 0) && (lineString.Contains(parameter)))
        {
            // Nothing is trimmed, so trailing spaces stay in the path and the existence check will
            // then fail.
            string path = lineString.Substring(lineString.IndexOf(parameter) + parameter.Length);

            if ((path != null) && (path.Length > 0) && (String.Compare(path, "None", true) != 0) && (File.Exists(path)))
            {
                return path;
            }
        }
        return string.Empty;
    }
    private void QCOM_ReadoutAlternatePressureTemperatureRadioMouseEntered(object sender, EventArgs evt)
    {
        // The unit names come from the string tables indexed by the currently chosen alternate
        // pressure and temperature units.
        QCOM_UpdateStatusLine(String.Format("Selects the pressure to display in {0} and the temperature to display in {1}",
            this.QCOM_PressureUnitsStringArray[QCOM_AlternatePressureUnits], this.QCOM_TemperatureUnitsStringArray[QCOM_AlternateTemperatureUnits]));
    }
    /// <summary>
    /// Switching to alternate units changes the readout display and the log captions, then clears
    /// every existing unit's graph and redraws its boundary values in the new units.
    /// </summary>
    private void QCOM_ReadoutAlternatePressureTemperatureRadioSelected(object sender, EventArgs evt)
    {
        UInt32 monitorIndex;

        // Log the action
        QCOM_RecordEvent(QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled,
            "Alternate Pressure ({0}) and Temperature ({1}) radio button selected", QCOM_PressureUnitsStringArray[QCOM_AlternatePressureUnits], QCOM_TemperatureUnitsStringArray[QCOM_AlternateTemperatureUnits]);

        QCOM_ReadoutDisplayAlternateUnits();
        QCOM_LogAllUpdateCaptions();
        for (monitorIndex = 0; monitorIndex < QCOM_MAX_UNIT_NUM; ++monitorIndex)
        {
            UnitInfo unit = QCOM_UnitInfoArray[monitorIndex];
            if (unit != null)
            {
                QCOM_GraphingClearGraph(unit);
                QCOM_GraphingDisplayCurrentBoundaryValues(unit);
            }
        }
        return;
    }
    private void QCOM_ReadoutAlternatePressureUnitsAreaMouseEntered(object sender, EventArgs evt)
    {
        QCOM_UpdateStatusLine("Changes the alternate units of displayed pressure");
    }
}
