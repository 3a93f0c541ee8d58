/*
 * Builds the interface by initializing components, constructing the home window and installing
 * utilities, then updates global objects to the enable state, initializes the interface and calls
 * the wait routine, logging entry and exit.
 */
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form
{
    private void QCOM_ConstructAndPresentUserInterface()
    {
        const string thisSubroutineName = "QCOM_ConstructAndPresentUserInterface";

        // Logged when any one of the four event-log flags is set.
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", thisSubroutineName);
        
        QCOM_InitializeGUIComponents();
        QCOM_ConstructHomeWindow();
        QCOM_InstallUtilities();
        
        // Comes after construction and utility installation in this sequence.
        QCOM_UpdateGlobalObjects((uint) DisplayButtonState.UPDATE_TO_ENABLE);
        QCOM_InitializeUserInterface();
        QCOM_PleaseWait(5u, null);
        
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", thisSubroutineName);
    }
}
