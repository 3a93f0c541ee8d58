/*
 * Draws a scrolling chart of each unit's pressure, temperature and, when chosen, current draw into
 * the bitmap of that unit's picture box, and handles the graphing window's check boxes and
 * boundary boxes. QCOM_GraphingClearGraph lays out the areas from the picture height and
 * graphingFlags, stores their tops, bottoms and pixel scales in the UnitInfo, and puts in a fresh
 * bitmap. QCOM_GraphingUpdateDisplayWindow then draws each sample from those fields, so a clear
 * must come first and must follow any layout or boundary change. Boundaries are kept in psi, °C
 * and mA and are converted only at the boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: graphing
public unsafe partial class QCOM_GUIClass : Form
{
	//	the boundaries allowed and the default boundaries of pressure (psi), temperature (°C) and current (mA), in the order of the value types
	private static readonly double[] QCOM_GraphingMinimumBoundaryArray = { 0.0, -40.0, 0.0 };
	/// <summary>
	/// QCOM_GraphingBoundaryValuesAreValid checks a low boundary against the minimum here and a
	/// high boundary against the maximum, with both limits inclusive.
	/// </summary>
	private static readonly double[] QCOM_GraphingMaximumBoundaryArray = { 30000.0, 250.0, 50.0 };
	private static readonly double[] QCOM_GraphingDefaultLowBoundaryArray = { 0.0, 0.0, 0.0 };
	/// <summary>
	/// Each default pair lies within its allowed range and has low below high, so the defaults
	/// would pass the validity check.
	/// </summary>
	private static readonly double[] QCOM_GraphingDefaultHighBoundaryArray = { 30000.0, 200.0, 20.0 };

	//	each sample moves the graph this many pixels to the right; a graph area reaches this far beyond its dotted boundary lines
	private const int QCOM_GraphingPixelsPerSample = 2;
	/// <summary>
	/// The margin is also the gap between an area's top dotted line and the light divider above it,
	/// and a plotted value may run this far past its boundary before it is pinned.
	/// </summary>
	private const int QCOM_GraphingBoundaryMargin = 8;

	//	the graph areas: pressure on top, temperature under it (on the pressure area when superimposed), and current at the bottom when
	//	it is displayed; the time line runs along the bottom of the picture, under the graph areas
	private void QCOM_GraphingClearGraph(UnitInfo unit)
	{
		uint unitNumber;
		const String routineName = "QCOM_GraphingClearGraph";

		// Does nothing for a null unit or one whose exists bit is clear, which lets the
		// superimpose handler pass along a null from QCOM_GraphingReflectCheck.
		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			unitNumber = unit.unitNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", routineName, unitNumber);

			PictureBox pictureBox = graphingPictureBoxArray[unitNumber];
			// In graphingFlags, bit 128 shows current, 64 superimposes, 32 thickens lines and 16
			// selects the military time format.
			bool displayAmperage = ((unit.graphingFlags & 128) != 0);
			// Showing current wins over superimposing, and the current check box disables the
			// superimpose box while it is on.
			int numberOfAreas = displayAmperage ? 3 : (((unit.graphingFlags & 64) != 0) ? 1 : 2);

			// The bottom 20 pixels hold the time line and its stamps, and the areas split the rest
			// evenly; integer division drops any remainder.
			unit.graphingTimelineTop = pictureBox.Height - 20;
			// Example: a height of 320 gives a time line at 300 and, with 3 areas, areaHeight 100.
			// Pressure then runs from 8 to 92 (size 84), temperature from 108 to 192, and current
			// from 208 to 292.
			int areaHeight = unit.graphingTimelineTop / numberOfAreas;
			unit.graphingPressureTop = QCOM_GraphingBoundaryMargin;
			// With one area, the temperature top equals the pressure top.
			// QCOM_GraphingDrawBackground detects those equal tops and draws no divider.
			unit.graphingTemperatureTop = ((numberOfAreas == 1) ? 0 : areaHeight) + QCOM_GraphingBoundaryMargin;
			// The current area is laid out for every layout, but it is drawn only when bit 128 is
			// set.
			unit.graphingAmperageTop = (2 * areaHeight) + QCOM_GraphingBoundaryMargin;
			unit.graphingPressureBottom = unit.graphingPressureTop + areaHeight - (2 * QCOM_GraphingBoundaryMargin);
			unit.graphingTemperatureBottom = unit.graphingTemperatureTop + areaHeight - (2 * QCOM_GraphingBoundaryMargin);
			unit.graphingAmperageBottom = unit.graphingAmperageTop + areaHeight - (2 * QCOM_GraphingBoundaryMargin);
			unit.graphingPressureGraphSize = unit.graphingPressureBottom - unit.graphingPressureTop;
			unit.graphingTemperatureGraphSize = unit.graphingTemperatureBottom - unit.graphingTemperatureTop;
			unit.graphingAmperageGraphSize = unit.graphingAmperageBottom - unit.graphingAmperageTop;
			// This is pixels per psi, °C or mA. For example, 84 pixels over 0 to 30000 psi gives
			// 0.0028. The validity check keeps boundaries set through the boxes unequal, so the
			// divisor is not zero for them.
			unit.graphingPressureKReciprocalDeltaBoundary = unit.graphingPressureGraphSize / (unit.graphingPressureHighBoundaryPSI - unit.graphingPressureLowBoundaryPSI);
			unit.graphingTemperatureKReciprocalDeltaBoundary = unit.graphingTemperatureGraphSize / (unit.graphingTemperatureHighBoundaryCelsius - unit.graphingTemperatureLowBoundaryCelsius);
			unit.graphingAmperageKReciprocalDeltaBoundary = unit.graphingAmperageGraphSize / (unit.graphingAmperageHighBoundarymA - unit.graphingAmperageLowBoundarymA);

			// With no points displayed, the next sample is drawn at column 0 without stepping. A
			// minute of -1 matches no real minute, so the first stamp waits only for the sample
			// spacing.
			unit.graphingLeft = 0;
			unit.graphingPointsDisplayed = 0;
			unit.graphingSamplesSinceDisplayedTime = 0;
			unit.graphingPreviousTimeStampMinute = -1;
			unit.graphingTimelineDrawDot = true;
			unit.graphingGraphHasData = false;

			// The old image is disposed only after the box holds the new one, so the box is never
			// left showing a disposed image.
			Bitmap graphImage = new Bitmap(pictureBox.Width, pictureBox.Height);
			using (Graphics graphics = Graphics.FromImage(graphImage))
			{
				QCOM_GraphingDrawBackground(unit, graphics, 0, graphImage.Width, 0);
			}
			Image formerImage = pictureBox.Image;
			pictureBox.Image = graphImage;
			if (formerImage != null)
				formerImage.Dispose();
			// These buttons stay off until QCOM_GraphingUpdateDisplayWindow draws a sample and
			// turns them back on.
			graphingClearGraphButtonArray[unitNumber].Enabled = false;
			graphingSaveGraphButtonArray[unitNumber].Enabled = false;

			//	the graph follows the units shown
			string pressureUnits = QCOM_PressureUnitsStringArray[Module1.QCOM_CurrentPressureUnits];
			string temperatureUnits = QCOM_TemperatureUnitsStringArray[Module1.QCOM_CurrentTemperatureUnits];
			graphingPressureUnitsLabelArray[unitNumber].Text = pressureUnits;
			graphingPressureLowBoundaryUnitsLabelArray[unitNumber].Text = pressureUnits;
			graphingPressureHighBoundaryUnitsLabelArray[unitNumber].Text = pressureUnits;
			graphingTemperatureUnitsLabelArray[unitNumber].Text = temperatureUnits;
			graphingTemperatureLowBoundaryUnitsLabelArray[unitNumber].Text = temperatureUnits;
			graphingTemperatureHighBoundaryUnitsLabelArray[unitNumber].Text = temperatureUnits;
			graphingDefaultPTUnitsRadioArray[unitNumber].Text = String.Format("Default units ({0} / {1})",
				QCOM_PressureUnitsStringArray[Module1.QCOM_DefaultPressureUnits], QCOM_TemperatureUnitsStringArray[Module1.QCOM_DefaultTemperatureUnits]);
			graphingAlternatePTUnitsRadioArray[unitNumber].Text = String.Format("Alternate units ({0} / {1})",
				QCOM_PressureUnitsStringArray[Module1.QCOM_AlternatePressureUnits], QCOM_TemperatureUnitsStringArray[Module1.QCOM_AlternateTemperatureUnits]);
			// Exactly one of the two radios ends up checked, chosen by the same bit of
			// QCOM_GeneralInfo.flags.
			graphingDefaultPTUnitsRadioArray[unitNumber].Checked = ((QCOM_GeneralInfo.flags & 0x00080000) == 0);
			graphingAlternatePTUnitsRadioArray[unitNumber].Checked = ((QCOM_GeneralInfo.flags & 0x00080000) != 0);
			QCOM_ReDrawGraphingWindow(unit);

			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", routineName);
		}
	}

	//	converts a pressure in psi (0), a temperature in °C (1) or a current in mA (2) to the units shown now
	private double QCOM_GraphingConvertToCurrentUnits(double value, uint valueType)
	{
		// Example: 100 °C gives 212 for case 1, 373.15 for case 2 and 671.67 for case 3, which are
		// Fahrenheit, Kelvin and Rankine. Current (valueType 2) passes through unchanged.
		switch (valueType)
		{
			case 0:
				return value * QCOM_PressureUnitsPerPSIArray[Module1.QCOM_CurrentPressureUnits];
			case 1:
				switch (Module1.QCOM_CurrentTemperatureUnits)
				{
					case 1:  return ((value * 9.0) / 5.0) + 32.0;
					case 2:  return value + 273.15;
					case 3:  return (((value * 9.0) / 5.0) + 32.0) + 459.67;
					default: return value;
				}
			default:
				return value;
		}
	}

	//	the reverse of QCOM_GraphingConvertToCurrentUnits: each conversion is a scale and an offset
	private double QCOM_GraphingConvertFromCurrentUnits(double value, uint valueType)
	{
		// Converting 0 yields the offset, and converting 1 minus that yields the scale. For
		// Fahrenheit these are 32 and 1.8, so 212 gives (212 − 32) / 1.8 = 100 °C.
		double zeroValue = QCOM_GraphingConvertToCurrentUnits(0.0, valueType);

		return (value - zeroValue) / (QCOM_GraphingConvertToCurrentUnits(1.0, valueType) - zeroValue);
	}

	//	paints the columns from left up to right: blank, the lines between the graph areas and the time line, and the dotted boundary
	//	lines, a dot every fourth column from firstDot
	private void QCOM_GraphingDrawBackground(UnitInfo unit, Graphics graphics, int left, int right, int firstDot)
	{
		bool displayAmperage = ((unit.graphingFlags & 128) != 0);
		// Every area's top and bottom gets a dotted line; the current lines are included only when
		// current is shown.
		int[] boundaryLines = displayAmperage
			? new int[] { unit.graphingPressureTop, unit.graphingPressureBottom, unit.graphingTemperatureTop, unit.graphingTemperatureBottom, unit.graphingAmperageTop, unit.graphingAmperageBottom }
			: new int[] { unit.graphingPressureTop, unit.graphingPressureBottom, unit.graphingTemperatureTop, unit.graphingTemperatureBottom };

		// The white fill covers the full picture height, so old lines, dividers and time stamps in
		// these columns are erased.
		graphics.FillRectangle(Brushes.White, left, 0, right - left, graphingPictureBoxArray[unit.unitNumber].Height);
		// The divider lands at areaHeight, the seam between the first and second areas.
		if (unit.graphingTemperatureTop != unit.graphingPressureTop)
			graphics.DrawLine(Pens.LightGray, left, unit.graphingTemperatureTop - QCOM_GraphingBoundaryMargin, right, unit.graphingTemperatureTop - QCOM_GraphingBoundaryMargin);
		if (displayAmperage)
			graphics.DrawLine(Pens.LightGray, left, unit.graphingAmperageTop - QCOM_GraphingBoundaryMargin, right, unit.graphingAmperageTop - QCOM_GraphingBoundaryMargin);
		graphics.DrawLine(Pens.Gray, left, unit.graphingTimelineTop, right, unit.graphingTimelineTop);
		// When firstDot is at or past right, no dots are drawn. The scroll uses this on every
		// other 2-pixel strip, so the 4-pixel dot spacing stays unbroken as the image moves.
		for (int dot = firstDot; dot < right; dot += 4)
		{
			foreach (int boundaryLine in boundaryLines)
				graphics.FillRectangle(Brushes.Gray, dot, boundaryLine, 1, 1);
		}
	}

	//	the height in the graph of a value between its boundaries, kept within its graph area
	private static int QCOM_GraphingVerticalPosition(double value, double lowBoundary, double kReciprocalDeltaBoundary, int top, int bottom)
	{
		// A larger value gives a smaller y, since y grows downward. Example: 15000 psi with low 0,
		// scale 0.0028 and bottom 92 gives 92 − 42 = 50.
		double verticalPosition = bottom - ((value - lowBoundary) * kReciprocalDeltaBoundary);

		// The clamp runs from top − 8 to bottom + 7. With the sizes above, pressure stays within
		// rows 0 to 99, its own 100-row area.
		return (int) Math.Round(Math.Min(Math.Max(verticalPosition, top - QCOM_GraphingBoundaryMargin), bottom + QCOM_GraphingBoundaryMargin - 1));
	}

	/// <summary>
	/// The number of areas depends on bit 128, so the handler clears the graph after showing or
	/// hiding the nine current controls.
	/// </summary>
	private void QCOM_GraphingDisplayAmperageDrawChecked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_GraphingReflectCheck(sender, 128, "Display current draw");

		if (unit != null)
		{
			uint unitNumber = unit.unitNumber;
			bool displayAmperage = ((unit.graphingFlags & 128) != 0);
			foreach (Control amperageControl in new Control[] { graphingAmperageLabelArray[unitNumber], graphingAmperageUnitsLabelArray[unitNumber], graphingAmperageValueLabelArray[unitNumber],
				graphingAmperageHighBoundaryLabelArray[unitNumber], graphingAmperageHighBoundaryBoxArray[unitNumber], graphingAmperageHighBoundaryUnitsLabelArray[unitNumber],
				graphingAmperageLowBoundaryLabelArray[unitNumber], graphingAmperageLowBoundaryBoxArray[unitNumber], graphingAmperageLowBoundaryUnitsLabelArray[unitNumber] })
				amperageControl.Visible = displayAmperage;
			graphingSuperimposePressureTemperatureCheckArray[unitNumber].Enabled = !displayAmperage;
			QCOM_GraphingClearGraph(unit);
		}
	}

	//	sets or clears the graphing flag of a graphing window check box as the box is checked; returns the unit, or null
	private UnitInfo QCOM_GraphingReflectCheck(object sender, uint graphingFlag, string checkName)
	{
		// The Tag must hold a boxed uint, because unboxing to uint fails for any other boxed type,
		// int included.
		CheckBox check = (CheckBox) sender;
		uint unitNumber = (uint) check.Tag;
		// A number above the limit gives no unit, and an array entry holding null is refused the
		// same way.
		UnitInfo unit = (unitNumber <= QCOM_MAX_UNIT_NUM) ? QCOM_UnitInfoArray[unitNumber] : null;

		if (unit == null)
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} check clicked with invalid unit number {1:D}", checkName, unitNumber);
			return null;
		}
		if (check.Checked)
			unit.graphingFlags |= graphingFlag;
		else
			unit.graphingFlags &= ~graphingFlag;
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"{0} {1} for module {2}", checkName, check.Checked ? "checked" : "un-checked", unit.moduleSerialNumber);
		// The unit is returned even when its exists bit is clear; the routines that draw test that
		// bit themselves.
		return unit;
	}

	private void QCOM_GraphingMilitaryTimeFormatChecked(object sender, EventArgs evt)
	{
		// Only the text of later time stamps changes; stamps already drawn keep their format.
		QCOM_GraphingReflectCheck(sender, 16, "Military time format");
	}

	private void QCOM_GraphingSetDefaultBoundaryValues(UnitInfo unit)
	{
		const String routineName = "QCOM_GraphingSetDefaultBoundaryValues";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", routineName, unit.unitNumber);
			// This loops over valueType 0, 1 and 2, which are pressure, temperature and current.
			for (uint valueType = 0; valueType < 3; valueType++)
				QCOM_GraphingSetBoundaryValues(unit, valueType, QCOM_GraphingDefaultLowBoundaryArray[valueType], QCOM_GraphingDefaultHighBoundaryArray[valueType]);
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", routineName);
		}
	}

	//	the low and high boundaries of pressure (psi), temperature (°C) or current (mA)
	private void QCOM_GraphingGetBoundaryValues(UnitInfo unit, uint valueType, out double lowBoundary, out double highBoundary)
	{
		// Any valueType other than 0 or 1 reads the current boundaries, matching the default case
		// in QCOM_GraphingSetBoundaryValues.
		lowBoundary = (valueType == 0) ? unit.graphingPressureLowBoundaryPSI : ((valueType == 1) ? unit.graphingTemperatureLowBoundaryCelsius : unit.graphingAmperageLowBoundarymA);
		highBoundary = (valueType == 0) ? unit.graphingPressureHighBoundaryPSI : ((valueType == 1) ? unit.graphingTemperatureHighBoundaryCelsius : unit.graphingAmperageHighBoundarymA);
	}

	private void QCOM_GraphingSetBoundaryValues(UnitInfo unit, uint valueType, double lowBoundary, double highBoundary)
	{
		switch (valueType)
		{
			case 0:
				unit.graphingPressureLowBoundaryPSI = lowBoundary;
				unit.graphingPressureHighBoundaryPSI = highBoundary;
				break;
			case 1:
				unit.graphingTemperatureLowBoundaryCelsius = lowBoundary;
				unit.graphingTemperatureHighBoundaryCelsius = highBoundary;
				break;
			default:
				unit.graphingAmperageLowBoundarymA = lowBoundary;
				unit.graphingAmperageHighBoundarymA = highBoundary;
				break;
		}
	}

	//	boundaries (psi, °C or mA) are taken when both lie within the range allowed and the low boundary is below the high one
	private bool QCOM_GraphingBoundaryValuesAreValid(uint valueType, double lowBoundary, double highBoundary)
	{
		// Equal boundaries fail, for example 100 and 100. Since low must be below high and high at
		// most the maximum, low also stays below the maximum.
		return (lowBoundary >= QCOM_GraphingMinimumBoundaryArray[valueType]) && (highBoundary <= QCOM_GraphingMaximumBoundaryArray[valueType]) && (lowBoundary < highBoundary);
	}

	private void QCOM_GraphingSuperimposePressureTemperatureChecked(object sender, EventArgs evt)
	{
		// The unit may be null here; QCOM_GraphingClearGraph ignores null.
		QCOM_GraphingClearGraph(QCOM_GraphingReflectCheck(sender, 64, "Superimpose pressure / temperature"));
	}

	//	plots the unit's pressure and temperature, and its current draw when displayed, one step to the right of the former sample,
	//	moving the graph to the left once it reaches the right end, and marks the time line when a new minute begins
	private void QCOM_GraphingUpdateDisplayWindow(UnitInfo unit)
	{
		uint unitNumber;
		const String routineName = "QCOM_GraphingUpdateDisplayWindow";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			unitNumber = unit.unitNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", routineName, unitNumber);

			PictureBox pictureBox = graphingPictureBoxArray[unitNumber];
			// The image must be the bitmap that QCOM_GraphingClearGraph put in, since drawing goes
			// into it in place.
			Bitmap graphImage = (Bitmap) pictureBox.Image;
			int left = unit.graphingLeft;
			using (Graphics graphics = Graphics.FromImage(graphImage))
			{
				if (unit.graphingPointsDisplayed > 0)
				{
					// Example with a width of 400: left goes 0, 2, …, 398. After that, each sample
					// shifts the image 2 to the left and redraws at 398.
					if (left + QCOM_GraphingPixelsPerSample < graphImage.Width)
					{
						left += QCOM_GraphingPixelsPerSample;
					}
					else
					{
						// The image is drawn onto itself from a clone, moved 2 pixels left, and
						// then the freed right strip gets a fresh background.
						using (Bitmap formerImage = (Bitmap) graphImage.Clone())
						{
							graphics.DrawImageUnscaled(formerImage, -QCOM_GraphingPixelsPerSample, 0);
						}
						int stripLeft = graphImage.Width - QCOM_GraphingPixelsPerSample;
						QCOM_GraphingDrawBackground(unit, graphics, stripLeft, graphImage.Width, unit.graphingTimelineDrawDot ? stripLeft : stripLeft + QCOM_GraphingPixelsPerSample);
						unit.graphingTimelineDrawDot = !unit.graphingTimelineDrawDot;
					}
				}

				// Bit 32 makes the pressure pen 3 pixels wide, and the other two pens copy its
				// width.
				using (Pen pressurePen = new Pen(Color.Blue, ((unit.graphingFlags & 32) != 0) ? 3 : 1),
					temperaturePen = new Pen(Color.Green, pressurePen.Width), amperagePen = new Pen(Color.DeepPink, pressurePen.Width))
				{
					// After a step or a scroll, the former point now sits 2 pixels left of left.
					// The first sample instead gets a 1-pixel segment ending at left.
					int formerLeft = (unit.graphingPointsDisplayed > 0) ? left - QCOM_GraphingPixelsPerSample : left - 1;
					int pressurePosition = QCOM_GraphingVerticalPosition(unit.pressureValuePSI, unit.graphingPressureLowBoundaryPSI, unit.graphingPressureKReciprocalDeltaBoundary,
						unit.graphingPressureTop, unit.graphingPressureBottom);
					int temperaturePosition = QCOM_GraphingVerticalPosition(unit.temperatureValueCelsius, unit.graphingTemperatureLowBoundaryCelsius, unit.graphingTemperatureKReciprocalDeltaBoundary,
						unit.graphingTemperatureTop, unit.graphingTemperatureBottom);
					int amperagePosition = QCOM_GraphingVerticalPosition(unit.transducerAmperage, unit.graphingAmperageLowBoundarymA, unit.graphingAmperageKReciprocalDeltaBoundary,
						unit.graphingAmperageTop, unit.graphingAmperageBottom);
					// On the first sample, the stored positions are seeded with the new ones, so
					// its segment is flat.
					if (unit.graphingPointsDisplayed == 0)
					{
						unit.graphingPressureVerticalPosition = pressurePosition;
						unit.graphingTemperatureVerticalPosition = temperaturePosition;
						unit.graphingAmperageVerticalPosition = amperagePosition;
					}
					graphics.DrawLine(pressurePen, formerLeft, unit.graphingPressureVerticalPosition, left, pressurePosition);
					graphics.DrawLine(temperaturePen, formerLeft, unit.graphingTemperatureVerticalPosition, left, temperaturePosition);
					if ((unit.graphingFlags & 128) != 0)
						graphics.DrawLine(amperagePen, formerLeft, unit.graphingAmperageVerticalPosition, left, amperagePosition);
					// These positions become the starting points of the next sample's segments.
					unit.graphingPressureVerticalPosition = pressurePosition;
					unit.graphingTemperatureVerticalPosition = temperaturePosition;
					unit.graphingAmperageVerticalPosition = amperagePosition;
				}

				//	a time stamp (4:55p, or 1655 in military format) ends at the first sample of a new minute, when the former one is far enough
				DateTime now = DateTime.Now;
				unit.graphingSamplesSinceDisplayedTime++;
				// A stamp needs a minute other than the last stamped one and at least 20 samples
				// (40 pixels) since that stamp. Example: hour 0, minute 5 reads "12:05a", or
				// "0005" in military format.
				if ((now.Minute != unit.graphingPreviousTimeStampMinute) && (unit.graphingSamplesSinceDisplayedTime * QCOM_GraphingPixelsPerSample >= 40))
				{
					string timeStamp = ((unit.graphingFlags & 16) != 0)
						? String.Format("{0:D2}{1:D2}", now.Hour, now.Minute)
						: String.Format("{0:D}:{1:D2}{2}", ((now.Hour % 12) == 0) ? 12 : (now.Hour % 12), now.Minute, (now.Hour < 12) ? "a" : "p");
					using (Font timeStampFont = new Font(FontFamily.GenericSansSerif, 7f))
					{
						int timeStampWidth = (int) graphics.MeasureString(timeStamp, timeStampFont).Width;
						graphics.DrawLine(Pens.Gray, left, unit.graphingTimelineTop, left, unit.graphingTimelineTop + 4);
						// The text ends at the tick mark but is pushed right to column 0 near the
						// left edge. Stamps then scroll left with the image.
						graphics.DrawString(timeStamp, timeStampFont, Brushes.Black, Math.Max(0, left - timeStampWidth), unit.graphingTimelineTop + 5);
					}
					unit.graphingPreviousTimeStampMinute = now.Minute;
					unit.graphingSamplesSinceDisplayedTime = 0;
				}
			}
			unit.graphingLeft = left;
			unit.graphingPointsDisplayed++;
			unit.graphingGraphHasData = true;
			// The bitmap was changed in place while remaining the same Image object, so the box is
			// told to repaint.
			pictureBox.Invalidate();
			graphingClearGraphButtonArray[unitNumber].Enabled = true;
			graphingSaveGraphButtonArray[unitNumber].Enabled = true;
			graphingTimeBetweenSamplesLabelArray[unitNumber].Text = String.Format("{0:D} {1} between samples",
				Module1.QCOM_CurrentSamplingInterval, QCOM_IntervalUnitsStringArray[Module1.QCOM_CurrentIntervalUnitsOffset]);
			QCOM_GraphingDisplayLargeFormattedValues(unit);

			QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", routineName);
		}
	}

	private void QCOM_GraphingUseThickLinesChecked(object sender, EventArgs evt)
	{
		QCOM_GraphingReflectCheck(sender, 32, "Use thick graphing lines");
	}

	//	takes the boundary typed in the box (in the units shown) when it is valid, then shows the boundaries again and clears the graph;
	//	a box left as it was shown is taken as it stands
	private void QCOM_GraphingValidateBoundaryValue(object sender, CancelEventArgs evt, uint valueType, bool isHighBoundary, string routineName)
	{
		// As in QCOM_GraphingReflectCheck, the Tag must hold a boxed uint.
		TextBox boundaryBox = (TextBox) sender;
		uint unitNumber = (uint) boundaryBox.Tag;
		UnitInfo unit = (unitNumber <= QCOM_MAX_UNIT_NUM) ? QCOM_UnitInfoArray[unitNumber] : null;
		double lowBoundary, highBoundary, typedValue;
		string[] unitsStrings = (valueType == 0) ? QCOM_PressureUnitsStringArray : ((valueType == 1) ? QCOM_TemperatureUnitsStringArray : QCOM_AmperageUnitsStringArray);
		// Current has only one unit, so its units index is 0.
		int units = (valueType == 0) ? Module1.QCOM_CurrentPressureUnits : ((valueType == 1) ? Module1.QCOM_CurrentTemperatureUnits : 0);

		// Cancel starts false, so focus may leave the box unless the typed value is refused below.
		evt.Cancel = false;
		if ((unit == null) || ((unit.flags & 1) != 1))
			return;
		QCOM_GraphingGetBoundaryValues(unit, valueType, out lowBoundary, out highBoundary);
		// Typed text that equals this four-place string is taken as unchanged, so leaving an
		// untouched box neither logs nor clears the graph.
		string shownText = String.Format("{0:F4}", QCOM_GraphingConvertToCurrentUnits(isHighBoundary ? highBoundary : lowBoundary, valueType));
		if (boundaryBox.Text == shownText)
			return;
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", routineName, unitNumber);
		// A failed parse leaves 0, which is converted here but then refused through
		// typedValueIsNumber.
		bool typedValueIsNumber = Double.TryParse(boundaryBox.Text, out typedValue);
		// The other boundary keeps its stored value. Example: with high at 30000 psi, typing 30000
		// for low fails because low is not below high.
		if (isHighBoundary)
			highBoundary = QCOM_GraphingConvertFromCurrentUnits(typedValue, valueType);
		else
			lowBoundary = QCOM_GraphingConvertFromCurrentUnits(typedValue, valueType);
		if (typedValueIsNumber && QCOM_GraphingBoundaryValuesAreValid(valueType, lowBoundary, highBoundary))
		{
			QCOM_GraphingSetBoundaryValues(unit, valueType, lowBoundary, highBoundary);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"    {0} : Graphing boundaries set to {1:F4} - {2:F4} {3} for module {4}", routineName,
				QCOM_GraphingConvertToCurrentUnits(lowBoundary, valueType), QCOM_GraphingConvertToCurrentUnits(highBoundary, valueType), unitsStrings[units], unit.moduleSerialNumber);
			// The boxes are refilled and the graph is cleared, so the new scale takes effect from
			// the left edge.
			QCOM_GraphingReflectBoundaryValues(unit);
			QCOM_GraphingClearGraph(unit);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"!!! {0} : Graphing boundary '{1}' refused for module {2}", routineName, boundaryBox.Text, unit.moduleSerialNumber);
			// The shown value is put back, and Cancel keeps the focus in the box.
			boundaryBox.Text = shownText;
			evt.Cancel = true;
			// The allowed range is shown in the current units; for Fahrenheit, −40 to 250 °C reads
			// as −40 to 482.
			QCOM_ErrorAlert(routineName, null, 0, 0x110, "Valid values are {0:F4} through {1:F4} {2}, inclusive, with the low boundary below the high boundary",
				QCOM_GraphingConvertToCurrentUnits(QCOM_GraphingMinimumBoundaryArray[valueType], valueType), QCOM_GraphingConvertToCurrentUnits(QCOM_GraphingMaximumBoundaryArray[valueType], valueType), unitsStrings[units]);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", routineName);
	}

	/// <summary>
	/// Each of the six Validating handlers passes its valueType (0 pressure, 1 temperature, 2
	/// current), whether it is the high boundary, and its own name for the event log.
	/// </summary>
	private void QCOM_GraphingValidateAmperageHighBoundaryValue(object sender, CancelEventArgs evt)
	{
		QCOM_GraphingValidateBoundaryValue(sender, evt, 2, true, "QCOM_GraphingValidateAmperageHighBoundaryValue");
	}

	private void QCOM_GraphingValidateAmperageLowBoundaryValue(object sender, CancelEventArgs evt)
	{
		QCOM_GraphingValidateBoundaryValue(sender, evt, 2, false, "QCOM_GraphingValidateAmperageLowBoundaryValue");
	}

	private void QCOM_GraphingValidatePressureHighBoundaryValue(object sender, CancelEventArgs evt)
	{
		QCOM_GraphingValidateBoundaryValue(sender, evt, 0, true, "QCOM_GraphingValidatePressureHighBoundaryValue");
	}

	private void QCOM_GraphingValidatePressureLowBoundaryValue(object sender, CancelEventArgs evt)
	{
		QCOM_GraphingValidateBoundaryValue(sender, evt, 0, false, "QCOM_GraphingValidatePressureLowBoundaryValue");
	}

	private void QCOM_GraphingValidateTemperatureHighBoundaryValue(object sender, CancelEventArgs evt)
	{
		QCOM_GraphingValidateBoundaryValue(sender, evt, 1, true, "QCOM_GraphingValidateTemperatureHighBoundaryValue");
	}

	private void QCOM_GraphingValidateTemperatureLowBoundaryValue(object sender, CancelEventArgs evt)
	{
		QCOM_GraphingValidateBoundaryValue(sender, evt, 1, false, "QCOM_GraphingValidateTemperatureLowBoundaryValue");
	}
}
