/*
 * Runs the main form's tool-strip menus. Hovering an item writes a one-line description to the
 * status line, and hovering a top-level or submenu button also opens its drop-down. Moving off
 * those buttons closes drop-downs based on mouse-motion state kept in each top-level button's Tag.
 * Clicking an item records an event, marked active when any of the four Module1 event-log levels
 * is on, and then calls the matching QCOM_ routine for update checks, log-file deletion, resets,
 * rescans, help windows or support logs. The event-log level handlers toggle the shared Module1
 * flags and keep them consistent, opening or concluding the log around each change. The last
 * routine walks the unit table and refreshes readouts for units whose flags carry a required bit
 * pattern.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

public partial class QCOM_GUIClass : System.Windows.Forms.Form
{
    private void QCOM_ToolStripAboutDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        // Like every MouseEntered handler here, this only sets status text. Some of them also open
        // a drop-down; none of them change program state.
        QCOM_UpdateStatusLine("Displays a small popup window that briefly describes the software, its version, and its manufacturer, including links");
    }

    private void QCOM_ToolStripAdvancedButtonMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Presents advanced (expert) functions such as the Program Information window and Miscellaneous Controls window");
        // The drop-down opens on hover, not on click, so nothing closes it automatically.
        // QCOM_ToolStripButtonsMouseExited and QCOM_ToolStripDropDownsMouseExited close it, and
        // the Tag value set by the MouseMoved handler decides whether the first of those does.
        advancedTSDDButton.ShowDropDown();
    }

    /// <summary>
    /// Tracks mouse motion over the Advanced button in its Tag. The low 16 bits hold the last Y
    /// seen. The bits above them hold a state: 0x10000 means the drop-down may be closed on exit,
    /// and 0x20000 means the last move went downward away from the right edge, so it stays open.
    /// The File, Functions and Help buttons use identical handlers on their own Tags.
    /// </summary>
    private void QCOM_ToolStripAdvancedButtonMouseMoved(object sender, System.Windows.Forms.MouseEventArgs evt)
    {
        Int32 bottomYValue;
        Int32 rightXValue;

        // The cast unboxes Tag, so Tag must already hold a boxed Int32 before the first mouse
        // move. A null or differently typed Tag throws here. The masked value is the Y stored by
        // the previous move.
        bottomYValue = (Int32)advancedTSDDButton.Tag & (0xffff);
        // The default for every move is the "close on exit" state paired with the current Y. It is
        // overwritten only when the downward test below passes.
        advancedTSDDButton.Tag = evt.Y | 0x10000;
        // Example: the previous move stored 0x10005 (Y 5). A move to Y 8, X 10 on a 40-pixel-wide
        // button gives 8 > 5 and 10 < 36, so Tag becomes 0x20008. A move back up to Y 6 gives Tag
        // 0x10006.
        if (evt.Y > bottomYValue)
        {
            // Excluding the last 4 pixels means a downward move along the right edge still counts
            // as leaving, and does not hold the drop-down open.
            rightXValue = advancedTSDDButton.Width - 4;
            if (evt.X < rightXValue)
            {
                advancedTSDDButton.Tag = evt.Y | 0x20000;
            }
        }
    }

    /// <summary>
    /// Shared exit handler for all four top-level buttons. It resets the status line and closes any
    /// drop-down whose Tag is in the plain 0x10000 state. A button whose last move was downward
    /// (0x20000) keeps its drop-down open, so the cursor can travel from the button into its list.
    /// </summary>
    private void QCOM_ToolStripButtonsMouseExited(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("QCOM Ready");
        // Masking with ~0xffff discards the stored Y and leaves only the state bits. The
        // comparison is for equality with 0x10000, so only that exact state closes the drop-down.
        if (0x10000 == ((Int32)fileTSDDButton.Tag & ~0xffff))
        {
            fileTSDDButton.HideDropDown();
        }
        if (0x10000 == ((Int32)functionsTSDDButton.Tag & ~0xffff))
        {
            functionsTSDDButton.HideDropDown();
        }
        if (0x10000 == ((Int32)helpTSDDButton.Tag & ~0xffff))
        {
            helpTSDDButton.HideDropDown();
        }
        if (0x10000 == ((Int32)advancedTSDDButton.Tag & ~0xffff))
        {
            advancedTSDDButton.HideDropDown();
        }
    }

    /// <summary>
    /// Asks the user to confirm before an online version check. The event is recorded whether or
    /// not the user agrees.
    /// </summary>
    private void QCOM_ToolStripCheckForUpdateDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;
        // The version text is passed as the {0} argument of the prompt's format string.
        object[] userPrompt = new object[] { "1.0.7.4" };

        // This four-way OR recurs in every click handler. The event is flagged active when any one
        // of the basic, verbose, detailed or test levels is enabled, and flagged inactive only
        // when all four are off.
        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Check for Update drop-down button clicked");
        // QCOM_CheckForCurrentSoftwareVersion runs only when the modal prompt returns true. A No
        // answer ends the handler with nothing done beyond the recorded event.
        if (QCOM_PromptYesNoModal("Check for Update", "", "", "You are running QCOM software version {0}\nCheck online for an updated version?" , userPrompt))
        {
            QCOM_CheckForCurrentSoftwareVersion(true);
        }
    }

    private void QCOM_ToolStripCheckForUpdateDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Checks online whether an update to the QCOM software, firmware, and DLL are available, then performs the update if they are");
    }

    private void QCOM_ToolStripConfigFileSaveDontSaveAreaMouseEntered(object sender, System.EventArgs evt)
    {
        // The text shown depends only on bit 0x04000000 of QCOM_GeneralInfo.flags. When that bit
        // is set, the "allows saving" text is shown; otherwise, the "prevents saving" text is
        // shown.
        if (0 != (QCOM_GeneralInfo.flags & 0x04000000))
        {
            QCOM_UpdateStatusLine("Allows the software to save the config file when you exit the program");
        }
        else
        {
            QCOM_UpdateStatusLine("Prevents saving the config file when you exit the program");
        }
    }

    /// <summary>
    /// Each Delete handler differs only in its event text and the bit mask passed to
    /// QCOM_DeleteLogFiles. This one passes 0x00000002.
    /// </summary>
    private void QCOM_ToolStripDeleteAllDataCSVFilesDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Delete All Data CSV Files drop-down button clicked");
        // Mask 0x02 selects the category this item's status text calls data .csv files.
        QCOM_DeleteLogFiles(0x00000002);
    }

    private void QCOM_ToolStripDeleteAllDataCSVFilesDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Delete all data .csv files in the QLog folder created by sampling and logging");
    }

    private void QCOM_ToolStripDeleteAllDataLogFilesDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Delete All Data Log Files drop-down button clicked");
        // Mask 0x01 is the data-log bit. It is distinct from the .csv bit 0x02, so the two kinds
        // are deleted separately.
        QCOM_DeleteLogFiles(0x00000001);
    }

    private void QCOM_ToolStripDeleteAllDataLogFilesDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Delete all data log files in the QLog folder created by sampling and logging");
    }

    private void QCOM_ToolStripDeleteAllErrorLogFilesDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Delete All Error Log Files drop-down button clicked");
        // Mask 0x10 is the error-log bit. The status text for this item says the current error log
        // file is kept.
        QCOM_DeleteLogFiles(0x00000010);
    }

    private void QCOM_ToolStripDeleteAllErrorLogFilesDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Delete all error log files in the QLog folder except the current file");
    }

    private void QCOM_ToolStripDeleteAllEventLogFilesDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Delete All Event Log Files drop-down button clicked");
        // Mask 0x08 is the event-log bit.
        QCOM_DeleteLogFiles(0x00000008);
    }

    private void QCOM_ToolStripDeleteAllEventLogFilesDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Delete all event log files in the QLog folder");
    }

    private void QCOM_ToolStripDeleteAllLogFilesDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Delete All Log Files drop-down button clicked");
        // Mask 0x7F sets the seven low bits. That covers all five single bits passed by the other
        // Delete handlers (0x01, 0x02, 0x04, 0x08, 0x10) plus bits 0x20 and 0x40, which no other
        // handler here uses.
        QCOM_DeleteLogFiles(0x0000007F);
    }

    private void QCOM_ToolStripDeleteAllLogFilesDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Delete all data, test, error, and event log files in the QLog folder except the current error log file");
    }

    private void QCOM_ToolStripDeleteAllTestResultsFilesDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Delete All Test Results Files drop-down button clicked");
        // Mask 0x04 is the test-results bit.
        QCOM_DeleteLogFiles(0x00000004);
    }

    private void QCOM_ToolStripDeleteAllTestResultsFilesDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Delete all test results files in the QLog folder created during testing");
    }

    private void QCOM_ToolStripDeleteDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Presents the list of Delete Log File functions");
        // Opens the Delete submenu inside the File drop-down. QCOM_ToolStripDropDownsMouseExited
        // checks whether this button is pressed before it closes the File drop-down.
        deleteTSDDButton.ShowDropDown();
    }

    /// <summary>
    /// Leaving the Delete submenu closes both it and its parent File drop-down. It then resets
    /// File's Tag to 0x10000, meaning Y 0 in the close-on-exit state, so the next button exit also
    /// closes it.
    /// </summary>
    private void QCOM_ToolStripDeleteLogFilesMouseExited(object sender, System.EventArgs evt)
    {
        deleteTSDDButton.HideDropDown();
        fileTSDDButton.HideDropDown();
        fileTSDDButton.Tag = 0x10000;
    }

    private void QCOM_ToolStripDisplayEventLogDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;
        // The handler's own name is the {0} argument, so the "called" and "concluded" entries
        // share one identifier.
        object[] str = new object[] { "QCOM_ToolStripDisplayEventLogDropDownClicked" };

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "{0} called", str);
        QCOM_DisplayMostRecentEventLog();
        // The active flag is computed again after QCOM_DisplayMostRecentEventLog. The "concluded"
        // entry therefore uses the flags as they stand after that call, not the value captured
        // before it.
        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "{0} concluded", str);
    }

    private void QCOM_ToolStripDisplayEventLogDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Displays the most recent event log, if any are present");
    }

    private void QCOM_ToolStripDownloadTheLatestDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;
        // Same pattern as the update check: the version string fills {0} in the prompt.
        object[] userPrompt = new object[] { "1.0.7.4" };

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Download the Latest drop-down button clicked");
        // The download starts only when the user answers Yes to the modal prompt.
        if (QCOM_PromptYesNoModal("Download the Latest Software" , "", "", "You are running QCOM software version {0}\nDownload the latest version anyway?" , userPrompt))
        {
            QCOM_DownloadLatestSoftwareVersion(true);
        }
    }

    private void QCOM_ToolStripDownloadTheLatestDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Downloads the latest version of QCOM software without actually installing the software");
    }

    /// <summary>
    /// Runs when the cursor leaves a drop-down list. Each top-level drop-down is closed and its Tag
    /// reset to 0x10000, except where a submenu button inside it is pressed. A pressed Delete keeps
    /// File open, a pressed Reset keeps Functions open, and a pressed event-log button keeps
    /// Advanced open. Help has no submenu check and always closes.
    /// </summary>
    private void QCOM_ToolStripDropDownsMouseExited(object sender, System.EventArgs evt)
    {
        if (!(deleteTSDDButton.Pressed))
        {
            fileTSDDButton.HideDropDown();
            fileTSDDButton.Tag = 0x10000;
        }
        if (!(resetTSDDButton.Pressed))
        {
            functionsTSDDButton.HideDropDown();
            functionsTSDDButton.Tag = 0x10000;
        }
        helpTSDDButton.HideDropDown();
        helpTSDDButton.Tag = 0x10000;
        if (!(eventLogRecordingTSDDButton.Pressed))
        {
            advancedTSDDButton.HideDropDown();
            advancedTSDDButton.Tag = 0x10000;
        }
    }

    /// <summary>
    /// The "all" item toggles the basic level and makes the other levels follow it. Turning on sets
    /// basic, verbose and detailed but leaves the test level as it was. Turning off clears all four
    /// levels.
    /// </summary>
    private void QCOM_ToolStripEventLogAllDropDownClicked(object sender, System.EventArgs evt)
    {
        string eventLogLogMessage;

        eventLogLogMessage = "QCOM_ToolStripEventLogAllDropDownClicked";
        Module1.QCOM_EventLogBasicEnabled = !Module1.QCOM_EventLogBasicEnabled;
        if (Module1.QCOM_EventLogBasicEnabled)
        {
            Module1.QCOM_EventLogVerboseEnabled = true;
            Module1.QCOM_EventLogDetailedEnabled = true;
            // QCOM_EstablishEventLog is called only after the flags are set, so the new log starts
            // with the levels that are now enabled.
            QCOM_EstablishEventLog(eventLogLogMessage + " called");
        }
        else
        {
            // On the way off, the "called" entry is written first. The remaining levels are then
            // cleared, and QCOM_ConcludeEventLog is called last. By this point basic has already
            // been cleared by the toggle above.
            QCOM_UpdateEventLog(eventLogLogMessage + " called");
            Module1.QCOM_EventLogVerboseEnabled = false;
            Module1.QCOM_EventLogDetailedEnabled = false;
            Module1.QCOM_EventLogTestEnabled = false;
            QCOM_ConcludeEventLog(eventLogLogMessage + " concluded");
        }
        // Every level handler ends with QCOM_UpdateMessageChecks, which runs after all four flags
        // have reached their final values.
        QCOM_UpdateMessageChecks();
    }

    private void QCOM_ToolStripEventLogAllDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        if (Module1.QCOM_EventLogBasicEnabled)
        {
            QCOM_UpdateStatusLine("Stops all event log recording");
        }
        else
        {
            QCOM_UpdateStatusLine("Starts logging of all non-test events");
        }
    }

    private void QCOM_ToolStripEventLogBasicDropDownClicked(object sender, System.EventArgs evt)
    {
        string eventLogLogMessage;

        eventLogLogMessage = "QCOM_ToolStripEventLogBasicDropDownClicked";
        // Turning basic on changes no other level. Turning it off clears verbose, detailed and
        // test as well, because the other handlers treat basic as required by every higher level.
        Module1.QCOM_EventLogBasicEnabled = !Module1.QCOM_EventLogBasicEnabled;
        // Compares to false explicitly. The result is the same as testing the flag directly, as
        // the sibling handlers do.
        if ((Module1.QCOM_EventLogBasicEnabled != false))
        {
            QCOM_EstablishEventLog(eventLogLogMessage + " called");
        }
        else
        {
            QCOM_UpdateEventLog(eventLogLogMessage + " called");
            Module1.QCOM_EventLogVerboseEnabled = false;
            Module1.QCOM_EventLogDetailedEnabled = false;
            Module1.QCOM_EventLogTestEnabled = false;
            QCOM_ConcludeEventLog(eventLogLogMessage + " concluded");
        }
        QCOM_UpdateMessageChecks();
    }

    private void QCOM_ToolStripEventLogBasicDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        if (Module1.QCOM_EventLogBasicEnabled)
        {
            QCOM_UpdateStatusLine("Stops all basic event log recording");
        }
        else
        {
            QCOM_UpdateStatusLine("Starts logging of basic events (records the clicks and some responses of software controls and displays)");
        }
    }

    /// <summary>
    /// Detailed is the top of the chain. Enabling it also enables verbose and basic, and disabling
    /// it clears all four levels, including test.
    /// </summary>
    private void QCOM_ToolStripEventLogDetailedDropDownClicked(object sender, System.EventArgs evt)
    {
        string eventLogLogMessage;

        eventLogLogMessage = "QCOM_ToolStripEventLogDetailedDropDownClicked";
        Module1.QCOM_EventLogDetailedEnabled = !Module1.QCOM_EventLogDetailedEnabled;
        if (Module1.QCOM_EventLogDetailedEnabled)
        {
            // The guards set a flag only when it is off. Either way the flag ends up true, so this
            // is equivalent to assigning it directly.
            if (!Module1.QCOM_EventLogVerboseEnabled)
            {
                Module1.QCOM_EventLogVerboseEnabled = true;
            }
            if (!Module1.QCOM_EventLogBasicEnabled)
            {
                Module1.QCOM_EventLogBasicEnabled = true;
            }
            QCOM_EstablishEventLog(eventLogLogMessage + " called");
        }
        else
        {
            QCOM_UpdateEventLog(eventLogLogMessage + " called");
            Module1.QCOM_EventLogBasicEnabled = false;
            Module1.QCOM_EventLogVerboseEnabled = false;
            Module1.QCOM_EventLogTestEnabled = false;
            QCOM_ConcludeEventLog(eventLogLogMessage + " concluded");
        }
        QCOM_UpdateMessageChecks();
    }

    private void QCOM_ToolStripEventLogDetailedDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        if (Module1.QCOM_EventLogDetailedEnabled)
        {
            QCOM_UpdateStatusLine("Stops all detailed event log recording");
        }
        else
        {
            QCOM_UpdateStatusLine("Starts logging of detailed events (all events, even ones not necessarily user-controlled)");
        }
    }

    private void QCOM_ToolStripEventLogDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Allows you to log mouse clicks and other software events to a file");
        eventLogRecordingTSDDButton.ShowDropDown();
    }

    /// <summary>
    /// Leaving the event-log submenu closes it and the parent Advanced drop-down. It then resets
    /// Advanced's Tag to the close-on-exit state 0x10000, the same way the Delete and Reset
    /// submenus treat their parents.
    /// </summary>
    private void QCOM_ToolStripEventLogDropDownMouseExited(object sender, System.EventArgs evt)
    {
        eventLogRecordingTSDDButton.HideDropDown();
        advancedTSDDButton.HideDropDown();
        advancedTSDDButton.Tag = 0x10000;
    }

    /// <summary>
    /// Enabling test also enables basic, but not verbose or detailed. Disabling test clears every
    /// level, so turning off any single level always leaves all four off.
    /// </summary>
    private void QCOM_ToolStripEventLogTestDropDownClicked(object sender, System.EventArgs evt)
    {
        string eventLogLogMessage;

        eventLogLogMessage = "QCOM_ToolStripEventLogTestDropDownClicked";
        Module1.QCOM_EventLogTestEnabled = !Module1.QCOM_EventLogTestEnabled;
        if (Module1.QCOM_EventLogTestEnabled)
        {
            if (!Module1.QCOM_EventLogBasicEnabled)
            {
                Module1.QCOM_EventLogBasicEnabled = true;
            }
            QCOM_EstablishEventLog(eventLogLogMessage + " called");
        }
        else
        {
            QCOM_UpdateEventLog(eventLogLogMessage + " called");
            Module1.QCOM_EventLogBasicEnabled = false;
            Module1.QCOM_EventLogDetailedEnabled = false;
            Module1.QCOM_EventLogVerboseEnabled = false;
            QCOM_ConcludeEventLog(eventLogLogMessage + " concluded");
        }
        QCOM_UpdateMessageChecks();
    }

    private void QCOM_ToolStripEventLogTestDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        if (Module1.QCOM_EventLogTestEnabled)
        {
            QCOM_UpdateStatusLine("Stops all test event log recording");
        }
        else
        {
            QCOM_UpdateStatusLine("Starts logging of events that occur during testing, while the tests are running");
        }
    }

    /// <summary>
    /// Enabling verbose pulls in basic only. Detailed stays as it was. Disabling verbose clears
    /// basic, detailed and test as well.
    /// </summary>
    private void QCOM_ToolStripEventLogVerboseDropDownClicked(object sender, System.EventArgs evt)
    {
        string eventLogLogMessage;

        eventLogLogMessage = "QCOM_ToolStripEventLogVerboseDropDownClicked";
        Module1.QCOM_EventLogVerboseEnabled = !Module1.QCOM_EventLogVerboseEnabled;
        if (Module1.QCOM_EventLogVerboseEnabled)
        {
            if (!Module1.QCOM_EventLogBasicEnabled)
            {
                Module1.QCOM_EventLogBasicEnabled = true;
            }
            QCOM_EstablishEventLog(eventLogLogMessage + " called");
        }
        else
        {
            QCOM_UpdateEventLog(eventLogLogMessage + " called");
            Module1.QCOM_EventLogBasicEnabled = false;
            Module1.QCOM_EventLogDetailedEnabled = false;
            Module1.QCOM_EventLogTestEnabled = false;
            QCOM_ConcludeEventLog(eventLogLogMessage + " concluded");
        }
        QCOM_UpdateMessageChecks();
    }

    private void QCOM_ToolStripEventLogVerboseDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        if (Module1.QCOM_EventLogVerboseEnabled)
        {
            QCOM_UpdateStatusLine("Stops all verbose event log recording");
        }
        else
        {
            QCOM_UpdateStatusLine("Starts logging of most non-test (and not necessarily user-controlled) events");
        }
    }

    /// <summary>
    /// Records the click, then hands off to QCOM_ToggleExpertMode, which decides the new mode.
    /// </summary>
    private void QCOM_ToolStripExpertModeDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Expert Mode drop-down button clicked");
        QCOM_ToggleExpertMode();
    }

    private void QCOM_ToolStripExpertModeDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        // Bit 0x80000000 of QCOM_GeneralInfo.flags selects the text. When it is set, the text
        // offers a return to Normal Mode; otherwise it offers a switch to Expert Mode.
        if (0 != (QCOM_GeneralInfo.flags & 0x80000000))
        {
            QCOM_UpdateStatusLine("Changes the software back to Normal Mode, and hides the Expert functions");
        }
        else
        {
            QCOM_UpdateStatusLine("Changes the software to Expert Mode, and makes the Expert functions available");
        }
    }

    private void QCOM_ToolStripFileButtonMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Presents file-related operations, plus an exit function");
        fileTSDDButton.ShowDropDown();
    }

    /// <summary>
    /// Same Tag protocol as the Advanced handler, applied to the File button. Y is stored in the
    /// low 16 bits, with 0x20000 for a downward move away from the right edge and 0x10000
    /// otherwise.
    /// </summary>
    private void QCOM_ToolStripFileButtonMouseMoved(object sender, System.Windows.Forms.MouseEventArgs evt)
    {
        Int32 bottomYValue;
        Int32 rightXValue;

        bottomYValue = (Int32)fileTSDDButton.Tag & (0xffff);
        fileTSDDButton.Tag = evt.Y | 0x10000;
        if (evt.Y > bottomYValue)
        {
            rightXValue = fileTSDDButton.Width - 4;
            if (evt.X < rightXValue)
            {
                fileTSDDButton.Tag = evt.Y | 0x20000;
            }
        }
    }

    private void QCOM_ToolStripFunctionsButtonMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Presents a variety of general control functions, including various reset operations");
        functionsTSDDButton.ShowDropDown();
    }

    /// <summary>
    /// Same Tag protocol, for the Functions button. Its drop-down is held open during a downward
    /// move into the list.
    /// </summary>
    private void QCOM_ToolStripFunctionsButtonMouseMoved(object sender, System.Windows.Forms.MouseEventArgs evt)
    {
        Int32 bottomYValue;
        Int32 rightXValue;

        bottomYValue = (Int32)functionsTSDDButton.Tag & (0xffff);
        functionsTSDDButton.Tag = evt.Y | 0x10000;
        if (evt.Y > bottomYValue)
        {
            rightXValue = functionsTSDDButton.Width - 4;
            if (evt.X < rightXValue)
            {
                functionsTSDDButton.Tag = evt.Y | 0x20000;
            }
        }
    }

    private void QCOM_ToolStripHelpButtonMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Presents help functions such as the online user guide and a submittable support log");
        helpTSDDButton.ShowDropDown();
    }

    /// <summary>
    /// Same Tag protocol, for the Help button. Note that QCOM_ToolStripDropDownsMouseExited always
    /// closes Help regardless of this state.
    /// </summary>
    private void QCOM_ToolStripHelpButtonMouseMoved(object sender, System.Windows.Forms.MouseEventArgs evt)
    {
        Int32 bottomYValue;
        Int32 rightXValue;

        bottomYValue = (Int32)helpTSDDButton.Tag & (0xffff);
        helpTSDDButton.Tag = evt.Y | 0x10000;
        if (evt.Y > bottomYValue)
        {
            rightXValue = helpTSDDButton.Width - 4;
            if (evt.X < rightXValue)
            {
                helpTSDDButton.Tag = evt.Y | 0x20000;
            }
        }
    }

    private void QCOM_ToolStripLogFilesSaveDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        // The text is chosen by bit 0x10000000 of QCOM_GeneralInfo.logFlags, a different field
        // from the flags word used for the config-file item.
        if (0 != (QCOM_GeneralInfo.logFlags & 0x10000000))
        {
            QCOM_UpdateStatusLine("Alllows the software to save unsaved data log and test results files when you exit the program");
        }
        else
        {
            QCOM_UpdateStatusLine("Prevents saving unsaved data log and test results files when you exit the program");
        }
    }

    /// <summary>
    /// Brings the existing Miscellaneous Controls window forward. When miscControlWindow is null,
    /// the handler only records the event and no window appears.
    /// </summary>
    private void QCOM_ToolStripMiscControlsDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Miscellaneous Controls drop-down button clicked");
        if ((miscControlWindow) != null)
        {
            // A minimized window is restored by setting WindowState to Normal, without calling
            // Show. Any other state gets Show, which makes a hidden window visible.
            if (miscControlWindow.WindowState == FormWindowState.Minimized)
            {
                miscControlWindow.WindowState = FormWindowState.Normal;
            }
            else
            {
                miscControlWindow.Show();
            }
            // Select is attempted only when CanSelect is true, so a window that cannot take focus
            // is left as it is.
            if (miscControlWindow.CanSelect)
            {
                miscControlWindow.Select();
            }
        }
    }

    private void QCOM_ToolStripMiscControlsDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Displays a new window that presents a variety of technical information and advanced controls");
    }

    private void QCOM_ToolStripOnlineHelpDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Online Help URL drop-down button clicked");
        // The browser is launched only when QCOM_InternetIsAvailable returns true. Otherwise an
        // error alert is shown and no process starts.
        if (QCOM_InternetIsAvailable())
        {
            // The address passes through QCOM_WebAddress before Process.Start. Starting a URL this
            // way hands it to the system's default handler for that address.
            Process.Start(QCOM_WebAddress("http://docs.example/public/QCOM/QCOM-Help.php"));
        }
        else
        {
            QCOM_ErrorAlert("Online Help", null, 0, 0x100, "The web is unavailable at this time");
        }
    }

    private void QCOM_ToolStripOnlineHelpDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Opens the default browser to display the QCOM online help website");
    }

    /// <summary>
    /// Records the click, then opens the program information window through
    /// QCOM_ProgramInformationDisplayWindow.
    /// </summary>
    private void QCOM_ToolStripProgInfoDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Program Info drop-down button clicked");
        QCOM_ProgramInformationDisplayWindow();
    }

    private void QCOM_ToolStripProgInfoDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Displays a new window that presents current conditions, settings, and a variety of other technical program information");
    }

    private void QCOM_ToolStripRefreshDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Refreshes (updates) software displays affected by hardware changes");
    }

    /// <summary>
    /// Records the click, then calls QCOM_ReScanSystem. The Refresh item above has only a
    /// status-text handler in this class.
    /// </summary>
    private void QCOM_ToolStripReScanDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Re-scan function drop-down button clicked");
        QCOM_ReScanSystem();
    }

    private void QCOM_ToolStripReScanDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Re-scans the hardware to collect and process changes in configuration");
    }

    private void QCOM_ToolStripResetAllDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Resets all the software and hardware to their pre-setting states");
    }

    /// <summary>
    /// The three Reset click handlers follow one pattern: record the event, then call a single
    /// routine. This one resets modules, and the next two reset software and transducers.
    /// </summary>
    private void QCOM_ToolStripResetAllModulesDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Reset All Modules function drop-down button clicked");
        QCOM_ResetAllModules();
    }

    private void QCOM_ToolStripResetAllModulesDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Resets all attached QCOM modules to their starting states");
    }

    private void QCOM_ToolStripResetAllSoftwareDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Reset All Software function drop-down button clicked");
        QCOM_ResetAllSoftware();
    }

    private void QCOM_ToolStripResetAllSoftwareDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Resets all the software to its pre-setting states");
    }

    private void QCOM_ToolStripResetAllTransducersDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Reset All Transducers function drop-down button clicked");
        QCOM_ResetAllTransducers();
    }

    private void QCOM_ToolStripResetAllTransducersDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Resets the FPGSa / EEPROMS (if present) on all attached transducers to their starting states");
    }

    private void QCOM_ToolStripResetDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Presents the list of Reset functions");
        // Opens the Reset submenu inside Functions. QCOM_ToolStripDropDownsMouseExited keeps
        // Functions open while this button is pressed.
        resetTSDDButton.ShowDropDown();
    }

    /// <summary>
    /// Leaving the Reset submenu closes it and the parent Functions drop-down. It then resets
    /// Functions' Tag to 0x10000, matching the Delete submenu's handling of File.
    /// </summary>
    private void QCOM_ToolStripResetFunctionMouseExited(object sender, System.EventArgs evt)
    {
        resetTSDDButton.HideDropDown();
        functionsTSDDButton.HideDropDown();
        functionsTSDDButton.Tag = 0x10000;
    }

    /// <summary>
    /// Records the click, then builds the support log through QCOM_GenerateSupportLog.
    /// </summary>
    private void QCOM_ToolStripSupportLogDropDownClicked(object sender, System.EventArgs evt)
    {
        bool eventLoggingActive;

        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
        {
            eventLoggingActive = true;
        }
        else
        {
            eventLoggingActive = false;
        }
        QCOM_RecordEvent(eventLoggingActive, "Support Log drop-down button clicked");
        QCOM_GenerateSupportLog();
    }

    private void QCOM_ToolStripSupportLogDropDownMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Creates a support log of system, hardware, and program information, including all data logs and test results");
    }

    /// <summary>
    /// Visits unit indices from 0 up to QCOM_CurrentNumberOfUnits - 1. For each unit that passes
    /// the flag test, it either refreshes the readout directly or refreshes it only after a
    /// successful reading.
    /// </summary>
    private void QCOM_UpdateAllReadouts() //--- updates the readouts for all connected transducers
    {
        UInt32 currentUnit;

        currentUnit = 0;
        // The outer if guards the do-while. With zero units the body would otherwise run once for
        // index 0. Here it runs not at all.
        if (currentUnit < Module1.QCOM_CurrentNumberOfUnits)
        {
            do
            {
                // Indices above QCOM_MAX_UNIT_NUM are skipped rather than read from
                // QCOM_UnitInfoArray, though the loop still counts past them. The comparison is
                // <=, so QCOM_MAX_UNIT_NUM itself is read.
                if (currentUnit <= QCOM_MAX_UNIT_NUM)
                {
                    UnitInfo activeUnit;
                    UnitInfo tempUnit;

                    // Empty slots in the table are skipped.
                    if (null != (QCOM_UnitInfoArray[currentUnit]))
                    {
                        activeUnit = QCOM_UnitInfoArray[currentUnit];
                        // All four bits of 0x80008009 (0x80000000, 0x8000, 0x8 and 0x1) must be
                        // set. For example, flags 0x90008009 pass, but 0x80008008 fail because bit
                        // 0x1 is clear.
                        if (((activeUnit.flags & 0x80008009) == 0x80008009))
                        {
                            tempUnit = activeUnit;
                            // The || short-circuits. When bit 0x10000000 is set,
                            // QCOM_RetrieveTransducerReadings is not called and the readout
                            // updates immediately. Otherwise a reading is taken, and the readout
                            // updates only when that call returns 0. With flags 0x90008009, the
                            // retrieval is skipped.
                            if ((tempUnit.flags & 0x10000000) != 0  ||  (QCOM_RetrieveTransducerReadings(tempUnit) == 0))
                            {
                                QCOM_UpdateReadout(tempUnit);
                            }
                        }
                    }
                }
                // The index advances on every pass, including skipped, empty or failing units, so
                // each index below the unit count is visited exactly once.
                currentUnit = currentUnit + 1;
            }
            while (currentUnit < Module1.QCOM_CurrentNumberOfUnits);
        }
    }
}
