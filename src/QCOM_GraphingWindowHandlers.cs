/*
 * Handles the per-unit graphing window of the QCOM form: its clear and close buttons, its closing
 * event, a click on the graph picture that saves it as an image file, and refreshes of the large
 * readout labels and boundary text boxes. Event handlers recover the unit index from the Tag of
 * the sending control or form, check it against QCOM_MAX_UNIT_NUM and a non-null
 * QCOM_UnitInfoArray slot, then act on the per-unit control arrays at that index. The display
 * methods take a UnitInfo instead and act only when its QCOM_UNIT_EXISTS flag is set. Shown values
 * go through QCOM_GraphingConvertToCurrentUnits, passed 0 with pressure, 1 with temperature and 2
 * with amperage values.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using static Module1;

public partial class QCOM_GUIClass : Form
{
	private void QCOM_GraphingClearGraphButtonClicked(object sender, EventArgs evt)
	{
		uint unitNumber;
		const String routineName = "QCOM_GraphingClearGraphButtonClicked";

		// The Tag must hold a boxed uint; unboxing a Tag that holds an int or any other type
		// throws InvalidCastException before the range check is reached.
		unitNumber = (uint)(((Button)sender).Tag);

		// The bound test comes first so that the short-circuit keeps an out-of-range index from
		// reaching the array lookup.
		if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null) {
			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0}({1:D}) called", routineName, unitNumber);

			QCOM_GraphingClearGraph (QCOM_UnitInfoArray[unitNumber]);

			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded", routineName);
		}
		else {
			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", routineName, unitNumber);
		}
	}

	private void QCOM_GraphingCloseWindow(object sender, EventArgs evt)
	{
		uint unitNumber;
		const String routineName = "QCOM_GraphingCloseWindow";

		unitNumber = (uint)(((Button)sender).Tag);

		if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null) {
			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0}({1:D}) called", routineName, unitNumber);

			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "    Graphing window closed for module {0}", QCOM_UnitInfoArray[unitNumber].moduleSerialNumber);
			// Hiding rather than closing keeps the form and its controls alive in
			// graphingWindowArray so the same window can be shown again later.
			graphingWindowArray[unitNumber].Hide ();

			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded", routineName);
		}
		else {
			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", routineName, unitNumber);
		}
	}

	private void QCOM_GraphingClosingWindow(object sender, FormClosingEventArgs evt)
	{
		uint unitNumber;
		const String routineName = "QCOM_GraphingClosingWindow";

		// Cancelling before the unit check means the form is never disposed by a close request;
		// with an invalid unit number it also stays visible, since nothing hides it.
		evt.Cancel = true;

		// Here the Tag is read from the form itself, so each graphing form must carry its own unit
		// number as a boxed uint.
		unitNumber = (uint)(((Form)sender).Tag);

		if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null) {
			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0}({1:D}) called", routineName, unitNumber);

			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "    Graphing window closing for module {0}", QCOM_UnitInfoArray[unitNumber].moduleSerialNumber);
			graphingWindowArray[unitNumber].Hide ();

			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded", routineName);
		}
		else {
			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", routineName, unitNumber);
		}
	}

	/// <summary>
	/// Adds only a log entry around QCOM_GraphingReflectBoundaryValues, which checks the same unit
	/// and logs its own called and concluded entries.
	/// </summary>
	private void QCOM_GraphingDisplayCurrentBoundaryValues(UnitInfo unit)
	{
		uint unitNumber;
		const String routineName = "QCOM_GraphingDisplayCurrentBoundaryValues";

		if (unit != null && (unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS) {
			unitNumber = unit.unitNumber;
			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0}({1:D}) called", routineName, unitNumber);

			QCOM_GraphingReflectBoundaryValues (unit);

			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded", routineName);
		}
	}

	private void QCOM_GraphingDisplayLargeFormattedValues(UnitInfo unit)
	{
		double temperatureValue;
		double pressureValue;
		uint unitNumber;
		string pressureFormatString;
		string temperatureFormatString;
		const String routineName = "QCOM_GraphingDisplayLargeFormattedValues";

		if (unit != null && (unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS) {
			unitNumber = unit.unitNumber;
			// Unlike the other methods, this one logs only at the detailed level.
			QCOM_RecordEvent (QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", routineName, unitNumber);

			pressureValue = QCOM_GraphingConvertToCurrentUnits (unit.pressureValuePSI, 0);
			// Decimal places shrink as the magnitude grows so the label keeps roughly the same
			// width; negative values step down one decade earlier, letting room for the minus
			// sign. For example, 12345.6 shows as 12346, 523.456 as 523.46, -150.0 as -150.0, and
			// -0.5 as -0.5000.
			if (pressureValue >= 10000.0 || pressureValue <= -1000.0) {
				// Convert.ToInt32 rounds to the nearest integer, with halves going to the even
				// one, and throws OverflowException outside the int range.
				graphingPressureValueLabelArray[unitNumber].Text = string.Format ("{0:D}", Convert.ToInt32 (pressureValue));
			}
			else {
				if (pressureValue >= 1000.0 || pressureValue <= -100.0) {
					pressureFormatString = "{0:F1}";
				}
				else {
					if (pressureValue >= 100.0 || pressureValue <= -10.0) {
						pressureFormatString = "{0:F2}";
					}
					else {
						if (pressureValue >= 10.0 || pressureValue <= -1.0) {
							pressureFormatString = "{0:F3}";
						}
						else {
							pressureFormatString = "{0:F4}";
						}
					}
				}
				graphingPressureValueLabelArray[unitNumber].Text = string.Format (pressureFormatString, pressureValue);
			}

			// Temperature uses the same width ladder as pressure, with the converted value chosen
			// by mode 1.
			temperatureValue = QCOM_GraphingConvertToCurrentUnits (unit.temperatureValueCelsius, 1);
			if (temperatureValue >= 10000.0 || temperatureValue <= -1000.0) {
				graphingTemperatureValueLabelArray[unitNumber].Text = string.Format ("{0:D}", Convert.ToInt32 (temperatureValue));
			}
			else {
				if (temperatureValue >= 1000.0 || temperatureValue <= -100.0) {
					temperatureFormatString = "{0:F1}";
				}
				else {
					if (temperatureValue >= 100.0 || temperatureValue <= -10.0) {
						temperatureFormatString = "{0:F2}";
					}
					else {
						if (temperatureValue >= 10.0 || temperatureValue <= -1.0) {
							temperatureFormatString = "{0:F3}";
						}
						else {
							temperatureFormatString = "{0:F4}";
						}
					}
				}
				graphingTemperatureValueLabelArray[unitNumber].Text = string.Format (temperatureFormatString, temperatureValue);
			}

			// Amperage always shows two decimals, with no magnitude ladder.
			graphingAmperageValueLabelArray[unitNumber].Text = string.Format ("{0:F2}", QCOM_GraphingConvertToCurrentUnits (unit.transducerAmperage, 2));

			QCOM_RecordEvent (QCOM_EventLogDetailedEnabled, "{0} concluded", routineName);
		}
	}

	private void QCOM_GraphingPictureBoxClicked(object sender, EventArgs evt)
	{
		UInt32 unitNumber;
		int noClobber;
		bool doSave;
		string filename, pathString, message;
		StringBuilder dialogFilename;
		Bitmap graphImage;
		Graphics graphImageGraphics;
		UnitInfo unit;
		const String routineName = "QCOM_GraphingPictureBoxClicked";

		// As with the buttons, the picture box Tag must be a boxed UInt32.
		unitNumber = (UInt32)(((PictureBox)sender).Tag);
		if (unitNumber <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[unitNumber] != null) {
			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0}({1:D}) called", routineName, unitNumber);

			unit = QCOM_UnitInfoArray[unitNumber];
			// With no image in the box there is nothing to save, and only the concluded entry is
			// logged.
			if (graphingPictureBoxArray[unitNumber].Image != null) {
				// The counter starts at 1 and climbs until the candidate name is free, so an
				// existing -001 file leads to -002, and so on; the name holds the module and
				// transducer serials and a two-digit year, month and day.
				noClobber = 1;
				// Taking the time once keeps every candidate name on the same date even if the
				// loop runs past midnight.
				DateTime now = DateTime.Now;
				do {
					filename = String.Format ("QCOM-Graph-{0}-{1}-{2:D2}{3:D2}{4:D2}-{5:D3}.png", unit.moduleSerialNumber, unit.transducerSerialNumber, now.Year % 100, now.Month, now.Day, noClobber);
					pathString = QCOM_GeneralInfo.logDirectory + "/" + filename;
					if (System.IO.File.Exists (pathString)) {
						noClobber++;
					}
				} while (System.IO.File.Exists (pathString));

				message = "Save graph image for " + unit.transducerSerialNumber + " on " + unit.moduleSerialNumber;
				dialogFilename = new StringBuilder (pathString);
				// The proposed path both seeds the builder and is passed separately; the chosen
				// path is read back from the builder afterwards and reuses the message variable.
				doSave = QCOM_PromptForSaveFile (message, dialogFilename, pathString, 16);
				message = dialogFilename.ToString ();

				if (doSave) {
					// Drawing onto a new bitmap the size of the picture box crops anything larger
					// than the box and leaves uncovered areas transparent.
					graphImage = new Bitmap (graphingPictureBoxArray[unitNumber].Width, graphingPictureBoxArray[unitNumber].Height);
					graphImageGraphics = Graphics.FromImage (graphImage);
					graphImageGraphics.DrawImage (graphingPictureBoxArray[unitNumber].Image, 0, 0);
					// Save is given only a file name, so the encoding is not chosen from the
					// extension the user typed.
					graphImage.Save (message);
					if (graphImageGraphics != null) {
						graphImageGraphics.Dispose();
					}
					graphImage.Dispose();

					QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "    Graph image file saved as {0}", message);
				}
			}

			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded", routineName);
		}
		else {
			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "!!! " + "{0} called with invalid unit number {1:D}", routineName, unitNumber);
		}
	}

	/// <summary>
	/// Writes all six boundary boxes with four decimals after converting each stored limit through
	/// the same mode numbers as the readouts, so the boxes follow the current units choice.
	/// </summary>
	private void QCOM_GraphingReflectBoundaryValues(UnitInfo unit)
	{
		uint unitNumber;
		const String routineName = "QCOM_GraphingReflectBoundaryValues";

		if (unit != null && (unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS) {
			unitNumber = unit.unitNumber;
			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0}({1:D}) called", routineName, unitNumber);

			graphingPressureLowBoundaryBoxArray[unitNumber].Text = string.Format ("{0:F4}", QCOM_GraphingConvertToCurrentUnits (unit.graphingPressureLowBoundaryPSI, 0));
			graphingPressureHighBoundaryBoxArray[unitNumber].Text = string.Format ("{0:F4}", QCOM_GraphingConvertToCurrentUnits (unit.graphingPressureHighBoundaryPSI, 0));

			graphingTemperatureLowBoundaryBoxArray[unitNumber].Text = string.Format ("{0:F4}", QCOM_GraphingConvertToCurrentUnits (unit.graphingTemperatureLowBoundaryCelsius, 1));
			graphingTemperatureHighBoundaryBoxArray[unitNumber].Text = string.Format ("{0:F4}", QCOM_GraphingConvertToCurrentUnits (unit.graphingTemperatureHighBoundaryCelsius, 1));

			graphingAmperageLowBoundaryBoxArray[unitNumber].Text = string.Format ("{0:F4}", QCOM_GraphingConvertToCurrentUnits (unit.graphingAmperageLowBoundarymA, 2));
			graphingAmperageHighBoundaryBoxArray[unitNumber].Text = string.Format ("{0:F4}", QCOM_GraphingConvertToCurrentUnits (unit.graphingAmperageHighBoundarymA, 2));

			QCOM_RecordEvent (QCOM_EventLogBasicEnabled || QCOM_EventLogVerboseEnabled || QCOM_EventLogDetailedEnabled || QCOM_EventLogTestEnabled, "{0} concluded", routineName);
		}
	}
}
