/*
 * Event handlers that dismiss the miscellaneous windows. A button whose Tag holds a unit number
 * closes that unit's DLL functions window, but only after checking that the number is in range and
 * the unit entry exists and is marked valid. A failed check raises a modal error instead. The Misc
 * Control and Persistent Flags windows are hidden rather than closed, and their FormClosing
 * handlers cancel the close, so those forms stay alive for reuse. Each handler logs when any
 * event-log level is enabled.
 */
#define QCOM_GUI_CONTROL_APP
#define QCOM_INCLUDE_MISC_CONTROLS

using System;
using System.Windows.Forms;



public partial class QCOM_GUIClass : Form
{
    private void QCOM_MiscCloseDisplayDLLFunctionsWindow(Object sender, System.EventArgs evt)
    {
        UInt32          unitNumber;
        UnitInfo        unit;

        string          functionName    = "QCOM_MiscCloseDisplayDLLFunctionsWindow";
        
        // The sender must be a Button whose Tag holds a boxed UInt32; any other Tag type makes
        // this unboxing throw.
        unitNumber = (UInt32)(((Button)sender).Tag);
        if ((unitNumber <= QCOM_MAX_UNIT_NUM) && (QCOM_UnitInfoArray[(int)unitNumber] != null))
        {
            unit = QCOM_UnitInfoArray[(int)unitNumber];
            // An existing but invalid unit entry falls to the same error as an out-of-range
            // number.
            if ((unit.flags & UnitInfo.UnitInfoFlags.kUnitInfoValidBit) ==
                UnitInfo.UnitInfoFlags.kUnitInfoValidBit)
            {
                // The message is recorded if any one of the four log levels is on.
                QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled),
                                 "Misc DLL Functions window closed for module {0}", unit.moduleSerialNumber);
                miscDisplayDLLFunctionsWindowArray[unitNumber].Close();
            }
            else
            {
                QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}",
                                              functionName, unitNumber);               // Error handling
            }
        }
        else
        {
                QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}",
                                              functionName, unitNumber);               // Error handling
        }
    }

    private void QCOM_MiscCloseWindow(Object sender, System.EventArgs evt)
    {
        QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled),
                         "Misc Control window closed");
        // Hiding keeps the form and its contents so the window can be shown again.
        miscControlWindow.Hide();               // Misc Control window
    }

    private void QCOM_MiscClosingPFCWindow(object sender, FormClosingEventArgs evt)
    {
        QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled),
                         "Misc Persistent Flags window closed");
        // Cancelling stops the title-bar close from ending the form, so it is only hidden.
        evt.Cancel = true;
        miscPFControlWindow.Hide();           // Misc Persistent Flags window
    }

    private void QCOM_MiscClosingWindow(object sender, FormClosingEventArgs evt)
    {
        QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled),
                         "Misc Control window closed");
        // Cancelling here lets the window be reopened later in its current state.
        evt.Cancel = true;
        miscControlWindow.Hide();               // Misc Control window
    }
}
