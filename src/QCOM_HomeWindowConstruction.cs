/*
 * Builds parts of the main form's interface in code: the General Utilities group box on a supplied
 * tab page, the home window itself, and one unit's data-log tab page for the all-units logging
 * window. Each builder creates WinForms controls and positions most of them relative to controls
 * placed just before. It wires click and mouse-hover handlers that live elsewhere in the partial
 * class, and keeps the controls other code needs in form fields or in per-unit arrays indexed by
 * unit number. Because later positions read Right, Bottom, Left and Top of earlier controls, the
 * creation order inside each method is part of the layout. Each builder logs its entry and exit
 * through QCOM_RecordEvent, passing a mask of event-log levels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public partial class QCOM_GUIClass : System.Windows.Forms.Form
{
    /// <summary>
    /// Builds the General Utilities group box and its eight buttons on the given tab page. The
    /// buttons form three columns of stacked buttons plus two more single buttons along the top
    /// row. Only utilLogAllDisplayButton and utilResetAllUnitsButton are kept in form fields; the
    /// other six are locals reached afterwards only through their own handlers. Every button shares
    /// the sand background, a hand cursor and one common MouseLeave handler, while MouseEnter gets
    /// a handler of its own for each button.
    /// </summary>
    void QCOM_ConstructGeneralUtilitiesGroupBox(System.Windows.Forms.TabPage tabPage)
    {
        // Entry and exit messages use the verbose and detailed level bits, so they are recorded
        // only when one of those levels is enabled.
        QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled, "{0} called", "QCOM_ConstructGeneralUtilitiesGroupBox");

        // add General Utilities group box
        GroupBox utilGBox = new GroupBox();
        // The group box is 850 by 170 pixels at (25, 6) on the tab page. Every button location
        // below is relative to this box, because the buttons end up as its children.
        utilGBox.Text = "General Utilities";
        utilGBox.Location = new System.Drawing.Point(25, 6);
        utilGBox.Size = new System.Drawing.Size(850, 170);
        utilGBox.ForeColor = System.Drawing.Color.Black;
        utilGBox.BackColor = System.Drawing.Color.Transparent;
        // The box goes onto the tab page first and stays empty until the AddRange call further
        // down.
        tabPage.Controls.Add(utilGBox);

        
        // add a Log All Units Display Controls button
        utilLogAllDisplayButton = new System.Windows.Forms.Button();
        // The embedded newline splits the caption over two lines, which is why this button is 32
        // pixels tall rather than the 25 used by the single-line buttons.
        utilLogAllDisplayButton.Text = "Display All Data\nLogging Controls";
        utilLogAllDisplayButton.Location = new System.Drawing.Point(15, 20);
        utilLogAllDisplayButton.Size = new System.Drawing.Size(110, 32);
        utilLogAllDisplayButton.BackgroundImage = sandBackground;
        utilLogAllDisplayButton.BackColor = System.Drawing.Color.Transparent;
        utilLogAllDisplayButton.Cursor = Cursors.Hand;
        utilLogAllDisplayButton.Click += new EventHandler(QCOM_LogAllDisplayButtonClicked);
        utilLogAllDisplayButton.MouseEnter += new EventHandler(QCOM_UtilLogAllDisplayButtonMouseEntered);
        // QCOM_AnyObjectMouseExited is shared by every control here, so any change to it affects
        // all of them.
        utilLogAllDisplayButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);

        Button utilDisplayCoefficientFileParametersButton = new System.Windows.Forms.Button();
        utilDisplayCoefficientFileParametersButton.Text = "Display Coefficient\nFile Parameters";
        // Second column, top-aligned with the first button. The first button's Right is 15 + 110 =
        // 125, so this button starts at x = 140.
        utilDisplayCoefficientFileParametersButton.Location = new System.Drawing.Point(utilLogAllDisplayButton.Right + 15, utilLogAllDisplayButton.Top);
        // At 160 pixels this is the widest button. Its width is reused by the two buttons stacked
        // below it and by both CSV conversion buttons.
        utilDisplayCoefficientFileParametersButton.Size = new System.Drawing.Size(160, 32);
        utilDisplayCoefficientFileParametersButton.BackgroundImage = sandBackground;
        utilDisplayCoefficientFileParametersButton.BackColor = System.Drawing.Color.Transparent;
        utilDisplayCoefficientFileParametersButton.Cursor = Cursors.Hand;
        utilDisplayCoefficientFileParametersButton.Click += new EventHandler(QCOM_UtilRetrieveCoefficientFileParametersButtonClicked);
        utilDisplayCoefficientFileParametersButton.MouseEnter += new EventHandler(QCOM_UtilRetrieveCoefficientFileParametersButtonMouseEntered);
        utilDisplayCoefficientFileParametersButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);

        Button utilConvertNativeCoefficientFileSetButton = new System.Windows.Forms.Button();
        utilConvertNativeCoefficientFileSetButton.Text = "Convert a Native File Set";
        // Stacked under the coefficient parameters button: its Bottom is 20 + 32 = 52, so this
        // button's top is 62, at the same x of 140.
        utilConvertNativeCoefficientFileSetButton.Location = new System.Drawing.Point(utilDisplayCoefficientFileParametersButton.Left, utilDisplayCoefficientFileParametersButton.Bottom + 10);
        utilConvertNativeCoefficientFileSetButton.Size = new System.Drawing.Size(utilDisplayCoefficientFileParametersButton.Width, 25);
        utilConvertNativeCoefficientFileSetButton.BackgroundImage = sandBackground;
        utilConvertNativeCoefficientFileSetButton.BackColor = System.Drawing.Color.Transparent;
        utilConvertNativeCoefficientFileSetButton.Cursor = Cursors.Hand;
        utilConvertNativeCoefficientFileSetButton.Click += new EventHandler(QCOM_UtilConvertNativeCoefficientFileSetButtonClicked);
        utilConvertNativeCoefficientFileSetButton.MouseEnter += new EventHandler(QCOM_UtilConvertNativeCoefficientFileSetButtonMouseEntered);
        utilConvertNativeCoefficientFileSetButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);

        Button utilDownloadCoefficientFilesButton = new System.Windows.Forms.Button();
        utilDownloadCoefficientFilesButton.Text = "Download Coefficient Files";
        // Next in the same column: 62 + 25 + 10 gives a top of 97. The three stacked buttons reach
        // y = 122, which fits inside the 170-pixel box.
        utilDownloadCoefficientFilesButton.Location = new System.Drawing.Point(utilConvertNativeCoefficientFileSetButton.Left, utilConvertNativeCoefficientFileSetButton.Bottom + 10);
        utilDownloadCoefficientFilesButton.Size = new System.Drawing.Size(utilConvertNativeCoefficientFileSetButton.Width, 25);
        utilDownloadCoefficientFilesButton.BackgroundImage = sandBackground;
        utilDownloadCoefficientFilesButton.BackColor = System.Drawing.Color.Transparent;
        utilDownloadCoefficientFilesButton.Cursor = Cursors.Hand;
        utilDownloadCoefficientFilesButton.Click += new EventHandler(QCOM_UtilDownloadCoefficientFilesButtonClicked);
        utilDownloadCoefficientFilesButton.MouseEnter += new EventHandler(QCOM_UtilDownloadCoefficientFilesButtonMouseEntered);
        utilDownloadCoefficientFilesButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);

        // Kept in a form field, unlike its neighbours, so other code can reach this button after
        // construction.
        utilResetAllUnitsButton = new System.Windows.Forms.Button();
        utilResetAllUnitsButton.Text = "Reset All Units";
        // Third column: the coefficient parameters button ends at 140 + 160 = 300, so this button
        // starts at x = 315, top 20.
        utilResetAllUnitsButton.Location = new System.Drawing.Point(utilDisplayCoefficientFileParametersButton.Right + 15, utilDisplayCoefficientFileParametersButton.Top);
        utilResetAllUnitsButton.Size = new System.Drawing.Size(110, 25);
        utilResetAllUnitsButton.BackgroundImage = sandBackground;
        utilResetAllUnitsButton.BackColor = System.Drawing.Color.Transparent;
        utilResetAllUnitsButton.Cursor = Cursors.Hand;
        utilResetAllUnitsButton.Click += new EventHandler(QCOM_ResetAllButtonClicked);
        utilResetAllUnitsButton.MouseEnter += new EventHandler(QCOM_UtilResetAllButtonMouseEntered);
        utilResetAllUnitsButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);

        Button utilVerifyHexFileButton = new System.Windows.Forms.Button();
        utilVerifyHexFileButton.Text = "Verify Hex File";
        utilVerifyHexFileButton.Location = new System.Drawing.Point(utilResetAllUnitsButton.Right + 15, utilResetAllUnitsButton.Top);
        // Size is a struct, so this copies the 110 by 25 value. Resizing the reset button later
        // does not resize this one.
        utilVerifyHexFileButton.Size = utilResetAllUnitsButton.Size;
        utilVerifyHexFileButton.BackgroundImage = sandBackground;
        utilVerifyHexFileButton.BackColor = System.Drawing.Color.Transparent;
        utilVerifyHexFileButton.Cursor = Cursors.Hand;
        utilVerifyHexFileButton.Click += new EventHandler(QCOM_UtilVerifyHexFileButtonClicked);
        utilVerifyHexFileButton.MouseEnter += new EventHandler(QCOM_UtilVerifyHexFileButtonMouseEntered);
        utilVerifyHexFileButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);

        Button utilConvertDataLogToCSVButton = new System.Windows.Forms.Button();
        utilConvertDataLogToCSVButton.Text = "Convert Data Log to CSV";
        // Starts at 440 + 110 + 15 = 565, so with the borrowed 160-pixel width it ends at 725
        // inside the 850-pixel box.
        utilConvertDataLogToCSVButton.Location = new System.Drawing.Point(utilVerifyHexFileButton.Right + 15, utilVerifyHexFileButton.Top);
        utilConvertDataLogToCSVButton.Size = new System.Drawing.Size(utilDisplayCoefficientFileParametersButton.Width, 25);
        utilConvertDataLogToCSVButton.BackgroundImage = sandBackground;
        utilConvertDataLogToCSVButton.BackColor = System.Drawing.Color.Transparent;
        utilConvertDataLogToCSVButton.Cursor = Cursors.Hand;
        utilConvertDataLogToCSVButton.Click += new EventHandler(QCOM_UtilConvertDataLogToCSVButtonClicked);
        utilConvertDataLogToCSVButton.MouseEnter += new EventHandler(QCOM_UtilConvertDataLogToCSVButtonMouseEntered);
        utilConvertDataLogToCSVButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);

        Button utilConvertCSVToDataLogButton = new System.Windows.Forms.Button();
        utilConvertCSVToDataLogButton.Text = "Convert CSV to Data Log";
        // Placed directly under the data-log-to-CSV button, at the same x, with its top at 20 + 25
        // + 10 = 55.
        utilConvertCSVToDataLogButton.Location = new System.Drawing.Point(utilConvertDataLogToCSVButton.Left, utilConvertDataLogToCSVButton.Bottom + 10);
        utilConvertCSVToDataLogButton.Size = new System.Drawing.Size(utilDisplayCoefficientFileParametersButton.Width, 25);
        utilConvertCSVToDataLogButton.BackgroundImage = sandBackground;
        utilConvertCSVToDataLogButton.BackColor = System.Drawing.Color.Transparent;
        utilConvertCSVToDataLogButton.Cursor = Cursors.Hand;
        utilConvertCSVToDataLogButton.Click += new EventHandler(QCOM_UtilConvertCSVToDataLogButtonClicked);
        utilConvertCSVToDataLogButton.MouseEnter += new EventHandler(QCOM_UtilConvertCSVToDataLogButtonMouseEntered);
        utilConvertCSVToDataLogButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);

        // add these controls to the group Box
        Button[] utilOptionButtonArray = { utilLogAllDisplayButton, utilDisplayCoefficientFileParametersButton, utilConvertNativeCoefficientFileSetButton, utilDownloadCoefficientFilesButton, utilResetAllUnitsButton, utilVerifyHexFileButton, utilConvertDataLogToCSVButton, utilConvertCSVToDataLogButton };
        // Nothing above parents the buttons, so this AddRange is the only thing that places them
        // on screen. A new button must be added to this array or it will never appear.
        utilGBox.Controls.AddRange(utilOptionButtonArray);

        // This intermediate message carries only the detailed level bit, so it is recorded only at
        // that level.
        QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "    General Utilities group box created");

        QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", "QCOM_ConstructGeneralUtilitiesGroupBox");
    }

    /// <summary>
    /// Configures the form as a fixed-size window, installs its graphics and form-level event
    /// handlers, then builds the tab pages. Tab pages are built last, after the window size, icon
    /// and background are already set.
    /// </summary>
    private void QCOM_ConstructHomeWindow()
    {
        // The entry and exit messages carry all four level bits, so any enabled level records
        // them.
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0} called", "QCOM_ConstructHomeWindow");

        // The window is fixed at 1065 by 535 pixels. With the Fixed3D border the user cannot
        // drag-resize it, and MaximizeBox false removes the maximize button, so this size holds
        // for the life of the form.
        Width = 1065;
        Height = 535;
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
        MaximizeBox = false;
        // The title bar text is the concatenation of two literals joined by a single space.
        Text = "QCOM (Lorvarix Transducer Communication)" + " " + "1.0.7";
        // QCOM_SoftwareIcon and woodGrainBackground are form fields, so they must be loaded before
        // this method runs.
        Icon = QCOM_SoftwareIcon;
        BackgroundImage = woodGrainBackground;

        QCOM_InstallHomeWindowGraphics();

        // install the mouse event handlers
        MouseEnter += new EventHandler(QCOM_HomeWindowEntered);
        // The enter and leave handlers fire for the form's own surface; child controls carry their
        // own hover handlers.
        MouseLeave += new EventHandler(QCOM_HomeWindowExited);
        // The closing handler receives FormClosingEventArgs, whose Cancel property lets a handler
        // keep the window open.
        FormClosing += new FormClosingEventHandler(QCOM_HomeClosingWindow);

        QCOM_ConstructHomeTabPages();

        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0} concluded", "QCOM_ConstructHomeWindow");
    }

    /// <summary>
    /// Builds one unit's tab page for the all-units log window, together with a group box of
    /// logging controls on that page. Every control that later code touches is stored in a form
    /// array at index unitNumber. Each interactive control also carries unitNumber in its Tag, so
    /// shared handlers can tell which unit raised an event. A null unit builds nothing and records
    /// an error at every level.
    /// </summary>
    void QCOM_ConstructUnitLogTabInAllWindow(UnitInfo unit)
    {
        UInt32 unitNumber;

        // Guards the whole construction: on null, control goes to the else branch, which only
        // logs.
        if (unit != null)
        {
            unitNumber = unit.unitNumber;
            QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", "QCOM_ConstructUnitLogTabInAllWindow", unitNumber);

            // construct a unit log tab page in the All window
            TabPage tabPage = new TabPage();
            // Bit 4U of unit.flags chooses the tab caption. When the bit is set, the caption is
            // the module serial number; otherwise it is "Unit " plus the number, so unit 3 without
            // the bit reads "Unit 3".
            if ((unit.flags & 4U) != 0)
                tabPage.Text = unit.moduleSerialNumber;
            else
                tabPage.Text = "Unit " + unitNumber;
            // The UInt32 unit number is cast to int for TabIndex.
            tabPage.TabIndex = (int)unitNumber;
            tabPage.BackgroundImage = whiteSandBackground;
            // All the per-unit arrays are indexed directly by unitNumber, so each needs at least
            // unitNumber + 1 slots or C# throws IndexOutOfRangeException. Building the same unit
            // twice replaces the stored controls.
            logAllUnitTabPageArray[unitNumber] = tabPage;

            // add a units log controls group box
            GroupBox gBox = new System.Windows.Forms.GroupBox();
            // This group box has no caption. At 830 by 240 it holds every logging control for the
            // unit.
            gBox.Location = new System.Drawing.Point(10, 6);
            gBox.Size = new System.Drawing.Size(830, 240);
            gBox.ForeColor = System.Drawing.Color.Black;
            gBox.BackColor = System.Drawing.Color.Transparent;
            // The group box is on the tab page from here on, but it is hidden at the end of this
            // method.
            tabPage.Controls.Add(gBox);


            // construct the unit log start/stop button
            Button startStopButton = new System.Windows.Forms.Button();
            startStopButton.Location = new System.Drawing.Point(10, 20);
            // The size is copied from logAllStartStopButton, so that field must already exist
            // before this method runs; the clear, snapshot and select buttons all share the same
            // size.
            startStopButton.Size = logAllStartStopButton.Size;
            // Tag holds a boxed UInt32, so handlers must unbox it as UInt32; unboxing it directly
            // as int throws InvalidCastException.
            startStopButton.Tag = unitNumber;
            startStopButton.BackgroundImage = sandBackground;
            startStopButton.BackColor = System.Drawing.Color.Transparent;
            startStopButton.Cursor = System.Windows.Forms.Cursors.Hand;
            startStopButton.Click += new EventHandler(QCOM_LogUnitStartStopButtonClicked);
            logAllStartStopButtonArray[unitNumber] = startStopButton;

            // construct the unit log clear data button
            Button clearButton = new System.Windows.Forms.Button();
            clearButton.Text = "Clear Data Log";
            // Second row, left column: 10 pixels below the start/stop button.
            clearButton.Location = new System.Drawing.Point(startStopButton.Left, startStopButton.Bottom + 10);
            clearButton.Size = startStopButton.Size;
            clearButton.Tag = unitNumber;
            clearButton.BackgroundImage = sandBackground;
            clearButton.BackColor = System.Drawing.Color.Transparent;
            clearButton.Cursor = System.Windows.Forms.Cursors.Hand;
            clearButton.Click += new EventHandler(QCOM_LogUnitClearDataButtonClicked);
            logAllClearButtonArray[unitNumber] = clearButton;


            // construct the unit log snapshot data button
            Button snapshotButton = new System.Windows.Forms.Button();
            snapshotButton.Text = "Snapshot Data Log";
            // First row, second column: 16 pixels to the right of the start/stop button.
            snapshotButton.Location = new System.Drawing.Point(startStopButton.Right + 16, startStopButton.Top);
            snapshotButton.Size = logAllStartStopButton.Size;
            snapshotButton.Tag = unitNumber;
            snapshotButton.BackgroundImage = sandBackground;
            snapshotButton.BackColor = System.Drawing.Color.Transparent;
            snapshotButton.Cursor = System.Windows.Forms.Cursors.Hand;
            snapshotButton.Click += new EventHandler(QCOM_LogUnitSnapshotDataButtonClicked);
            logAllSnapshotDataButtonArray[unitNumber] = snapshotButton;

            // construct the unit log select data log file button
            Button selectButton = new System.Windows.Forms.Button();
            // The select button sits in the second row under the snapshot button, level with the
            // clear button. This places the four buttons in a two-by-two grid.
            selectButton.Location = new System.Drawing.Point(snapshotButton.Left, clearButton.Top);
            selectButton.Size = logAllStartStopButton.Size;
            selectButton.Tag = unitNumber;
            selectButton.BackgroundImage = sandBackground;
            selectButton.BackColor = System.Drawing.Color.Transparent;
            selectButton.Cursor = System.Windows.Forms.Cursors.Hand;
            selectButton.Click += new EventHandler(QCOM_LogUnitSelectDataLogFileButtonClicked);
            logAllSelectFileButtonArray[unitNumber] = selectButton;

            // create the unit log file label
            Label logFileLabel = new System.Windows.Forms.Label();
            // The file label sits 5 pixels right of the select button and 9 pixels below its top,
            // and runs 540 pixels across the rest of the row.
            logFileLabel.Location = new System.Drawing.Point(selectButton.Right + 5, selectButton.Top + 9);
            logFileLabel.Size = new System.Drawing.Size(540, 16);
            logFileLabel.BackColor = System.Drawing.Color.Transparent;
            logAllFileLabelArray[unitNumber] = logFileLabel;

            // add a log file auto-save group box
            GroupBox autoSaveGB = new System.Windows.Forms.GroupBox();
            // The three option boxes start 16 pixels right of the snapshot button at y = 15. Each
            // box is 175 by 44 and they sit 5 pixels apart.
            autoSaveGB.Location = new System.Drawing.Point(snapshotButton.Right + 16, 15);
            autoSaveGB.Size = new System.Drawing.Size(175, 44);
            autoSaveGB.ForeColor = System.Drawing.Color.Black;
            autoSaveGB.BackColor = System.Drawing.Color.Transparent;

            // construct the unit log auto-save radio
            RadioButton autoSaveRadio = new System.Windows.Forms.RadioButton();
            autoSaveRadio.Text = "Auto-save the data log";
            // Inside its box each radio is 16 pixels tall, and the second radio sits 2 pixels
            // below the first, so both fit within the 44-pixel height.
            autoSaveRadio.Location = new System.Drawing.Point(2, 8);
            autoSaveRadio.Size = new System.Drawing.Size(160, 16);
            autoSaveRadio.Tag = unitNumber;
            autoSaveRadio.BackColor = System.Drawing.Color.Transparent;
            autoSaveRadio.Cursor = System.Windows.Forms.Cursors.Hand;
            // Each radio's Click handler reads the Tag to learn which unit's setting changed.
            autoSaveRadio.Click += new EventHandler(QCOM_LogFileAutoSaveRadioSelected);
            logAllAutoSaveAllRadioArray[unitNumber] = autoSaveRadio;

            // construct the unit log prompt radio
            RadioButton promptRadio = new System.Windows.Forms.RadioButton();
            promptRadio.Text = "Prompt to save the data log";
            promptRadio.Location = new System.Drawing.Point(autoSaveRadio.Left, autoSaveRadio.Bottom + 2);
            promptRadio.Size = autoSaveRadio.Size;
            promptRadio.Tag = unitNumber;
            promptRadio.BackColor = System.Drawing.Color.Transparent;
            promptRadio.Cursor = System.Windows.Forms.Cursors.Hand;
            promptRadio.Click += new EventHandler(QCOM_LogFilePromptRadioSelected);
            logAllPromptRadioArray[unitNumber] = promptRadio;

            // add these 2 radio controls to the logFileAutoSaveGroupBox
            RadioButton[] autoSavePromptRadioArray = { autoSaveRadio, promptRadio };
            // WinForms makes radio buttons mutually exclusive only among siblings in the same
            // container. Putting each pair in its own group box keeps auto-save/prompt independent
            // of append/overwrite.
            autoSaveGB.Controls.AddRange(autoSavePromptRadioArray);

            // add a log file append/overwrite group box
            GroupBox appendOverwriteGB = new System.Windows.Forms.GroupBox();
            // The append/overwrite box sits just right of the auto-save box, top-aligned with it
            // and the same size.
            appendOverwriteGB.Location = new System.Drawing.Point(autoSaveGB.Right + 5, autoSaveGB.Top);
            appendOverwriteGB.Size = autoSaveGB.Size;
            appendOverwriteGB.ForeColor = System.Drawing.Color.Black;
            appendOverwriteGB.BackColor = System.Drawing.Color.Transparent;

            // construct the unit log append radio
            RadioButton appendRadio = new System.Windows.Forms.RadioButton();
            appendRadio.Text = "Append the data log";
            appendRadio.Location = new System.Drawing.Point(2, 8);
            appendRadio.Size = new System.Drawing.Size(160, 16);
            appendRadio.Tag = unitNumber;
            appendRadio.BackColor = System.Drawing.Color.Transparent;
            appendRadio.Cursor = System.Windows.Forms.Cursors.Hand;
            appendRadio.Click += new EventHandler(QCOM_LogFileAppendRadioSelected);
            logAllAppendRadioArray[unitNumber] = appendRadio;

            // construct the unit log over-write radio
            RadioButton overwriteRadio = new System.Windows.Forms.RadioButton();
            overwriteRadio.Text = "Over-write the data log";
            overwriteRadio.Location = new System.Drawing.Point(appendRadio.Left, appendRadio.Bottom + 2);
            overwriteRadio.Size = appendRadio.Size;
            overwriteRadio.Tag = unitNumber;
            overwriteRadio.BackColor = System.Drawing.Color.Transparent;
            overwriteRadio.Cursor = System.Windows.Forms.Cursors.Hand;
            overwriteRadio.Click += new EventHandler(QCOM_LogFileOverwriteRadioSelected);
            logAllOverwriteRadioArray[unitNumber] = overwriteRadio;

            // add these 2 radio controls to the logFileAppendOverwriteGroupBox
            RadioButton[] appendOverwriteRadioArray = { appendRadio, overwriteRadio };
            // Holding only these two radios, this box makes append and overwrite exclusive with
            // each other alone.
            appendOverwriteGB.Controls.AddRange(appendOverwriteRadioArray);
            // Of the three option boxes only this one is kept in an array, so the auto-save and
            // display boxes are reachable afterwards only through their parent.
            logAllAppendOverwriteGroupBoxArray[unitNumber] = appendOverwriteGB;

            // add a log file display group box
            GroupBox displayGB = new System.Windows.Forms.GroupBox();
            displayGB.Location = new System.Drawing.Point(appendOverwriteGB.Right + 5, autoSaveGB.Top);
            displayGB.Size = autoSaveGB.Size;
            displayGB.ForeColor = System.Drawing.Color.Black;
            displayGB.BackColor = System.Drawing.Color.Transparent;

            // construct the unit log display caption in log check box
            CheckBox captionInLogCheck = new System.Windows.Forms.CheckBox();
            captionInLogCheck.Text = "Display caption in log";
            captionInLogCheck.Location = new System.Drawing.Point(2, 8);
            captionInLogCheck.Size = new System.Drawing.Size(130, 16);
            captionInLogCheck.Tag = unitNumber;
            captionInLogCheck.BackColor = System.Drawing.Color.Transparent;
            captionInLogCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            captionInLogCheck.Click += new EventHandler(QCOM_DisplayCaptionInLogChecked);
            logAllDisplayCaptionCheckArray[unitNumber] = captionInLogCheck;

            // construct the unit log embed caption in file check box
            CheckBox captionInFileCheck = new System.Windows.Forms.CheckBox();
            captionInFileCheck.Text = "Embed caption in file";
            captionInFileCheck.Location = new System.Drawing.Point(captionInLogCheck.Left, captionInLogCheck.Bottom + 2);
            captionInFileCheck.Size = captionInLogCheck.Size;
            captionInFileCheck.Tag = unitNumber;
            captionInFileCheck.BackColor = System.Drawing.Color.Transparent;
            captionInFileCheck.Cursor = System.Windows.Forms.Cursors.Hand;
            captionInFileCheck.Click += new EventHandler(QCOM_EmbedCaptionInFileChecked);
            logAllEmbedCaptionCheckArray[unitNumber] = captionInFileCheck;

            // add these 2 check controls to the logFileDisplayGroupBox
            CheckBox[] displayCheckArray = { captionInLogCheck, captionInFileCheck };
            displayGB.Controls.AddRange(displayCheckArray);


            // create the unit log caption label
            Label captionLabel = new System.Windows.Forms.Label();
            // The caption label runs full width under the button grid, 4 pixels below the select
            // button. At 810 pixels it fits inside the 830-pixel group box, starting at x = 10.
            captionLabel.Location = new System.Drawing.Point(clearButton.Left, selectButton.Bottom + 4);
            captionLabel.Size = new System.Drawing.Size(810, 14);
            captionLabel.BackColor = System.Drawing.Color.Transparent;
            // A smaller 8-point sans-serif font keeps the caption inside the 14-pixel label
            // height.
            captionLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8, System.Drawing.FontStyle.Regular);
            logAllCaptionLabelArray[unitNumber] = captionLabel;

            // construct the unit log data box
            TextBox dataBox = new System.Windows.Forms.TextBox();
            dataBox.Location = new System.Drawing.Point(captionLabel.Left, captionLabel.Bottom + 2);
            dataBox.Size = new System.Drawing.Size(captionLabel.Width, 100);
            // MaxLength comes from the unit's dataLogSize, cast from the unit field to int. In
            // WinForms MaxLength limits only what the user types, not text assigned from code.
            dataBox.MaxLength = (int)unit.dataLogSize;
            dataBox.Multiline = true;
            // Read-only but multiline with a vertical scroll bar, so the user can scroll and copy
            // the log but not edit it.
            dataBox.ReadOnly = true;
            dataBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            dataBox.AcceptsReturn = true;
            dataBox.AcceptsTab = true;
            logAllBoxArray[unitNumber] = dataBox;

            // create the unit log data box % full label
            Label fullLabel;
            fullLabel = new System.Windows.Forms.Label();
            // The label starts at 0%, matching the progress bar's starting value below.
            fullLabel.Text = "0% Full";
            fullLabel.Location = new System.Drawing.Point(dataBox.Left, dataBox.Bottom + 4);
            fullLabel.Size = new System.Drawing.Size(48, 14);
            fullLabel.BackColor = System.Drawing.Color.Transparent;
            // The percent label is added to the group box here, earlier than the other controls.
            // Its position is still relative to the group box, whenever it is added.
            gBox.Controls.Add(fullLabel);
            logAllPercentFullLabelArray[unitNumber] = fullLabel;

            // create the unit log data % full progress bar
            ProgressBar fullBar;
            fullBar = new ProgressBar();
            fullBar.Location = new System.Drawing.Point(fullLabel.Right, fullLabel.Top);
            // The bar starts at the label's right edge and takes the rest of the data box width:
            // 810 − 48 = 762 pixels. Together the label and bar span exactly the width of the box
            // above.
            fullBar.Size = new System.Drawing.Size(dataBox.Width - fullLabel.Width, fullLabel.Height);
            fullBar.Minimum = 0;
            // With a range of 0 to 100, the bar's Value is the percentage itself.
            fullBar.Maximum = 100;
            fullBar.Value = 0;
            fullBar.Style = ProgressBarStyle.Continuous;
            logAllPercentFullProgressArray[unitNumber] = fullBar;

            // add these 4 button controls to the unitLogGroupBox
            Button[] logUnitButtonArray = { startStopButton, clearButton, snapshotButton, selectButton };
            // The four buttons join the group box here; until this point they have no parent and
            // would not display.
            gBox.Controls.AddRange(logUnitButtonArray);

            // add these 3 groupbox controls to the unitLogGroupBox
            GroupBox[] logUnitGroupBoxArray = { autoSaveGB, appendOverwriteGB, displayGB };
            // The three option boxes are added with their radios and check boxes already inside
            // them.
            gBox.Controls.AddRange(logUnitGroupBoxArray);

            // add the remaining controls to the unitLogGroupBox
            gBox.Controls.Add(logFileLabel);
            gBox.Controls.Add(captionLabel);
            gBox.Controls.Add(dataBox);
            // The progress bar is added last; every control created for the unit is now a child of
            // the group box.
            gBox.Controls.Add(fullBar);

            // then store the log group box
            logAllGroupBoxArray[unitNumber] = gBox;
            // The finished group box starts hidden, so none of this unit's controls show until
            // other code makes the box visible.
            gBox.Hide();

            // The exit message, unlike the entry message, does not include the unit number.
            QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", "QCOM_ConstructUnitLogTabInAllWindow");
        }
        else
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "!!! {0} called with an invalid unit pointer", "QCOM_ConstructUnitLogTabInAllWindow");
    }
}
