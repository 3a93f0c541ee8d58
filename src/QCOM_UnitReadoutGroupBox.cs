/*
 * Builds the on-screen readout for one unit: a tab page holding a group box of labels, read-only
 * text boxes, four buttons and three check boxes for pressure, temperature, their frequencies,
 * voltage and current. Each control is stored in a per-unit array indexed by the unit number, so
 * other code can reach any control of any unit by that index. Buttons, check boxes and the
 * firmware label carry the unit number in Tag, letting shared handlers tell which unit raised an
 * event. Each control is placed from the Left, Right or Bottom of one built before it, so the
 * creation order fixes the layout. Every control routes MouseLeave to one shared handler and
 * MouseEnter to a handler for its area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.Win32; //- for Registry stuff and OpenFileDialog...
using static Module1;

	//	===============================================================
	public partial class QCOM_GUIClass : Form
	{
		/// <summary>
		/// Shared background for every button of every unit; the same Bitmap instance is assigned
		/// to each button, so it has to stay alive for as long as any of them is shown.
		/// </summary>
		private Bitmap sandBackground;
		/// <summary>
		/// Used as the background of each unit's tab page; it is only read here, so whatever it
		/// holds when a unit is built is what that page gets.
		/// </summary>
		private Bitmap whiteMarbleBackground;


		/// <summary>
		/// Every readout array indexed below needs a slot at unitNumber, or indexing throws partway
		/// through and leaves the earlier entries already replaced. Calling this again for the same
		/// unit overwrites those entries with new controls; nothing here disposes the old ones.
		/// </summary>
		private void		QCOM_ConstructUnitReadoutGroupBox(UnitInfo unit)
		{
			uint	unitNumber;
			// With a null unit nothing is built and only the closing log line runs.
			if (unit != null)
			{
			unitNumber = unit.unitNumber;
			// The first argument is true when either the verbose or the detailed event-log flag is
			// set.
			QCOM_RecordEvent((QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled), "{0}({1:D}) called", new object[] {"QCOM_ConstructUnitReadoutGroupBox", unitNumber});
			
			TabPage		currentUnitTabPage = new TabPage();
			// The unit number doubles as the tab order of the page, cast from uint to int.
			currentUnitTabPage.TabIndex = (int)unitNumber;
			currentUnitTabPage.BackgroundImage = whiteMarbleBackground;
			// The page is stored before its children exist, so a failure later in this method
			// still leaves it in the array.
			readoutUnitTabPageArray[unitNumber] = currentUnitTabPage;

				GroupBox		unitReadoutGroupBox = new GroupBox();			
				// Coordinates of the group box are relative to the tab page; those of all controls
				// below are relative to this group box once they are added to it.
				unitReadoutGroupBox.Location = new Point(10, 6);
				unitReadoutGroupBox.Size = new Size(850, 165);
				unitReadoutGroupBox.ForeColor = Color.Black;
				unitReadoutGroupBox.BackColor = Color.Transparent;
				currentUnitTabPage.Controls.Add(unitReadoutGroupBox);
				
					Label pressureLabel;
					pressureLabel = new Label();
					pressureLabel.Text = "Pressure";
					pressureLabel.Location = new Point(15, 24);
					pressureLabel.Size = new Size(90, 14);
					pressureLabel.BackColor = Color.Transparent;
					pressureLabel.TextAlign = ContentAlignment.MiddleCenter;
					// The title, value box and units label of one quantity share the same
					// MouseEnter handler, so hovering anywhere in that column has the same effect.
					pressureLabel.MouseEnter += new EventHandler(QCOM_ReadoutPressureAreaMouseEntered);
					pressureLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutPressureTitleLabelArray[unitNumber] = pressureLabel;
				
					TextBox pressureTextBox;
					pressureTextBox = new TextBox();
					pressureTextBox.Multiline = false;
					pressureTextBox.AcceptsReturn = false;
					pressureTextBox.AcceptsTab = false;
					pressureTextBox.WordWrap = false;
					// ReadOnly with TabStop off makes the box display-only: the user cannot edit
					// it and Tab skips it.
					pressureTextBox.ReadOnly = true;
					pressureTextBox.TabStop = false;
					// Placed 4 pixels below the title: the title spans y 24 to 38, so the box
					// starts at y 42.
					pressureTextBox.Location = new Point(pressureLabel.Left, pressureLabel.Bottom + 4);
					pressureTextBox.Size = new Size( pressureLabel.Width, 20 );
					pressureTextBox.TextAlign = HorizontalAlignment.Center;
					pressureTextBox.MouseEnter += new EventHandler(QCOM_ReadoutPressureAreaMouseEntered);
					pressureTextBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutPressureBoxArray[unitNumber] = pressureTextBox;
				
					Label pressureUnitsLabel;
					pressureUnitsLabel = new Label();
					// A control made with new is never null, so this block always runs; the same
					// holds for the later checks of this form.
					if ((pressureUnitsLabel != null) && (pressureTextBox != null))
					{
					// With the text box kept at its requested height of 20 it ends at y 62,
					// putting this units label at y 64. No text is set on it here.
					pressureUnitsLabel.Location = new Point(pressureTextBox.Left, pressureTextBox.Bottom + 2);
					pressureUnitsLabel.BackColor = Color.Transparent;
					}
					pressureUnitsLabel.Size = new Size(pressureTextBox.Width, 14);
					pressureUnitsLabel.TextAlign = ContentAlignment.MiddleCenter;
					pressureUnitsLabel.MouseEnter += new EventHandler(QCOM_ReadoutPressureAreaMouseEntered);
					pressureUnitsLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutPressureUnitsLabelArray[unitNumber] = pressureUnitsLabel;
				
					Label temperatureLabel;
					temperatureLabel = new Label();
					temperatureLabel.Text = "Temperature";
					// The second column starts 15 pixels right of the first: 15 + 90 + 15 gives x
					// 120.
					temperatureLabel.Location = new Point(pressureLabel.Right + 15, pressureLabel.Top);
					temperatureLabel.Size = pressureLabel.Size;
					temperatureLabel.BackColor = Color.Transparent;
					temperatureLabel.TextAlign = ContentAlignment.MiddleCenter;
					temperatureLabel.MouseEnter += new EventHandler(QCOM_ReadoutTemperatureAreaMouseEntered);
					temperatureLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutTemperatureTitleLabelArray[unitNumber] = temperatureLabel;
				
					TextBox temperatureTextBox;
					temperatureTextBox = new TextBox();
					temperatureTextBox.Multiline = false;
					temperatureTextBox.AcceptsReturn = false;
					temperatureTextBox.AcceptsTab = false;
					temperatureTextBox.WordWrap = false;
					temperatureTextBox.ReadOnly = true;
					temperatureTextBox.TabStop = false;
					// Takes its y from the pressure box so both value boxes share one row.
					temperatureTextBox.Location = new Point(temperatureLabel.Left, pressureTextBox.Top);
					temperatureTextBox.Size = pressureTextBox.Size;
					temperatureTextBox.TextAlign = HorizontalAlignment.Center;
					temperatureTextBox.MouseEnter += new EventHandler(QCOM_ReadoutTemperatureAreaMouseEntered);
					temperatureTextBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutTemperatureBoxArray[unitNumber] = temperatureTextBox;
				
					Label temperatureUnitsLabel;
					temperatureUnitsLabel = new Label();
					// Aligned to the pressure units label's top so both units labels sit on one
					// row; like that label, it gets no text here.
					temperatureUnitsLabel.Location = new Point(temperatureTextBox.Left, pressureUnitsLabel.Top);
					temperatureUnitsLabel.Size = new Size(temperatureTextBox.Width, 14);
					temperatureUnitsLabel.BackColor = Color.Transparent;
					temperatureUnitsLabel.TextAlign = ContentAlignment.MiddleCenter;
					temperatureUnitsLabel.MouseEnter += new EventHandler(QCOM_ReadoutTemperatureAreaMouseEntered);
					temperatureUnitsLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutTemperatureUnitsLabelArray[unitNumber] = temperatureUnitsLabel;
				
					Button startStopLoggingButton;
					startStopLoggingButton = new Button();
					// Third column: the temperature box ends at 120 + 90 = 210, so the button
					// starts at x 225, on the same row as the titles.
					startStopLoggingButton.Location = new Point(temperatureTextBox.Right + 15, temperatureLabel.Top);
					startStopLoggingButton.Size = new Size(90, 25);
					if (startStopLoggingButton != null)
					{
					// Tag holds a boxed uint, so a handler reading it must unbox it as uint;
					// casting it straight to int throws an InvalidCastException.
					startStopLoggingButton.Tag = unitNumber;
					startStopLoggingButton.BackgroundImage = sandBackground;
					startStopLoggingButton.BackColor = Color.Transparent;
					startStopLoggingButton.Cursor = Cursors.Hand;
					}
					// This button gets no Text here, unlike the clear and graph buttons.
					startStopLoggingButton.Click += new EventHandler(QCOM_LogUnitStartStopButtonClicked);
					startStopLoggingButton.MouseEnter += new EventHandler(QCOM_ReadoutLogUnitStartStopButtonMouseEntered);
					startStopLoggingButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutStartStopLoggingButtonArray[unitNumber] = startStopLoggingButton;
				
					Button clearLogButton;
					clearLogButton = new Button();
					clearLogButton.Text = "Clear Data Log";
					if (clearLogButton != null)
					{
					if (startStopLoggingButton != null)
					{
					// Stacked 3 pixels under the logging button: 24 + 25 + 3 gives y 52, with the
					// same 90 by 25 size.
					clearLogButton.Location = new Point(startStopLoggingButton.Left, startStopLoggingButton.Bottom + 3);
					clearLogButton.BackColor = Color.Transparent;
					clearLogButton.Size = startStopLoggingButton.Size;
					}
					clearLogButton.Tag = unitNumber;
					clearLogButton.BackgroundImage = sandBackground;
					clearLogButton.BackColor = Color.Transparent;
					clearLogButton.Cursor = Cursors.Hand;
					}
					clearLogButton.Click += new EventHandler(QCOM_LogUnitClearDataButtonClicked);
					clearLogButton.MouseEnter += new EventHandler(QCOM_ReadoutClearUnitLogButtonMouseEntered);
					clearLogButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutClearLogButtonArray[unitNumber] = clearLogButton;
				
					Button startStopSamplingButton;
					startStopSamplingButton = new Button();
					// Fourth column at 225 + 90 + 15 = 330, on the row of the logging button.
					startStopSamplingButton.Location = new Point(startStopLoggingButton.Right + 15, startStopLoggingButton.Top);
					startStopSamplingButton.Size = startStopLoggingButton.Size;
					if (startStopSamplingButton != null)
					{
					startStopSamplingButton.Tag = unitNumber;
					startStopSamplingButton.BackgroundImage = sandBackground;
					startStopSamplingButton.BackColor = Color.Transparent;
					startStopSamplingButton.Cursor = Cursors.Hand;
					}
					startStopSamplingButton.Click += new EventHandler(QCOM_ReadoutUnitStartStopSamplingButtonClicked);
					startStopSamplingButton.MouseEnter += new EventHandler(QCOM_ReadoutUnitStartStopSamplingButtonMouseEntered);
					startStopSamplingButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutStartStopSamplingButtonArray[unitNumber] = startStopSamplingButton;
				
					Button displayGraphButton;
					displayGraphButton = new Button();
					displayGraphButton.Text = "Display Graph";
					// Fifth column at 330 + 90 + 15 = 435, so this button's right edge is at 525.
					displayGraphButton.Location = new Point(startStopSamplingButton.Right + 15, startStopSamplingButton.Top);
					displayGraphButton.Size = startStopSamplingButton.Size;
					if (displayGraphButton != null)
					{
					displayGraphButton.Tag = unitNumber;
					displayGraphButton.BackgroundImage = sandBackground;
					displayGraphButton.BackColor = Color.Transparent;
					displayGraphButton.Cursor = Cursors.Hand;
					}
					displayGraphButton.Click += new EventHandler(QCOM_ReadoutDisplayUnitGraphButtonClicked);
					displayGraphButton.MouseEnter += new EventHandler(QCOM_ReadoutDisplayUnitGraphButtonMouseEntered);
					displayGraphButton.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutDisplayDataGraphButtonArray[unitNumber] = displayGraphButton;
				
					Label pressureFrequencyLabel;
					pressureFrequencyLabel = new Label();
					pressureFrequencyLabel.Text = "Pres Frequency";
					if (pressureFrequencyLabel != null)
					{
					if (pressureUnitsLabel != null)
					{
					// The frequency row begins 20 pixels below the units labels; with the heights
					// above that is 78 + 20 = y 98.
					pressureFrequencyLabel.Location = new Point(pressureUnitsLabel.Left, pressureUnitsLabel.Bottom + 20);
					pressureFrequencyLabel.BackColor = Color.Transparent;
					}
					}
					pressureFrequencyLabel.Size = new Size(pressureLabel.Width, 14);
					pressureFrequencyLabel.TextAlign = ContentAlignment.MiddleCenter;
					pressureFrequencyLabel.MouseEnter += new EventHandler(QCOM_ReadoutPressureFrequencyMouseEntered);
					pressureFrequencyLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutPressureFrequencyTitleLabelArray[unitNumber] = pressureFrequencyLabel;
				
					TextBox pressureFrequencyTextBox;
					pressureFrequencyTextBox = new TextBox();
					// Uses the same 4-pixel gap under its title as the pressure box, and takes
					// that box's size.
					pressureFrequencyTextBox.Location = new Point(pressureFrequencyLabel.Left, pressureFrequencyLabel.Bottom + 4);
					pressureFrequencyTextBox.Size = pressureTextBox.Size;
					pressureFrequencyTextBox.Multiline = false;
					pressureFrequencyTextBox.AcceptsReturn = false;
					pressureFrequencyTextBox.AcceptsTab = false;
					pressureFrequencyTextBox.WordWrap = false;
					pressureFrequencyTextBox.ReadOnly = true;
					pressureFrequencyTextBox.TabStop = false;
					pressureFrequencyTextBox.TextAlign = HorizontalAlignment.Center;
					pressureFrequencyTextBox.MouseEnter += new EventHandler(QCOM_ReadoutPressureFrequencyMouseEntered);
					pressureFrequencyTextBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutPressureFrequencyBoxArray[unitNumber] = pressureFrequencyTextBox;
				
					Label pressureHzLabel;
					pressureHzLabel = new Label();
					pressureHzLabel.Text = "Hz";
					if (pressureHzLabel != null)
					{
					if (pressureFrequencyTextBox != null)
					{
					// With a 20-pixel box starting at y 116 this label lands at y 138 and ends at
					// 152, inside the 165-pixel group box.
					pressureHzLabel.Location = new Point(pressureFrequencyTextBox.Left, pressureFrequencyTextBox.Bottom + 2);
					pressureHzLabel.BackColor = Color.Transparent;
					}
					}
					pressureHzLabel.Size = new Size(pressureFrequencyTextBox.Width, 14);
					pressureHzLabel.TextAlign = ContentAlignment.MiddleCenter;
					pressureHzLabel.MouseEnter += new EventHandler(QCOM_ReadoutPressureFrequencyMouseEntered);
					pressureHzLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutPressureFrequencyUnitsLabelArray[unitNumber] = pressureHzLabel;
				
					Label temperatureFrequencyLabel;
					temperatureFrequencyLabel = new Label();
					temperatureFrequencyLabel.Text = "Temp Frequency";
					// Same 15-pixel column step as the row above, so it lines up under the
					// temperature column at x 120.
					temperatureFrequencyLabel.Location = new Point(pressureFrequencyLabel.Right + 15, pressureFrequencyLabel.Top);
					temperatureFrequencyLabel.Size = pressureFrequencyLabel.Size;
					temperatureFrequencyLabel.BackColor = Color.Transparent;
					temperatureFrequencyLabel.TextAlign = ContentAlignment.MiddleCenter;
					temperatureFrequencyLabel.MouseEnter += new EventHandler(QCOM_ReadoutTemperatureFrequencyMouseEntered);
					temperatureFrequencyLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutTemperatureFrequencyTitleLabelArray[unitNumber] = temperatureFrequencyLabel;
				
					TextBox temperatureFrequencyTextBox;
					temperatureFrequencyTextBox = new TextBox();
					temperatureFrequencyTextBox.Location = new Point(temperatureFrequencyLabel.Left, pressureFrequencyTextBox.Top);
					temperatureFrequencyTextBox.Size = pressureFrequencyTextBox.Size;
					temperatureFrequencyTextBox.Multiline = false;
					temperatureFrequencyTextBox.AcceptsReturn = false;
					temperatureFrequencyTextBox.AcceptsTab = false;
					temperatureFrequencyTextBox.WordWrap = false;
					temperatureFrequencyTextBox.ReadOnly = true;
					temperatureFrequencyTextBox.TabStop = false;
					temperatureFrequencyTextBox.TextAlign = HorizontalAlignment.Center;
					temperatureFrequencyTextBox.MouseEnter += new EventHandler(QCOM_ReadoutTemperatureFrequencyMouseEntered);
					temperatureFrequencyTextBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutTemperatureFrequencyBoxArray[unitNumber] = temperatureFrequencyTextBox;
				
					Label temperatureHzLabel;
					temperatureHzLabel = new Label();
					// Copies the text from the pressure Hz label once, at build time; changing
					// that label's text before this line changes both, changing it later does not.
					temperatureHzLabel.Text = pressureHzLabel.Text;
					if (temperatureHzLabel != null)
					{
					if (temperatureFrequencyTextBox != null)
					{
					temperatureHzLabel.Location = new Point(temperatureFrequencyTextBox.Left, temperatureFrequencyTextBox.Bottom + 2);
					temperatureHzLabel.BackColor = Color.Transparent;
					}
					}
					temperatureHzLabel.Size = new Size(temperatureFrequencyTextBox.Width, 14);
					temperatureHzLabel.TextAlign = ContentAlignment.MiddleCenter;
					temperatureHzLabel.MouseEnter += new EventHandler(QCOM_ReadoutTemperatureFrequencyMouseEntered);
					temperatureHzLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutTemperatureFrequencyUnitsLabelArray[unitNumber] = temperatureHzLabel;
				
					Label voltLabel;
					voltLabel = new Label();
					voltLabel.Text = "Voltage";
					// Starts at 120 + 90 + 15 = 225, under the logging buttons, and is narrower
					// (50 pixels) than the frequency titles.
					voltLabel.Location = new Point(temperatureFrequencyLabel.Right + 15, temperatureFrequencyLabel.Top);
					voltLabel.Size = new Size(50, 14);
					voltLabel.BackColor = Color.Transparent;
					voltLabel.MouseEnter += new EventHandler(QCOM_ReadoutTransducerVoltageAreaMouseEntered);
					voltLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutVoltageTitleLabelArray[unitNumber] = voltLabel;
				
					TextBox voltTextBox;
					voltTextBox = new TextBox();
					voltTextBox.Location = new Point(voltLabel.Left, temperatureFrequencyTextBox.Top);
					// Narrower than the other value boxes, at 40 pixels, with a lavender
					// background that sets the voltage and current values apart.
					voltTextBox.Size = new Size(40, 20);
					voltTextBox.BackColor = Color.Lavender; 
					voltTextBox.Multiline = false;
					voltTextBox.AcceptsReturn = false;
					voltTextBox.AcceptsTab = false;
					voltTextBox.WordWrap = false;
					voltTextBox.ReadOnly = true;
					voltTextBox.TabStop = false;
					voltTextBox.TextAlign = HorizontalAlignment.Center;
					voltTextBox.MouseEnter += new EventHandler(QCOM_ReadoutTransducerVoltageAreaMouseEntered);
					voltTextBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutVoltageBoxArray[unitNumber] = voltTextBox;
				
					Label voltUnitLabel;
					voltUnitLabel = new Label();
					voltUnitLabel.Text = "V";
					if (voltUnitLabel != null)
					{
					if (voltTextBox != null)
					{
					voltUnitLabel.Location = new Point(voltTextBox.Left, voltTextBox.Bottom + 2);
					voltUnitLabel.BackColor = Color.Transparent;
					}
					}
					voltUnitLabel.Size = new Size(voltTextBox.Width, 14);
					voltUnitLabel.TextAlign = ContentAlignment.MiddleCenter;
					voltUnitLabel.MouseEnter += new EventHandler(QCOM_ReadoutTransducerVoltageAreaMouseEntered);
					voltUnitLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutVoltageUnitsLabelArray[unitNumber] = voltUnitLabel;
				
					Label amperageLabel;
					amperageLabel = new Label();
					amperageLabel.Text = "Current";
					// Next to the voltage title: 225 + 50 + 15 gives x 290.
					amperageLabel.Location = new Point(voltLabel.Right + 15, voltLabel.Top);
					amperageLabel.Size = voltLabel.Size;
					amperageLabel.BackColor = Color.Transparent;
					amperageLabel.MouseEnter += new EventHandler(QCOM_ReadoutTransducerAmperageAreaMouseEntered);
					amperageLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutAmperageTitleLabelArray[unitNumber] = amperageLabel;
				
					TextBox amperageTextBox;
					amperageTextBox = new TextBox();
					amperageTextBox.Location = new Point(amperageLabel.Left, voltTextBox.Top);
					amperageTextBox.Size = voltTextBox.Size;
					amperageTextBox.BackColor = Color.Lavender;
					amperageTextBox.Multiline = false;
					amperageTextBox.AcceptsReturn = false;
					amperageTextBox.AcceptsTab = false;
					amperageTextBox.WordWrap = false;
					amperageTextBox.ReadOnly = true;
					amperageTextBox.TabStop = false;
					amperageTextBox.TextAlign = HorizontalAlignment.Center;
					amperageTextBox.MouseEnter += new EventHandler(QCOM_ReadoutTransducerAmperageAreaMouseEntered);
					amperageTextBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutAmperageBoxArray[unitNumber] = amperageTextBox;
				
					Label amperageUnitsLabel;
					amperageUnitsLabel = new Label();
					// Starts with the first entry of the amperage units array, which therefore
					// needs at least one element when this runs.
					amperageUnitsLabel.Text = QCOM_AmperageUnitsStringArray[0];
					amperageUnitsLabel.Location = new Point(amperageTextBox.Left, amperageTextBox.Bottom + 2);
					// Borrows the voltage units label's 40 by 14 size so both units labels match
					// their 40-pixel boxes.
					amperageUnitsLabel.Size = voltUnitLabel.Size;
					amperageUnitsLabel.BackColor = Color.Transparent;
					amperageUnitsLabel.TextAlign = ContentAlignment.MiddleCenter;
					amperageUnitsLabel.MouseEnter += new EventHandler(QCOM_ReadoutTransducerAmperageAreaMouseEntered);
					amperageUnitsLabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutAmperageUnitsLabelArray[unitNumber] = amperageUnitsLabel;
				
					Label firmwarelabel;
					firmwarelabel = new Label();
					firmwarelabel.Tag = unitNumber;
					// Anchored from the group box's right side: 850 - 290 = 560, and with width
					// 280 its right edge is at 840, 10 pixels inside the box. No text is set on it
					// here.
					firmwarelabel.Location = new Point(unitReadoutGroupBox.Width - 290, 12);
					firmwarelabel.Size = new Size(280, 14);
					firmwarelabel.BackColor = Color.Transparent;
					// Right-aligned text keeps the firmware text against the right edge whatever
					// its length.
					firmwarelabel.TextAlign = ContentAlignment.MiddleRight;
					firmwarelabel.MouseEnter += new EventHandler(QCOM_ReadoutFirmwareInfoLabelMouseEntered);
					firmwarelabel.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutFirmwareInfoLabelArray[unitNumber] = firmwarelabel;
				
					CheckBox showBothCheck;
					showBothCheck = new CheckBox();
					showBothCheck.Text = "Display frequencies for this transducer";
					// 850 - 230 = 620, so with width 220 the check box also ends at x 840; it sits
					// 4 pixels below the firmware label, at y 30.
					showBothCheck.Location = new Point(unitReadoutGroupBox.Width - 230, firmwarelabel.Bottom + 4);
					showBothCheck.Size = new Size(220, 16);
					if (showBothCheck != null)
					{
					showBothCheck.Tag = unitNumber;
					showBothCheck.BackColor = Color.Transparent;
					showBothCheck.Cursor = Cursors.Hand;
					}
					// Click, not CheckedChanged, is hooked, so the handler runs on user clicks;
					// setting Checked from code does not raise Click.
					showBothCheck.Click += new EventHandler(QCOM_ReadoutDisplayUnitFrequenciesChecked);
					showBothCheck.MouseEnter += new EventHandler(QCOM_ReadoutDisplayUnitFrequenciesCheckMouseEntered);
					showBothCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutDisplayFrequenciesCheckArray[unitNumber] = showBothCheck;
				
					CheckBox VICheck;
					VICheck = new CheckBox();
					VICheck.Text = "Display voltage and current values";
					if (VICheck != null)
					{
					if (showBothCheck != null)
					{
					// Each check box is stacked 4 pixels under the one above with the same 220 by
					// 16 size, giving y 50 here and y 70 for the next.
					VICheck.Location = new Point(showBothCheck.Left, showBothCheck.Bottom + 4);
					VICheck.BackColor = Color.Transparent;
					VICheck.Size = showBothCheck.Size;
					}
					VICheck.Tag = unitNumber;
					VICheck.BackColor = Color.Transparent;
					VICheck.Cursor = Cursors.Hand;
					}
					VICheck.Click += new EventHandler(QCOM_ReadoutDisplayUnitVIValuesChecked);
					VICheck.MouseEnter += new EventHandler(QCOM_ReadoutDisplayUnitVIValuesCheckMouseEntered);
					VICheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutDisplayVIValuesCheckArray[unitNumber] = VICheck;
				
					CheckBox includeCheck;
					includeCheck = new CheckBox();
					includeCheck.Text = "Include this unit in sampling / logging";
					if (includeCheck != null)
					{
					if (VICheck != null)
					{
					includeCheck.Location = new Point(VICheck.Left, VICheck.Bottom + 4);
					includeCheck.BackColor = Color.Transparent;
					includeCheck.Size = VICheck.Size;
					}
					includeCheck.Tag = unitNumber;
					includeCheck.BackColor = Color.Transparent;
					includeCheck.Cursor = Cursors.Hand;
					}
					// Like the other two check boxes, its starting Checked state is left at the
					// default here.
					includeCheck.Click += new EventHandler(QCOM_ReadoutIncludeUnitInSamplingChecked);
					includeCheck.MouseEnter += new EventHandler(QCOM_ReadoutIncludeUnitInSamplingCheckMouseEntered);
					includeCheck.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
					readoutIncludeInSamplingCheckArray[unitNumber] = includeCheck;

				// All controls are parented only after every position has been computed; their
				// coordinates are taken relative to the group box from here on.
				Button[] buttons = new Button[4] {startStopLoggingButton, clearLogButton, startStopSamplingButton, displayGraphButton};
				unitReadoutGroupBox.Controls.AddRange(buttons);

				TextBox[] textboxs = new TextBox[6] {pressureTextBox, temperatureTextBox, pressureFrequencyTextBox, temperatureFrequencyTextBox, voltTextBox, amperageTextBox};
				unitReadoutGroupBox.Controls.AddRange(textboxs);

				// The initializer must hold exactly 13 labels to match the declared length, or the
				// code does not compile.
				Label[] labels = new Label[13] {pressureUnitsLabel, temperatureUnitsLabel, pressureHzLabel,
					temperatureHzLabel,
					pressureLabel, temperatureLabel, pressureFrequencyLabel, temperatureFrequencyLabel,
					firmwarelabel, voltLabel, voltUnitLabel, amperageLabel, amperageUnitsLabel};
				unitReadoutGroupBox.Controls.AddRange(labels);

				CheckBox[] checkboxes = new CheckBox[3] {showBothCheck, VICheck, includeCheck};
				unitReadoutGroupBox.Controls.AddRange(checkboxes);

				// Stored last, so this entry is set only after all children have been added to the
				// group box.
				readoutGroupBoxArray[unitNumber] = unitReadoutGroupBox;

			}
			// Runs whether or not a unit was given, so a null unit still logs the conclusion but
			// no entry line.
			QCOM_RecordEvent((QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled), "{0} concluded", new object[] {"QCOM_ConstructUnitReadoutGroupBox"});
			return;
		}//-------------------------------------------------------------
	}
//========================================================================
