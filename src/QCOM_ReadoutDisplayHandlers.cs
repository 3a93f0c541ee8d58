using System;
using System.Windows.Forms;

//------------------------------------------------------------------------------
//
// Class:       QCOM_GUIClass
//
// Description: This class manages the call-backs from the various controls on the
//              window as well as from the window itself.
//
//------------------------------------------------------------------------------

public partial class QCOM_GUIClass : System.Windows.Forms.Form
{
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutAlternatePressureUnitsComboProcessEnterKey
    //
    // Description: This handler is called when the enter key is pressed in the
    //              Alternate Pressure Case Units selection combo
    //              box.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutAlternatePressureUnitsComboProcessEnterKey(object sender, System.Windows.Forms.KeyEventArgs evt)
    {
        if (evt.KeyCode == System.Windows.Forms.Keys.Return)
        {
            // The event is recorded when any of the four event-log levels is enabled. Every
            // handler in this file uses the same test.
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Alternate Pressure Box Enter Key pressed for {0}", readoutAlternatePressureUnitsCombo.Text);
            // Former units must be saved before current units are overwritten two lines below.
            // Reversing the order would store the new units as the former ones.
            Module1.QCOM_FormerPressureUnits         = Module1.QCOM_CurrentPressureUnits;
            // FindString returns the first item whose text begins with the typed text, ignoring
            // case, so a typed prefix is enough. It returns -1 when no item matches, and the
            // returned index is assigned unchanged.
            Module1.QCOM_AlternatePressureUnits      = readoutAlternatePressureUnitsCombo.FindString(readoutAlternatePressureUnitsCombo.Text);
            Module1.QCOM_CurrentPressureUnits        = Module1.QCOM_AlternatePressureUnits;
            // Marks the key as handled and suppresses the matching KeyPress event, so the Enter
            // keystroke is not passed on to the combo box.
            evt.SuppressKeyPress                     = true;
            // Readouts are redrawn first, then the global objects with mask 0x007F007F, then the
            // log captions. This way every view shows the new units before the graphs below are
            // reset.
            QCOM_UpdateAllReadouts();
            QCOM_UpdateGlobalObjects(0x007F007F);
            QCOM_LogAllUpdateCaptions();
            // Slots 0 through 19 are scanned and null slots are skipped. Each populated unit's
            // graph is cleared and its boundary values are redrawn after the units change.
            for (uint i = 0;i < 20;++i)
                if (QCOM_UnitInfoArray[i] != null)
                {
                    UnitInfo unitInfo = QCOM_UnitInfoArray[i];
                    QCOM_GraphingClearGraph(unitInfo);
                    QCOM_GraphingDisplayCurrentBoundaryValues(unitInfo);
                }
        }
    }

    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutAlternatePressureUnitsComboProcessSelection
    //
    // Description: This handler is called when an item is selected from the
    //              Alternate Pressure Case Units selection combo box.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutAlternatePressureUnitsComboProcessSelection(object sender, System.EventArgs evt)
    {
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Alternate Pressure Box item selected for {0}", readoutAlternatePressureUnitsCombo.Text);
        Module1.QCOM_AlternatePressureUnits      = readoutAlternatePressureUnitsCombo.FindString(readoutAlternatePressureUnitsCombo.Text);
        // Bit 0x00080000 is tested here in the general flags word. The same value in a unit's
        // flags word is the frequency-display bit, which is a different setting. When the general
        // bit is clear, a selection only records the alternate units and leaves the current units
        // unchanged. The Enter-key handler switches them unconditionally.
        if ((QCOM_GeneralInfo.flags & 0x00080000) != 0)
        {
            Module1.QCOM_FormerPressureUnits     = Module1.QCOM_CurrentPressureUnits;
            Module1.QCOM_CurrentPressureUnits    = Module1.QCOM_AlternatePressureUnits;
        }
        QCOM_UpdateAllReadouts();
        QCOM_UpdateGlobalObjects(0x007F007F);
        QCOM_LogAllUpdateCaptions();
        for (uint i = 0;i < 20;++i)
            if (QCOM_UnitInfoArray[i] != null)
            {
                UnitInfo unitInfo = QCOM_UnitInfoArray[i];
                QCOM_GraphingClearGraph(unitInfo);
                QCOM_GraphingDisplayCurrentBoundaryValues(unitInfo);
            }
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutAlternateTemperatureUnitsAreaMouseEntered
    //
    // Description: This handler is called each time the mouse enters the
    //              Alternate Temperature Case Units selection combo box.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutAlternateTemperatureUnitsAreaMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Changes the alternate units of displayed temperature");
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutAlternateTemperatureUnitsComboProcessEnterKey
    //
    // Description: This handler is called when the enter key is pressed in the
    //              Alternate Temperature Case Units selection combo
    //              box.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutAlternateTemperatureUnitsComboProcessEnterKey(object sender, System.Windows.Forms.KeyEventArgs evt)
    {
        if (evt.KeyCode == System.Windows.Forms.Keys.Return)
        {
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Alternate Temperature Box Enter Key pressed for {0}", readoutAlternateTemperatureUnitsCombo.Text);
            // Former temperature units are saved before the current ones are overwritten, for the
            // same reason as in the pressure handler.
            Module1.QCOM_FormerTemperatureUnits      = Module1.QCOM_CurrentTemperatureUnits;
            Module1.QCOM_AlternateTemperatureUnits   = readoutAlternateTemperatureUnitsCombo.FindString(readoutAlternateTemperatureUnitsCombo.Text);
            Module1.QCOM_CurrentTemperatureUnits     = Module1.QCOM_AlternateTemperatureUnits;
            evt.SuppressKeyPress                     = true;
            QCOM_UpdateAllReadouts();
            QCOM_UpdateGlobalObjects(0x007F007F);
            QCOM_LogAllUpdateCaptions();
            for (uint i = 0;i < 20;++i)
                if (QCOM_UnitInfoArray[i] != null)
                {
                    UnitInfo unitInfo = QCOM_UnitInfoArray[i];
                    QCOM_GraphingClearGraph(unitInfo);
                    QCOM_GraphingDisplayCurrentBoundaryValues(unitInfo);
                }
        }
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutAlternateTemperatureUnitsComboProcessSelection
    //
    // Description: This handler is called when an item is selected from the
    //              Alternate Temperature Case Units selection combo box.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutAlternateTemperatureUnitsComboProcessSelection(object sender, System.EventArgs evt)
    {
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Alternate Temperature Box item selected for {0}", readoutAlternateTemperatureUnitsCombo.Text);
        Module1.QCOM_AlternateTemperatureUnits   = readoutAlternateTemperatureUnitsCombo.FindString(readoutAlternateTemperatureUnitsCombo.Text);
        // Same rule as for pressure: current temperature units switch on selection only when
        // general bit 0x00080000 is set.
        if ((QCOM_GeneralInfo.flags & 0x00080000) != 0)
        {
            Module1.QCOM_FormerTemperatureUnits  = Module1.QCOM_CurrentTemperatureUnits;
            Module1.QCOM_CurrentTemperatureUnits = Module1.QCOM_AlternateTemperatureUnits;
        }
        QCOM_UpdateAllReadouts();
        QCOM_UpdateGlobalObjects(0x007F007F);
        QCOM_LogAllUpdateCaptions();
        for (uint i = 0;i < 20;++i)
            if (QCOM_UnitInfoArray[i] != null)
            {
                UnitInfo unitInfo = QCOM_UnitInfoArray[i];
                QCOM_GraphingClearGraph(unitInfo);
                QCOM_GraphingDisplayCurrentBoundaryValues(unitInfo);
            }
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutClearAllLogsButtonMouseEntered
    //
    // Description: This handler is called each time the mouse enters the
    //              Clear All Logs button on the readout tab
    //              of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutClearAllLogsButtonMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Clears (erases) the data logs of all units");
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutClearUnitLogButtonMouseEntered
    //
    // Description: This handler is called each time the mouse enters the
    //              Clear Log buttons on the readout tab
    //              of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutClearUnitLogButtonMouseEntered(object sender, System.EventArgs evt)
    {
        // Tag must hold a boxed uint, because unboxing a boxed int or any other type throws
        // InvalidCastException. A sender that is not a Button makes the as-cast yield null, and
        // the dereference then throws.
        uint unitIndex           = (uint)(sender as Button).Tag;
        UnitInfo unitInfo = null;
        String serialNumber      = "this transducer";
        // The generic "this transducer" text is kept unless the index passes this bound, the slot
        // is populated, and that unit has bit 0x00000001 set.
        if (unitIndex <= 20)
        {
            if (QCOM_UnitInfoArray[unitIndex] != null)
            {
                unitInfo         = QCOM_UnitInfoArray[unitIndex];
                if ((unitInfo.flags & 0x00000001) == 0x00000001)
                {
                    // The serial number is shown only when bit 0x00000400 is also set. With bit
                    // 0x00000001 alone, the text stays generic.
                    if (unitInfo != null && (unitInfo.flags & 0x00000400) != 0)
                        serialNumber = "transducer " + unitInfo.transducerSerialNumber;
                }
            }
        }

        QCOM_UpdateStatusLine("Clears (erases) the data log of " + serialNumber);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutContinuousSamplingTimeLabelMouseEntered
    //
    // Description: This handler is called each time the mouse enters the
    //              Continuous Sampling Time label on the readout
    //              tab of the main dialog
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutContinuousSamplingTimeLabelMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("The amount of time the software has been continuously sampling the transducers");
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutCountsRadioMouseEntered
    //
    // Description: This handler is called when the mouse enters the Counts
    //              radio button on the readout tab of the
    //              main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutCountsRadioMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Selects counts to be displayed for the pressure and temperature values");
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutCountsRadioSelected
    //
    // Description: This handler is called when the Counts radio button on the
    //              readout tab of the main dialog is selected.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutCountsRadioSelected(object sender, System.EventArgs evt)
    {
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Counts radio button selected");
        QCOM_ReadoutCountsSelected();
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDefaultPressureTemperatureRadioMouseEntered
    //
    // Description: This handler is called each time the mouse enters the Default
    //              Pressure and Temperature radio button on
    //              the readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDefaultPressureTemperatureRadioMouseEntered(object sender, System.EventArgs evt)
    {
        // The text follows the default pressure and temperature unit indices, which must be valid
        // indices into the two name arrays.
        QCOM_UpdateStatusLine(String.Format("Selects the pressure to display in {0} and the temperature to display in {1}", QCOM_PressureUnitsStringArray[Module1.QCOM_DefaultPressureUnits], QCOM_TemperatureUnitsStringArray[Module1.QCOM_DefaultTemperatureUnits]));
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDefaultPressureTemperatureRadioSelected
    //
    // Description: This function is called when the Default Pressure and
    //              Temperature radio button on the readout
    //              tab of the main dialog is selected.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDefaultPressureTemperatureRadioSelected(object sender, System.EventArgs evt)
    {
        // Both unit names go into one array to fill {0} and {1} of the message. The indices come
        // from the default units, not the current ones.
        object[] defaultArray    = new object[2];
        defaultArray[0]          = QCOM_PressureUnitsStringArray[Module1.QCOM_DefaultPressureUnits];
        defaultArray[1]          = QCOM_TemperatureUnitsStringArray[Module1.QCOM_DefaultTemperatureUnits];
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Default Pressure ({0})and Temperature ({1}) radio button selected", defaultArray);
        // This handler does not call QCOM_UpdateAllReadouts or QCOM_UpdateGlobalObjects itself.
        // Only the captions and the graphs are refreshed here after
        // QCOM_ReadoutDisplayDefaultUnits.
        QCOM_ReadoutDisplayDefaultUnits();
        QCOM_LogAllUpdateCaptions();
        for (uint i = 0;i < 20;++i)
            if (QCOM_UnitInfoArray[i] != null)
            {
                UnitInfo unitInfo = QCOM_UnitInfoArray[i];
                QCOM_GraphingClearGraph(unitInfo);
                QCOM_GraphingDisplayCurrentBoundaryValues(unitInfo);
            }
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDisplayAllFrequenciesChecked
    //
    // Description: This function is called when the Display All Frequencies
    //              checkbox is checked or unchecked on the readout tab of the
    //              main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDisplayAllFrequenciesChecked(object sender, System.EventArgs evt)
    {
        // The general word and the unit word use different bit positions for the same setting:
        // general bit 0x00100000 pairs with unit bit 0x00080000.
        // QCOM_ReadoutDisplayUnitFrequenciesChecked passes the same pair, so the two must be
        // changed together.
        QCOM_ToggleGeneralFlagThenSetUnitFlags(0x00100000, 0x00080000);
        String isChecked;

        // Read after the toggle, so the logged word reflects the new state.
        if ((QCOM_GeneralInfo.flags & 0x00100000) != 0)
             isChecked = "checked";
        else
             isChecked = "un-checked";

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Display All Frequencies {0}", isChecked);
        QCOM_UpdateAllReadouts();
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDisplayAllFrequenciesCheckMouseEntered
    //
    // Description: This function is called each time the mouse enters the
    //              Display All Frequencies checkbox on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDisplayAllFrequenciesCheckMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Displays the pressure and temperature frequency measurements for all transducers");
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDisplayAllVIValuesChecked
    //
    // Description: This function is called when the Display All VI Values
    //              checkbox is checked or unchecked on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDisplayAllVIValuesChecked(object sender, System.EventArgs evt)
    {
        // General bit 0x00200000 pairs with unit bit 0x00100000. The same pair is passed by
        // QCOM_ReadoutDisplayUnitVIValuesChecked and must stay matched with it.
        QCOM_ToggleGeneralFlagThenSetUnitFlags(0x00200000, 0x00100000);
        String isChecked;

        if ((QCOM_GeneralInfo.flags & 0x00200000) != 0)
             isChecked = "checked";
        else
             isChecked = "un-checked";

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Display ALL VI Values {0}", isChecked);
        QCOM_UpdateAllReadouts();
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDisplayAllVIValuesCheckMouseEntered
    //
    // Description: This function is called each time the mouse enters the
    //              Display All VI Values checkbox on the readout
    //              tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDisplayAllVIValuesCheckMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Displays the voltage and current measurements for all transducers");
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDisplayUnitGraphButtonClicked
    //
    // Description: This function is called when the Display Unit Graph button
    //              is clicked on the readout tab
    //              of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDisplayUnitGraphButtonClicked(object sender, System.EventArgs evt)
    {
        // The Tag value indexes both QCOM_UnitInfoArray and graphingWindowArray, so both arrays
        // must be laid out by the same unit number.
        uint unitIndex           = (uint)(sender as Button).Tag;
        String functionName      = "QCOM_ReadoutDisplayUnitGraphButtonClicked";
        if (unitIndex <= 20)
        {
            if (QCOM_UnitInfoArray[unitIndex] != null)
            {
                UnitInfo unitInfo = QCOM_UnitInfoArray[unitIndex];
                if ((unitInfo.flags & 0x00000001) == 0x00000001)
                {
                    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Display Graph button clicked for module {0}", unitInfo.moduleSerialNumber);
                    // A minimized window is restored to Normal rather than shown. Otherwise Show
                    // makes a hidden window visible again. Focus and Select are attempted only
                    // when the window reports that it can take them.
                    if (graphingWindowArray[unitIndex].WindowState == FormWindowState.Minimized)
                        graphingWindowArray[unitIndex].WindowState = FormWindowState.Normal;
                    else
                        graphingWindowArray[unitIndex].Show();
                    graphingWindowArray[unitIndex].BringToFront();
                if (graphingWindowArray[unitIndex].CanFocus)
                    graphingWindowArray[unitIndex].Focus();
                if (graphingWindowArray[unitIndex].CanSelect)
                    graphingWindowArray[unitIndex].Select();
                // This block, with the focus and select calls above it, sits inside the test of
                // bit 0x00000001 despite its indentation. The readout is refreshed only when the
                // retrieval returns 0; any other result leaves the previous readout showing.
                if (QCOM_RetrieveTransducerReadings(unitInfo) == 0)
                    QCOM_UpdateReadout(unitInfo);
                }
        else
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", functionName, unitIndex);
            }
            else
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", functionName, unitIndex);
        }
        else
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", functionName, unitIndex);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDisplayUnitGraphButtonMouseEntered
    //
    // Description: This function is called each time the mouse enters any of the
    //              Display Unit Graph buttons on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDisplayUnitGraphButtonMouseEntered(object sender, System.EventArgs evt)
    {
        uint unitIndex           = (uint)(sender as Button).Tag;

        if (unitIndex <= 20)
        {
            if (QCOM_UnitInfoArray[unitIndex] != null)
            {
                UnitInfo unitInfo = QCOM_UnitInfoArray[unitIndex];
                if ((unitInfo.flags & 0x00000001) == 0x00000001)
                {
                    QCOM_UpdateStatusLine("Displays the data graphing window for transducer " + unitInfo.transducerSerialNumber + " on module " + unitInfo.moduleSerialNumber);
                }
            }
        }
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDisplayUnitFrequenciesChecked
    //
    // Description: This function is called when the Display Unit Frequencies
    //              checkbox is checked or unchecked on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDisplayUnitFrequenciesChecked(object sender, System.EventArgs evt)
    {
        // Tag must hold a boxed uint, and the sender must be a CheckBox; otherwise the cast or the
        // dereference throws.
        uint unitIndex           = (uint)(sender as CheckBox).Tag;
        String functionName      = "QCOM_ReadoutDisplayUnitFrequenciesChecked";
        if (unitIndex <= 20)
        {
            if (QCOM_UnitInfoArray[unitIndex] != null)
            {
                UnitInfo unitInfo = QCOM_UnitInfoArray[unitIndex];
                // Toggles this unit's bit, then sets the general bit. The logged state is read
                // from the unit word at 0x00080000, not from the general word.
                QCOM_ToggleUnitFlagThenSetGeneralFlag(unitInfo, 0x00100000, 0x00080000);
                object[] input       = new object[2];
                if ((unitInfo.flags & 0x00080000) != 0)
                     input[0] = "checked";
                else
                    input[0] = "un-checked";
                input[1] = unitInfo.moduleSerialNumber;
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Display Frequencies {0} on module {1}", input);
                // Short-circuit order decides whether the transducer is read. Retrieval runs only
                // when 0x80000000, 0x00008000, 0x00000008 and 0x00000001 (together 0x80008009) are
                // all set and 0x10000000 is clear. In every other case the readout is refreshed
                // without a new retrieval. When a retrieval runs and returns nonzero, the readout
                // is not refreshed.
                if (unitInfo == null || (unitInfo.flags & 0x80008009) != 0x80008009 || ((unitInfo.flags & 0x10000000) != 0) || QCOM_RetrieveTransducerReadings(unitInfo) == 0)
                QCOM_UpdateReadout(unitInfo);
            }
        else
                QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitIndex);
        }
        else
            QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitIndex);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDisplayUnitFrequenciesCheckMouseEntered
    //
    // Description: This function is called each time the mouse enters any of the
    //              Display Unit Frequencies checkboxes on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDisplayUnitFrequenciesCheckMouseEntered(object sender, System.EventArgs evt)
    {
        uint unitIndex           = (uint)(sender as CheckBox).Tag;
        UnitInfo unitInfo = null;
        String serialNumber      = "this transducer";
        if (unitIndex <= 20)
        {
            if (QCOM_UnitInfoArray[unitIndex] != null)
            {
                unitInfo         = QCOM_UnitInfoArray[unitIndex];
                if ((unitInfo.flags & 0x00000001) == 0x00000001)
                {
                    if (unitInfo != null && (unitInfo.flags & 0x00000400) != 0)
                        serialNumber = "transducer " + unitInfo.transducerSerialNumber;
                }
            }
        }

        QCOM_UpdateStatusLine("Displays the pressure and temperature frequency measurements for " + serialNumber);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDisplayUnitVIValuesChecked
    //
    // Description: This function is called when the Display Unit VI Values
    //              checkbox is checked or unchecked on the readout
    //              tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDisplayUnitVIValuesChecked(object sender, System.EventArgs evt)
    {
        uint unitIndex           = (uint)(sender as CheckBox).Tag;
        String functionName      = "QCOM_ReadoutDisplayUnitVIValuesChecked";
        if (unitIndex <= 20)
        {
            if (QCOM_UnitInfoArray[unitIndex] != null)
            {
                UnitInfo unitInfo = QCOM_UnitInfoArray[unitIndex];
                // Same pair as the all-units VI toggle. The logged state comes from unit bit
                // 0x00100000.
                QCOM_ToggleUnitFlagThenSetGeneralFlag(unitInfo, 0x00200000, 0x00100000);
                object[] input       = new object[2];
                if ((unitInfo.flags & 0x00100000) != 0)
                     input[0] = "checked";
                else
                    input[0] = "un-checked";
                input[1] = unitInfo.moduleSerialNumber;
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Display VI Values {0} on module {1}", input);
                // Same gate as the frequency handler: retrieval runs only with all bits of
                // 0x80008009 set and 0x10000000 clear, and a nonzero retrieval result skips the
                // readout refresh.
                if (unitInfo == null || (unitInfo.flags & 0x80008009) != 0x80008009 || ((unitInfo.flags & 0x10000000) != 0) || QCOM_RetrieveTransducerReadings(unitInfo) == 0)
                QCOM_UpdateReadout(unitInfo);
            }
        else
                QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitIndex);
        }
        else
            QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitIndex);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutDisplayUnitVIValuesCheckMouseEntered
    //
    // Description: This function is called each time the mouse enters any of the
    //              Display Unit VI Values checkboxes on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutDisplayUnitVIValuesCheckMouseEntered(object sender, System.EventArgs evt)
    {
        uint unitIndex           = (uint)(sender as CheckBox).Tag;
        UnitInfo unitInfo = null;
        String serialNumber      = "this transducer";
        if (unitIndex <= 20)
        {
            if (QCOM_UnitInfoArray[unitIndex] != null)
            {
                unitInfo         = QCOM_UnitInfoArray[unitIndex];
                if ((unitInfo.flags & 0x00000001) == 0x00000001)
                {
                    if (unitInfo != null && (unitInfo.flags & 0x00000400) != 0)
                        serialNumber = "transducer " + unitInfo.transducerSerialNumber;
                }
            }
        }

        QCOM_UpdateStatusLine("Displays the voltage and current measurements for " + serialNumber);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutFirmwareInfoLabelMouseEntered
    //
    // Description: This function is called each time the mouse enters any of the
    //              Firmware Info labels on the readout tab of the
    //              main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutFirmwareInfoLabelMouseEntered(object sender, System.EventArgs evt)
    {
        uint unitIndex           = (uint)(sender as Label).Tag;
        UnitInfo unitInfo = null;
        String serialNumber      = "this module";
        if (unitIndex <= 20)
        {
            if (QCOM_UnitInfoArray[unitIndex] != null)
            {
                unitInfo         = QCOM_UnitInfoArray[unitIndex];
                // Unlike the transducer hints, the module serial number is shown whenever bit
                // 0x00000001 is set, without a check of bit 0x00000400.
                if ((unitInfo.flags & 0x00000001) == 0x00000001)
                {
                    serialNumber     = "module " + unitInfo.moduleSerialNumber;
                }
            }
        }

        QCOM_UpdateStatusLine("Firmware ID of " + serialNumber);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutHexCheckMouseEntered
    //
    // Description: This function is called when the mouse enters the Hex
    //              Counts checkbox on the readout tab of
    //              the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutHexCheckMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Check to display the pressure and temperature counts in hexadecimal; uncheck for decimal");
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutHexCountsChecked
    //
    // Description: This function is called when the Hex Counts
    //              checkbox is checked or unchecked on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutHexCountsChecked(object sender, System.EventArgs evt)
    {
        // General bit 0x00040000 pairs with unit bit 0x00020000 for hex counts. Unlike the
        // include-in-sampling toggles, this change redraws the readouts.
        QCOM_ToggleGeneralFlagThenSetUnitFlags(0x00040000, 0x00020000);
        String isChecked;

        if ((QCOM_GeneralInfo.flags & 0x00040000) != 0)
             isChecked = "checked";
        else
             isChecked = "un-checked";

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Hex Counts {0}", isChecked);
        QCOM_UpdateAllReadouts();
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutIncludeAllInSamplingChecked
    //
    // Description: This function is called when the Include All In Sampling
    //              checkbox is checked or unchecked on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutIncludeAllInSamplingChecked(object sender, System.EventArgs evt)
    {
        // General bit 0x00002000 pairs with unit bit 0x00000800, the same pair the per-unit
        // handler uses. This change refreshes the global objects only, not the readouts.
        QCOM_ToggleGeneralFlagThenSetUnitFlags(0x00002000, 0x00000800);
        String isChecked;

        if ((QCOM_GeneralInfo.flags & 0x00002000) != 0)
             isChecked = "checked";
        else
             isChecked = "un-checked";

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Include All in Sampling {0}", isChecked);
        QCOM_UpdateGlobalObjects(0x007F007F);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutIncludeAllInSamplingCheckMouseEntered
    //
    // Description: This function is called each time the mouse enters the
    //              Include All In Sampling checkbox on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutIncludeAllInSamplingCheckMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Includes all units when sampling and logging are started");
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutIncludeUnitInSamplingChecked
    //
    // Description: This function is called when the Include Unit In Sampling
    //              checkbox is checked or unchecked on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutIncludeUnitInSamplingChecked(object sender, System.EventArgs evt)
    {
        uint unitIndex           = (uint)(sender as CheckBox).Tag;
        String functionName      = "QCOM_ReadoutIncludeUnitInSamplingChecked";
        if (unitIndex <= 20)
        {
            if (QCOM_UnitInfoArray[unitIndex] != null)
            {
                UnitInfo unitInfo = QCOM_UnitInfoArray[unitIndex];
                // Same pair as the include-all toggle. The logged state comes from unit bit
                // 0x00000800.
                QCOM_ToggleUnitFlagThenSetGeneralFlag(unitInfo, 0x00002000, 0x00000800);
                object[] input       = new object[2];
                if ((unitInfo.flags & 0x00000800) != 0)
                     input[0] = "checked";
                else
                    input[0] = "un-checked";
                input[1] = unitInfo.moduleSerialNumber;
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Include in Sampling {0} on module {1}", input);
                // Include-in-sampling changes refresh the global objects only; the readouts are
                // not redrawn.
                QCOM_UpdateGlobalObjects(0x007F007F);
            }
        else
                QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitIndex);
        }
        else
            QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitIndex);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutIncludeUnitInSamplingCheckMouseEntered
    //
    // Description: This function is called each time the mouse enters any of the
    //              Include Unit In Sampling checkboxes on the
    //              readout tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutIncludeUnitInSamplingCheckMouseEntered(object sender, System.EventArgs evt)
    {
        uint unitIndex           = (uint)(sender as CheckBox).Tag;
        UnitInfo unitInfo = null;
        String name              = "this unit";
        if (unitIndex <= 20)
        {
            if (QCOM_UnitInfoArray[unitIndex] != null)
            {
                unitInfo         = QCOM_UnitInfoArray[unitIndex];
                if ((unitInfo.flags & 0x00000001) == 0x00000001)
                {
                    name         = "unit " + unitIndex;
                    if (unitInfo != null)
                    {
                        // Text is built from the Tag index and two independent bits. For index 3,
                        // module M and S/N T: both 0x00000004 and 0x00000400 set gives "unit 3
                        // (module M and S/N T)"; only 0x00000004 gives "unit 3 (module M)"; only
                        // 0x00000400 gives "unit 3 (S/N T)"; neither gives "unit 3".
                        if ((unitInfo.flags & 0x00000004) != 0 || (unitInfo.flags & 0x00000400) != 0)
                            name = name + " (" + ((unitInfo.flags & 0x00000004) != 0 ? "module " : "") + ((unitInfo.flags & 0x00000004) != 0 ? unitInfo.moduleSerialNumber : "") + ((unitInfo.flags & 0x00000004) != 0 && (unitInfo.flags & 0x00000400) != 0 ? " and " : "") + ((unitInfo.flags & 0x00000400) != 0 ? "S/N " : "") + ((unitInfo.flags & 0x00000400) != 0 ? unitInfo.transducerSerialNumber : "") + ")";
                    }
                }
            }
        }

        QCOM_UpdateStatusLine("Includes " + name + " when sampling and logging are started");
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutLimitSamplingTimeAreaMouseEntered
    //
    // Description: This handler is called each time the mouse enters the
    //              Limit Sampling Time area on the readout
    //              tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutLimitSamplingTimeAreaMouseEntered(object sender, System.EventArgs evt)
    {
        // The bounds are boxed ints formatted with {0:D} and {1:D}, giving "(1 to 30000)". This
        // handler only shows the range and enforces nothing.
        object[] defaultArray    = new object[2];
        defaultArray[0]          = 1;
        defaultArray[1]          = 30000;
        QCOM_DisplayStatusLine("Specify the number of minutes ({0:D} to {1:D}) to run the sampling", defaultArray);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutLimitSamplingTimeChecked
    //
    // Description: This handler is called when the Limit Sampling Time
    //              checkbox is checked or unchecked on the readout
    //              tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutLimitSamplingTimeChecked(object sender, System.EventArgs evt)
    {
        QCOM_ToggleGeneralFlagThenSetUnitFlags(0x00000080, 0);
        if ((QCOM_GeneralInfo.flags & 0x00000080) != 0)
        {
            // The readout-tab and log-all-tab controls are set together so both tabs show the same
            // limit state. Assigning Checked raises CheckedChanged only when the value actually
            // changes.
            readoutRunSamplingTimedCheck.Checked             = true;
            readoutLimitSamplingTimeLabel.Visible            = true;
            readoutLimitSamplingTimeBox.Visible              = true;
            readoutLimitSamplingTimeMinutesLabel.Visible     = true;
            readoutLimitSamplingTimeMinutesRemainingLabel.Visible = true;
            logAllRunLoggingTimedCheck.Checked               = true;
            logAllLimitLoggingTimeLabel.Visible              = true;
            logAllLimitLoggingTimeBox.Visible                = true;
            logAllLimitLoggingTimeMinutesLabel.Visible       = true;
            // When the limit is enabled, only the log-all remaining-minutes label is cleared. The
            // readout-side remaining label keeps its current text.
            logAllLimitLoggingTimeMinutesRemainingLabel.Text = "";
            logAllLimitLoggingTimeMinutesRemainingLabel.Visible = true;
            // Called only when the limit has just been turned on and bit 0x00000040 of the general
            // flags is set. Turning the limit off never calls it from here.
            if ((QCOM_GeneralInfo.flags & 0x00000040) != 0)
                QCOM_StartStopSamplingAll();
        }
        else
        {
            readoutRunSamplingTimedCheck.Checked             = false;
            readoutLimitSamplingTimeLabel.Visible            = false;
            readoutLimitSamplingTimeBox.Visible              = false;
            readoutLimitSamplingTimeMinutesLabel.Visible     = false;
            readoutLimitSamplingTimeMinutesRemainingLabel.Visible = false;
            logAllRunLoggingTimedCheck.Checked               = false;
            logAllLimitLoggingTimeBox.Visible                = false;
            logAllLimitLoggingTimeLabel.Visible              = false;
            logAllLimitLoggingTimeMinutesLabel.Visible       = false;
            logAllLimitLoggingTimeMinutesRemainingLabel.Visible = false;
        }
        String isChecked;

        // The flag is read again after the toggle, so the log records the new state rather than
        // the state before the click.
        if ((QCOM_GeneralInfo.flags & 0x00000080) != 0)
             isChecked = "checked";
        else
             isChecked = "un-checked";

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Limit Sampling Time {0}", isChecked);
    }
    //--------------------------------------------------------------------------
    //
    // Function:    QCOM_ReadoutLimitSamplingTimeCheckMouseEntered
    //
    // Description: This function is called when the mouse enters the
    //              Limit Sampling Time checkbox on the readout
    //              tab of the main dialog.
    //
    //--------------------------------------------------------------------------
    private void QCOM_ReadoutLimitSamplingTimeCheckMouseEntered(object sender, System.EventArgs evt)
    {
        QCOM_UpdateStatusLine("Check to specify the number of minutes you want to run the sampling; uncheck to hide the minutes and run the sampling indefinitely");
    }
}
