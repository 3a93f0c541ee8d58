/*
 * Runs the periodic sampling of the transducer units and builds and updates the general readout
 * controls. Building the group box creates the controls, derives the general display flags from
 * the unit flags, copies the flags and the sampling interval into the controls, and hooks the
 * one-second tick. Starting a unit sets its sampling bit and, for the first unit, the general
 * sampling bit and the sampling timer. Stopping the last unit clears both and stops the timer. On
 * each sampling tick, every sampling unit is read through the QD_ device calls, then shown and
 * logged. A one-second tick counts the time sampled and ends all sampling at the time limit. The
 * state shared between methods is the flags word of QCOM_GeneralInfo and of each UnitInfo, plus
 * the globals in Module1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: sampling and the readout
public unsafe partial class QCOM_GUIClass : Form
{
	//	pressure units, in the order of QCOM_PressureUnitsStringArray, per psi
	private static readonly double[] QCOM_PressureUnitsPerPSIArray =
		{ 1.0, 0.068045964, 0.0689475729, 68.9475729, 6.89475729, 0.00689475729, 51.7149326, 2.03602088 };

	//	the sampling intervals allowed in milliseconds, seconds, minutes and hours, and the milliseconds in one of each
	private static readonly uint[] QCOM_SamplingIntervalMinimumArray = { 100, 1, 1, 1 };
	/// <summary>
	/// The largest allowed interval in each of the four units: 60000 ms, 3600 s, 1440 min and 24 h.
	/// Each works out to at most one day, so interval × milliseconds-per-unit stays below
	/// int.MaxValue when it is cast for the timer.
	/// </summary>
	private static readonly uint[] QCOM_SamplingIntervalMaximumArray = { 60000, 3600, 1440, 24 };
	/// <summary>
	/// Used to convert an interval to timer milliseconds; for example, 5 in minutes (offset 2)
	/// gives 5 × 60000 = 300000 ms.
	/// </summary>
	private static readonly uint[] QCOM_MillisecondsPerIntervalUnitArray = { 1, 1000, 60000, 3600000 };

	//	the seconds sampled since the sampling started, paused time left out
	private uint QCOM_ContinuousSamplingSeconds;

	/// <summary>
	/// Converts the unit's last stored psi value into the requested units. It does not read the
	/// device. For an invalid unit or an out-of-range units index it raises a modal error and
	/// returns 0.0.
	/// </summary>
	private double QCOM_GetPressureValue(UnitInfo unit, int units)
	{
		double pressureValue = 0.0;
		string functionName = "QCOM_GetPressureValue";

		QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);
		// A unit is used only when bit 0x1 of its flags is set; without that bit it is reported as
		// an invalid unit pointer.
		if ((unit != null) && ((unit.flags & 1u) == 1u))
		{
			// The bound is the length of the factor table, so a units index is valid only if it
			// has a factor.
			if ((units >= 0) && (units < QCOM_PressureUnitsPerPSIArray.Length))
			{
				// For example, 10 psi with a factor of 68.9475729 gives 689.475729 in those units.
				pressureValue = unit.pressureValuePSI * QCOM_PressureUnitsPerPSIArray[units];
				QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "    {0}({1:D}) : Pressure = {2:F4} {3}", functionName, unit.unitNumber, pressureValue, QCOM_PressureUnitsStringArray[units]);
			}
			else
			{
				QCOM_RecordAndModalErrorEvent("{0}({1:D}) :\nEncountered invalid pressure units {2:D}", functionName, unit.unitNumber, units);
			}
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} concluded, returning {1:F4}", functionName, pressureValue);
		return pressureValue;
	}

	//	builds the general readout group box on the top of the Readout tab page
	private void QCOM_ConstructGeneralReadoutGroupBox(TabPage tabPage)
	{
		string functionName = "QCOM_ConstructGeneralReadoutGroupBox";

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);

		GroupBox readoutGBox = new GroupBox();
		readoutGBox.Text = "Readout for All Units";
		readoutGBox.Location = new Point(25, 6);
		readoutGBox.Size = new Size(850, 170);
		readoutGBox.ForeColor = Color.Black;
		readoutGBox.BackColor = Color.Transparent;
		tabPage.Controls.Add(readoutGBox);

		// Shared setup for every control in the group box: text, position and size, and a
		// transparent background for labels, button-like controls and panels so the tab page shows
		// through. An optional hover handler is paired with the common exit handler. The helper
		// adds the control to its parent and returns it with its own type, so callers can go on to
		// set type-specific properties.
		T NewControl<T>(T control, Control parent, string text, int left, int top, int width, int height, EventHandler mouseEnterHandler) where T : Control
		{
			control.Text = text;
			control.Location = new Point(left, top);
			control.Size = new Size(width, height);
			// ButtonBase covers buttons, check boxes and radio buttons alike.
			if ((control is Label) || (control is ButtonBase) || (control is Panel))
				control.BackColor = Color.Transparent;
			// Passing null leaves the control without hover handlers, as for the two grouping
			// panels.
			if (mouseEnterHandler != null)
			{
				control.MouseEnter += mouseEnterHandler;
				control.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
			}
			parent.Controls.Add(control);
			return control;
		}

		Button NewButton(string text, int top, int height, EventHandler clickHandler, EventHandler mouseEnterHandler)
		{
			// The four action buttons share column 15 and width 120; only their top and height
			// differ.
			Button button = NewControl(new Button(), readoutGBox, text, 15, top, 120, height, mouseEnterHandler);
			button.BackgroundImage = sandBackground;
			button.Cursor = Cursors.Hand;
			button.Click += clickHandler;
			return button;
		}

		//	radio buttons are grouped by the panel that holds them
		RadioButton NewRadio(Control parent, string text, int left, int top, int width, EventHandler clickHandler, EventHandler mouseEnterHandler)
		{
			RadioButton radio = NewControl(new RadioButton(), parent, text, left, top, width, 18, mouseEnterHandler);
			radio.Cursor = Cursors.Hand;
			radio.Click += clickHandler;
			return radio;
		}

		CheckBox NewCheck(string text, int left, int top, int width, EventHandler clickHandler, EventHandler mouseEnterHandler)
		{
			CheckBox check = NewControl(new CheckBox(), readoutGBox, text, left, top, width, 18, mouseEnterHandler);
			check.Cursor = Cursors.Hand;
			check.Click += clickHandler;
			return check;
		}

		// Both units combo boxes sit on row 42 with width 65. DropDownList allows only listed
		// units. SelectedIndex is set before the selection handler is attached, so the initial
		// choice does not trigger it. selectedUnits must be a valid index into unitsStrings or the
		// assignment throws.
		ComboBox NewUnitsCombo(string[] unitsStrings, int selectedUnits, int left, EventHandler selectionHandler, KeyEventHandler enterKeyHandler, EventHandler mouseEnterHandler)
		{
			ComboBox combo = NewControl(new ComboBox(), readoutGBox, "", left, 42, 65, 20, mouseEnterHandler);
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.Items.AddRange(unitsStrings);
			combo.SelectedIndex = selectedUnits;
			combo.SelectedIndexChanged += selectionHandler;
			combo.KeyDown += enterKeyHandler;
			return combo;
		}

		//	the sampling, logging and pause buttons
		readoutStartStopAllSamplingButton = NewButton("Start All Sampling", 18, 25, QCOM_StartStopSamplingButtonClicked, QCOM_ReadoutStartStopSamplingButtonMouseEntered);
		readoutStartStopAllLoggingButton = NewButton("Start All Logging", 48, 25, QCOM_LogAllStartStopButtonClicked, QCOM_ReadoutStartStopLoggingAllButtonMouseEntered);
		readoutClearAllLogsButton = NewButton("Clear All Data Logs", 78, 25, QCOM_ClearAllDataLogsButtonClicked, QCOM_ReadoutClearAllLogsButtonMouseEntered);
		readoutPauseResumeButton = NewButton("Pause\nOperations", 108, 40, QCOM_PauseResumeButtonClicked, QCOM_PauseResumeButtonMouseEntered);

		//	the sampling interval, its units and its range
		NewControl(new Label(), readoutGBox, "Sampling interval", 150, 23, 105, 16, QCOM_ReadoutSamplingIntervalMouseEntered);
		readoutSamplingIntervalBox = NewControl(new TextBox(), readoutGBox, "", 257, 20, 50, 20, QCOM_ReadoutSamplingIntervalMouseEntered);
		readoutSamplingIntervalBox.TextAlign = HorizontalAlignment.Right;
		readoutSamplingIntervalBox.Validating += new CancelEventHandler(QCOM_ValidateSamplingIntervalValue);
		readoutIntervalUnitsLabel = NewControl(new Label(), readoutGBox, "", 309, 23, 35, 16, QCOM_ReadoutSamplingIntervalMouseEntered);
		readoutIntervalRangeLabel = NewControl(new Label(), readoutGBox, "", 346, 23, 110, 16, QCOM_ReadoutSamplingIntervalMouseEntered);
		// Keeping the interval radios in their own panel makes them a group apart from the
		// display-units radios, so checking one group does not uncheck the other.
		Panel intervalUnitsPanel = NewControl(new Panel(), readoutGBox, "", 150, 44, 300, 20, null);
		readoutMillisecondsRadio = NewRadio(intervalUnitsPanel, "Milliseconds", 0, 0, 90, QCOM_SamplingMillisecondsRadioSelected, QCOM_ReadoutSamplingIntervalMouseEntered);
		readoutSecondsRadio = NewRadio(intervalUnitsPanel, "Seconds", 92, 0, 70, QCOM_SamplingSecondsRadioSelected, QCOM_ReadoutSamplingIntervalMouseEntered);
		readoutMinutesRadio = NewRadio(intervalUnitsPanel, "Minutes", 164, 0, 68, QCOM_SamplingMinutesRadioSelected, QCOM_ReadoutSamplingIntervalMouseEntered);
		readoutHoursRadio = NewRadio(intervalUnitsPanel, "Hours", 234, 0, 60, QCOM_SamplingHoursRadioSelected, QCOM_ReadoutSamplingIntervalMouseEntered);

		//	the number of decimals of pressure and temperature
		readoutPrecisionLabel = NewControl(new Label(), readoutGBox, "Precision", 150, 75, 55, 16, QCOM_ReadoutPrecisionNumericMouseEntered);
		// Minimum and Maximum are set before Value because NumericUpDown throws on a Value outside
		// its range. The handlers are hooked after Value, so the initial value raises no change.
		readoutPrecisionNumeric = NewControl(new NumericUpDown(), readoutGBox, "", 207, 72, 40, 20, QCOM_ReadoutPrecisionNumericMouseEntered);
		readoutPrecisionNumeric.Minimum = 0;
		readoutPrecisionNumeric.Maximum = 7;
		readoutPrecisionNumeric.Value = Module1.QCOM_CurrentPrecision;
		readoutPrecisionNumeric.Cursor = Cursors.Hand;
		readoutPrecisionNumeric.ValueChanged += new EventHandler(QCOM_PrecisionUpDownClicked);
		readoutPrecisionNumeric.MouseDoubleClick += new MouseEventHandler(QCOM_PrecisionUpDownDoubleClicked);

		//	the limit on the sampling time and the time sampled
		readoutRunSamplingTimedCheck = NewCheck("Limit the sampling time", 150, 98, 200, QCOM_ReadoutLimitSamplingTimeChecked, QCOM_ReadoutLimitSamplingTimeCheckMouseEntered);
		readoutLimitSamplingTimeLabel = NewControl(new Label(), readoutGBox, "Run for", 150, 123, 45, 16, QCOM_ReadoutLimitSamplingTimeAreaMouseEntered);
		// The Tag keeps the last valid limit in minutes as a boxed uint. The tick handler unboxes
		// it with (uint), so anything stored there must stay a uint, as the validator stores it.
		readoutLimitSamplingTimeBox = NewControl(new TextBox(), readoutGBox, "60", 197, 120, 50, 20, QCOM_ReadoutLimitSamplingTimeAreaMouseEntered);
		readoutLimitSamplingTimeBox.TextAlign = HorizontalAlignment.Right;
		readoutLimitSamplingTimeBox.Tag = 60u;
		readoutLimitSamplingTimeBox.Validating += new CancelEventHandler(QCOM_ValidateSamplingTimeLimitValue);
		readoutLimitSamplingTimeMinutesLabel = NewControl(new Label(), readoutGBox, "minutes", 250, 123, 45, 16, QCOM_ReadoutLimitSamplingTimeAreaMouseEntered);
		readoutLimitSamplingTimeMinutesRemainingLabel = NewControl(new Label(), readoutGBox, "", 297, 123, 150, 16, QCOM_ReadoutLimitSamplingTimeAreaMouseEntered);
		readoutContinuousSamplingTimeLabel = NewControl(new Label(), readoutGBox, "", 150, 146, 300, 16, QCOM_ReadoutContinuousSamplingTimeLabelMouseEntered);

		//	the units of the readout: default, alternate (chosen in the combo boxes) or counts
		Panel displayUnitsPanel = NewControl(new Panel(), readoutGBox, "", 470, 18, 115, 70, null);
		readoutDefaultPressureTemperatureRadio = NewRadio(displayUnitsPanel, "Default units", 0, 2, 110, QCOM_ReadoutDefaultPressureTemperatureRadioSelected, QCOM_ReadoutDefaultPressureTemperatureRadioMouseEntered);
		readoutAlternatePressureTemperatureRadio = NewRadio(displayUnitsPanel, "Alternate units", 0, 25, 110, QCOM_ReadoutAlternatePressureTemperatureRadioSelected, QCOM_ReadoutAlternatePressureTemperatureRadioMouseEntered);
		readoutCountsRadio = NewRadio(displayUnitsPanel, "Counts", 0, 48, 110, QCOM_ReadoutCountsRadioSelected, QCOM_ReadoutCountsRadioMouseEntered);
		// Fixed label naming the default units. It is built once from the default indexes, so
		// later changes to the defaults do not show here.
		NewControl(new Label(), readoutGBox, String.Format("({0}, {1})", QCOM_PressureUnitsStringArray[Module1.QCOM_DefaultPressureUnits], QCOM_TemperatureUnitsStringArray[Module1.QCOM_DefaultTemperatureUnits]), 590, 23, 100, 16, QCOM_ReadoutDefaultPressureTemperatureRadioMouseEntered);
		readoutAlternatePressureUnitsCombo = NewUnitsCombo(QCOM_PressureUnitsStringArray, Module1.QCOM_AlternatePressureUnits, 590,
			QCOM_ReadoutAlternatePressureUnitsComboProcessSelection, QCOM_ReadoutAlternatePressureUnitsComboProcessEnterKey, QCOM_ReadoutAlternatePressureUnitsAreaMouseEntered);
		readoutAlternateTemperatureUnitsCombo = NewUnitsCombo(QCOM_TemperatureUnitsStringArray, Module1.QCOM_AlternateTemperatureUnits, 660,
			QCOM_ReadoutAlternateTemperatureUnitsComboProcessSelection, QCOM_ReadoutAlternateTemperatureUnitsComboProcessEnterKey, QCOM_ReadoutAlternateTemperatureUnitsAreaMouseEntered);
		readoutHexCheck = NewCheck("Hexadecimal", 590, 66, 120, QCOM_ReadoutHexCountsChecked, QCOM_ReadoutHexCheckMouseEntered);

		//	the displays and the sampling of all units
		readoutDisplayAllFrequenciesCheck = NewCheck("Display frequencies for all transducers", 470, 96, 370, QCOM_ReadoutDisplayAllFrequenciesChecked, QCOM_ReadoutDisplayAllFrequenciesCheckMouseEntered);
		readoutDisplayAllVIValuesCheck = NewCheck("Display voltage and current values for all transducers", 470, 119, 370, QCOM_ReadoutDisplayAllVIValuesChecked, QCOM_ReadoutDisplayAllVIValuesCheckMouseEntered);
		readoutIncludeAllInSamplingCheck = NewCheck("Include all units in sampling / logging", 470, 142, 370, QCOM_ReadoutIncludeAllInSamplingChecked, QCOM_ReadoutIncludeAllInSamplingCheckMouseEntered);

		//	a general flag is set when every unit has its unit flag
		uint[] generalFlags = { 0x00002000, 0x00020000, 0x00040000, 0x00100000, 0x00200000 };
		uint[] unitFlags = { 0x00000800, 0x00010000, 0x00020000, 0x00080000, 0x00100000 };
		for (int flagNumber = 0; flagNumber < generalFlags.Length; flagNumber++)
		{
			if ((Module1.QCOM_CurrentNumberOfUnits != 0) && QCOM_EveryUnitHasFlag(0, unitFlags[flagNumber]))
				QCOM_GeneralInfo.flags |= generalFlags[flagNumber];
			else
				QCOM_GeneralInfo.flags &= ~generalFlags[flagNumber];
		}
		// These run only after every control exists, because they write into them. Reflecting the
		// interval can also clamp the stored interval and sets the sampling timer's period.
		QCOM_ReadoutReflectGeneralFlags();
		QCOM_ReadoutReflectSamplingInterval();
		// The handler counts seconds only while sampling is on and not paused, so it can be
		// attached before any sampling starts.
		oneSecondTimer.Tick += new EventHandler(QCOM_ReadoutSamplingTimeElapsed);

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	//	reflects the general flags in the general readout controls
	private void QCOM_ReadoutReflectGeneralFlags()
	{
		// General bit 0x80 turns on the sampling time limit; it both checks the box and shows or
		// hides the limit controls.
		bool timed = ((QCOM_GeneralInfo.flags & 0x00000080) != 0);

		// 0x000A0000 is the counts bit (0x00020000) together with the alternate-units bit
		// (0x00080000); default units are shown only when neither is set.
		readoutDefaultPressureTemperatureRadio.Checked = ((QCOM_GeneralInfo.flags & 0x000A0000) == 0);
		readoutAlternatePressureTemperatureRadio.Checked = ((QCOM_GeneralInfo.flags & 0x00080000) != 0);
		readoutCountsRadio.Checked = ((QCOM_GeneralInfo.flags & 0x00020000) != 0);
		readoutHexCheck.Checked = ((QCOM_GeneralInfo.flags & 0x00040000) != 0);
		readoutDisplayAllFrequenciesCheck.Checked = ((QCOM_GeneralInfo.flags & 0x00100000) != 0);
		readoutDisplayAllVIValuesCheck.Checked = ((QCOM_GeneralInfo.flags & 0x00200000) != 0);
		readoutIncludeAllInSamplingCheck.Checked = ((QCOM_GeneralInfo.flags & 0x00002000) != 0);
		readoutRunSamplingTimedCheck.Checked = timed;
		readoutLimitSamplingTimeLabel.Visible = timed;
		readoutLimitSamplingTimeBox.Visible = timed;
		readoutLimitSamplingTimeMinutesLabel.Visible = timed;
		readoutLimitSamplingTimeMinutesRemainingLabel.Visible = timed;
		// General bit 0x10000000 marks operations as paused, and the button then offers to resume
		// them.
		readoutPauseResumeButton.Text = ((QCOM_GeneralInfo.flags & 0x10000000) != 0) ? "Resume\nOperations" : "Pause\nOperations";
	}

	//	reflects the sampling interval and its units, brought within the range of the units, in the readout and the timer
	private void QCOM_ReadoutReflectSamplingInterval()
	{
		// Clamps the stored interval into the range of its units. For example, 1000 with the
		// offset at 3 (hours) becomes min(max(1000, 1), 24) = 24, and that change is logged and
		// stored. The offset has to be 0 through 3 to index the range tables.
		uint intervalUnits = Module1.QCOM_CurrentIntervalUnitsOffset;
		uint interval = Math.Min(Math.Max(Module1.QCOM_CurrentSamplingInterval, QCOM_SamplingIntervalMinimumArray[intervalUnits]), QCOM_SamplingIntervalMaximumArray[intervalUnits]);

		if (interval != Module1.QCOM_CurrentSamplingInterval)
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"    Sampling interval {0:D} out of range, set to {1:D} {2}", Module1.QCOM_CurrentSamplingInterval, interval, QCOM_IntervalUnitsStringArray[intervalUnits]);
			Module1.QCOM_CurrentSamplingInterval = interval;
		}
		readoutSamplingIntervalBox.Text = String.Format("{0:D}", interval);
		readoutIntervalUnitsLabel.Text = QCOM_IntervalUnitsStringArray[intervalUnits];
		readoutIntervalRangeLabel.Text = String.Format("({0:D} - {1:D})", QCOM_SamplingIntervalMinimumArray[intervalUnits], QCOM_SamplingIntervalMaximumArray[intervalUnits]);
		readoutMillisecondsRadio.Checked = (intervalUnits == 0);
		readoutSecondsRadio.Checked = (intervalUnits == 1);
		readoutMinutesRadio.Checked = (intervalUnits == 2);
		readoutHoursRadio.Checked = (intervalUnits == 3);
		// For example, 24 hours gives 24 × 3600000 = 86400000 ms.
		samplingTimer.Interval = (int) (interval * QCOM_MillisecondsPerIntervalUnitArray[intervalUnits]);
	}

	//	reflects the unit flags in the unit's readout: its units, its checks, and its frequencies and voltage and current when shown
	private void QCOM_ReadoutReflectUnitFlags(UnitInfo unit)
	{
		// unitNumber indexes all of the per-unit readout control arrays, so those arrays must hold
		// an entry for it.
		uint unitNumber = unit.unitNumber;
		// Unit bit 0x00010000 shows counts in place of the current pressure and temperature units.
		bool counts = ((unit.flags & 0x00010000) != 0);

		readoutPressureUnitsLabelArray[unitNumber].Text = counts ? "Counts" : QCOM_PressureUnitsStringArray[Module1.QCOM_CurrentPressureUnits];
		readoutTemperatureUnitsLabelArray[unitNumber].Text = counts ? "Counts" : QCOM_TemperatureUnitsStringArray[Module1.QCOM_CurrentTemperatureUnits];
		readoutDisplayFrequenciesCheckArray[unitNumber].Checked = ((unit.flags & 0x00080000) != 0);
		readoutDisplayVIValuesCheckArray[unitNumber].Checked = ((unit.flags & 0x00100000) != 0);
		readoutIncludeInSamplingCheckArray[unitNumber].Checked = ((unit.flags & 0x00000800) != 0);
		// The frequency controls follow unit bit 0x00080000, and the voltage and current controls
		// below follow unit bit 0x00100000.
		foreach (Control control in new Control[] { readoutPressureFrequencyTitleLabelArray[unitNumber], readoutPressureFrequencyBoxArray[unitNumber], readoutPressureFrequencyUnitsLabelArray[unitNumber],
			readoutTemperatureFrequencyTitleLabelArray[unitNumber], readoutTemperatureFrequencyBoxArray[unitNumber], readoutTemperatureFrequencyUnitsLabelArray[unitNumber] })
			control.Visible = ((unit.flags & 0x00080000) != 0);
		foreach (Control control in new Control[] { readoutVoltageTitleLabelArray[unitNumber], readoutVoltageBoxArray[unitNumber], readoutVoltageUnitsLabelArray[unitNumber],
			readoutAmperageTitleLabelArray[unitNumber], readoutAmperageBoxArray[unitNumber], readoutAmperageUnitsLabelArray[unitNumber] })
			control.Visible = ((unit.flags & 0x00100000) != 0);
	}

	//	the readout shows counts (in decimal or hex, as the hex flags say), the alternate units or the default units
	private void QCOM_ReadoutSetDisplayFlags(uint generalFlag)
	{
		// Clears both the counts and the alternate bits and then sets generalFlag. The callers
		// pass 0x00020000 for counts, 0x00080000 for alternate, or 0 for default. The hexadecimal
		// bit 0x00040000 is left as it is.
		QCOM_GeneralInfo.flags = (QCOM_GeneralInfo.flags & ~0x000A0000u) | generalFlag;
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
			{
				// Only counts mode is copied into each valid unit's counts bit; the choice of
				// alternate or default units is carried by the Module1 current units instead.
				if (generalFlag == 0x00020000)
					unit.flags |= 0x00010000;
				else
					unit.flags &= ~0x00010000u;
			}
		}
		// The flags are complete before the controls and readouts are refreshed, so every refresh
		// sees the new mode.
		QCOM_ReadoutReflectGeneralFlags();
		QCOM_UpdateGlobalObjects(0x007F007F);
		QCOM_UpdateAllReadouts();
	}

	private void QCOM_ReadoutCountsSelected()
	{
		string functionName = "QCOM_ReadoutCountsSelected";

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);
		// Counts mode leaves the current pressure and temperature units untouched, so switching
		// back to units shows them as before.
		QCOM_ReadoutSetDisplayFlags(0x00020000);
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	private void QCOM_ReadoutDisplayAlternateUnits()
	{
		string functionName = "QCOM_ReadoutDisplayAlternateUnits";

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);
		// The units shown so far are saved in the Former globals. The current units are switched
		// before the display flags are set, because that call refreshes every readout using the
		// current units.
		Module1.QCOM_FormerPressureUnits = Module1.QCOM_CurrentPressureUnits;
		Module1.QCOM_FormerTemperatureUnits = Module1.QCOM_CurrentTemperatureUnits;
		Module1.QCOM_CurrentPressureUnits = Module1.QCOM_AlternatePressureUnits;
		Module1.QCOM_CurrentTemperatureUnits = Module1.QCOM_AlternateTemperatureUnits;
		QCOM_ReadoutSetDisplayFlags(0x00080000);
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	private void QCOM_ReadoutDisplayDefaultUnits()
	{
		string functionName = "QCOM_ReadoutDisplayDefaultUnits";

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);
		// As with the alternate units, the previous units are saved and the current ones replaced
		// before the readouts are refreshed.
		Module1.QCOM_FormerPressureUnits = Module1.QCOM_CurrentPressureUnits;
		Module1.QCOM_FormerTemperatureUnits = Module1.QCOM_CurrentTemperatureUnits;
		Module1.QCOM_CurrentPressureUnits = Module1.QCOM_DefaultPressureUnits;
		Module1.QCOM_CurrentTemperatureUnits = Module1.QCOM_DefaultTemperatureUnits;
		QCOM_ReadoutSetDisplayFlags(0);
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	//	reads the counts of the unit's transducer, and from them its pressure (psi) and temperature (°C), then its voltage and current
	private uint QCOM_RetrieveTransducerReadings(UnitInfo unit)
	{
		// Returned unchanged when the unit is invalid, so a caller sees a nonzero status without
		// any device call.
		uint status = Module1.QD_ERROR_INVALID_HANDLE;
		string functionName = "QCOM_RetrieveTransducerReadings";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// Each QD_ call writes its results straight into the unit's fields. A later step runs
			// only if every earlier one returned 0, so the first nonzero status is the one logged
			// and returned.
			status = Module1.QD_ReadPressureAndTemperatureCounts(unit.unitHandle, out unit.pressureCount, out unit.temperatureCount);
			if (status == 0)
				status = Module1.QD_CalculatePressureAndTemperature(unit.unitHandle, unit.pressureCount, unit.temperatureCount, out unit.pressureValuePSI, out unit.temperatureValueCelsius);
			if (status == 0)
				status = Module1.QD_ReadTransducerVoltageAndCurrent(unit.unitHandle, out unit.transducerVoltage, out unit.transducerAmperage);
			if (status != 0)
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! {0}({1:D}) : The readings of module {2} resulted in status 0x{3:X8}", functionName, unit.unitNumber, unit.moduleSerialNumber, status);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} concluded, returning 0x{1:X8}", functionName, status);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
		return status;
	}

	//	takes the precision from whichever precision control was changed, and shows it in both
	private void QCOM_SetDecimalPrecision()
	{
		// Finds which of the two precision controls was changed by comparing each with the stored
		// precision, checking the readout control first. The global is stored before both controls
		// are set, so a change event raised by setting the other control finds both already
		// matching it.
		string functionName = "QCOM_SetDecimalPrecision";
		uint precision = Module1.QCOM_CurrentPrecision;

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);
		if ((uint) readoutPrecisionNumeric.Value != precision)
			precision = (uint) readoutPrecisionNumeric.Value;
		else if ((uint) logAllPrecisionNumeric.Value != precision)
			precision = (uint) logAllPrecisionNumeric.Value;
		Module1.QCOM_CurrentPrecision = precision;
		readoutPrecisionNumeric.Value = precision;
		logAllPrecisionNumeric.Value = precision;
		// The format is renewed before the readouts are redrawn so they use the new number of
		// decimals.
		QCOM_SetDecimalPrecisionFormat();
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"    Precision set to {0:D} decimal places", precision);
		QCOM_UpdateAllReadouts();
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	//	the sampling timer runs while any unit samples
	private void QCOM_StartSamplingUnit(UnitInfo unit)
	{
		// Unit bit 0x10000000 marks a sampling unit; starting one that already samples changes
		// nothing. Only the first unit to start sets general bit 0x00000040, resets the seconds
		// counted and their label, and starts the timer. Units that start later join the running
		// timer without resetting the count.
		string functionName = "QCOM_StartSamplingUnit";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			if ((unit.flags & 0x10000000) == 0)
			{
				unit.flags |= 0x10000000;
				if ((QCOM_GeneralInfo.flags & 0x00000040) == 0)
				{
					QCOM_GeneralInfo.flags |= 0x00000040;
					QCOM_ContinuousSamplingSeconds = 0;
					readoutContinuousSamplingTimeLabel.Text = "";
					samplingTimer.Start();
				}
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"    Sampling started for module {0} every {1:D} {2}", unit.moduleSerialNumber, Module1.QCOM_CurrentSamplingInterval, QCOM_IntervalUnitsStringArray[Module1.QCOM_CurrentIntervalUnitsOffset]);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	stops the sampling of every sampling unit, with its logging, or starts the sampling of every unit included in sampling
	private void QCOM_StartStopSamplingAll()
	{
		// Whether to stop or start is decided once, before the loop. Stopping a unit can clear the
		// general sampling bit part way through, and this keeps the rest of the loop from
		// switching to starting units.
		string functionName = "QCOM_StartStopSamplingAll";
		bool sampling = ((QCOM_GeneralInfo.flags & 0x00000040) != 0);

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
			{
				if (sampling && ((unit.flags & 0x10000000) != 0))
					QCOM_StartStopSamplingUnit(unit);
				// When starting, only units with bit 0x00000800 (included in sampling) start; if
				// none has it, nothing starts and the timer stays off.
				if (!sampling && ((unit.flags & 0x00000800) != 0))
					QCOM_StartSamplingUnit(unit);
			}
		}
		QCOM_UpdateGlobalObjects(0x007F007F);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	private void QCOM_StartStopSamplingButtonClicked(object sender, EventArgs evt)
	{
		// The word logged reflects the state before the toggle: "Stop" while sampling is on.
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"{0} Sampling All button clicked", ((QCOM_GeneralInfo.flags & 0x00000040) != 0) ? "Stop" : "Start");
		QCOM_StartStopSamplingAll();
	}

	private void QCOM_StopSamplingUnit(UnitInfo unit)
	{
		// Clears the unit's sampling bit, then checks whether any valid unit still samples. For
		// example, with units 0 and 2 sampling, stopping unit 0 leaves the timer running for unit
		// 2. The seconds count is not reset here; it is reset when sampling next starts.
		string functionName = "QCOM_StopSamplingUnit";
		bool sampling = false;

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			unit.flags &= ~0x10000000u;
			for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
			{
				UnitInfo otherUnit = QCOM_UnitInfoArray[unitNumber];
				if ((otherUnit != null) && ((otherUnit.flags & 0x00000001) == 0x00000001) && ((otherUnit.flags & 0x10000000) != 0))
					sampling = true;
			}
			if (!sampling)
			{
				samplingTimer.Stop();
				QCOM_GeneralInfo.flags &= ~0x00000040u;
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"    Sampling stopped for module {0}", unit.moduleSerialNumber);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	each sampling interval, unless operations are paused, reads and shows every sampling unit, and logs it when it logs
	private void QCOM_SamplingTimerElapsed(object sender, EventArgs evt)
	{
		// While paused, the whole tick is skipped but the timer keeps running, so sampling picks
		// up again on the first tick after resuming.
		if ((QCOM_GeneralInfo.flags & 0x10000000) == 0)
		{
			for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
			{
				UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
				// The conditions are checked in order, so the device is read only for valid
				// sampling units. A failed read skips that unit's readout and log for this tick
				// only.
				if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001) && ((unit.flags & 0x10000000) != 0) && (QCOM_RetrieveTransducerReadings(unit) == 0))
				{
					QCOM_UpdateReadout(unit);
					QCOM_LogUnitDataSample(unit);
				}
			}
		}
	}

	//	each second of sampling, unless operations are paused, shows the time sampled, and stops the sampling at its time limit
	private void QCOM_ReadoutSamplingTimeElapsed(object sender, EventArgs evt)
	{
		// Unboxing requires the Tag to hold a uint; it is set to 60u at construction and to the
		// validated value afterwards.
		uint limitMinutes = (uint) readoutLimitSamplingTimeBox.Tag;

		// Seconds are counted only while sampling is on and operations are not paused, so paused
		// time is left out.
		if (((QCOM_GeneralInfo.flags & 0x00000040) != 0) && ((QCOM_GeneralInfo.flags & 0x10000000) == 0))
		{
			QCOM_ContinuousSamplingSeconds++;
			// For example, 3725 seconds is shown as 1:02:05.
			readoutContinuousSamplingTimeLabel.Text = String.Format("Continuous sampling time: {0:D}:{1:D2}:{2:D2}",
				QCOM_ContinuousSamplingSeconds / 3600, (QCOM_ContinuousSamplingSeconds / 60) % 60, QCOM_ContinuousSamplingSeconds % 60);
			if ((QCOM_GeneralInfo.flags & 0x00000080) != 0)
			{
				// The limit is at most 30000 minutes, so limitMinutes × 60 is at most 1800000 and
				// cannot overflow a uint.
				if (QCOM_ContinuousSamplingSeconds >= limitMinutes * 60)
				{
					QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
						"Sampling time limit of {0:D} minutes reached", limitMinutes);
					readoutLimitSamplingTimeMinutesRemainingLabel.Text = "";
					// The general sampling bit is set at this point, so the toggle stops every
					// sampling unit.
					QCOM_StartStopSamplingAll();
				}
				else
				{
					// Rounds the remaining time up to whole minutes. With a 60-minute limit, after
					// 1 second (3600 − 1 + 59) / 60 = 60 is shown, and after 3599 seconds (1 + 59)
					// / 60 = 1 is shown.
					uint minutesRemaining = ((limitMinutes * 60) - QCOM_ContinuousSamplingSeconds + 59) / 60;
					readoutLimitSamplingTimeMinutesRemainingLabel.Text = String.Format("({0:D} minute{1} remaining)", minutesRemaining, (minutesRemaining == 1) ? "" : "s");
				}
			}
		}
	}

	private void QCOM_ValidateSamplingIntervalValue(object sender, CancelEventArgs evt)
	{
		string functionName = "QCOM_ValidateSamplingIntervalValue";
		uint intervalUnits = Module1.QCOM_CurrentIntervalUnitsOffset;
		uint interval;

		// The range depends on the interval units currently selected; for example, 50 is rejected
		// in milliseconds (minimum 100) but accepted in seconds.
		if (QCOM_ParseAndConvertStringToUnsigned(readoutSamplingIntervalBox.Text, &interval) && (interval >= QCOM_SamplingIntervalMinimumArray[intervalUnits]) && (interval <= QCOM_SamplingIntervalMaximumArray[intervalUnits]))
		{
			Module1.QCOM_CurrentSamplingInterval = interval;
			// The timer period is updated at once, so a running sampling timer takes the new
			// interval without being restarted.
			samplingTimer.Interval = (int) (interval * QCOM_MillisecondsPerIntervalUnitArray[intervalUnits]);
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : Sampling interval set to {1:D} {2}", functionName, interval, QCOM_IntervalUnitsStringArray[intervalUnits]);
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "Valid values are {0:D} through {1:D}, inclusive", QCOM_SamplingIntervalMinimumArray[intervalUnits], QCOM_SamplingIntervalMaximumArray[intervalUnits]);
			// On a bad value the box goes back to the stored interval, and cancelling the
			// validation keeps the focus in the box.
			readoutSamplingIntervalBox.Text = String.Format("{0:D}", Module1.QCOM_CurrentSamplingInterval);
			evt.Cancel = true;
		}
	}

	private void QCOM_ValidateSamplingTimeLimitValue(object sender, CancelEventArgs evt)
	{
		string functionName = "QCOM_ValidateSamplingTimeLimitValue";
		uint limitMinutes;

		// Accepts 1 through 30000 minutes. A valid value is kept in the Tag, which the tick
		// handler reads.
		if (QCOM_ParseAndConvertStringToUnsigned(readoutLimitSamplingTimeBox.Text, &limitMinutes) && (limitMinutes >= 1) && (limitMinutes <= 30000))
		{
			readoutLimitSamplingTimeBox.Tag = limitMinutes;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : Sampling time limit set to {1:D} minutes", functionName, limitMinutes);
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "Valid values are {0:D} through {1:D}, inclusive", 1, 30000);
			// On a bad value the box is refilled from the Tag, which still holds the last valid
			// limit.
			readoutLimitSamplingTimeBox.Text = String.Format("{0:D}", readoutLimitSamplingTimeBox.Tag);
			evt.Cancel = true;
		}
	}
}
