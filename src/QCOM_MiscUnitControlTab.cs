using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using System.Threading;

    public partial class QCOM_GUIClass : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the miscellaneous tab page for one unit. Every control that is created is stored
        /// in a per-unit array indexed by the unit number, so those arrays must have a slot at that
        /// index. The page is only stored in miscTabPageArray here; this method does not add it to
        /// miscTabControl.
        /// </summary>
        private void QCOM_MiscConstructUnitControlTab(UnitInfo unit)
        {
            Boolean freqXD = false;
            Boolean digXD = false;
            UInt32 i;
            String[] values;
            ToolTip miscToolTip;
            Button button, getButton;
            TextBox textbox;
            System.Windows.Forms.Label labelForCombo, responseLabel;
            ComboBox combobox;
            GroupBox groupbox, groupLocal;
            TabPage newPage;
            String tempString;
            Control[] objectArray;
            UnitInfo unitInfo;
            String functionName = "QCOM_MiscConstructUnitControlTab";

            // A null unit builds nothing; only the closing "concluded" event is logged.
            if (unit != null)   // Do nothing if passed a bogus parameter
            {
            unitInfo = unit;

            // Log that this method has been called
            i = unitInfo.unitNumber;
            // The first argument is true only when detailed or verbose event logging is enabled.
            QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogVerboseEnabled, "{0}({1:D}) called", functionName, i);

            // Create a TabPage to hold miscellaneous controls and displays
            newPage = new TabPage();
            // The tab index is set to the unit number, so unit 0 comes first.
            newPage.TabIndex = (int)i;
            newPage.BackgroundImage = whiteMarbleBackground;
            miscTabPageArray[i] = newPage;

            // Create a GroupBox for this Unit, to hold its miscellaneous controls
            groupLocal = new GroupBox();
            // Transducer flags are set only for a unit that counts as present: its index is within
            // QCOM_MAX_UNIT_NUM, its QCOM_UnitInfoArray slot is filled and the QCOM_UNIT_EXISTS
            // bit is set. For any other unit freqXD and digXD stay false, and the command list
            // below gets the alternatives chosen when a flag is false.
            if(((i<=QCOM_MAX_UNIT_NUM) && (QCOM_UnitInfoArray[i] != null) && ((QCOM_UnitInfoArray[i].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)))
                {
                    // Type 1 sets both flags, while type 5 sets only digXD. So a type 5 unit gets
                    // the second form of the first five commands but the QCOM module memory forms
                    // of the last seven.
                    if(unitInfo.transducerType == 1)
                        freqXD = digXD = true;
                    if(unitInfo.transducerType == 5)
                        digXD = true;
                    groupLocal.Text = unitInfo.unitDescriptionString;
                }
            else
                {
                // The tab caption is set only for an absent unit; this method leaves a present
                // unit's page caption unset.
                newPage.Text = "Unit " + i;
                groupLocal.Text = "Miscellaneous Controls and Utilities for Unit " + i;
                }
            groupLocal.Location = new Point(10,10);
            // The size comes from miscTabControl at the moment of construction, e.g. a 900 x 600
            // tab control gives an 870 x 550 box. No Anchor or Dock is set, so the box keeps this
            // size if the tab control is resized later.
            groupLocal.Size = new Size(miscTabControl.Width - 30, miscTabControl.Height-50);
            groupLocal.BackColor = Color.Transparent;
            newPage.Controls.Add(groupLocal);
            miscUnitGroupBoxArray[i] = groupLocal;

            // Create a GroupBox for the user to display the module serial number
            groupbox = new GroupBox();
            groupbox.Text = "Module Serial Number";
            groupbox.Location = new Point(10, 20);
            groupbox.Size = new Size(140, 50);
            // Create a Button to allow the user to get the module's serial number
            button = new Button();
            button.Text = "Get";
            button.Location = new Point(6, 16);
            button.Size = new Size(30, 25);
            if(button != null)
                {
                // Tag holds a boxed UInt32. A handler must unbox it as UInt32, because unboxing to
                // int throws InvalidCastException.
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscReadModuleSerialNumberButtonClicked);
            // Create a Textbox to display the serial number
            textbox = new TextBox();
            textbox.Tag = i;  // The .Tag value contains the unit number
            textbox.Location = new Point(button.Right + 5, button.Top + 2);
            textbox.Size = new Size(90, 20);
            textbox.Multiline = false;
            textbox.AcceptsReturn = false;
            textbox.AcceptsTab = false;
            textbox.WordWrap = false;
            textbox.ReadOnly = true;
            textbox.TextAlign = HorizontalAlignment.Center;
            textbox.BackColor = Color.Lavender;
            miscGetModuleSerialNumberBoxArray[i] = textbox;
            // Put the User Interface items into the GroupBox
            groupbox.BackColor = Color.Transparent;
            groupbox.Controls.Add(button);
            groupbox.Controls.Add(textbox);
            // Create tool tips for above two controls and the group box
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Module Serial Number";
            tempString = "Displays the serial number of the QCOM module"
                    + Environment.NewLine + "for unit " + i + ". If the module is in Boot Loader Mode,"
                    + Environment.NewLine + "a ~ symbol will be appended to the serial number.";
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(groupbox, tempString);
            // Save for later the GroupBox that holds these two controls
            miscGetModuleSerialNumberGroupBoxArray[i] = groupbox;


            // Create a GroupBox for the user to display the I2C data transmission rate
            groupbox = new GroupBox();
            // Each group below is placed from the bounds of a group already stored in its array.
            // The groups must therefore be created in this order, and each array entry must be
            // written before the next group reads it.
            groupbox.Text = "I²C Data Rate";
            groupbox.Location = new Point(miscGetModuleSerialNumberGroupBoxArray[i].Right + 10,
                    miscGetModuleSerialNumberGroupBoxArray[i].Top);
            // The height of 50 copies the serial number group. Most later single-row groups take
            // their height from this group in turn.
            groupbox.Size = new Size(160, miscGetModuleSerialNumberGroupBoxArray[i].Height);
            // Create a Button to allow the user to get the I2C data transfer rate
            button = new Button();
            button.Text = "Get";
            button.Location = new Point(6, 16);
            button.Size = new Size(30, 25);
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscGetI2CDataRateButtonClicked);
            // getButton keeps the Get button because button is reused for the Set button. The Set
            // button's size and the tooltip both need the Get button afterwards.
            getButton = button;
            // Add this button to the group box
            groupbox.Controls.Add(button);
            // Create a Textbox to display the data rate
            textbox = new TextBox();
            textbox.Tag = i;  // The .Tag value contains the unit number
            textbox.Location = new Point(button.Right + 5, button.Top + 2);
            textbox.Size = new Size(40, 20);
            textbox.Multiline = false;
            textbox.AcceptsReturn = false;
            textbox.AcceptsTab = false;
            textbox.WordWrap = false;
            textbox.TextAlign = HorizontalAlignment.Right;
            textbox.BackColor = Color.White;
            // When focus leaves the box, the Validating handler runs. If it sets e.Cancel, focus
            // stays in the rate box.
            textbox.Validating += new System.ComponentModel.CancelEventHandler(QCOM_MiscValidateI2CDataRateBox);
            textbox.Click += new System.EventHandler(QCOM_MiscGetSetI2CDataRateBoxClicked);
            // The textbox is stored in miscGetDataRateBoxArray before
            // QCOM_MiscGetAndPostI2CDataRate runs, so the slot for this unit is already filled
            // when the rate is fetched.
            groupbox.Controls.Add(textbox);
            // Save this for later
            miscGetDataRateBoxArray[i] = textbox;
            // Display the rate in the textbox
            QCOM_MiscGetAndPostI2CDataRate(unit);
            // Create a Label to say that these are kHz
            labelForCombo = new System.Windows.Forms.Label();
            labelForCombo.Text = "kHz";
            labelForCombo.Location = new Point(textbox.Right + 2, textbox.Top + 3);
            labelForCombo.Size = new Size(24, 14);
            labelForCombo.BackColor = Color.Transparent;
            groupbox.Controls.Add(labelForCombo);
            // Create a Button to allow the user to set the I2C data transfer rate
            button = new Button();
            button.Text = "Set";
            // This fixed x of 120 fits the row: Get spans 6 to 36, the textbox 41 to 81, and "kHz"
            // 83 to 107. Set then runs 120 to 150 inside the 160-wide group.
            button.Location = new Point(120, getButton.Top);
            button.Size = getButton.Size;
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscSetI2CDataRateButtonClicked);
            // Put the User Interface items into the GroupBox
            groupbox.BackColor = Color.Transparent;
            groupbox.Controls.Add(button);
            // Create tool tips for above controls and the group box
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "I²C Data Rate";
            tempString = "Displays or sets the rate at which data is" + Environment.NewLine
                          + "transferred between the QCOM module" + Environment.NewLine
                          + "and the transducer on the I²C bus." + Environment.NewLine
                          + "Minimum rate = 33.3 kHz" + Environment.NewLine
                          + "Maximum rate = 100.0 kHz";
            miscToolTip.SetToolTip(labelForCombo, tempString);
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(getButton, tempString);
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(groupbox, tempString);
            // Save for later the GroupBox that holds these controls
            miscGetSetI2CDataRateGroupBoxArray[i] = groupbox;


            // Create a GroupBox for the user to display the type of memory in the transducer
            groupbox = new GroupBox();
            groupbox.Text = "Memory Type";
            groupbox.Location = new Point(miscGetSetI2CDataRateGroupBoxArray[i].Right + 10,
                    miscGetSetI2CDataRateGroupBoxArray[i].Top);
            // The serial group spans x 10 to 150, the rate group 160 to 320, and this one 330 to
            // 420. Its right edge lines up with the 410-wide Send I²C Command group below, which
            // starts at 10.
            groupbox.Size = new Size(90, miscGetSetI2CDataRateGroupBoxArray[i].Height);
            // Create a Button to allow the user to get the memory type value
            button = new Button();
            button.Text = "Get";
            button.Location = new Point(6, 16);
            button.Size = new Size(30, 25);
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscGetMemoryTypeButtonClicked);
            // Create a Textbox to display the memory type value
            textbox = new TextBox();
            textbox.Location = new Point(button.Right + 5, button.Top + 2);
            textbox.Size = new Size(34, 20);
            textbox.BackColor = Color.Lavender;
            textbox.Multiline = false;
            textbox.AcceptsReturn = false;
            textbox.AcceptsTab = false;
            textbox.WordWrap = false;
            textbox.ReadOnly = true;
            textbox.TextAlign = HorizontalAlignment.Center;
            miscGetMemoryTypeBoxArray[i] = textbox;
            groupbox.Controls.Add(button);
            groupbox.Controls.Add(textbox);
            // Create tool tips for above two controls and the group box
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Memory Type";
            tempString = "Displays the transducer memory type if a digital" + Environment.NewLine
                        + "transducer is attached to this module, or the QCOM" + Environment.NewLine
                        + "module memory type otherwise, as follows:" + Environment.NewLine
                        + "0x00 = No memory present" + Environment.NewLine
                        + "0x01 = FRAM type"  + Environment.NewLine
                        + "0x02 = EEPROM type";
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(groupbox, tempString);
            // Save for later the GroupBox that holds these two controls
            miscGetMemoryTypeGroupBoxArray[i] = groupbox;


            // Create a GroupBox to provide a way for the user to send an I2C command to the QCOM module or the transducer
            groupLocal = new GroupBox();
            groupLocal.Text = "Send I²C Command";
            // The command group sits 10 below the serial group and shares its left edge. Its fixed
            // 410 x 280 size sets the widths computed inside it.
            groupLocal.Location = new Point(miscGetModuleSerialNumberGroupBoxArray[i].Left,
                    miscGetModuleSerialNumberGroupBoxArray[i].Bottom+10);
            groupLocal.Size = new Size(410,280);
            // Create a label
            labelForCombo = new System.Windows.Forms.Label();
            labelForCombo.Text = "Command:";
            labelForCombo.Location = new Point(10, 22);
            labelForCombo.Size = new Size(60, 14);
            labelForCombo.BackColor = Color.Transparent;
            // Create a combo box
            combobox = new ComboBox();
            combobox.Tag = i;  // The .Tag value contains the unit number
            combobox.Location = new Point(labelForCombo.Right + 2, labelForCombo.Top-2);
            // The combo box is 410 - 130 = 280 wide, starting just right of the 60-wide label.
            // This leaves room for the Send button at x 355.
            combobox.Size = new Size(groupLocal.Width-130,20);
            combobox.MaxDropDownItems = 8;
            combobox.FormattingEnabled = true;
            combobox.BackColor = Color.White;
            combobox.Cursor = Cursors.Hand;
            combobox.Click += new System.EventHandler(QCOM_MiscClearI2CCommandBox);
            combobox.PreviewKeyDown += new PreviewKeyDownEventHandler(QCOM_ComboBoxAcceptEnterKey);
            combobox.KeyDown += new KeyEventHandler(QCOM_MiscProcessI2CCommandBoxEnterKey);
            // Set the I2C combo box(es) so that they can accept 32-bit checksums only if the
            // ASIC will do so
            if((unitInfo.transducerChipID[2] > 4) || ((unitInfo.transducerChipID[2] == 4) && (unitInfo.transducerChipID[3] >= 2)))
                { // The ASIC can do 32-bit checksums
                // This list is used when chip ID byte 2 is above 4, or equals 4 with byte 3 at
                // least 2. For example 4,2 and 5,0 qualify, but 4,1 does not.
                String[] I2CArray = new String[]{
                    (freqXD) ? "S99FFFFFFFFFFP [ Read Pres w/chk ]" : "S9DFFFFFFFFFFP [ Read Pres w/chk ]",
                    (freqXD) ? "S9BFFFFFFFFFFP [ Read Temp w/chk ]" : "S9FFFFFFFFFFFP [ Read Temp w/chk ]",
                    (freqXD) ? "S98R9BFFFFFFFFP [ Read XD status ]" : "S9CR9FFFFFFFFFP [ Read XD status ]",
                    (freqXD) ? "S98R99FFFFFFFFFFP [ Get chip ID w/chk ]" : "S9CR9DFFFFFFFFFFP [ Get chip ID w/chk ]",
                    (freqXD) ? "S99FFP [ Poll for ACK ]" : "S9DFFP [ Poll for ACK ]",
                    (digXD) ? "SA3FFFFFFP [ Read QCOM curr addr ]" : "SADFFFFFFP [ Read ASIC curr addr ]",
                    (digXD) ? "SA20000RA3FFP [ Read QCOM mem ]" : "SAC0000RADFFP [ Read XD mem ]",
                    (digXD) ? "S981FP [ Unlock QCOM mem ]" : "S9C1FP [ Unlock XD mem ]",
                    (digXD) ? "S983FP [ Lock QCOM mem ]" : "S9C3FP [ Lock XD mem ]",
                    (digXD) ? "SA20000XXP [ Write XX to QCOM mem ]" : "SAC0000XXP [ Write XX to XD mem ]",
                    (digXD) ? "S983FC0P [ Change ref to 1 kHz ]" : "S9C3FC0P [ Change ref to 1 kHz ]",
                    (digXD) ? "S983FC8P [ Change ref to 7.2 MHz ]" : "S9C3FC8P [ Change ref to 7.2 MHz ]",
                    };
                // Keep both lists at twelve entries in the same order, so the same position means
                // the same command with or without the checksum.
                combobox.Items.AddRange(I2CArray);
                }
            else
                { // The ASIC cannot do 32-bit checksums, so do not offer that type in the I2C command combo box
                // Used for every other chip ID, such as 4,1 or 3,9. It offers the same twelve
                // commands, labelled without checksums.
                String[] I2CArray = new String[]{
                    (freqXD) ? "S99FFFFFFFFP [ Read Pres w/o chk ]" : "S9DFFFFFFFFP [ Read Pres w/o chk ]",
                    (freqXD) ? "S9BFFFFFFFFP [ Read Temp w/o chk ]" : "S9FFFFFFFFFP [ Read Temp w/o chk ]",
                    (freqXD) ? "S98R9BFFFFP [ Read XD status ]" : "S9CR9FFFFFP [ Read XD status ]",
                    (freqXD) ? "S98R99FFFFFFFFP [ Get chip ID w/o chk ]" : "S9CR9DFFFFFFFFP [ Get chip ID w/o chk ]",
                    (freqXD) ? "S99FFP [ Poll for ACK ]" : "S9DFFP [ Poll for ACK ]",
                    (digXD) ? "SA3FFFFFFP [ Read QCOM curr addr ]" : "SADFFFFFFP [ Read ASIC curr addr ]",
                    (digXD) ? "SA20000RA3FFP [ Read QCOM mem ]" : "SAC0000RADFFP [ Read XD mem ]",
                    (digXD) ? "S981FP [ Unlock QCOM mem ]" : "S9C1FP [ Unlock XD mem ]",
                    (digXD) ? "S983FP [ Lock QCOM mem ]" : "S9C3FP [ Lock XD mem ]",
                    (digXD) ? "SA20000XXP [ Write XX to QCOM mem ]" : "SAC0000XXP [ Write XX to XD mem ]",
                    (digXD) ? "S983FC0P [ Change ref to 1 kHz ]" : "S9C3FC0P [ Change ref to 1 kHz ]",
                    (digXD) ? "S983FC8P [ Change ref to 7.2 MHz ]" : "S9C3FC8P [ Change ref to 7.2 MHz ]",
                    };
                combobox.Items.AddRange(I2CArray);
                }
            // Initial combo box display is first item in each of above lists
            combobox.Text = (freqXD) ? "S99FFFFFFFFFFP [ Read Pres w/chk ]" : "S9DFFFFFFFFFFP [ Read Pres w/chk ]";
            if((unitInfo.transducerChipID[2] < 4) || (unitInfo.transducerChipID[3] < 2))
                combobox.Text = (freqXD) ? "S99FFFFFFFFP [ Read Pres w/o chk ]" : "S9DFFFFFFFFP [ Read Pres w/o chk ]";
            // Save the combobox for later writing of default value
            miscI2CCommandComboArray[i] = combobox;
            // Create a Button to allow the user to send the I2C command specified in the combo box
            button = new Button();
            button.Text = "Send";
            // The Send button sits at 410 - 55 = 355 and is 40 wide, so its right edge of 395
            // stays inside the group. Its y is 22 - 5 = 17, level with the combo box.
            button.Location = new Point(groupLocal.Width - 55, labelForCombo.Top - 5);
            button.Size = new Size(40, 25);
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscSendI2CCommandButtonClicked);
            // Save the button for later
            miscI2CSendButtonArray[i] = button;
            // Create a label
            responseLabel = new System.Windows.Forms.Label();
            responseLabel.Text = "Response:";
            responseLabel.Location = new Point(labelForCombo.Left, 
                combobox.Bottom + 4);
            responseLabel.Size = new Size(60, 14);
            responseLabel.BackColor = Color.Transparent;
            // Create another label
            System.Windows.Forms.Label interp = new System.Windows.Forms.Label();
            interp.Location = new Point(responseLabel.Right + 10, responseLabel.Top);
            // The interpretation label is 410 - 90 = 320 wide. It starts hidden and is reached
            // later through miscI2CReplyInterpLabelArray.
            interp.Size = new Size(groupLocal.Width - 90, responseLabel.Height);
            interp.BackColor = Color.Transparent;
            interp.Visible = false;
            miscI2CReplyInterpLabelArray[i] = interp;
            // Create a textbox
            textbox = new TextBox();
            textbox.Location = new Point(labelForCombo.Left, responseLabel.Bottom + 2);
            // The response box is 410 - 20 = 390 wide and 280 - 70 = 210 tall. It starts just
            // under the Response label.
            textbox.Size = new Size(groupLocal.Width - 20, groupLocal.Height - 70);
            // MaxLength limits only text the user types. Text assigned in code is not cut to 600
            // characters.
            textbox.MaxLength = 600;
            textbox.Multiline = true;
            textbox.ReadOnly = true;
            textbox.ScrollBars = ScrollBars.Vertical;
            textbox.AcceptsReturn = true;
            textbox.AcceptsTab = true;
            textbox.WordWrap = true;
            textbox.BackColor = Color.Lavender;
            // A monospaced font gives every character the same width, so columns of response bytes
            // line up.
            textbox.Font = new Font(FontFamily.GenericMonospace, 8.0f, FontStyle.Regular);
            miscI2CResponseBoxArray[i] = textbox;
            // Put the User Interface items into the GroupBox
            groupLocal.BackColor = Color.Transparent;
            groupLocal.Controls.Add(button);
            groupLocal.Controls.Add(combobox);
            groupLocal.Controls.Add(textbox);
            objectArray = new Control[3];
            objectArray[0] = labelForCombo;
            objectArray[1] = responseLabel;
            objectArray[2] = interp;
            groupLocal.Controls.AddRange(objectArray);
            // Create tool tips for above six controls
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Send I²C Command";
            tempString = "Allows you to send an I²C command to the QCOM" + Environment.NewLine
                          + "module or the transducer, then displays the response." + Environment.NewLine
                          + "The ER= response indicates the error number returned" + Environment.NewLine
                          + "from the I²C processor in the case of an error." + Environment.NewLine
                          + "Responses ending in NP indicate an unknown error.";
            miscToolTip.SetToolTip(labelForCombo, tempString);
            miscToolTip.SetToolTip(combobox, tempString);
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(interp, tempString);
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(groupLocal, tempString);
            // Save for later the GroupBox that holds these items
            miscI2CSendCommandGroupBoxArray[i] = groupLocal;


            // Create a GroupBox for the user to display the module status register
            groupbox = new GroupBox();
            groupbox.Text = "Status Register";
            // The status group starts 10 right of the command group's right edge at 420, i.e. x
            // 430. Its top matches the top row of groups.
            groupbox.Location = new Point(miscI2CSendCommandGroupBoxArray[i].Right + 10, 
                miscGetSetI2CDataRateGroupBoxArray[i].Top);
            groupbox.Size = new Size(120, miscGetSetI2CDataRateGroupBoxArray[i].Height);
            // Create a Button to allow the user to request the current module status register value
            button = new Button();
            button.Text = "Get";
            button.Location = new Point(6, 16);
            button.Size = new Size(30, 25);
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscGetStatusRegisterButtonClicked);
            // Create a Textbox to display the result
            textbox = new TextBox();
            textbox.Location = new Point(button.Right + 5, button.Top + 2);
            // The size is copied from the memory type box (34 x 20), so that box must be created
            // first. The control register, cadence timer and transducer type boxes copy this size
            // in a chain.
            textbox.Size = miscGetMemoryTypeBoxArray[i].Size;
            textbox.BackColor = Color.Lavender;
            textbox.Multiline = false;
            textbox.AcceptsReturn = false;
            textbox.AcceptsTab = false;
            textbox.WordWrap = false;
            textbox.ReadOnly = true;
            textbox.TextAlign = HorizontalAlignment.Center;
            miscGetStatusRegisterBoxArray[i] = textbox;
            groupbox.Controls.Add(button);
            groupbox.Controls.Add(textbox);
            groupbox.BackColor = Color.Transparent;


            // Create tool tips for the above two controls and the GroupBox
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Module Status Register Value Bitmap";
            tempString = "Bit 7 : Module error detected" + Environment.NewLine
                        + "Bit 6 : High-side switch over-current or thermal shutdown detected" + Environment.NewLine
                        + "Bit 5 : Transducer power is enabled" + Environment.NewLine
                        + "Bit 4 : Transducer is in an over-current condition" + Environment.NewLine 
                        + "Bit 3 : Transducer is present" + Environment.NewLine 
                        + "Bits 2 - 0 : Transducer type, as follows:" + Environment.NewLine
                        + "        000 = Transducer is absent or has an unknown type" + Environment.NewLine
                        + "        001 = Frequency (analog) transducer" + Environment.NewLine
                        + "        010 = Pre-FireFly digital transducer, with memory" + Environment.NewLine
                        + "        011 = FireFly digital transducer, with Vref" + Environment.NewLine
                        + "        100 = FireFly digital transducer, without Vref" + Environment.NewLine
                        + "        101 = Digital transducer, without memory";
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(groupbox, tempString);
            // Save for later the GroupBox that holds these two controls
            miscGetStatusRegisterGroupBoxArray[i] = groupbox;


            // Create another GroupBox for the user to display the module control register
            groupLocal = new GroupBox();
            groupLocal.Text = "Control Register";
            groupLocal.Location = new Point(miscGetStatusRegisterGroupBoxArray[i].Left,
                miscGetStatusRegisterGroupBoxArray[i].Bottom+10);
            // Same size as the status group (120 x 50), placed 10 below it.
            groupLocal.Size = miscGetStatusRegisterGroupBoxArray[i].Size;
            // Create a Button to allow the user to get the module's control register value
            button = new Button();
            button.Text = "Get";
            button.Location = new Point(6, 16);
            button.Size = new Size(30, 25);
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscGetControlRegisterButtonClicked);
            getButton = button;
            // Create a Textbox to display the current register value
            textbox = new TextBox();
            textbox.Location = new Point(button.Right + 5, button.Top + 2);
            textbox.Size = miscGetStatusRegisterBoxArray[i].Size;
            textbox.BackColor = Color.White;
            textbox.Multiline = false;
            textbox.AcceptsReturn = false;
            textbox.AcceptsTab = false;
            textbox.WordWrap = false;
            textbox.TextAlign = HorizontalAlignment.Center;
            miscGetControlRegisterBoxArray[i] = textbox;
            // Create a Button to allow the user to set a new module control register value
            button = new Button();
            button.Text = "Set";
            // Set is placed after the textbox. Get ends at 36 and the textbox spans 41 to 75, so
            // Set spans 82 to 112 inside the 120-wide group.
            button.Location = new Point(textbox.Right + 7, getButton.Top);
            button.Size = getButton.Size;
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscSetControlRegisterButtonClicked);
            // Create the contents of the controls GroupBox
            groupLocal.BackColor = Color.Transparent;
            // getButton is added here because button now refers to the Set button.
            groupLocal.Controls.Add(getButton);
            groupLocal.Controls.Add(textbox);
            groupLocal.Controls.Add(button);
            // Create tool tips for above three controls and the GroupBox
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Module Control Register Value Bitmap";
            tempString = "Bits 7 - 2 : Reserved" + Environment.NewLine
                        + "Bit 1 : Automatically copy the coefficient data of the newly"
                        + Environment.NewLine + "           attached digital transducer into QCOM module memory" + Environment.NewLine
                        + "Bit 0 : Reserved";
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(getButton, tempString);
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(groupLocal, tempString);
            // Save for later the GroupBox that holds these controls
            miscGetControlRegisterGroupBoxArray[i] = groupLocal;


            // Create a GroupBox for the user to display the module internal error code
            groupLocal = new GroupBox();
            groupLocal.Text = "Internal Error Code";
            // The error code group starts 10 right of the status group, i.e. 430 + 120 + 10 = 560.
            // It shares the top of the first row.
            groupLocal.Location = new Point(miscGetStatusRegisterGroupBoxArray[i].Right + 10,
                   miscGetSetI2CDataRateGroupBoxArray[i].Top);
            groupLocal.Size = new Size(150, miscGetSetI2CDataRateGroupBoxArray[i].Height);
            // Create a Button to allow the user to request the current internal error code value
            button = new Button();
            button.Text = "Read";
            button.Location = new Point(6, 16);
            button.Size = new Size(40, 25);
            if (button != null)
            {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
            }
            button.Click += new System.EventHandler(QCOM_MiscReadErrorCodeButtonClicked);
            getButton = button;
            // Create a Textbox to display the error code
            textbox = new TextBox();
            textbox.Location = new Point(button.Right + 5, button.Top + 2);
            textbox.Size = new Size(42, 20);
            textbox.BackColor = Color.Lavender;
            textbox.Multiline = false;
            textbox.AcceptsReturn = false;
            textbox.AcceptsTab = false;
            textbox.WordWrap = false;
            textbox.ReadOnly = true;
            textbox.TextAlign = HorizontalAlignment.Center;
            miscGetErrorCodeBoxArray[i] = textbox;
            // Create a Button to clear the error code
            button = new Button();
            button.Text = "Clear";
            // The Read button ends at 46 and the textbox spans 51 to 93, so Clear spans 100 to 140
            // inside the 150-wide group.
            button.Location = new Point(textbox.Right + 7, getButton.Top);
            button.Size = new Size(40, 25);
            if (button != null)
            {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
            }
            button.Click += new System.EventHandler(QCOM_MiscClearErrorCodeButtonClicked);
            // Create GroupBox for error code
            groupLocal.BackColor = Color.Transparent;
            groupLocal.Controls.Add(textbox);
            groupLocal.Controls.Add(getButton);
            groupLocal.Controls.Add(button);
            // Create tool tips for above three controls and the GroupBox
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Module Internal Error Code";
            tempString = "Displays or clears the error code" + Environment.NewLine
                        + "that is internal to the QCOM module." + Environment.NewLine
                        + "0x0002 - 0xFFFF : Reserved" + Environment.NewLine
                        + "0x0001 : Transducer over-current has occurred";
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(getButton, tempString);
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(groupLocal, tempString);
            // Save for later the GroupBox that holds these controls
            miscGetErrorCodeGroupBoxArray[i] = groupLocal;


            // Create a GroupBox for the user to display the module cadence timer
            groupbox = new GroupBox();
            groupbox.Text = "Cadence Timer";
            // The cadence group sits on the control register row, 10 right of that group. Its
            // height is taken from the data rate group.
            groupbox.Location = new Point(miscGetControlRegisterGroupBoxArray[i].Right + 10,
                   miscGetControlRegisterGroupBoxArray[i].Top);
            groupbox.Size = new Size(150, miscGetSetI2CDataRateGroupBoxArray[i].Height);
            // Create a Button to allow the user to read the module's cadence timer value
            button = new Button();
            button.Text = "Read";
            button.Location = new Point(6, 16);
            button.Size = new Size(40, 25);
            if (button != null)
            {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
            }
            button.Click += new System.EventHandler(QCOM_MiscReadCadenceTimerButtonClicked);
            getButton = button;
            // Create a Textbox to display the current cadence timer value
            textbox = new TextBox();
            textbox.Location = new Point(button.Right + 5, button.Top + 2);
            textbox.Size = miscGetControlRegisterBoxArray[i].Size;
            textbox.BackColor = Color.White;
            textbox.Multiline = false;
            textbox.AcceptsReturn = false;
            textbox.AcceptsTab = false;
            textbox.WordWrap = false;
            textbox.TextAlign = HorizontalAlignment.Right;
            miscGetCadenceTimerBoxArray[i] = textbox;
            // Create a label to identify the textbox as containing a time value
            System.Windows.Forms.Label timeLabel = new System.Windows.Forms.Label();
            timeLabel.Text = "ms";
            timeLabel.Location = new Point(textbox.Right + 2, textbox.Top + 3);
            timeLabel.Size = new Size(20, 14);
            timeLabel.BackColor = Color.Transparent;
            // Create a Button to allow the user to set a new module cadence timer value
            button = new Button();
            button.Text = "Set";
            // This fixed x of 110 fits the row: the textbox spans 51 to 85 and "ms" 87 to 107. Set
            // then runs 110 to 140 inside the 150-wide group.
            button.Location = new Point(110, getButton.Top);
            button.Size = new Size(30, 25);
            if (button != null)
            {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
            }
            button.Click += new System.EventHandler(QCOM_MiscSetCadenceTimerButtonClicked);
            // Create GroupBox for cadence timer
            groupbox.BackColor = Color.Transparent;
            groupbox.Controls.Add(getButton);
            groupbox.Controls.Add(button);
            groupbox.Controls.Add(textbox);
            groupbox.Controls.Add(timeLabel);
            // Create tool tips for controls and the GroupBox
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Cadence Timer";
            tempString = "The cadence timer controls how often the"
                        + Environment.NewLine + "QCOM module queries the transducer to"
                        + Environment.NewLine + "keep the transducer's counts refreshed."
                        + Environment.NewLine + "Minimum = 250 ms"
                        + Environment.NewLine + "Maximum = 2000 ms"
                        + Environment.NewLine + "Default = 2000 ms";
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(getButton, tempString);
            miscToolTip.SetToolTip(timeLabel, tempString);
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(groupbox, tempString);
            // Save for later the GroupBox that holds these controls
            miscGetCadenceTimerGroupBoxArray[i] = groupbox;


            // Create a GroupBox for the user to display the XD type
            groupLocal = new GroupBox();
            groupLocal.Text = "Transducer Type";
            groupLocal.Location = new Point(miscGetControlRegisterGroupBoxArray[i].Left,
                miscGetControlRegisterGroupBoxArray[i].Bottom+10);
            // Same size as the control register group, placed 10 below it in the status column.
            groupLocal.Size = miscGetControlRegisterGroupBoxArray[i].Size;
            // Create a Button to allow the user to get the XD type size
            button = new Button();
            button.Text = "Get";
            button.Location = new Point(6, 16);
            button.Size = new Size(30, 25);
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscGetTransducerTypeButtonClicked);
            // Create a Textbox to display the XD type
            textbox = new TextBox();
            textbox.Location = new Point(button.Right + 5, button.Top + 2);
            textbox.Size = miscGetControlRegisterBoxArray[i].Size;
            textbox.BackColor = Color.Lavender;
            textbox.Multiline = false;
            textbox.AcceptsReturn = false;
            textbox.AcceptsTab = false;
            textbox.WordWrap = false;
            textbox.ReadOnly = true;
            textbox.TextAlign = HorizontalAlignment.Center;
            miscGetTransducerTypeBoxArray[i] = textbox;
            groupLocal.Controls.Add(button);
            groupLocal.Controls.Add(textbox);
            // Create tool tips for above two controls and the GroupBox
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Attached Transducer Type";
            values = new String[]{"0x00 = Transducer is absent" + Environment.NewLine,
                               "0x01 = Frequency (analog) transducer" + Environment.NewLine,
                               "0x02 = Pre-FireFly digital transducer, with memory" + Environment.NewLine,
                               "0x03 = FireFly digital transducer, with Vref" + Environment.NewLine,
                               "0x04 = FireFly digital transducer, without Vref" + Environment.NewLine,
                              "0x05 = Digital transducer, with no memory"};
            // Only the first five entries end in a newline, so the tooltip has no trailing blank
            // line. The same holds for the other joined tooltip arrays below.
            tempString = values[0] + values[1] + values[2] + values[3] + values[4] + values[5];
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(groupLocal, tempString);
            // Save for later the GroupBox that holds these two controls
            miscGetTransducerTypeGroupBoxArray[i] = groupLocal;


            // Create a GroupBox for the user to display the module firmware ID
            groupbox = new GroupBox();
            groupbox.Text = "Module Firmware ID";
            // The firmware ID group sits 10 below the cadence group and copies its size. The chip
            // ID group then stacks 10 below this one.
            groupbox.Location = new Point(miscGetCadenceTimerGroupBoxArray[i].Left,
                miscGetCadenceTimerGroupBoxArray[i].Bottom+10);
            groupbox.Size = miscGetCadenceTimerGroupBoxArray[i].Size;
            // Create a Button to allow the user to get the firmware ID
            button = new Button();
            button.Text = "Get";
            button.Location = new Point(6, 16);
            button.Size = new Size(30, 25);
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscGetFirmwareIDButtonClicked);
            // Create a Textbox to display the firmware ID bytes
            textbox = new TextBox();
            textbox.Location = new Point(button.Right + 5, button.Top + 2);
            textbox.Size = new Size(80, 20);
            textbox.BackColor = Color.Lavender;
            textbox.Multiline = false;
            textbox.AcceptsReturn = false;
            textbox.AcceptsTab = false;
            textbox.WordWrap = false;
            textbox.ReadOnly = true;
            textbox.TextAlign = HorizontalAlignment.Center;
            miscGetFirmwareIDBoxArray[i] = textbox;
            groupbox.Controls.Add(button);
            groupbox.Controls.Add(textbox);
            // Create tool tips for above two controls and the GroupBox
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle= "Module Firmware ID Bytes";
            values = new String[]{"0D = Produced by Lorvarix" + Environment.NewLine,
                        "16 = QCOM firmware" + Environment.NewLine,
                        "01 = Major version number" + Environment.NewLine,
                        "02 = Minor version number"};
            tempString = values[0] + values[1] + values[2] + values[3];
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(groupbox, tempString);
            // Save for later the GroupBox that holds these two controls
            miscGetFirmwareIDGroupBoxArray[i] = groupbox;


            // Create a GroupBox for the user to display the transducer chip ID
            groupLocal = new GroupBox();
            groupLocal.Text = "Transducer Chip ID";
            groupLocal.Location = new Point(miscGetFirmwareIDGroupBoxArray[i].Left,
                miscGetFirmwareIDGroupBoxArray[i].Bottom + 10);
            groupLocal.Size = miscGetFirmwareIDGroupBoxArray[i].Size;
            // Create a Button to allow the user to get the transducer chip ID
            button = new Button();
            button.Text = "Get";
            button.Location = new Point(6, 16);
            button.Size = new Size(30, 25);
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscGetTransducerChipIDButtonClicked);
            // Create a Textbox to display the ID bytes
            textbox = new TextBox();
            textbox.Location = new Point(button.Right + 5, button.Top + 2);
            textbox.Size = new Size(80, 20);
            textbox.BackColor = Color.Lavender;
            textbox.Multiline = false;
            textbox.AcceptsReturn = false;
            textbox.AcceptsTab = false;
            textbox.WordWrap = false;
            textbox.ReadOnly = true;
            textbox.TextAlign = HorizontalAlignment.Center;
            miscGetTransducerChipIDBoxArray[i] = textbox;
            groupLocal.Controls.Add(button);
            groupLocal.Controls.Add(textbox);
            // Create tool tips for above two controls and the GroupBox
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Transducer Chip ID Bytes";
            values = new String[]{"0D = Produced by Lorvarix" + Environment.NewLine,
                        "XX = Transducer chip type" + Environment.NewLine
                            + "        02 = SMT FPGA" + Environment.NewLine
                            + "        05 = Hybrid FPGA" + Environment.NewLine
                            + "        09 = ASIC" + Environment.NewLine,
                        "04 = Major version number" + Environment.NewLine,
                        "02 = Minor version number"};
            tempString = values[0] + values[1] + values[2] + values[3];
            miscToolTip.SetToolTip(textbox, tempString);
            miscToolTip.SetToolTip(button, tempString);
            miscToolTip.SetToolTip(groupLocal, tempString);
            // Save for later the GroupBox that holds these two controls
            miscGetTransducerChipIDGroupBoxArray[i] = groupLocal;


            // Create a Button to allow the user to copy the transducer memory to the module memory
            button = new Button();
            // The "\n" splits the caption onto two lines, which the 32-pixel height leaves room
            // for.
            button.Text = "Copy Transducer\nMemory To Module";
            button.Location = new Point(miscGetStatusRegisterGroupBoxArray[i].Left,
                miscGetControlRegisterGroupBoxArray[i].Bottom + 72);
            button.Size = new Size(124,32);
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscReadXDMemoryButtonClicked);
            miscUnitGroupBoxArray[i].Controls.Add(button);
            miscReadXDMemoryButtonArray[i] = button;
            // Create toolTips for this button
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Copy Transducer Memory To Module";
            // The serial numbers are copied into the tooltip text now. The tooltip keeps these
            // values if unitInfo changes later, unless the tab is rebuilt.
            values = new String[]{"Copies the contents of the first four" + Environment.NewLine + "256-byte pages of transducer ",
                    unitInfo.transducerSerialNumber + Environment.NewLine + "memory to the corresponding pages" + Environment.NewLine,
                    "of QCOM module ", unitInfo.moduleSerialNumber + " memory."
            };
            miscToolTip.SetToolTip(button, values[0] + values[1] + values[2] + values[3]);


            // Create a Button to allow the user to copy the module memory to the transducer memory
            button = new Button();
            button.Text = "Copy Module Memory\nTo Transducer";
            button.Location = new Point(miscReadXDMemoryButtonArray[i].Left, 
                miscReadXDMemoryButtonArray[i].Bottom+10);
            button.Size = miscReadXDMemoryButtonArray[i].Size;
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscWriteXDMemoryButtonClicked);
            miscUnitGroupBoxArray[i].Controls.Add(button);
            miscWriteXDMemoryButtonArray[i] = button;
            // Create toolTips for this button
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Copy Module Memory To Transducer";
            values = new String[]{"Copies the contents of the first four" + Environment.NewLine
                    + "256-byte pages of QCOM module ", unitInfo.moduleSerialNumber + Environment.NewLine,
                    "memory to the corresponding pages" + Environment.NewLine + "of transducer ",
                    unitInfo.transducerSerialNumber + " memory."};
            miscToolTip.SetToolTip(button, values[0] + values[1] + values[2] + values[3]);


            // Create a Button to allow the user to read and display the contents of the transducer memory
            button = new Button();
            button.Text = "Display Transducer\nRaw Coefficient Data";
            button.Location = new Point(miscReadXDMemoryButtonArray[i].Left,
                miscWriteXDMemoryButtonArray[i].Bottom + 10);
            button.Size = miscReadXDMemoryButtonArray[i].Size;
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscDisplayRawXDCoeffButtonClicked);
            miscUnitGroupBoxArray[i].Controls.Add(button);
            miscDisplayRawXDCoeffButtonArray[i] = button;
            // Create toolTips for this button
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Display Transducer Raw Coefficient Data";
            values = new String[]{"Displays the contents of the four lowest-address" + Environment.NewLine
                    + "256-byte pages of transducer " + unitInfo.transducerSerialNumber + " memory, and" + Environment.NewLine,
                    "indicates whether they all contain identical data."};
            // The array has only two entries, and both are joined.
            miscToolTip.SetToolTip(button, values[0] + values[1]);


            // Create a Button to allow the user to read and display the contents of the module memory
            button = new Button();
            button.Text = "Display Module\nRaw Coefficient Data";
            button.Location = new Point(miscReadXDMemoryButtonArray[i].Left,
                miscDisplayRawXDCoeffButtonArray[i].Bottom + 10);
            button.Size = miscReadXDMemoryButtonArray[i].Size;
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscDisplayRawModuleCoeffButtonClicked);
            miscDisplayRawModuleCoeffButtonArray[i] = button;
            miscUnitGroupBoxArray[i].Controls.Add(button);
            // Create toolTips for this button
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Display Module Raw Coefficient Data";
            values = new String[]{"Displays the contents of the four lowest-address" + Environment.NewLine,
                    "256-byte pages of module " + unitInfo.moduleSerialNumber + " memory, and" + Environment.NewLine,
                    "indicates whether they all contain identical data."};
            miscToolTip.SetToolTip(button, values[0] + values[1] + values[2]);


            // Create a Button to allow the user to toggle the transducer type that this software package uses
            button = new Button();
            // The caption names the opposite of the current type: type 1 shows "Digital
            // Transducer", and any other value, including 5, shows "Frequency Transducer".
            button.Text = (unitInfo.transducerType == 1) ? 
                "Digital Transducer" : "Frequency Transducer";
            // This column is placed from the tab control's height, not from the groups. For height
            // H the three buttons span H-155 to H-130, H-120 to H-95 and H-85 to H-60. All of them
            // end above the bottom of the unit group at 10 + (H - 50) = H - 40.
            button.Location = new Point(miscGetFirmwareIDGroupBoxArray[i].Left,
                miscTabControl.Height - 155);
            button.Size = new Size(miscGetFirmwareIDGroupBoxArray[i].Width, 25);
            if(button != null)
                {
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscToggleTransducerTypeButtonClicked);

            // Create toolTips for this button
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Toggle Transducer Type";
            values = new String[]{"If the transducer is a digital type," + Environment.NewLine + "force the software to treat it as a" 
                    + Environment.NewLine + "frequency (analog) type, and vice" + Environment.NewLine + "versa. If the original transducer",
                    Environment.NewLine + "type is unknown, type 2 will be used" + Environment.NewLine + "for the digital type."};
            miscToolTip.SetToolTip(button, values[0] + values[1]);
            button.MouseLeave += new System.EventHandler(QCOM_AnyObjectMouseExited);
            miscToggleTransducerTypeButtonArray[i] = button;
            miscUnitGroupBoxArray[i].Controls.Add(button);


            // Create a button to the user to display a window of results of all DLL functions
            button = new Button();
            button.Text = "Display DLL Functions";
            if (button != null)
            {
                if (miscToggleTransducerTypeButtonArray[i] != null)
                {
                    button.Location = new Point(miscToggleTransducerTypeButtonArray[i].Left, miscToggleTransducerTypeButtonArray[i].Bottom + 10);
                    button.BackColor = Color.Transparent;
                    button.Size = miscToggleTransducerTypeButtonArray[i].Size;
                }
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
            }
            button.Click += new System.EventHandler(QCOM_MiscDisplayDLLFunctionsButtonClicked);
            button.MouseLeave += new System.EventHandler(QCOM_AnyObjectMouseExited);
            miscDisplayDLLFunctionsButtonArray[i] = button;
            miscUnitGroupBoxArray[i].Controls.Add(button);

            // Create toolTips for this button
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Display DLL Functions";
            values = new String[]{"Displays a window that shows the results" + Environment.NewLine,
                        "of executing most of the functions in the" + Environment.NewLine
                        + "qdUSB DLL, both the general functions and" + Environment.NewLine,
            "those that apply specifically to unit " + i + ".",};
            miscToolTip.SetToolTip(button, values[0] + values[1] + values[2]);



            // Create a button to the user to enter or exit boot loader mode
            button = new Button();
            // If bit 0x00200000 of flags is set, the caption offers to leave Boot Loader Mode;
            // otherwise it offers to enter it. The caption reflects the flags only at construction
            // time.
            button.Text = 
                ((unitInfo.flags & 0x00200000) != 0) ?
                ("Reset Boot Loader Mode") : ("Enter Boot Loader Mode");
            if(button != null)
                {
                if(miscDisplayDLLFunctionsButtonArray[i] != null)
                    {
                    button.Location = new Point(miscDisplayDLLFunctionsButtonArray[i].Left, miscDisplayDLLFunctionsButtonArray[i].Bottom+10);
                    button.BackColor = Color.Transparent;
                    button.Size = miscDisplayDLLFunctionsButtonArray[i].Size;
                    }
                button.Tag = i;  // The .Tag value contains the unit number
                button.BackgroundImage = sandBackground;
                button.BackColor = Color.Transparent;
                button.Cursor = Cursors.Hand;
                }
            button.Click += new System.EventHandler(QCOM_MiscBootLoaderButtonClicked);
            miscBootLoaderButtonArray[i] = button;
            miscUnitGroupBoxArray[i].Controls.Add(button);
            // Create toolTips for this button
            miscToolTip = new ToolTip();
            miscToolTip.ShowAlways = true;
            miscToolTip.AutoPopDelay = 10000;   // Ten seconds
            miscToolTip.ToolTipTitle = "Boot Loader Mode";
            values = new String[]{"Forces the module into Boot Loader Mode," + Environment.NewLine,
                    "which is used primarily for updating its" + Environment.NewLine + "firmware, or back to Application Mode if" + Environment.NewLine,
                    "it is already in Boot Loader Mode."};
            miscToolTip.SetToolTip(button, values[0] + values[1] + values[2]);

            // Put all the misc GroupBoxes into the misc GroupBox for this unit
            GroupBox[] miscGroupBoxArray = new GroupBox[]{miscGetModuleSerialNumberGroupBoxArray[i], miscGetMemoryTypeGroupBoxArray[i],
                miscGetSetI2CDataRateGroupBoxArray[i], miscI2CSendCommandGroupBoxArray[i], miscGetStatusRegisterGroupBoxArray[i],
                miscGetErrorCodeGroupBoxArray[i], miscGetControlRegisterGroupBoxArray[i], miscGetCadenceTimerGroupBoxArray[i],
                miscGetTransducerTypeGroupBoxArray[i], miscGetFirmwareIDGroupBoxArray[i], miscGetTransducerChipIDGroupBoxArray[i]};
            // The sub-groups are added last, in one call, after all their positions have been
            // computed from each other. Every Location is explicit, so the order of this array
            // does not affect the layout.
            miscUnitGroupBoxArray[i].Controls.AddRange(miscGroupBoxArray);
            }
            // Log that this method has concluded
            QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogVerboseEnabled, "{0} concluded", functionName);
        }
    }
