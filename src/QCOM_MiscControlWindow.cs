/*
 * Builds the hidden "Miscellaneous Controls and Utilities" window for this form and keeps its
 * checkboxes in step with the general flag words. QCOM_MiscSetUpControls lays out a top group of
 * controls that affect all units, a tab control holding one tab per unit, and a Close button, and
 * wires each button to click handlers defined elsewhere in the class. After the three checkboxes
 * exist, QCOM_MiscUpdateChecks copies bits from QCOM_GeneralInfo.flags into them, and
 * QCOM_MiscUpdatePersistentChecks does the same for the persistent-flag checkboxes.
 * QCOM_MiscToggleTransducerTypeButtonClicked reads a unit number from the clicked button's Tag,
 * checks that the unit exists and passes it to QCOM_MiscToggleTransducerType.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form
{
    /// <summary>
    /// Creates the window and all its controls once, then leaves it hidden so other code can show
    /// it later. Positions are chained, with most controls placed from the Right, Bottom or Size of
    /// a control added just before. Moving or resizing one control therefore shifts the ones that
    /// follow it.
    /// </summary>
    private void QCOM_MiscSetUpControls()
    {
        // The entry message is logged only when verbose or detailed event logging is on. The
        // matching "concluded" message at the end uses the same condition.
        QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", "QCOM_MiscSetUpControls");

        int i;
        GroupBox controlGroup, nomGroup, vDllGroup, gtGroup;
        Button button, setButton, hiddenButton;
        CheckBox priorCheck;
        ToolTip newToolTip;
        Label readLabel, writeLabel, readMsLabel, writeMsLabel;

        // Set up the control window
        miscControlWindow = new Form();

        // Layout is suspended while dozens of controls are added and resumed near the end, so the
        // window lays itself out once instead of after every Add.
        miscControlWindow.SuspendLayout();

        // Set the size of the control window
        miscControlWindow.Size = new Size(780, 630);

        // No minimise or maximise buttons, please
        miscControlWindow.MaximizeBox = false;
        miscControlWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
        miscControlWindow.HelpButton = false;

        // Set the form icon
        miscControlWindow.Icon = this.QCOM_SoftwareIcon;

        // Set the form's background to the stucco design
        miscControlWindow.BackgroundImage = this.violetStuccoBackground;

        // Add a caption.
        miscControlWindow.Text = "Miscellaneous Controls and Utilities";

        // Add the control group
        controlGroup = new GroupBox();
        controlGroup.Text = "Controls That Affect All Units";
        controlGroup.Location = new Point(10, 10);
        controlGroup.BackColor = Color.Transparent;    // so it shows the form's backgound
        // The group spans the form width minus 30, which is 780 - 30 = 750 pixels. The right-hand
        // checkboxes and the tab control below are placed from this width.
        controlGroup.Size = new Size(miscControlWindow.Width - 30, 110);
        miscControlWindow.Controls.Add(controlGroup);

        // Add the number of modules control
        nomGroup = new GroupBox();
        nomGroup.Text = "Number of Modules";
        // The position is relative to controlGroup, so this box sits 10 pixels in and 20 pixels
        // down inside the outer group. Its right edge is at 10 + 120 = 130.
        nomGroup.Location = new Point(10, 20);
        nomGroup.Size = new Size(120, 50);
        nomGroup.BackColor = Color.Transparent;    // so it shows the background box's backgound
        controlGroup.Controls.Add(nomGroup);

        // Add the Get button
        button = new Button();
        button.Text = "Get";
        button.Location = new Point(6, 16);
        button.Size = new Size(30, 25);
        if (button != null)         // only if button creation successful, of course
        {
            button.BackgroundImage = this.sandBackground;
            button.BackColor = Color.Transparent;
            button.Cursor = System.Windows.Forms.Cursors.Hand;      // Hand cursor
        }
        // The click handler that fetches the module count and fills the box below is defined
        // elsewhere in the class.
        button.Click += new EventHandler(QCOM_MiscGetNumberOfModulesButtonClicked);
        nomGroup.Controls.Add(button);

        // Add the number of modules status box
        this.miscGetNumberOfModulesBox = new TextBox();
        // The box is placed 5 pixels right of the Get button and 2 pixels lower, at (41, 18), so
        // the two line up visually.
        this.miscGetNumberOfModulesBox.Location = new Point(button.Right + 5, button.Top + 2);
        this.miscGetNumberOfModulesBox.Size = new Size(34, 20);
        this.miscGetNumberOfModulesBox.Multiline = false;
        this.miscGetNumberOfModulesBox.AcceptsReturn = false;
        this.miscGetNumberOfModulesBox.AcceptsTab = false;
        this.miscGetNumberOfModulesBox.WordWrap = false;
        this.miscGetNumberOfModulesBox.TextAlign = HorizontalAlignment.Center;
        this.miscGetNumberOfModulesBox.BackColor = Color.Lavender;
        nomGroup.Controls.Add(this.miscGetNumberOfModulesBox);

        // Add tooltips to the number of modules group
        newToolTip = new ToolTip();
        // ShowAlways makes the tip appear even when the misc window is not the active form. The
        // same text is attached to the box, the button and the group, so hovering anywhere in the
        // group shows it.
        newToolTip.ShowAlways = true;
        newToolTip.AutoPopDelay = 10000;    // 10 seconds
        newToolTip.ToolTipTitle = "Number of QCOM Modules";
        newToolTip.SetToolTip(this.miscGetNumberOfModulesBox, "Returns the number of QCOM modules" + Environment.NewLine + "detected in the system");
        newToolTip.SetToolTip(button, "Returns the number of QCOM modules" + Environment.NewLine + "detected in the system");
        newToolTip.SetToolTip(nomGroup, "Returns the number of QCOM modules" + Environment.NewLine + "detected in the system");

        // Add the QCOM DLL version control
        vDllGroup = new GroupBox();
        vDllGroup.Text = "DLL Version";
        // The group sits 10 pixels right of the number-of-modules group, at x = 140, and copies
        // its size so the two boxes match.
        vDllGroup.Location = new Point(nomGroup.Right + 10, nomGroup.Top);
        vDllGroup.Size = nomGroup.Size;
        vDllGroup.BackColor = Color.Transparent;    // so it shows the background box's backgound
        controlGroup.Controls.Add(vDllGroup);

        // Add the Get button
        button = new Button();
        button.Text = "Get";
        button.Location = new Point(6, 16);
        button.Size = new Size(30, 25);
        if (button != null)         // only if button creation successful, of course
        {
            button.BackgroundImage = this.sandBackground;
            button.BackColor = Color.Transparent;
            button.Cursor = System.Windows.Forms.Cursors.Hand;      // Hand cursor
        }
        // The version lookup and the filling of miscGetQCOMDLLVersionBox happen in this handler,
        // which is defined elsewhere.
        button.Click += new EventHandler(QCOM_MiscGetQCOMDLLVersionButtonClicked);
        vDllGroup.Controls.Add(button);

        // Add the DLL version status box
        this.miscGetQCOMDLLVersionBox = new TextBox();
        this.miscGetQCOMDLLVersionBox.Location = new Point(button.Right + 5, button.Top + 2);
        // The version box reuses the module-count box's size of 34 x 20.
        this.miscGetQCOMDLLVersionBox.Size = this.miscGetNumberOfModulesBox.Size;
        this.miscGetQCOMDLLVersionBox.Multiline = false;
        this.miscGetQCOMDLLVersionBox.AcceptsReturn = false;
        this.miscGetQCOMDLLVersionBox.AcceptsTab = false;
        this.miscGetQCOMDLLVersionBox.WordWrap = false;
        this.miscGetQCOMDLLVersionBox.TextAlign = HorizontalAlignment.Center;
        this.miscGetQCOMDLLVersionBox.BackColor = Color.Lavender;
        vDllGroup.Controls.Add(this.miscGetQCOMDLLVersionBox);

        // Add tooltips to the QCOM DLL Version group
        newToolTip = new ToolTip();
        newToolTip.ShowAlways = true;
        newToolTip.AutoPopDelay = 10000;    // 10 seconds
        newToolTip.ToolTipTitle = "QCOM DLL Version";
        newToolTip.SetToolTip(button, "Returns the version of" + Environment.NewLine + "the QCOM DLL (qdUSB.dll)");
        newToolTip.SetToolTip(this.miscGetQCOMDLLVersionBox, "Returns the version of" + Environment.NewLine + "the QCOM DLL (qdUSB.dll)");
        newToolTip.SetToolTip(vDllGroup, "Returns the version of" + Environment.NewLine + "the QCOM DLL (qdUSB.dll)");

        // Add the general timeout control
        gtGroup = new GroupBox();
        gtGroup.Text = "General Timeout Settings";
        // The group starts at x = 260 + 10 = 270 but at y = 14 rather than 20. With a height of 56
        // it has room for the Read and Write labels above the two timeout boxes.
        gtGroup.Location = new Point(vDllGroup.Right + 10, 14);
        gtGroup.Size = new Size(233, 56);
        gtGroup.BackColor = Color.Transparent;    // so it shows the background box's backgound
        controlGroup.Controls.Add(gtGroup);

        // Add the Get button
        button = new Button();
        button.Text = "Get";
        // The Get button sits lower than in the other groups, at y = 24, so it lines up with the
        // timeout boxes and not with the labels above them.
        button.Location = new Point(6, 24);
        button.Size = new Size(30, 25);
        if (button != null)         // only if button creation successful, of course
        {
            button.BackgroundImage = this.sandBackground;
            button.BackColor = Color.Transparent;
            button.Cursor = System.Windows.Forms.Cursors.Hand;      // Hand cursor
        }
        button.Click += new EventHandler(QCOM_MiscGetTimeoutsButtonClicked);
        gtGroup.Controls.Add(button);

        // Add a read label
        readLabel = new Label();
        readLabel.Text = "Read";
        // The labels are positioned by hand over their boxes. Read starts at 36 + 14 = 50, and
        // Write starts at 90 + 38 = 128, near the left of the write box at 117.
        readLabel.Location = new Point(button.Right + 14, 14);
        readLabel.Size = new Size(40, 14);
        readLabel.BackColor = Color.Transparent;
        writeLabel = new Label();
        writeLabel.Text = "Write";
        writeLabel.Location = new Point(readLabel.Right + 38, readLabel.Top);
        writeLabel.Size = new Size(40, 14);
        writeLabel.BackColor = Color.Transparent;

        // Add the read timeout box
        this.miscReadTimeoutBox = new TextBox();
        // The read box starts 5 pixels right of the Get button at x = 41, and 2 pixels below the
        // Read label's bottom edge (14 + 14 = 28), so at y = 30.
        this.miscReadTimeoutBox.Location = new Point(button.Right + 5, readLabel.Bottom + 2);
        this.miscReadTimeoutBox.Size = new Size(50, 20);
        this.miscReadTimeoutBox.BackColor = Color.White;
        this.miscReadTimeoutBox.Multiline = false;
        this.miscReadTimeoutBox.AcceptsReturn = false;
        this.miscReadTimeoutBox.AcceptsTab = false;
        this.miscReadTimeoutBox.WordWrap = false;
        // Right alignment suits the millisecond values typed or fetched into these boxes. The Get
        // and Set handlers elsewhere read and write these two boxes.
        this.miscReadTimeoutBox.TextAlign = HorizontalAlignment.Right;
        gtGroup.Controls.Add(this.miscReadTimeoutBox);

        // Add an mS label
        readMsLabel = new Label();
        readMsLabel.Text = "ms";
        readMsLabel.Location = new Point(this.miscReadTimeoutBox.Right + 2, this.miscReadTimeoutBox.Top + 3);
        readMsLabel.Size = new Size(20, 14);
        readMsLabel.BackColor = Color.Transparent;

        // Add the write timeout box
        this.miscWriteTimeoutBox = new TextBox();
        // The write box follows the read box's "ms" label, which ends at 93 + 20 = 113, plus 4
        // pixels, giving x = 117. It shares the read box's top and size.
        this.miscWriteTimeoutBox.Location = new Point(readMsLabel.Right + 4, this.miscReadTimeoutBox.Top);
        this.miscWriteTimeoutBox.Size = this.miscReadTimeoutBox.Size;
        this.miscWriteTimeoutBox.BackColor = Color.White;
        this.miscWriteTimeoutBox.Multiline = false;
        this.miscWriteTimeoutBox.AcceptsReturn = false;
        this.miscWriteTimeoutBox.AcceptsTab = false;
        this.miscWriteTimeoutBox.WordWrap = false;
        this.miscWriteTimeoutBox.TextAlign = HorizontalAlignment.Right;
        gtGroup.Controls.Add(this.miscWriteTimeoutBox);
    
        // Add another mS label
        writeMsLabel = new Label();
        writeMsLabel.Text = "ms";
        writeMsLabel.Location = new Point(this.miscWriteTimeoutBox.Right + 2, this.miscWriteTimeoutBox.Top + 3);
        writeMsLabel.Size = readMsLabel.Size;
        writeMsLabel.BackColor = Color.Transparent;

        // Add the Set button
        setButton = new Button();
        setButton.Text = "Set";
        // Set sits after the second "ms" label at 169 + 20 + 4 = 193. Its right edge is at 193 +
        // 30 = 223, which fits inside the 233-wide group.
        setButton.Location = new Point(writeMsLabel.Right + 4, button.Top);
        setButton.Size = button.Size;
        if (setButton != null)         // only if button creation successful, of course
        {
            setButton.BackgroundImage = this.sandBackground;
            setButton.BackColor = Color.Transparent;
            setButton.Cursor = System.Windows.Forms.Cursors.Hand;      // Hand cursor
        }
        // This handler sends the values from the two timeout boxes to the module. The Get button
        // above only reads them back.
        setButton.Click += new EventHandler(QCOM_MiscSetTimeoutsButtonClicked);
        gtGroup.Controls.Add(setButton);

        // Add some labels to the timeout group
        Label[] labels = new Label[] { 
            readLabel, writeLabel, readMsLabel, writeMsLabel 
        };
        // The four labels are built first and added to the group together here, after the boxes
        // and buttons they describe.
        gtGroup.Controls.AddRange(labels);

        // Add tooltips to the timeout group
        newToolTip = new ToolTip();
        newToolTip.ShowAlways = true;
        newToolTip.AutoPopDelay = 10000;    // 10 seconds
        newToolTip.ToolTipTitle = "General Timeout Settings";
        // Every control in the timeout group gets the same title and text from one ToolTip
        // instance.
        newToolTip.SetToolTip(button, "These timeouts affect only the QCOM module" + Environment.NewLine + "and DLL read and write operations");
        newToolTip.SetToolTip(setButton, "These timeouts affect only the QCOM module" + Environment.NewLine + "and DLL read and write operations");
        newToolTip.SetToolTip(this.miscReadTimeoutBox, "These timeouts affect only the QCOM module" + Environment.NewLine + "and DLL read and write operations");
        newToolTip.SetToolTip(this.miscWriteTimeoutBox, "These timeouts affect only the QCOM module" + Environment.NewLine + "and DLL read and write operations");
        newToolTip.SetToolTip(readLabel, "These timeouts affect only the QCOM module" + Environment.NewLine + "and DLL read and write operations");
        newToolTip.SetToolTip(writeLabel, "These timeouts affect only the QCOM module" + Environment.NewLine + "and DLL read and write operations");
        newToolTip.SetToolTip(readMsLabel, "These timeouts affect only the QCOM module" + Environment.NewLine + "and DLL read and write operations");
        newToolTip.SetToolTip(writeMsLabel, "These timeouts affect only the QCOM module" + Environment.NewLine + "and DLL read and write operations");
        newToolTip.SetToolTip(gtGroup, "These timeouts affect only the QCOM module" + Environment.NewLine + "and DLL read and write operations");

        // Add the don't save config file selector
        this.miscDontSaveConfigCheck = new CheckBox();
        this.miscDontSaveConfigCheck.Text = "Don't save program config file upon exit";
        // The checkbox column is anchored 230 pixels from the group's right edge, at 750 - 230 =
        // 520. The next two checkboxes and the persistent-flags button all take their Left from
        // it.
        this.miscDontSaveConfigCheck.Location = new Point(controlGroup.Width - 230, 20);
        this.miscDontSaveConfigCheck.Size = new Size(222, 16);
        if (this.miscDontSaveConfigCheck != null)         // only if button creation successful, of course
        {
            this.miscDontSaveConfigCheck.BackColor = Color.Transparent;
            this.miscDontSaveConfigCheck.Cursor = System.Windows.Forms.Cursors.Hand;      // Hand cursor
        }
        // Clicks go to a config-file handler defined elsewhere, and MouseLeave goes to a handler
        // shared with other objects. Setting Checked from code does not raise Click, so the update
        // methods below do not re-enter these handlers.
        this.miscDontSaveConfigCheck.Click += new EventHandler(QCOM_ConfigFileSaveDontSaveAreaClicked);
        this.miscDontSaveConfigCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
        controlGroup.Controls.Add(this.miscDontSaveConfigCheck);

        // Add tooltips to the "don't save" checkbox
        newToolTip = new ToolTip();
        newToolTip.ShowAlways = true;
        newToolTip.AutoPopDelay = 10000;    // 10 seconds
        newToolTip.ToolTipTitle = "Don't Save Config File on Exit";
        newToolTip.SetToolTip(this.miscDontSaveConfigCheck, "When checked, the software will not save the" + Environment.NewLine + "config information when you exit the program");

        // Add the delete config file selector
        this.miscDeleteConfigCheck = new CheckBox();
        this.miscDeleteConfigCheck.Text = "Delete program config file upon exit";
        if (this.miscDeleteConfigCheck != null)
        {
            priorCheck = this.miscDontSaveConfigCheck;
            if (priorCheck != null)
            {
                // Each checkbox is stacked 4 pixels below the previous one and copies its size.
                // The don't-save box ends at 20 + 16 = 36, so this one starts at y = 40.
                this.miscDeleteConfigCheck.Location = new Point(this.miscDontSaveConfigCheck.Left, priorCheck.Bottom + 4);
                this.miscDeleteConfigCheck.BackColor = Color.Transparent;
                this.miscDeleteConfigCheck.Size = this.miscDontSaveConfigCheck.Size;
            }
        }
        if (this.miscDeleteConfigCheck != null)         // only if button creation successful, of course
        {
            this.miscDeleteConfigCheck.BackColor = Color.Transparent;
            this.miscDeleteConfigCheck.Cursor = System.Windows.Forms.Cursors.Hand;      // Hand cursor
        }
        // This handler runs when the user ticks or clears the delete option. Its checked state is
        // later restored from bit 0x08000000 of QCOM_GeneralInfo.flags by QCOM_MiscUpdateChecks.
        this.miscDeleteConfigCheck.Click += new EventHandler(QCOM_MiscDeleteConfigChecked);
        this.miscDeleteConfigCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
        controlGroup.Controls.Add(this.miscDeleteConfigCheck);

        // Add tooltips to the "delete" checkbox
        newToolTip = new ToolTip();
        newToolTip.ShowAlways = true;
        newToolTip.AutoPopDelay = 10000;    // 10 seconds
        newToolTip.ToolTipTitle = "Delete Config Files on Exit";
        newToolTip.SetToolTip(this.miscDeleteConfigCheck, "When checked, the software will delete the" + Environment.NewLine + "config file when you exit the program");

        // Add the sounds enable selector
        this.miscEnableSoundsCheck = new CheckBox();
        this.miscEnableSoundsCheck.Text = "Enable program sounds";
        if (this.miscEnableSoundsCheck != null)
        {
            priorCheck = this.miscDeleteConfigCheck;
            if (priorCheck != null)
            {
                // Stacked below the delete checkbox, which ends at 40 + 16 = 56, this one starts
                // at y = 60.
                this.miscEnableSoundsCheck.Location = new Point(this.miscDeleteConfigCheck.Left, priorCheck.Bottom + 4);
                this.miscEnableSoundsCheck.BackColor = Color.Transparent;
                this.miscEnableSoundsCheck.Size = this.miscDeleteConfigCheck.Size;
            }
        }
        if (this.miscEnableSoundsCheck != null)         // only if button creation successful, of course
        {
            this.miscEnableSoundsCheck.BackColor = Color.Transparent;
            this.miscEnableSoundsCheck.Cursor = System.Windows.Forms.Cursors.Hand;      // Hand cursor
        }
        // Only Click is wired for this checkbox. The MouseLeave handler used on the two config
        // checkboxes is not attached here.
        this.miscEnableSoundsCheck.Click += new EventHandler(QCOM_MiscEnableSoundsChecked);
        controlGroup.Controls.Add(this.miscEnableSoundsCheck);

        // Add tooltips to the sounds checkbox
        newToolTip = new ToolTip();
        newToolTip.ShowAlways = true;
        newToolTip.AutoPopDelay = 10000;    // 10 seconds
        newToolTip.ToolTipTitle = "Enable Program Sounds";
        newToolTip.SetToolTip(this.miscEnableSoundsCheck, "When checked, program" + Environment.NewLine + "sounds are enabled");

        // Add the persistent flags controls
        QCOM_MiscPFSetUpControl();

        // Add the persistent flags button
        button = new Button();
        button.Text = "Modify Persistent Flags";
        if (button != null)
        {
            priorCheck = this.miscEnableSoundsCheck;
            if (priorCheck != null)
            {
                // The button goes 2 pixels below the sounds checkbox, at y = 76 + 2 = 78. At a
                // height of 25 it ends at 103, inside the 110-pixel group.
                button.Location = new Point(this.miscEnableSoundsCheck.Left, priorCheck.Bottom + 2);
                button.BackColor = Color.Transparent;
            }
        }
        button.Size = new Size(160, 25);
        if (button != null)         // only if button creation successful, of course
        {
            button.BackgroundImage = this.sandBackground;
            button.BackColor = Color.Transparent;
            button.Cursor = System.Windows.Forms.Cursors.Hand;      // Hand cursor
        }
        // The handler opens the persistent-flags dialogue. The controls for that dialogue are
        // built by the QCOM_MiscPFSetUpControl call just above.
        button.Click += new EventHandler(QCOM_MiscPFButtonClicked);
        controlGroup.Controls.Add(button);

        // Add tooltips to the persistent flags button
        newToolTip = new ToolTip();
        newToolTip.ShowAlways = true;
        newToolTip.AutoPopDelay = 10000;    // 10 seconds
        newToolTip.ToolTipTitle = "Persistent Flags";
        newToolTip.SetToolTip(button, "Displays a dialogue window for setting" + Environment.NewLine + "or resetting persistent flags");

        // Add the tab control
        this.miscTabControl = new TabControl();
        this.miscTabControl.Location = new Point(controlGroup.Left, controlGroup.Bottom + 10);
        // The tab control fills the width below the top group, starting at y = 10 + 110 + 10 =
        // 130. Its height is 630 - 100 - 110 = 420, leaving room at the bottom for the Close
        // button.
        this.miscTabControl.Size = new Size(controlGroup.Width, miscControlWindow.Height - 100 - controlGroup.Height);
        this.miscTabControl.Appearance = TabAppearance.Normal;
        this.miscTabControl.Alignment = TabAlignment.Top;
        miscControlWindow.Controls.Add(this.miscTabControl);

        // Add the transducer tabs
        for (i = 0; i < 20; i++)
        {
            // The loop runs over array slots 0 to 19 and asks for a tab for each unit. A tab is
            // added, titled with the module serial number, only when the construct call left a
            // page in miscTabPageArray for that slot.
            QCOM_MiscConstructUnitControlTab(QCOM_UnitInfoArray[i]);
            if (miscTabPageArray[i] != null)
            {
                miscTabPageArray[i].Text = QCOM_UnitInfoArray[i].moduleSerialNumber;
                this.miscTabControl.TabPages.Add(miscTabPageArray[i]);
            }
        }

        // Add the Close button in the miscControlWindow
        button = new Button();
        button.Text = "Close";
        // Right and Bottom are the form's outer edges relative to its location. For a new form
        // that has not yet been moved, this puts the button at (680, 560), inside the 780 x 630
        // window.
        button.Location = new Point(miscControlWindow.Right - 100, miscControlWindow.Bottom - 70);
        button.Size = new Size(75, 25);
        // If the window is shown with ShowDialog, clicking Close also ends the dialogue with
        // DialogResult.OK, in addition to running QCOM_MiscCloseWindow.
        button.DialogResult = System.Windows.Forms.DialogResult.OK;
        if (button != null)         // only if button creation successful, of course
        {
            button.BackgroundImage = this.sandBackground;
            button.BackColor = Color.Transparent;
            button.Cursor = System.Windows.Forms.Cursors.Hand;      // Hand cursor
        }
        button.Click += new EventHandler(QCOM_MiscCloseWindow);
        miscControlWindow.Controls.Add(button);

        // Add an unseen button in the miscControlWindow
        hiddenButton = new Button();
        hiddenButton.Text = "Unseen";
        // The button is placed 100 pixels left of Close and returns DialogResult.OK, but it is
        // never made visible.
        hiddenButton.Location = new Point(button.Left - 100, button.Top);
        hiddenButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        hiddenButton.Visible = false;
        miscControlWindow.Controls.Add(hiddenButton);

        // Have the window closing handled
        miscControlWindow.FormClosing += new FormClosingEventHandler(QCOM_MiscClosingWindow);

        // Cancel button (Esc) is the Close one
        miscControlWindow.CancelButton = button;

        // The checkbox states must be copied only after all three checkboxes exist, because
        // QCOM_MiscUpdateChecks touches each of them.
        QCOM_MiscUpdateChecks();

        // Layout runs once here, after every control has been added and the checkbox states set.
        miscControlWindow.ResumeLayout();

        // Keep this window hidden for now
        miscControlWindow.Hide();

        // The exit message mirrors the entry log and uses the same verbose-or-detailed condition.
        QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", "QCOM_MiscSetUpControls");
    }

    /// <summary>
    /// Handles a toggle-transducer-type button on a unit tab. The button identifies its unit
    /// through its Tag rather than through separate handlers per unit.
    /// </summary>
    private void QCOM_MiscToggleTransducerTypeButtonClicked(Object sender, EventArgs evt)
    {
        uint unitNo;
        bool isValid;
        UnitInfo unit = default(UnitInfo);

        // Tag is unboxed directly to uint, so it must hold a boxed uint. A Tag holding an int or
        // any other type throws InvalidCastException here.
        unitNo = (uint)(((Button)sender).Tag);

        const string functionName = "QCOM_MiscToggleTransducerTypeButtonClicked";

        // isValid stays false unless both the range check and the existence-flag check pass.
        // Either failure leads to the modal error path below.
        isValid = false;

        // Make sure unit no is valid and that it exists
        if ((unitNo <= QCOM_MAX_UNIT_NUM) && (QCOM_UnitInfoArray[unitNo] != null))
        {
            // If so, grab its info
            unit = QCOM_UnitInfoArray[unitNo];

            // Confirm that the unit is alive
            if ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
            {
                // Process info are in unit
                isValid = true;
                // The click is logged whenever any one of the basic, verbose, detailed or test log
                // levels is enabled.
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled ||
                    Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                    "Misc Toggle Transducer Type button clicked for module {0}", unit.moduleSerialNumber);
            }
        }

        if (isValid)
        {
            // The actual toggle is done by QCOM_MiscToggleTransducerType, which receives the unit
            // record fetched from QCOM_UnitInfoArray.
            QCOM_MiscToggleTransducerType(unit);
        }
        else
        {
            // Both an out-of-range number and a slot without the existence flag end up here,
            // logged with the function name and the number from Tag.
            QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNo);
        }
    }   

    /// <summary>
    /// Sets each persistent-flag checkbox from one bit of a QCOM_GeneralInfo flag word, ticking it
    /// when the bit is set and clearing it otherwise. The checkboxes must already exist when this
    /// runs. The words read are persistentFlags, persistentLogFlags, persistentTestFlags,
    /// persistentUnitFlags, persistentUnitLogFlags and persistentUnitTestFlags.
    /// </summary>
    private void QCOM_MiscUpdatePersistentChecks() 
    {
        // The sounds checkbox here uses the same 0x00001000U mask as miscEnableSoundsCheck in
        // QCOM_MiscUpdateChecks, but it reads persistentFlags instead of flags.
        if ((this.QCOM_GeneralInfo.persistentFlags & 0x00001000U) != 0)
        {
            miscPFGeneralSoundsEnabledCheck.Checked = true;
        }
        else
        {
            miscPFGeneralSoundsEnabledCheck.Checked = false;
        }
        // The four general log checkboxes all test bits of persistentLogFlags, each against its
        // own QCOM_DATA_LOG constant. For example, a word holding only QCOM_DATA_LOG_DISPLAY_WRAP
        // ticks just the wrapped-display box.
        if ((this.QCOM_GeneralInfo.persistentLogFlags & QCOM_DATA_LOG_SAVE_BOTH_FORMATS) != 0)
        {
            miscPFGeneralLogBothFileFormatsCheck.Checked = true;
        }
        else
        {
            miscPFGeneralLogBothFileFormatsCheck.Checked = false;
        }
        if ((this.QCOM_GeneralInfo.persistentLogFlags & QCOM_DATA_LOG_DISPLAY_SUMMARY) != 0)
        {
            miscPFGeneralLogDisplayAllSummariesCheck.Checked = true;
        }
        else
        {
            miscPFGeneralLogDisplayAllSummariesCheck.Checked = false;
        }
        if ((this.QCOM_GeneralInfo.persistentLogFlags & QCOM_DATA_LOG_DISPLAY_WRAP) != 0)
        {
            miscPFGeneralLogDisplayAllWrappedCheck.Checked = true;
        }
        else
        {
            miscPFGeneralLogDisplayAllWrappedCheck.Checked = false;
        }
        if ((this.QCOM_GeneralInfo.persistentLogFlags & QCOM_DATA_LOG_PREPEND_NUMBERS) != 0)
        {
            miscPFGeneralLogPrependEntryNumbersCheck.Checked = true;
        }
        else
        {
            miscPFGeneralLogPrependEntryNumbersCheck.Checked = false;
        }
        if ((this.QCOM_GeneralInfo.persistentLogFlags & QCOM_DATA_LOG_SAVE_IMMEDIATELY) != 0)
        {
            miscPFGeneralLogDataSaveImmediatelyCheck.Checked = true;
        }
        else
        {
            miscPFGeneralLogDataSaveImmediatelyCheck.Checked = false;
        }
        if ((this.QCOM_GeneralInfo.persistentTestFlags & 0x00000010U) != 0)
        {
            miscPFGeneralTestDisplayXDTestsCheck.Checked = true;
        }
        else
        {
            miscPFGeneralTestDisplayXDTestsCheck.Checked = false;
        }
        if ((this.QCOM_GeneralInfo.persistentUnitFlags & 0x00020000U) != 0)
        {
            miscPFUnitHexCountsCheck.Checked = true;
        }
        else
        {
            miscPFUnitHexCountsCheck.Checked = false;
        }
        // QCOM_DATA_LOG_SAVE_IMMEDIATELY is tested a second time, now against
        // persistentUnitLogFlags, so the general and per-unit save-immediately boxes can differ.
        if ((this.QCOM_GeneralInfo.persistentUnitLogFlags & QCOM_DATA_LOG_SAVE_IMMEDIATELY) != 0)
        {
            miscPFUnitLogDataSaveImmediatelyCheck.Checked = true;
        }
        else
        {
            miscPFUnitLogDataSaveImmediatelyCheck.Checked = false;
        }
        if ((this.QCOM_GeneralInfo.persistentUnitTestFlags & 0x00000100U) != 0)
        {
            miscPFUnitTestResultsDisplayCheck.Checked = true;
        }
        else
        {
            miscPFUnitTestResultsDisplayCheck.Checked = false;
        }
        // The email, text and send checkboxes test separate bits of persistentUnitFlags
        // (0x02000000U, 0x01000000U and 0x20000000U). Any combination of the three can be ticked
        // at once.
        if ((this.QCOM_GeneralInfo.persistentUnitFlags & 0x02000000U) != 0)
        {
            miscPFUnitEmailXDReadingsCheck.Checked = true;
        }
        else
        {
            miscPFUnitEmailXDReadingsCheck.Checked = false;
        }
        if ((this.QCOM_GeneralInfo.persistentUnitFlags & 0x01000000U) != 0)
        {
            miscPFUnitTextXDReadingsCheck.Checked = true;
        }
        else
        {
            miscPFUnitTextXDReadingsCheck.Checked = false;
        }
        if ((this.QCOM_GeneralInfo.persistentUnitFlags & 0x20000000U) != 0)
        {
            miscPFUnitSendXDReadingsCheck.Checked = true;
        }
        else
        {
            miscPFUnitSendXDReadingsCheck.Checked = false;
        }
    }

    /// <summary>
    /// Sets the three top-group checkboxes from bits of QCOM_GeneralInfo.flags. For example, flags
    /// = 0x0C001000 ticks all three, while 0x04000000 ticks only the don't-save box and clears the
    /// other two.
    /// </summary>
    private void QCOM_MiscUpdateChecks() 
    {
        if ((this.QCOM_GeneralInfo.flags & 0x00001000U) != 0)
        {
            miscEnableSoundsCheck.Checked = true;
        }
        else
        {
            miscEnableSoundsCheck.Checked = false;
        }

        // The don't-save and delete options come from two different bits, 0x04000000U and
        // 0x08000000U, so both boxes can be ticked at the same time.
        if ((this.QCOM_GeneralInfo.flags & 0x04000000U) != 0)
        {
            miscDontSaveConfigCheck.Checked = true;
        }
        else
        {
            miscDontSaveConfigCheck.Checked = false;
        }

        if ((this.QCOM_GeneralInfo.flags & 0x08000000U) != 0)
        {
            miscDeleteConfigCheck.Checked = true;
        }
        else
        {
            miscDeleteConfigCheck.Checked = false;
        }

    }
}
