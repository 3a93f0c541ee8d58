/*
 * Builds the main form's menu tool strip with four top-level drop-down menus (File, Functions,
 * Help and Advanced), ties each item's Click, MouseEnter and MouseLeave events to handlers of the
 * form class, and adds the strip to the form. Several item labels, and whether Advanced is
 * visible, are chosen at build time from bits in QCOM_GeneralInfo.flags and logFlags and from the
 * Module1 event-log switches, so the strip reflects the settings in force when
 * QCOM_InstallToolStrip runs. QCOM_InstallUtilities runs four further installers in a fixed order.
 * QCOM_InternetHyperLinkClicked opens a link label's target after polling for web access.
 */
using System;

public partial class QCOM_GUIClass : System.Windows.Forms.Form {
	/// <summary>
	/// These items are form fields rather than locals, so they stay reachable after
	/// QCOM_InstallToolStrip returns. Several get a Start/Stop or Save/Don't Save label picked from
	/// the current settings when they are created.
	/// </summary>
	private System.Windows.Forms.ToolStripButton
		configFileTSButton,
		deleteAllDataCSVFilesTSButton,
		deleteAllDataLogFilesTSButton,
		deleteAllErrorLogFilesTSButton,
		deleteAllEventLogFilesTSButton,
		deleteAllLogFilesTSButton,
		deleteAllTestResultsFilesTSButton,
		displayEventLogTSButton,
		eventLogAllTSButton,
		eventLogBasicTSButton,
		eventLogDetailedTSButton,
		eventLogVerboseTSButton,
		eventLogTestTSButton,
		expertFunctionTSButton,
		rescanFunctionTSButton,
		resetAllFunctionTSButton,
		resetAllModulesFunctionTSButton,
		resetAllTransducersFunctionTSButton,
		resetSoftwareFunctionTSButton,
		saveLogFilesOnExitTSButton;

	/// <summary>
	/// This is the Help menu's drop-down list. The File, Functions, Advanced and nested lists are
	/// locals, reachable afterwards only through their button's DropDown property.
	/// </summary>
	private System.Windows.Forms.ToolStripDropDown
		helpTSDropDown;

	/// <summary>
	/// These are the top-level menu buttons (File, Functions, Help, Advanced) and the nested
	/// sub-menu buttons (Delete Log Files, Reset, Event Log Recording), each of which opens a
	/// drop-down list.
	/// </summary>
	private System.Windows.Forms.ToolStripDropDownButton
		advancedTSDDButton,
		deleteTSDDButton,
		eventLogRecordingTSDDButton,
		fileTSDDButton,
		functionsTSDDButton,
		helpTSDDButton,
		resetTSDDButton;


	/// <summary>
	/// Builds each menu from the innermost level outward: leaf buttons first, then the list that
	/// holds them, then the button that opens that list. Each button's DropDown is set in its
	/// initializer, so the list must already exist. The finished strip holds File, Functions, Help
	/// and Advanced in that order.
	/// </summary>
	private void QCOM_InstallToolStrip ( ) {
		object [ ]
			inputVariables = new object [ ] { nameof ( QCOM_InstallToolStrip ) };

		// The value is 1 when any of the four event-log levels is on, and only then is the start
		// of the call recorded.
		byte
			recordingEvents = Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled ? ( byte ) 1 : ( byte ) 0;

		// The method name is passed as the {0} argument, so the record reads as the method name
		// followed by "called".
		QCOM_RecordEvent ( recordingEvents != 0, "{0} called", inputVariables );

		// Layout is suspended while the strip is built and added, and ResumeLayout near the end
		// lets the form lay out once instead of after every change.
		SuspendLayout ( );

		System.Windows.Forms.ToolStrip
			toolStrip = new System.Windows.Forms.ToolStrip ( );

		// The image is loaded from the program's startup directory. If the file is absent, the
		// Bitmap constructor throws, nothing after this line runs, and no strip is added to the
		// form.
		System.Drawing.Bitmap
			backgroundImage = new System.Drawing.Bitmap ( System.Windows.Forms.Application.StartupPath + @"/QCOM-BG-OrangeGradient.png", useIcm: true );

		// Tooltips are off here and in every drop-down list below; each item has its own
		// MouseEnter handler wired instead.
		toolStrip.ShowItemToolTips =
			false;

		toolStrip.AutoSize =
			true;

		// The strip starts as wide as the form is at this moment and 25 pixels high. AutoSize is
		// on, so the strip can resize to fit its items.
		toolStrip.Size =
			new System.Drawing.Size ( Width, 25 );

		toolStrip.BackgroundImage =
			backgroundImage;

		System.Windows.Forms.ToolStripButton
			openTSButton = new System.Windows.Forms.ToolStripButton ( "Open" );

		openTSButton.Click +=
			QCOM_UtilImportCoefficientDataFileButtonClicked;

		// Open, Save As and Print start disabled, and nothing in this method enables them. Because
		// they are locals, any later change has to reach them through the File list's items.
		openTSButton.Enabled =
			false;

		System.Windows.Forms.ToolStripButton
			saveAsTSButton = new System.Windows.Forms.ToolStripButton ( "Save As . . ." );

		saveAsTSButton.Click +=
			QCOM_ExportCoefficientDataFileButtonClicked;

		saveAsTSButton.Enabled =
			false;

		System.Windows.Forms.ToolStripButton
			printTSButton = new System.Windows.Forms.ToolStripButton ( "Print" );

		printTSButton.Click +=
			QCOM_PrintFileButtonClicked;

		printTSButton.Enabled =
			false;

		// The six delete buttons share one pattern: Click and MouseEnter go to handlers specific
		// to that file type, and MouseLeave goes to QCOM_AnyObjectMouseExited, which every inner
		// item shares.
		deleteAllLogFilesTSButton =
			new System.Windows.Forms.ToolStripButton ( "Delete All Log Files" );

		deleteAllLogFilesTSButton.Click +=
			QCOM_ToolStripDeleteAllLogFilesDropDownClicked;

		deleteAllLogFilesTSButton.MouseEnter +=
			QCOM_ToolStripDeleteAllLogFilesDropDownMouseEntered;

		deleteAllLogFilesTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		deleteAllDataLogFilesTSButton =
			new System.Windows.Forms.ToolStripButton ( "Delete All Data Log Files" );

		deleteAllDataLogFilesTSButton.Click +=
			QCOM_ToolStripDeleteAllDataLogFilesDropDownClicked;

		deleteAllDataLogFilesTSButton.MouseEnter +=
			QCOM_ToolStripDeleteAllDataLogFilesDropDownMouseEntered;

		deleteAllDataLogFilesTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		deleteAllDataCSVFilesTSButton =
			new System.Windows.Forms.ToolStripButton ( "Delete All Data CSV Files" );

		deleteAllDataCSVFilesTSButton.Click +=
			QCOM_ToolStripDeleteAllDataCSVFilesDropDownClicked;

		deleteAllDataCSVFilesTSButton.MouseEnter +=
			QCOM_ToolStripDeleteAllDataCSVFilesDropDownMouseEntered;

		deleteAllDataCSVFilesTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		deleteAllTestResultsFilesTSButton =
			new System.Windows.Forms.ToolStripButton ( "Delete All Test Results Files" );

		deleteAllTestResultsFilesTSButton.Click +=
			QCOM_ToolStripDeleteAllTestResultsFilesDropDownClicked;

		deleteAllTestResultsFilesTSButton.MouseEnter +=
			QCOM_ToolStripDeleteAllTestResultsFilesDropDownMouseEntered;

		deleteAllTestResultsFilesTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		deleteAllEventLogFilesTSButton =
			new System.Windows.Forms.ToolStripButton ( "Delete All Event Log Files" );

		deleteAllEventLogFilesTSButton.Click +=
			QCOM_ToolStripDeleteAllEventLogFilesDropDownClicked;

		deleteAllEventLogFilesTSButton.MouseEnter +=
			QCOM_ToolStripDeleteAllEventLogFilesDropDownMouseEntered;

		deleteAllEventLogFilesTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		deleteAllErrorLogFilesTSButton =
			new System.Windows.Forms.ToolStripButton ( "Delete All Error Log Files" );

		deleteAllErrorLogFilesTSButton.Click +=
			QCOM_ToolStripDeleteAllErrorLogFilesDropDownClicked;

		deleteAllErrorLogFilesTSButton.MouseEnter +=
			QCOM_ToolStripDeleteAllErrorLogFilesDropDownMouseEntered;

		deleteAllErrorLogFilesTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		// This is the nested list for Delete Log Files. Unlike the four top-level lists, it has
		// its own MouseLeave handler, as do the Reset and Event Log Recording sub-lists.
		System.Windows.Forms.ToolStripDropDown
			deleteLogFilesTSDropDown = new System.Windows.Forms.ToolStripDropDown ( ) {
				BackColor = System.Drawing.Color.Wheat,
				ShowItemToolTips = false
			};

		deleteLogFilesTSDropDown.MouseLeave +=
			QCOM_ToolStripDeleteLogFilesMouseExited;

		// The order in this array is the order shown on screen, with Delete All Log Files first.
		deleteLogFilesTSDropDown.Items.AddRange ( new System.Windows.Forms.ToolStripItem [ ] { deleteAllLogFilesTSButton, deleteAllDataLogFilesTSButton, deleteAllDataCSVFilesTSButton, deleteAllTestResultsFilesTSButton, deleteAllEventLogFilesTSButton, deleteAllErrorLogFilesTSButton } );

		// This sub-menu button is placed inside the File list. Setting ShowDropDownArrow to false
		// hides the arrow that would otherwise mark it as a sub-menu.
		deleteTSDDButton =
			new System.Windows.Forms.ToolStripDropDownButton ( "Delete Log Files" ) {
				DropDown = deleteLogFilesTSDropDown,
				ShowDropDownArrow = false
			};

		deleteTSDDButton.MouseEnter +=
			QCOM_ToolStripDeleteDropDownMouseEntered;

		deleteTSDDButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		// The label follows bit 0x04000000 of QCOM_GeneralInfo.flags: set gives "Save Config File
		// on Exit", clear gives "Don't Save Config File on Exit". The text is fixed here, so it
		// reflects the flag as it stood at install time.
		configFileTSButton =
			new System.Windows.Forms.ToolStripButton ( ( QCOM_GeneralInfo.flags & 0x04000000 ) != 0 ? "Save Config File on Exit" : "Don't Save Config File on Exit" );

		configFileTSButton.Click +=
			QCOM_ConfigFileSaveDontSaveAreaClicked;

		configFileTSButton.MouseEnter +=
			QCOM_ToolStripConfigFileSaveDontSaveAreaMouseEntered;

		configFileTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		// Same pattern, but it tests bit 0x10000000 of QCOM_GeneralInfo.logFlags, a different
		// field from the one the config-file label reads.
		saveLogFilesOnExitTSButton =
			new System.Windows.Forms.ToolStripButton ( ( QCOM_GeneralInfo.logFlags & 0x10000000 ) != 0 ? "Save Unsaved Log Files on Exit" : "Don't Save Unsaved Log Files on Exit" );

		saveLogFilesOnExitTSButton.Click +=
			QCOM_ToolStripLogFilesSaveDropDownClicked;

		saveLogFilesOnExitTSButton.MouseEnter +=
			QCOM_ToolStripLogFilesSaveDropDownMouseEntered;

		saveLogFilesOnExitTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		System.Windows.Forms.ToolStripButton
			exitQCOMToolStripButton = new System.Windows.Forms.ToolStripButton ( "Exit QCOM" );

		exitQCOMToolStripButton.Click +=
			QCOM_ExitProgram;

		exitQCOMToolStripButton.MouseEnter +=
			QCOM_HomeExitButtonMouseEntered;

		exitQCOMToolStripButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		// This is the File list. It shares QCOM_ToolStripDropDownsMouseExited with the Functions,
		// Help and Advanced lists, while the nested lists each use their own handler.
		System.Windows.Forms.ToolStripDropDown
			fileDDList = new System.Windows.Forms.ToolStripDropDown ( ) {
				BackColor = System.Drawing.Color.Wheat,
				ShowItemToolTips = false
			};

		fileDDList.MouseLeave +=
			QCOM_ToolStripDropDownsMouseExited;

		// On screen the order is Open, Save As, Print, the Delete Log Files sub-menu, the two
		// on-exit toggles, and Exit QCOM last.
		fileDDList.Items.AddRange ( new System.Windows.Forms.ToolStripItem [ ] { openTSButton, saveAsTSButton, printTSButton, deleteTSDDButton, configFileTSButton, saveLogFilesOnExitTSButton, exitQCOMToolStripButton } );

		// Each top-level button gets the same Tag value, a bold 10-point sans-serif font, its list
		// as DropDown and no arrow. Each also has MouseMove as well as MouseEnter handlers, and
		// its MouseLeave goes to QCOM_ToolStripButtonsMouseExited rather than the inner items'
		// shared handler.
		fileTSDDButton =
			new System.Windows.Forms.ToolStripDropDownButton ( "File" ) {
				Tag = 0x00010000,
				Font = new System.Drawing.Font ( System.Drawing.FontFamily.GenericSansSerif, 10.0f, System.Drawing.FontStyle.Bold ),
				DropDown = fileDDList,
				ShowDropDownArrow = false
			};

		fileTSDDButton.MouseEnter +=
			QCOM_ToolStripFileButtonMouseEntered;

		fileTSDDButton.MouseLeave +=
			QCOM_ToolStripButtonsMouseExited;

		fileTSDDButton.MouseMove +=
			QCOM_ToolStripFileButtonMouseMoved;

		// These four reset items go into the Reset sub-list, which sits inside the Functions list.
		// The fourth uses QCOM_ResetAllButtonClicked for Click instead of a ToolStrip-prefixed
		// handler like the other three.
		resetAllModulesFunctionTSButton =
			new System.Windows.Forms.ToolStripButton ( "Reset All QCOM Modules" );

		resetAllModulesFunctionTSButton.Click +=
			QCOM_ToolStripResetAllModulesDropDownClicked;

		resetAllModulesFunctionTSButton.MouseEnter +=
			QCOM_ToolStripResetAllModulesDropDownMouseEntered;

		resetAllModulesFunctionTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		resetAllTransducersFunctionTSButton =
			new System.Windows.Forms.ToolStripButton ( "Reset All Transducers" );

		resetAllTransducersFunctionTSButton.Click +=
			QCOM_ToolStripResetAllTransducersDropDownClicked;

		resetAllTransducersFunctionTSButton.MouseEnter +=
			QCOM_ToolStripResetAllTransducersDropDownMouseEntered;

		resetAllTransducersFunctionTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		resetSoftwareFunctionTSButton =
			new System.Windows.Forms.ToolStripButton ( "Reset All QCOM Software" );

		resetSoftwareFunctionTSButton.Click +=
			QCOM_ToolStripResetAllSoftwareDropDownClicked;

		resetSoftwareFunctionTSButton.MouseEnter +=
			QCOM_ToolStripResetAllSoftwareDropDownMouseEntered;

		resetSoftwareFunctionTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		resetAllFunctionTSButton =
			new System.Windows.Forms.ToolStripButton ( "Reset All QCOM Hardware and Software" );

		resetAllFunctionTSButton.Click +=
			QCOM_ResetAllButtonClicked;

		resetAllFunctionTSButton.MouseEnter +=
			QCOM_ToolStripResetAllDropDownMouseEntered;

		resetAllFunctionTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		System.Windows.Forms.ToolStripDropDown
			resetDropDown = new System.Windows.Forms.ToolStripDropDown ( ) {
				BackColor = System.Drawing.Color.Wheat,
				ShowItemToolTips = false
			};

		resetDropDown.MouseLeave +=
			QCOM_ToolStripResetFunctionMouseExited;

		resetDropDown.Items.AddRange ( new System.Windows.Forms.ToolStripItem [ ] { resetAllModulesFunctionTSButton, resetAllTransducersFunctionTSButton, resetSoftwareFunctionTSButton, resetAllFunctionTSButton } );

		resetTSDDButton =
			new System.Windows.Forms.ToolStripDropDownButton ( "Reset" ) {
				DropDown = resetDropDown,
				ShowDropDownArrow = false
			};

		resetTSDDButton.MouseEnter +=
			QCOM_ToolStripResetDropDownMouseEntered;

		resetTSDDButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		rescanFunctionTSButton =
			new System.Windows.Forms.ToolStripButton ( "Rescan QCOM Devices" );

		rescanFunctionTSButton.Click +=
			QCOM_ToolStripReScanDropDownClicked;

		rescanFunctionTSButton.MouseEnter +=
			QCOM_ToolStripReScanDropDownMouseEntered;

		rescanFunctionTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		refreshFunctionTSButton =
			new System.Windows.Forms.ToolStripButton ( "Refresh" );

		refreshFunctionTSButton.Click +=
			QCOM_ToolStripRefreshDropDownClicked;

		refreshFunctionTSButton.MouseEnter +=
			QCOM_ToolStripRefreshDropDownMouseEntered;

		refreshFunctionTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		// The label tests bit 0x80000000 of flags, the same bit that decides Advanced's visibility
		// below. When the bit is set, the label reads "Disable Expert Mode".
		expertFunctionTSButton =
			new System.Windows.Forms.ToolStripButton ( ( QCOM_GeneralInfo.flags & 0x80000000 ) != 0 ? "Disable Expert Mode" : "Enable Expert Mode" );

		expertFunctionTSButton.Click +=
			QCOM_ToolStripExpertModeDropDownClicked;

		expertFunctionTSButton.MouseEnter +=
			QCOM_ToolStripExpertModeDropDownMouseEntered;

		expertFunctionTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		System.Windows.Forms.ToolStripDropDown
			functionsTSDropDown = new System.Windows.Forms.ToolStripDropDown ( ) {
				BackColor = System.Drawing.Color.Wheat,
				ShowItemToolTips = false
			};

		functionsTSDropDown.MouseLeave +=
			QCOM_ToolStripDropDownsMouseExited;

		// The Functions list holds the Reset sub-menu first, then Rescan, Refresh and the
		// expert-mode toggle.
		functionsTSDropDown.Items.AddRange ( new System.Windows.Forms.ToolStripItem [ ] { resetTSDDButton, rescanFunctionTSButton, refreshFunctionTSButton, expertFunctionTSButton } );

		functionsTSDDButton =
			new System.Windows.Forms.ToolStripDropDownButton ( "Functions" ) {
				Tag = 0x00010000,
				Font = new System.Drawing.Font ( System.Drawing.FontFamily.GenericSansSerif, 10.0f, System.Drawing.FontStyle.Bold ),
				DropDown = functionsTSDropDown,
				ShowDropDownArrow = false
			};

		functionsTSDDButton.MouseEnter +=
			QCOM_ToolStripFunctionsButtonMouseEntered;

		functionsTSDDButton.MouseLeave +=
			QCOM_ToolStripButtonsMouseExited;

		functionsTSDDButton.MouseMove +=
			QCOM_ToolStripFunctionsButtonMouseMoved;

		// The five Help items are plain locals, reachable later only through the Help list's
		// items.
		System.Windows.Forms.ToolStripButton
			aboutQCOMTSButton = new System.Windows.Forms.ToolStripButton ( "About QCOM" );

		aboutQCOMTSButton.Click +=
			QCOM_ToolStripAboutDropDownClicked;

		aboutQCOMTSButton.MouseEnter +=
			QCOM_ToolStripAboutDropDownMouseEntered;

		aboutQCOMTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		System.Windows.Forms.ToolStripButton
			onlineHelpTSButton = new System.Windows.Forms.ToolStripButton ( "Online Help" );

		onlineHelpTSButton.Click +=
			QCOM_ToolStripOnlineHelpDropDownClicked;

		onlineHelpTSButton.MouseEnter +=
			QCOM_ToolStripOnlineHelpDropDownMouseEntered;

		onlineHelpTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		System.Windows.Forms.ToolStripButton
			supportTSButton = new System.Windows.Forms.ToolStripButton ( "Create a Support Log" );

		supportTSButton.Click +=
			QCOM_ToolStripSupportLogDropDownClicked;

		supportTSButton.MouseEnter +=
			QCOM_ToolStripSupportLogDropDownMouseEntered;

		supportTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		System.Windows.Forms.ToolStripButton
			checkForUpdateTSButton = new System.Windows.Forms.ToolStripButton ( "Check for Update" );

		checkForUpdateTSButton.Click +=
			QCOM_ToolStripCheckForUpdateDropDownClicked;

		checkForUpdateTSButton.MouseEnter +=
			QCOM_ToolStripCheckForUpdateDropDownMouseEntered;

		checkForUpdateTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		System.Windows.Forms.ToolStripButton
			downloadLatestTSButton = new System.Windows.Forms.ToolStripButton ( "Download the Latest" );

		downloadLatestTSButton.Click +=
			QCOM_ToolStripDownloadTheLatestDropDownClicked;

		downloadLatestTSButton.MouseEnter +=
			QCOM_ToolStripDownloadTheLatestDropDownMouseEntered;

		downloadLatestTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		helpTSDropDown =
			new System.Windows.Forms.ToolStripDropDown ( ) {
				BackColor = System.Drawing.Color.Wheat,
				ShowItemToolTips = false
			};

		helpTSDropDown.MouseLeave +=
			QCOM_ToolStripDropDownsMouseExited;

		helpTSDropDown.Items.AddRange ( new System.Windows.Forms.ToolStripItem [ ] { aboutQCOMTSButton, onlineHelpTSButton, supportTSButton, checkForUpdateTSButton, downloadLatestTSButton } );

		helpTSDDButton =
			new System.Windows.Forms.ToolStripDropDownButton ( "Help" ) {
				Tag = 0x00010000,
				Font = new System.Drawing.Font ( System.Drawing.FontFamily.GenericSansSerif, 10.0f, System.Drawing.FontStyle.Bold ),
				DropDown = helpTSDropDown,
				ShowDropDownArrow = false
			};

		helpTSDDButton.MouseEnter +=
			QCOM_ToolStripHelpButtonMouseEntered;

		helpTSDDButton.MouseLeave +=
			QCOM_ToolStripButtonsMouseExited;

		helpTSDDButton.MouseMove +=
			QCOM_ToolStripHelpButtonMouseMoved;

		// The label reads "Start Recording All Events" only when the basic, verbose and detailed
		// switches are all off. The test switch plays no part, so with only test events on, the
		// label still reads Start.
		eventLogAllTSButton =
			new System.Windows.Forms.ToolStripButton ( !Module1.QCOM_EventLogBasicEnabled && !Module1.QCOM_EventLogVerboseEnabled && !Module1.QCOM_EventLogDetailedEnabled ? "Start Recording All Events" : "Stop Recording All Events" );

		eventLogAllTSButton.Click +=
			QCOM_ToolStripEventLogAllDropDownClicked;

		eventLogAllTSButton.MouseEnter +=
			QCOM_ToolStripEventLogAllDropDownMouseEntered;

		eventLogAllTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		// Each level button reads Stop when its own switch is on and Start when it is off,
		// regardless of the other levels.
		eventLogBasicTSButton =
			new System.Windows.Forms.ToolStripButton ( Module1.QCOM_EventLogBasicEnabled ? "Stop Recording Basic Events" : "Start Recording Basic Events" );

		eventLogBasicTSButton.Click +=
			QCOM_ToolStripEventLogBasicDropDownClicked;

		eventLogBasicTSButton.MouseEnter +=
			QCOM_ToolStripEventLogBasicDropDownMouseEntered;

		eventLogBasicTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		eventLogVerboseTSButton =
			new System.Windows.Forms.ToolStripButton ( Module1.QCOM_EventLogVerboseEnabled ? "Stop Recording Verbose Events" : "Start Recording Verbose Events" );

		eventLogVerboseTSButton.Click +=
			QCOM_ToolStripEventLogVerboseDropDownClicked;

		eventLogVerboseTSButton.MouseEnter +=
			QCOM_ToolStripEventLogVerboseDropDownMouseEntered;

		eventLogVerboseTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		eventLogDetailedTSButton =
			new System.Windows.Forms.ToolStripButton ( Module1.QCOM_EventLogDetailedEnabled ? "Stop Recording Detailed Events" : "Start Recording Detailed Events" );

		eventLogDetailedTSButton.Click +=
			QCOM_ToolStripEventLogDetailedDropDownClicked;

		eventLogDetailedTSButton.MouseEnter +=
			QCOM_ToolStripEventLogDetailedDropDownMouseEntered;

		eventLogDetailedTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		eventLogTestTSButton =
			new System.Windows.Forms.ToolStripButton ( Module1.QCOM_EventLogTestEnabled ? "Stop Recording Test Events" : "Start Recording Test Events" );

		eventLogTestTSButton.Click +=
			QCOM_ToolStripEventLogTestDropDownClicked;

		eventLogTestTSButton.MouseEnter +=
			QCOM_ToolStripEventLogTestDropDownMouseEntered;

		eventLogTestTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		// This is the Event Log Recording sub-list. It is placed inside the Advanced list, so its
		// items sit two levels below the strip.
		System.Windows.Forms.ToolStripDropDown
			eventLogTSDropDown = new System.Windows.Forms.ToolStripDropDown ( ) {
				BackColor = System.Drawing.Color.Wheat,
				ShowItemToolTips = false
			};

		eventLogTSDropDown.MouseLeave +=
			QCOM_ToolStripEventLogDropDownMouseExited;

		eventLogTSDropDown.Items.AddRange ( new System.Windows.Forms.ToolStripItem [ ] { eventLogAllTSButton, eventLogBasicTSButton, eventLogVerboseTSButton, eventLogDetailedTSButton, eventLogTestTSButton } );

		eventLogRecordingTSDDButton =
			new System.Windows.Forms.ToolStripDropDownButton ( "Event Log Recording" ) {
				DropDown = eventLogTSDropDown,
				ShowDropDownArrow = false
			};

		eventLogRecordingTSDDButton.MouseEnter +=
			QCOM_ToolStripEventLogDropDownMouseEntered;

		eventLogRecordingTSDDButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		displayEventLogTSButton =
			new System.Windows.Forms.ToolStripButton ( "Display Last Event Log" );

		displayEventLogTSButton.Click +=
			QCOM_ToolStripDisplayEventLogDropDownClicked;

		displayEventLogTSButton.MouseEnter +=
			QCOM_ToolStripDisplayEventLogDropDownMouseEntered;

		displayEventLogTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		System.Windows.Forms.ToolStripButton
			programInformationTSButton = new System.Windows.Forms.ToolStripButton ( "Program Information" );

		programInformationTSButton.Click +=
			QCOM_ToolStripProgInfoDropDownClicked;

		programInformationTSButton.MouseEnter +=
			QCOM_ToolStripProgInfoDropDownMouseEntered;

		programInformationTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		System.Windows.Forms.ToolStripButton
			miscTSButton = new System.Windows.Forms.ToolStripButton ( "Miscellaneous Controls" );

		miscTSButton.Click +=
			QCOM_ToolStripMiscControlsDropDownClicked;

		miscTSButton.MouseEnter +=
			QCOM_ToolStripMiscControlsDropDownMouseEntered;

		miscTSButton.MouseLeave +=
			QCOM_AnyObjectMouseExited;

		System.Windows.Forms.ToolStripDropDown
			advancedTSDropDown = new System.Windows.Forms.ToolStripDropDown ( ) {
				BackColor = System.Drawing.Color.Wheat,
				ShowItemToolTips = false
			};

		advancedTSDropDown.MouseLeave +=
			QCOM_ToolStripDropDownsMouseExited;

		// The Advanced list's order is Program Information, Miscellaneous Controls, the Event Log
		// Recording sub-menu, then Display Last Event Log.
		advancedTSDropDown.Items.AddRange ( new System.Windows.Forms.ToolStripItem [ ] { programInformationTSButton, miscTSButton, eventLogRecordingTSDDButton, displayEventLogTSButton } );

		advancedTSDDButton =
			new System.Windows.Forms.ToolStripDropDownButton ( "Advanced" ) {
				Tag = 0x00010000,
				Font = new System.Drawing.Font ( System.Drawing.FontFamily.GenericSansSerif, 10.0f, System.Drawing.FontStyle.Bold ),
				DropDown = advancedTSDropDown,
				ShowDropDownArrow = false
			};

		advancedTSDDButton.MouseEnter +=
			QCOM_ToolStripAdvancedButtonMouseEntered;

		advancedTSDDButton.MouseLeave +=
			QCOM_ToolStripButtonsMouseExited;

		advancedTSDDButton.MouseMove +=
			QCOM_ToolStripAdvancedButtonMouseMoved;

		// Shifting flags right by 31 and masking with 1 tests bit 0x80000000, the same bit read
		// for the expert-mode label. When the bit is set, that label reads "Disable Expert Mode"
		// and Advanced is visible; when it is clear, the label reads "Enable Expert Mode" and
		// Advanced is hidden.
		advancedTSDDButton.Visible =
			( ( QCOM_GeneralInfo.flags ) >> 31 & 1 ) != 0;

		// The array is typed as ToolStripDropDownButton, and AddRange accepts it as a
		// ToolStripItem array through array covariance.
		toolStrip.Items.AddRange ( new System.Windows.Forms.ToolStripDropDownButton [ ] { fileTSDDButton, functionsTSDDButton, helpTSDDButton, advancedTSDDButton } );

		// This is called after every delete button exists and before the strip is added to the
		// form.
		QCOM_UpdateDeleteLogFilesDropDown ( );

		// Only once the strip is added to Controls is it part of the form; until this line the
		// menus exist only as objects in memory.
		Controls.Add ( toolStrip );

		ResumeLayout ( );

		// The switches are read again rather than reusing the earlier value, so the closing record
		// follows the event-log switches as they stand at the end.
		recordingEvents =
			Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled ? ( byte ) 1 : ( byte ) 0;

		QCOM_RecordEvent ( recordingEvents != 0, "{0} concluded", inputVariables );
	}

	/// <summary>
	/// Runs four installers in a fixed order: data logging, miscellaneous controls, graphing
	/// windows, then multiple-coefficient windows. The called and concluded records follow the same
	/// four-level event-log rule as QCOM_InstallToolStrip.
	/// </summary>
	private void QCOM_InstallUtilities ( ) {
		object [ ]
			inputVariables = new object [ ] { nameof ( QCOM_InstallUtilities ) };

		byte
			recordingEvents = Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled ? ( byte ) 1 : ( byte ) 0;

		QCOM_RecordEvent ( recordingEvents != 0, "{0} called", inputVariables );

		QCOM_InstallDataLogging ( );

		QCOM_MiscSetUpControls ( );

		QCOM_InstallGraphingWindows ( );

		QCOM_InstallMultipleCoefficientWindows ( );

		recordingEvents =
			Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled ? ( byte ) 1 : ( byte ) 0;

		QCOM_RecordEvent ( recordingEvents != 0, "{0} concluded", inputVariables );
	}

	/// <summary>
	/// Handles a LinkLabel click. The sender must be a LinkLabel and the link's LinkData a string;
	/// otherwise only the initial record is made. If bit 0x00010000 of flags is clear, it polls
	/// QCOM_InternetIsAvailable. It then either opens the destination with Process.Start and marks
	/// that link visited, or shows an "Internet Access" alert when the bit is still clear.
	/// </summary>
	private void QCOM_InternetHyperLinkClicked ( Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs evt ) {
		String
			destination;

		System.Windows.Forms.LinkLabel
			hyperlinkTextBox = sender as System.Windows.Forms.LinkLabel;

		// Polling is capped at 10 tries with a 100 ms sleep after each failed one. A click can
		// therefore block the UI thread for about one second, plus the time of the checks, before
		// the handler gives up.
		int
			loopCount = 10;

		// The as operator yields null when LinkData is not a string, and the check below then
		// treats the click as having nothing to open.
		destination =
			evt.Link.LinkData as String;

		object [ ]
			inputVariables = new object [ ] { };

		byte
			recordingEvents = Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled ? ( byte ) 1 : ( byte ) 0;

		QCOM_RecordEvent ( recordingEvents != 0, "Internet Hyperlink clicked", inputVariables );

		if ( destination != null && hyperlinkTextBox != null ) {
			// When the bit is already set, the loop is skipped entirely and no availability check
			// is made.
			if ( ( ( QCOM_GeneralInfo.flags & 0x00010000 ) == 0 ) )
				while ( loopCount != 0 ) {
					QCOM_InternetIsAvailable ( );

					// If the bit never sets, each pass sleeps and counts down from 10 through 9
					// and so on to 0, and the while test ends the loop at 0. If the bit sets on
					// the third check, that pass skips the sleep and the break below ends the loop
					// with loopCount at 8.
					if ( ( ( QCOM_GeneralInfo.flags & 0x00010000 ) == 0 ) ) {
						System.Threading.Thread.Sleep ( 100 );

						-- loopCount;
					}
					
					// The loop exits as soon as the bit is set, without waiting for loopCount to
					// reach zero.
					if ( ( ( QCOM_GeneralInfo.flags & 0x00010000 ) != 0 ) )
						break;
				}

			if ( ( ( QCOM_GeneralInfo.flags & 0x00010000 ) != 0 ) ) {
				inputVariables =
					new object [ ] { destination };

				// The link itself is recorded only at the verbose or detailed level, a narrower
				// rule than the four-level one used for the click record.
				recordingEvents =
					Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled ? ( byte ) 1 : ( byte ) 0;

				QCOM_RecordEvent ( recordingEvents != 0, "    Link: {0}", inputVariables );

				// Process.Start throws if nothing can open the destination. The exception is not
				// caught here, so the line below would not run and the link would stay unvisited.
				System.Diagnostics.Process.Start ( destination );
				// IndexOf finds the clicked link among the label's links. Setting Visited makes
				// the label draw that link in its visited-link colour.
				hyperlinkTextBox.Links [ hyperlinkTextBox.Links.IndexOf ( evt.Link ) ].Visited = true;
			} else
				QCOM_ErrorAlert ( "Internet Access", null, 0, 0x100, "The web is unavailable at this time", new object [ ] { } );
		}
	}
}
