/*
 * Holds the form's handlers for per-unit log checkboxes, the expert message toggles and button
 * hover text, plus helpers for downloading an update, detecting the installed driver, checking an
 * email address and raising error alerts. Each per-unit handler reads a unit index from the
 * sender's Tag and looks it up in QCOM_UnitInfoArray before acting. The log checkbox handlers
 * toggle a bit in the unit's dataLogFlags, log the new state and refresh captions. The message
 * toggles flip shared Module1 switches and then call QCOM_UpdateMessageChecks to resync the
 * checkmarks. QCOM_ErrorAlert turns a format string, a status code and the unit's serial numbers
 * into one text, then sends it to a modal prompt, the event log, the error log and, when enabled,
 * text and email.
 */
using Microsoft.VisualC;
using System;
using System.IO;
using System.Media;
using System.Net;
using System.Windows.Forms;

public partial class QCOM_GUIClass : System.Windows.Forms.Form
{
    /// <summary>
    /// Toggles millisecond stamping in a unit's data log when its checkbox changes; the checkbox
    /// state itself is not read, only the unit's flag bit.
    /// </summary>
    private void QCOM_DLMillisecondsChecked(System.Object sender, System.EventArgs evt)
    {
        uint index;
        UnitInfo unit;

        // The Tag must hold a boxed uint unit index; a Tag of another type makes this unboxing
        // cast throw.
        index = (uint)((Control)sender).Tag;

        string functionName = "QCOM_DLMillisecondsChecked";
        string checkState;
        // The index is accepted up to and including QCOM_MAX_UNIT_NUM, so the array is indexed
        // from 0 through that value; an empty slot is rejected the same way as an out-of-range
        // index.
        if (index <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[System.Convert.ToInt32(index)] != null)
        {
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, index);
            unit = QCOM_UnitInfoArray[System.Convert.ToInt32(index)];
            QCOM_ToggleUnitLogFlagThenSetGeneralFlag(unit, 0u, QCOM_DATA_LOG_MILLISECONDS);
            // The flag is read back after the toggle call, so the logged "checked" or "un-checked"
            // reflects the unit's resulting state rather than the control's.
            if ((unit.dataLogFlags & QCOM_DATA_LOG_MILLISECONDS) != 0)
            {
                checkState = "checked";
            }
            else
            {
                checkState = "un-checked";
            }

            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Log Milliseconds {0} for module {1}", checkState, unit.moduleSerialNumber);

            // Captions are refreshed after the flag changes so they show the new logging option.
            QCOM_LogUnitUpdateCaptions(unit);
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
        }
        else
        {
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", functionName, index);
        }
    }


    /// <summary>
    /// Downloads the packaged software zip into the application's startup folder and then tells the
    /// user how to install it; announceResults is not read here.
    /// </summary>
    private void QCOM_DownloadLatestSoftwareVersion(bool announceResults)
    {
        string pathToFile;
        WebClient content;
        string functionName = "QCOM_DownloadLatestSoftwareVersion";

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);

        // Without internet access nothing is downloaded; the user gets a message through
        // QCOM_RecordAndModalEventByFlags, gated by the basic event-log and verbose-message
        // switches.
        if (QCOM_InternetIsAvailable())
        {
            content = new WebClient();

            var fileSpec = QCOM_WebAddress("https://updates.example/public/" + "QCOM" + "/" + "pkg" + "/");
            var fileName = "QCOM" + ".zip";

            // The download target is a fixed name beside the executable, so each download replaces
            // the same file.
            pathToFile = Application.StartupPath + @"/" + "QCOM" + ".zip";

            // An existing zip is overwritten only if the user answers yes; with "no", DownloadFile
            // is skipped and no message follows.
            if (!System.IO.File.Exists(pathToFile) || this.QCOM_PromptYesNoModal("Download File Exists", string.Empty, string.Empty, "Over-write {0} ?", pathToFile))
            {
                content.DownloadFile(fileSpec + fileName, pathToFile);
                // When bit 0x80000000 of QCOM_GeneralInfo.flags is set, only the saved path is
                // shown; otherwise the prompt lists the manual steps of replacing the .exe and
                // .pdb beside the startup folder.
                if ((QCOM_GeneralInfo.flags & 2147483648u) != 0u)
                {
                    QCOM_PromptYesNoModal("Latest Software Downloaded", null, null, "The updated software was downloaded as\n\n    {0}", pathToFile);
                }
                else
                {

                    QCOM_PromptYesNoModal("Latest Software Downloaded", null, null, "Update your software as follows:" +
                    "\n\n1.  Exit the QCOM software\n2.  Delete the two files\n        {0}\n        {1}\n3.  Un-ZIP QCOM.zip and copy the two uncompressed files"
                    + "\n        into the {2} folder\n4.  Restart the software", Application.StartupPath + @"/" + "QCOM" + ".exe", Application.StartupPath + @"/" + "QCOM" + ".pdb", Application.StartupPath);
                }
            }

            // The WebClient is disposed whether or not a download took place.
            if (content != null)
            {
                content.Dispose();
            }
        }
        else
        {
            QCOM_RecordAndModalEventByFlags(Module1.QCOM_EventLogBasicEnabled, Module1.QCOM_VerboseMessagesEnabled, functionName, "The internet is unavailable at the moment", new object[] { });
        }

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
    }

    /// <summary>
    /// Reports whether a driver information file naming QCOM.inf is present among the system's
    /// oem*.inf files.
    /// </summary>
    private bool QCOM_DriverInstalled()
    {
        bool installed = false;

        StreamReader sr;
        string secondLine;
        int infnum;
        string inffile;

        // The literal contains "::", so this expression always yields the text after it,
        // "QCOM_DriverInstalled", as the caption.
        QCOM_DisplayModalMessage(Module1.QCOM_DetailedMessagesEnabled, 1u, "QCOM_GUIClass::QCOM_DriverInstalled".Contains("::") ? "QCOM_GUIClass::QCOM_DriverInstalled".Substring("QCOM_GUIClass::QCOM_DriverInstalled".IndexOf("::") + 2) : "QCOM_GUIClass::QCOM_DriverInstalled", "Loc 2.7.1 : Start of QCOM_DriverInstalled");
        // Probes oem0.inf through oem255.inf in turn; missing numbers are skipped rather than
        // ending the search, so gaps in the numbering are tolerated.
        infnum = 0;
        do
        {
            inffile = string.Format(@"C:\Windows\inf\oem{0:D}.inf", infnum);
            if ((System.IO.File.Exists(inffile)))
            {
                sr = System.IO.File.OpenText(inffile);
                if (sr != null)
                {
                    sr.ReadLine();
                    secondLine = sr.ReadLine();
                    // The second line must be at least 10 characters, and its characters 2 to 9
                    // must match "QCOM.inf", ignoring case; for example "; QCOM.inf" matches
                    // because Substring(2, 8) gives "QCOM.inf".
                    if (secondLine != null && secondLine.Length >= 10 && string.Compare(secondLine.Substring(2, 8), "QCOM.inf", true) == 0)
                    {
                        installed = true;
                    }
                    // The reader is closed before the break, so a match does not leave the file
                    // open.
                    sr.Close();

                    if ((installed))
                    {
                        break;
                    }

                }
            }

            // After oem255.inf the loop stops, and installed stays false if no file matched.
            infnum = infnum + 1;
        }
        while (infnum < 256);


        string installedText;
        if (installed)
        {
            installedText = "is";
        }
        else
        {
            installedText = "is not";
        }

        QCOM_DisplayModalMessage(Module1.QCOM_DetailedMessagesEnabled, 1u, "QCOM_GUIClass::QCOM_DriverInstalled".Contains("::") ? "QCOM_GUIClass::QCOM_DriverInstalled".Substring("QCOM_GUIClass::QCOM_DriverInstalled".IndexOf("::") + 2) : "QCOM_GUIClass::QCOM_DriverInstalled", "Loc 2.7.2 : End of QCOM_DriverInstalled and the driver {0} installed", installedText);
        return installed;
    }


    /// <summary>
    /// Performs a loose syntax check of an email address; it returns false for null or empty input
    /// and logs the outcome either way.
    /// </summary>
    private bool QCOM_EmailAddressFormatIsValid(string emailAddress)
    {
        bool validFormat;

        int posAtChar;
        int posDotChar;
        string functionName = "QCOM_EmailAddressFormatIsValid";

        validFormat = false;

        if (emailAddress != null && emailAddress.Length != 0)
        {

            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1}) called", functionName, emailAddress);

            // Both an '@' and a '.' must appear somewhere in the address; without either one the
            // address is logged as invalid.
            if (emailAddress.Contains("@") & emailAddress.Contains("."))
            {
                // Only the first '@' and the first '.' are located, and their relative order is
                // not checked.
                posAtChar = emailAddress.IndexOf("@");
                posDotChar = emailAddress.IndexOf(".");

                if ((posAtChar != 0) & (posDotChar != 0) & emailAddress.Substring(0, posAtChar).Length != 0 && emailAddress.Substring(posAtChar).Length > 3)
                {
                    validFormat = true;

                    QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    The format of {0} as an email address is validated", emailAddress);
                }



            }
            else
            {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "    {0} contains an invalid email address format", emailAddress);
            }
            // The Valid/Invalid word is only for the closing log entry; the return value is
            // validFormat.
            string result;
            if (validFormat)
            {
                result = "Valid";
            }
            else
            {
                result = "Invalid";
            }

            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded, returning {1}", functionName, result);
        }
        else
        {
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "    {0} was passed an invalid email address string", functionName);
        }

        return validFormat;
    }

    private void QCOM_EmailMessageClearComboBox(System.Object sender, System.EventArgs evt)
    {
        object index;

        index = ((Control)sender).Tag;
    }

    private void QCOM_EmailMessageCloseButtonMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Closes the email dialogue");
    }

    private void QCOM_EmailMessageSendButtonMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Sends an email message to Lorvarix Support with the Support Log attached");
    }

    /// <summary>
    /// The null check lets this run even when the Email Support Log window was never created.
    /// </summary>
    private void QCOM_EmailSupportLogCloseWindow(object sender, System.EventArgs evt)
    {
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Email Support Log window closed");

        if (emailSupportLogWindow != null)
        {
            emailSupportLogWindow.Close();
        }
    }

    /// <summary>
    /// Toggles the embed-captions bit of a unit's data log, following the same Tag lookup,
    /// read-back and caption refresh as the milliseconds handler.
    /// </summary>
    private void QCOM_EmbedCaptionInFileChecked(object sender, System.EventArgs evt)
    {
        uint index;
        UnitInfo unit;

        index = (uint)((Control)sender).Tag;

        string functionName = "QCOM_EmbedCaptionInFileChecked";
        if (index <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[System.Convert.ToInt32(index)] != null)
        {
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, index);
            unit = QCOM_UnitInfoArray[System.Convert.ToInt32(index)];
            QCOM_ToggleUnitLogFlagThenSetGeneralFlag(unit, 0u, QCOM_DATA_LOG_EMBED_CAPTIONS);
            var checkState = "";
            if ((unit.dataLogFlags & QCOM_DATA_LOG_EMBED_CAPTIONS) != 0u)
            {
                checkState = "checked";
            }
            else
            {
                checkState = "un-checked";
            }

            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Embed Caption in File {0} for module {1}", checkState, unit.moduleSerialNumber);
            QCOM_LogUnitUpdateCaptions(unit);
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
        }
        else
        {
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", functionName, index);
        }
    }

    /// <summary>
    /// Builds and routes an error alert. Bit 1 of messageFlags adds the interpreted status code,
    /// bits 2 and 4 add the module and transducer serials, bit 16 forces the modal prompt and bit
    /// 256 controls the error sound. A null or empty formatString produces only the
    /// called/concluded log entries.
    /// </summary>
    private void QCOM_ErrorAlert(string titleString, UnitInfo unit, uint status, uint messageFlags, string formatString, params object[] parameters)
    {
        string errorString;
        unsafe
        {
            string exceptionMessage = null;
            string formattedString;
            sbyte* errBuf;
            uint moduleFlag;
            string functionName = "QCOM_ErrorAlert";

            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);

            if (formatString != null && formatString.Length != 0)
            {
                // parameters fill the caller's format string first; the result becomes the lead
                // text of every message variant below.
                formattedString = string.Format(formatString, parameters);

                if ((messageFlags & 1u) != 0u)
                {
                    // The DLL writes the status text into a 256-byte native buffer, which is
                    // turned into a managed string and freed before leaving this branch.
                    errBuf = (sbyte*)Module1.malloc(256u);

                    if (errBuf != null)
                    {
                        // Bits 2 and 4 ask for unit details; these are only added when the unit is
                        // non-null and has QCOM_UNIT_EXISTS set.
                        if ((messageFlags & 6u) != 0u)
                        {
                            if (unit != null && (unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
                            {

                                moduleFlag = messageFlags & 2u;

                                // Example: messageFlags 7 includes the module and transducer
                                // serials; 3 includes only the module serial; 5 includes only the
                                // transducer serial, which is the final else.
                                if (moduleFlag != 0u & (messageFlags & 4u) != 0u)
                                {
                                    exceptionMessage = string.Format("{0} resulted in status 0x{1:X8} :\n{2}\n    on module {3} transducer {4}", formattedString, status, new string(Module1.QD_InterpretErrorCode(status, errBuf)), unit.moduleSerialNumber, unit.transducerSerialNumber);
                                }
                                else if (moduleFlag != 0u)
                                {
                                    exceptionMessage = string.Format("{0} resulted in status 0x{1:X8} :\n{2}\n    on module {3}", formattedString, status, new string(Module1.QD_InterpretErrorCode(status, errBuf)), unit.moduleSerialNumber);
                                }
                                else
                                {
                                    exceptionMessage = string.Format("{0} resulted in status 0x{1:X8} :\n{2}\n    on transducer {3}", formattedString, status, new string(Module1.QD_InterpretErrorCode(status, errBuf)), unit.transducerSerialNumber);
                                }
                            }
                            else
                            {
                                // When unit details were requested but the unit is null or not
                                // present, the caller's text is replaced by a conflict notice
                                // carrying the status.
                                exceptionMessage = string.Format("Unit specification conflict 0x{0:X8} ({1})", status, new string(Module1.QD_InterpretErrorCode(status, errBuf)));
                            }
                        }
                        else
                        {
                            exceptionMessage = string.Format("{0} resulted in status 0x{1:X8} :\n{2}", formattedString, status, new string(Module1.QD_InterpretErrorCode(status, errBuf)));
                        }

                        // Each branch above has already copied the buffer into a managed string,
                        // so freeing it here loses nothing.
                        Module1.free(errBuf);
                    }
                }
                else
                {
                    // Without bit 1 the status value is not shown at all; only the formatted text
                    // and the requested serials appear.
                    if ((messageFlags & 6u) != 0u)
                    {
                        if (unit != null && (unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
                        {
                            moduleFlag = messageFlags & 2u;

                            if (moduleFlag != 0u & (messageFlags & 4u) != 0u)
                            {
                                exceptionMessage = string.Format("{0}\n    on module {1} transducer {2}", formattedString, unit.moduleSerialNumber, unit.transducerSerialNumber);
                            }
                            else if (moduleFlag != 0u)
                            {
                                exceptionMessage = string.Format("{0}\n    on module {1}", formattedString, unit.moduleSerialNumber);
                            }
                            else
                            {
                                exceptionMessage = string.Format("{0}\n    on transducer {1}", formattedString, unit.transducerSerialNumber);
                            }
                        }
                        else
                        {
                            exceptionMessage = "Unit specification conflict (no status)";
                        }
                    }
                    else
                    {
                        exceptionMessage = formattedString;
                    }
                }

                // The stack trace's NewLine separators are replaced by "\n" so the trace uses the
                // same line breaks as the rest of the message.
                if (Module1.QCOM_StackTracesEnabled)
                {
                    errorString = exceptionMessage + "\n\n" + System.Environment.StackTrace.Replace(System.Environment.NewLine, "\n");
                }
                else
                {
                    errorString = exceptionMessage;
                }

                // Bit 16 shows the prompt even when error messages are switched off; otherwise
                // QCOM_ErrorMessagesEnabled decides.
                if (Module1.QCOM_ErrorMessagesEnabled || (messageFlags & 16u) != 0u)
                {
                    // With bit 256, the sound plays when bit 4096 of QCOM_GeneralInfo.flags is
                    // set, and is stopped otherwise.
                    if ((messageFlags & 256u) != 0u)
                    {
                        if ((QCOM_GeneralInfo.flags & 4096u) != 0u)
                        {
                            errorSound.Play();
                        }
                        else
                        {
                            errorSound.Stop();
                        }
                    }
                    // An empty or null title falls back to "Error" for the prompt, but the log
                    // line below still uses the original title.
                    if (titleString != null && titleString.Length != 0)
                    {
                        QCOM_PromptYesNoModal(titleString, null, null, errorString);
                    }
                    else
                    {
                        QCOM_PromptYesNoModal("Error", null, null, errorString);
                    }
                }

                // Logs always receive title plus message, including any stack trace, whether or
                // not a prompt was shown.
                formattedString = string.Format("{0} :\n{1}", titleString, errorString);
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + formattedString);
                QCOM_UpdateErrorLog(formattedString);
                // Text and email alerts carry exceptionMessage, which has no stack trace.
                if ((Module1.QCOM_SendTextErrorMessagesEnabled))
                {
                    QCOM_SendTextMessage("QCOM Error Alert", exceptionMessage);
                }
                if ((Module1.QCOM_SendEmailErrorMessagesEnabled))
                {
                    QCOM_SendEmailMessage("QCOM Error Alert", exceptionMessage);
                }
            }

            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
        }
    }

    private void QCOM_EventLogCloseWindow(System.Object sender, System.EventArgs evt)
    {
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Close Event Log button clicked");
        eventLogWindow.Close();
    }

    /// <summary>
    /// Closes this form through Close, which raises the form's normal closing events.
    /// </summary>
    private void QCOM_ExitProgram(System.Object sender, System.EventArgs evt)
    {
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Exit Program button clicked");
        Close();
    }

    /// <summary>
    /// Toggles detailed modal messages; switching them on also switches on the verbose, basic and
    /// error levels, while switching them off leaves those levels as they are.
    /// </summary>
    private void QCOM_ExpertDetailedMessagesChecked(System.Object sender, System.EventArgs evt)
    {
        Module1.QCOM_DetailedMessagesEnabled = Module1.QCOM_DetailedMessagesEnabled == false ? true : false;

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Detailed Messages {0}", Module1.QCOM_DetailedMessagesEnabled ? "checked" : "un-checked");
        if (Module1.QCOM_DetailedMessagesEnabled)
        {
            Module1.QCOM_VerboseMessagesEnabled = true;
            Module1.QCOM_BasicMessagesEnabled = true;
            Module1.QCOM_ErrorMessagesEnabled = true;
        }

        // Resyncs every message-level checkmark, because this handler may have changed switches
        // other than its own.
        QCOM_UpdateMessageChecks();
    }

    private void QCOM_ExpertDetailedMessagesCheckMouseEntered(System.Object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Enables all types of modal messages");
    }

    /// <summary>
    /// Toggles only the basic message level, then resyncs the checkmarks.
    /// </summary>
    private void QCOM_ExpertBasicMessagesChecked(System.Object sender, System.EventArgs evt)
    {
        Module1.QCOM_BasicMessagesEnabled = Module1.QCOM_BasicMessagesEnabled == false ? true : false;

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Basic Messages {0}", Module1.QCOM_BasicMessagesEnabled ? "checked" : "un-checked");

        QCOM_UpdateMessageChecks();
    }

    private void QCOM_ExpertBasicMessagesCheckMouseEntered(System.Object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Enables basic (normal and usual) modal messages");
    }

    /// <summary>
    /// Shows hover help naming the device whose coefficient data will be displayed; an invalid
    /// index or a unit without QCOM_UNIT_EXISTS is reported as an error event instead.
    /// </summary>
    private void QCOM_ExpertDisplayCoefficientDataButtonMouseEntered(System.Object sender, System.EventArgs evt)
    {
        UnitInfo unit;
        uint index;

        index = (uint)((Control)sender).Tag;

        unit = null;
        string functionName = "QCOM_ExpertDisplayCoefficientDataButtonMouseEntered";

        if (index <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[System.Convert.ToInt32(index)] != null && (QCOM_UnitInfoArray[System.Convert.ToInt32(index)].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
        {
            unit = QCOM_UnitInfoArray[System.Convert.ToInt32(index)];

            string deviceName;
            // Bit 1024 of the unit's flags selects the transducer serial for the wording;
            // otherwise the module serial is used.
            if (unit != null && (unit.flags & 1024u) != 0u)
            {
                deviceName = "transducer " + unit.transducerSerialNumber;
            }
            else
            {
                deviceName = "module " + unit.moduleSerialNumber;
            }

            QCOM_DisplayStatusLine("Displays the currently loaded coefficient data for {0} in a human-readable format", deviceName);
        }
        else
        {
            QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, index);
        }
    }

    /// <summary>
    /// Toggles a flag that lives in the DLL, reached through the imported variable's address, so
    /// the DLL sees the change directly.
    /// </summary>
    private void QCOM_ExpertDLLMessagesChecked(System.Object sender, System.EventArgs evt)
    {
        unsafe
        {
            *Module1.__imp_QD_DLLMessagesEnabled = *Module1.__imp_QD_DLLMessagesEnabled == false ? true : false;

            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "DLL Messages {0}", *Module1.__imp_QD_DLLMessagesEnabled ? "checked" : "un-checked");
            QCOM_UpdateMessageChecks();
        }
    }

    private void QCOM_ExpertDLLMessagesCheckMouseEntered(System.Object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Enables modal error messages that originate from the DLL (a popup displays the message when an error occurs)");
    }

    private void QCOM_ExpertEmailMessageCCAddressBoxMouseEntered(System.Object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Email address to CC a message when an event requires it");
    }

    private void QCOM_ExpertEmailMessageToAddressBoxMouseEntered(System.Object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Email address to send a message when an event requires it");
    }
    /// <summary>
    /// Erases coefficient data for the Tag's unit, which must be in range, non-null and have
    /// QCOM_UNIT_EXISTS set; any other index is only logged.
    /// </summary>
    private void QCOM_ExpertEraseCoefficientDataButtonClicked(System.Object sender, System.EventArgs evt)
    {
        UnitInfo unit;

        uint index;

        index = (uint)((Control)sender).Tag;

        string functionName = "QCOM_ExpertEraseCoefficientDataButtonClicked";

        if (index <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[System.Convert.ToInt32(index)] != null && (QCOM_UnitInfoArray[System.Convert.ToInt32(index)].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
        {
            unit = QCOM_UnitInfoArray[System.Convert.ToInt32(index)];
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Erase Coefficient Data button clicked for module {0}", unit.moduleSerialNumber);
            QCOM_EraseCoefficientDataFromDevice(unit);
        }
        else
        {
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", functionName, index);
        }
    }

    /// <summary>
    /// Builds hover text for the erase button, naming the module when the unit exists.
    /// </summary>
    private void QCOM_ExpertEraseCoefficientDataButtonMouseEntered(System.Object sender, System.EventArgs evt)
    {
        uint index;

        UnitInfo unit;

        string associatedSerialNumber;

        index = (uint)((Control)sender).Tag;

        // The generic wording is kept when the index is out of range, the slot is empty or the
        // unit lacks QCOM_UNIT_EXISTS.
        associatedSerialNumber = "this module";
        if (index <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[System.Convert.ToInt32(index)] != null)
        {
            unit = QCOM_UnitInfoArray[System.Convert.ToInt32(index)];
            if ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
            {
                associatedSerialNumber = "module " + unit.moduleSerialNumber;
            }
        }

        QCOM_UpdateStatusLine("Erases all four copies of the coefficient data stored in " + associatedSerialNumber);
    }

    /// <summary>
    /// Toggles error modal messages; switching them off also switches stack traces off, so stack
    /// traces are never left on while error messages are off.
    /// </summary>
    private void QCOM_ExpertErrorMessagesChecked(System.Object sender, System.EventArgs evt)
    {
        Module1.QCOM_ErrorMessagesEnabled = Module1.QCOM_ErrorMessagesEnabled == false ? true : false;
        if (Module1.QCOM_StackTracesEnabled && !Module1.QCOM_ErrorMessagesEnabled)
        {
            Module1.QCOM_StackTracesEnabled = false;
        }

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Error Messages {0}", Module1.QCOM_ErrorMessagesEnabled ? "checked" : "un-checked");
        QCOM_UpdateMessageChecks();
    }

    private void QCOM_ExpertErrorMessagesCheckMouseEntered(System.Object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Enables error modal messages (a popup displays the message when an error occurs)");
    }
}
