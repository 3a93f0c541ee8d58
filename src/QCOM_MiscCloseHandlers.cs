#define QCOM_GUI_CONTROL_APP
#define QCOM_INCLUDE_MISC_CONTROLS

using System;
using System.Windows.Forms;



public partial class QCOM_GUIClass : Form
{
    private void QCOM_MiscCloseDisplayDLLFunctionsWindow(Object sender, System.EventArgs evt)
    {
        UInt32          unit;
        UnitInfo        ui;

        string          functionName    = "QCOM_MiscCloseDisplayDLLFunctionsWindow";
        
        unit = (UInt32)(((Button)sender).Tag);
        if ((unit <= 20) && (QCOM_UnitInfoArray[(int)unit] != null))
        {
            ui = ((UnitInfo)QCOM_UnitInfoArray[(int)unit]);
            if ((ui.flags & UnitInfo.UnitInfoFlags.kUnitInfoValidBit) ==
                UnitInfo.UnitInfoFlags.kUnitInfoValidBit)
            {
                QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled),
                                 "Misc DLL Functions window closed for module {0}", ui.moduleSerialNumber);
                miscDisplayDLLFunctionsWindowArray[unit].Close();
            }
            else
            {
                QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}",
                                              functionName, unit);               // Error handling
            }
        }
        else
        {
                QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}",
                                              functionName, unit);               // Error handling
        }
    }

    private void QCOM_MiscCloseWindow(Object sender, System.EventArgs evt)
    {
        QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled),
                         "Misc Control window closed");
        miscControlWindow.Hide();               // Misc Control window
    }

    private void QCOM_MiscClosingPFCWindow(object sender, FormClosingEventArgs evt)
    {
        QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled),
                         "Misc Persistent Flags window closed");
        evt.Cancel = true;
        miscPFControlWindow.Hide();           // Misc Persistent Flags window
    }

    private void QCOM_MiscClosingWindow(object sender, FormClosingEventArgs evt)
    {
        QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled),
                         "Misc Control window closed");
        evt.Cancel = true;
        miscControlWindow.Hide();               // Misc Control window
    }
}
