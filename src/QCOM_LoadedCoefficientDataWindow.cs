/*
 * Opens a modal window that lays out one unit's loaded coefficient record, pairing each field's
 * decoded value with its raw bytes written as hexadecimal digits. The record is read through an
 * unsafe pointer held by the unit. Each byte is split into two nibbles in a 200-byte unmanaged
 * scratch buffer, and each label is formatted from that buffer before the next field overwrites
 * it. A single test_id check near the start decides whether floats and offsets go through
 * QCOM_ReverseFloatValue and QCOM_ReverseIntegerValue. The window is stored in
 * displayCFDataWindowArray at the unit's number and shown with ShowDialog, and the buffer is freed
 * only after that call returns.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

public partial class QCOM_GUIClass: Form
{
	/// <summary>
	/// Does nothing when unit is null or lacks the QCOM_UNIT_EXISTS bit in flags. Otherwise it
	/// either reports an error or blocks inside ShowDialog until the window closes.
	/// </summary>
	unsafe private void QCOM_DisplayLoadedCoefficientData(UnitInfo unit)
	{
	_CoefficientDataFormat *cFData;
	sbyte *conversionStrings;
	Label dataLabel;
    // Holds exactly the 20 labels built below; every slot is filled before the array is handed to
    // AddRange.
    Label[] dataLabelArray = new Label[20];
	UInt32 i;
	string moduleSerialNumberString;
	string transducerSerialNumberString;
	// Starts false, so every float and offset is passed through the QCOM_Reverse helpers unless
	// the test_id check below matches exactly.
	bool littleEndian = false;

		// Holds the method name until a serial number replaces it in the success branch. The error
		// alert at the end therefore receives the method name when the record or the buffer is
		// missing.
		moduleSerialNumberString = "QCOM_DisplayLoadedCoefficientData";
		if((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			UnitInfo unitInfo = unit;
			// A raw pointer to the loaded record; every field below is read through it, so the
			// record must stay valid in memory while the window is built.
			cFData = unitInfo.coefficientData;
			// Scratch buffer of 200 one-nibble entries, sized for the full expansion of
			// conversion_stuff below. It is reused for every label: string.Format copies the
			// values when it is called, so each label's text must be built before the next field
			// overwrites the same slots.
			conversionStrings = (sbyte *)Marshal.AllocHGlobal(200);
			if((cFData != null) && (conversionStrings != null))
			{
				//display coefficient data in a window
				i = unitInfo.unitNumber;
				// Compares the whole 16-bit test_id against (1024 | 13), which is 0x040D. A
				// test_id whose low byte is 13 but whose high byte differs still gets the file
				// type name further down, yet its values are passed through the reverse helpers.
				if(cFData->test_id == (UInt16)(1024 | 13))
				{
				//little endian, no need to convert
				littleEndian = true;
				}

				// A new Form replaces whatever this unit's slot held. The slot index is the unit
				// number, so every unit number, 20 included, must be a valid index into
				// displayCFDataWindowArray.
				displayCFDataWindowArray[i] = new Form();
				displayCFDataWindowArray[i].MaximizeBox = false;
				displayCFDataWindowArray[i].HelpButton = false;
				displayCFDataWindowArray[i].TopMost = true;
				displayCFDataWindowArray[i].Icon = QCOM_SoftwareIcon;
				// The Bitmap constructor throws if this image file is not found under
				// Application.StartupPath; the same applies to the button image below.
				displayCFDataWindowArray[i].BackgroundImage = new Bitmap(Application.StartupPath + "/" + "QCOM-BG-WhiteSand.jpg", true);
				moduleSerialNumberString = unitInfo.moduleSerialNumber;
				transducerSerialNumberString = unitInfo.transducerSerialNumber;
				// Unit number 20 gets a title naming either the transducer or the module serial,
				// chosen by bit 1024 of flags. Every other unit gets a title that describes the
				// transducer kind.
				if(i == 20)
				{
					if((unitInfo.flags & 1024) != 0)
					{
						displayCFDataWindowArray[20].Text = "Coefficient Data for Transducer " + transducerSerialNumberString;
					}
					else
					{
						displayCFDataWindowArray[20].Text = "Coefficient Data for " + moduleSerialNumberString;
					}
				}
				else
				{
				string analogOrDigital;

					// Without bit 1024 the transducer serial is blanked, so the title ends with
					// "Transducer " and nothing after it.
					if((unitInfo.flags & 1024) == 0)
					{
						transducerSerialNumberString = String.Empty;
					}
					// transducerType 1 selects the analog wording; any other value, 0 included, is
					// labelled Digital.
					if(unitInfo.transducerType == 1)
					{
						analogOrDigital = "Frequency (Analog)";
					}
					else
					{
						analogOrDigital = "Digital";
					}
					displayCFDataWindowArray[i].Text = "Coefficient Data for " + analogOrDigital + " Transducer " + transducerSerialNumberString;
					// Bit 4 of flags appends the module serial to the title.
					if((unitInfo.flags & 4) != 0)
					{
						displayCFDataWindowArray[i].Text = displayCFDataWindowArray[i].Text + " on Module " + moduleSerialNumberString;
					}
				}
				displayCFDataWindowArray[i].Size = new Size(875, 490);
				displayCFDataWindowArray[i].Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
				displayCFDataWindowArray[i].FormBorderStyle = FormBorderStyle.Fixed3D;

				Button closeWindowButton = new Button();
				closeWindowButton.Text = "Close";
				// The position is an offset from the form's Right and Bottom edges. These are read
				// after the 875 x 490 Size above is set, so that assignment has to come before
				// this line.
				closeWindowButton.Location = new Point(displayCFDataWindowArray[i].Right - 100, displayCFDataWindowArray[i].Bottom - 70);
				closeWindowButton.Size = new Size(75, 25);
				closeWindowButton.BackgroundImage = new Bitmap(Application.StartupPath + "/" + "QCOM-BG-Sand.jpg", true);
				// Under ShowDialog, a button whose DialogResult is OK closes the modal form when
				// clicked, alongside raising QCOM_CloseCFWindow.
				closeWindowButton.DialogResult = DialogResult.OK;
				if(closeWindowButton != null)
				{
					// Tag carries the window index i, which QCOM_CloseCFWindow can reach through
					// the sender.
					closeWindowButton.Tag = i;
					closeWindowButton.BackColor = Color.Transparent;
					closeWindowButton.Cursor = Cursors.Hand;
				}
				closeWindowButton.Click += new EventHandler(QCOM_CloseCFWindow);
				displayCFDataWindowArray[i].Controls.Add(closeWindowButton);

				// Splits the 32-bit transducer_number into eight nibbles, taking the low byte
				// first and the high nibble before the low within each byte. For example,
				// 0x12345678 displays as < 78 56 34 12 >. Each entry is masked to 0–15, so the X1
				// format prints exactly one hex digit.
				conversionStrings[0] = (sbyte)((cFData->transducer_number >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->transducer_number & 0x0F);
				conversionStrings[2] = (sbyte)((cFData->transducer_number >> 12) & 0x0F);
				conversionStrings[3] = (sbyte)((cFData->transducer_number >> 8) & 0x0F);
				conversionStrings[4] = (sbyte)((cFData->transducer_number >> 20) & 0x0F);
				conversionStrings[5] = (sbyte)((cFData->transducer_number >> 16) & 0x0F);
				conversionStrings[6] = (sbyte)((cFData->transducer_number >> 28) & 0x0F);
				conversionStrings[7] = (sbyte)((cFData->transducer_number >> 24) & 0x0F);
				dataLabel = new Label();
				dataLabel.Text = string.Format("Transducer Serial Number : {0} < {1:X1}{2:X1} {3:X1}{4:X1} {5:X1}{6:X1} {7:X1}{8:X1} >", unitInfo.transducerSerialNumber, conversionStrings[0], conversionStrings[1], conversionStrings[2], conversionStrings[3], conversionStrings[4], conversionStrings[5], conversionStrings[6], conversionStrings[7]);
				dataLabel.Location = new Point(10, 10);
				dataLabel.Size = new Size(340, 18);
				dataLabel.BackColor = Color.Transparent;
				
				// The same low-byte-first split is applied to the 16-bit test_id in slots 0–3 and
				// to version in slots 4–7.
				conversionStrings[0] = (sbyte)((cFData->test_id >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->test_id & 0x0F);
				conversionStrings[2] = (sbyte)((cFData->test_id >> 12) & 0x0F);
				conversionStrings[3] = (sbyte)((cFData->test_id >> 8) & 0x0F);
				conversionStrings[4] = (sbyte)((cFData->version >> 4) & 0x0F);
				conversionStrings[5] = (sbyte)(cFData->version & 0x0F);
				conversionStrings[6] = (sbyte)((cFData->version >> 12) & 0x0F);
				conversionStrings[7] = (sbyte)((cFData->version >> 8) & 0x0F);

				Label conversionTypeLabel = new Label();
				// Only the low byte of test_id picks the name, so this match is looser than the
				// littleEndian check above.
				if((cFData->test_id & 0xFF) == 13)
				{
					// The dotted version uses slots 5, 6 and 7 and skips slot 4, so version 0x0123
					// shows as 3.01 < 23 01 >.
					conversionTypeLabel.Text = string.Format("File Type : {0} < {1:X1}{2:X1} {3:X1}{4:X1} >   File Version : {5:X1}.{6:X1}{7:X1} < {8:X1}{9:X1} {10:X1}{11:X1} >","Lorvarix", conversionStrings[0], conversionStrings[1], conversionStrings[2], conversionStrings[3], conversionStrings[5], conversionStrings[6], conversionStrings[7], conversionStrings[4], conversionStrings[5], conversionStrings[6], conversionStrings[7]);
				}
				else
				{
					conversionTypeLabel.Text = string.Format("File Type : {0} < {1:X1}{2:X1} {3:X1}{4:X1} >   File Version : {5:X1}.{6:X1}{7:X1} < {8:X1}{9:X1} {10:X1}{11:X1} >","Unknown", conversionStrings[0], conversionStrings[1], conversionStrings[2], conversionStrings[3], conversionStrings[5], conversionStrings[6], conversionStrings[7], conversionStrings[4], conversionStrings[5], conversionStrings[6], conversionStrings[7]);
				}
				conversionTypeLabel.Location = new Point(dataLabel.Left, dataLabel.Bottom + 4);
				conversionTypeLabel.Size = new Size(410, 18);
				conversionTypeLabel.BackColor = Color.Transparent;

				Label conversionLabel = new Label();
				// The part-number bytes come straight from transducer_part[0..7] with X2, two
				// digits per byte, without going through the nibble buffer.
				conversionLabel.Text = string.Format("Part Number : {0} < {1:X2} {2:X2} {3:X2} {4:X2} {5:X2} {6:X2} {7:X2} {8:X2} >", unitInfo.transducerPartNumber, cFData->transducer_part[0], cFData->transducer_part[1], cFData->transducer_part[2], cFData->transducer_part[3], cFData->transducer_part[4], cFData->transducer_part[5], cFData->transducer_part[6], cFData->transducer_part[7]);
				conversionLabel.Location = new Point(dataLabel.Left, conversionTypeLabel.Bottom + 4);
				conversionLabel.Size = new Size(420, 18);
				conversionLabel.BackColor = Color.Transparent;

				conversionStrings[0] = (sbyte)((cFData->cal_day >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->cal_day & 0x0F);
				conversionStrings[2] = (sbyte)((cFData->cal_month >> 4) & 0x0F);
				conversionStrings[3] = (sbyte)(cFData->cal_month & 0x0F);
				conversionStrings[4] = (sbyte)((cFData->cal_year >> 4) & 0x0F);
				conversionStrings[5] = (sbyte)(cFData->cal_year & 0x0F);
				conversionStrings[6] = (sbyte)((cFData->cal_year >> 12) & 0x0F);
				conversionStrings[7] = (sbyte)((cFData->cal_year >> 8) & 0x0F);
				int cal_month;
				// Treats cal_month as packed decimal. Values above 9 have 6 subtracted to reach a
				// plain index, so 0x10 (16) becomes 10 and 0x12 (18) becomes 12 for
				// QCOM_MonthStringArray.
				if(cFData->cal_month > 9)
				{
					cal_month = (cFData->cal_month) - 6;
				}
				else
				{
					cal_month = (cFData->cal_month);
				}
				Label calDateLabel = new Label();
				// The day prints from slots 0–1 and the year from slots 4–7 with the low byte
				// first, so cal_year 0x3412 shows as 1234. The raw part lists year-low, year-high,
				// month and day.
				calDateLabel.Text = string.Format("Calibration Date : {0:X1}{1:X1} {2} {3:X1}{4:X1}{5:X1}{6:X1} < {7:X1}{8:X1} {9:X1}{10:X1} {11:X1}{12:X1} {13:X1}{14:X1} >", conversionStrings[0], conversionStrings[1], QCOM_MonthStringArray[cal_month], conversionStrings[4], conversionStrings[5], conversionStrings[6], conversionStrings[7], conversionStrings[4], conversionStrings[5], conversionStrings[6], conversionStrings[7], conversionStrings[2], conversionStrings[3], conversionStrings[0], conversionStrings[1]);
				calDateLabel.Location = new Point(dataLabel.Left, conversionLabel.Bottom + 4);
				calDateLabel.Size = new Size(320, 18);
				calDateLabel.BackColor = Color.Transparent;

				// Only the low byte of each range field is split, so only that byte appears in the
				// raw digits.
				conversionStrings[0] = (sbyte)((cFData->min_pressure >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->min_pressure & 0x0F);
				conversionStrings[2] = (sbyte)((cFData->max_pressure >> 4) & 0x0F);
				conversionStrings[3] = (sbyte)(cFData->max_pressure & 0x0F);
				conversionStrings[4] = (sbyte)((cFData->min_temperature >> 4) & 0x0F);
				conversionStrings[5] = (sbyte)(cFData->min_temperature & 0x0F);
				conversionStrings[6] = (sbyte)((cFData->max_temperature >> 4) & 0x0F);
				conversionStrings[7] = (sbyte)(cFData->max_temperature & 0x0F);
				Label rangeLabel = new Label();
				// Each limit is scaled for display: pressures by 1000 psi and temperatures by 5
				// °C. For example, min_pressure 2 shows as 2000 psi and max_temperature 17 shows
				// as 85 °C.
				rangeLabel.Text = string.Format("Pmin : {0:D} psi < {1:X1}{2:X1} >   Pmax : {3:D} psi < {4:X1}{5:X1} >   Tmin : {6:D} °C < {7:X1}{8:X1} >   Tmax : {9:D} °C < {10:X1}{11:X1} >", cFData->min_pressure * 1000, conversionStrings[0], conversionStrings[1], cFData->max_pressure * 1000, conversionStrings[2], conversionStrings[3], cFData->min_temperature * 5, conversionStrings[4], conversionStrings[5], cFData->max_temperature * 5, conversionStrings[6], conversionStrings[7]);
				rangeLabel.Location = new Point(dataLabel.Left, calDateLabel.Bottom + 4);
				rangeLabel.Size = new Size(580, 18);
				rangeLabel.BackColor = Color.Transparent;

				// Raw digits of the two four-byte float fields, in stored byte order: slots 0–7
				// for pressure and slots 8–15 for temperature.
				conversionStrings[0] = (sbyte)((cFData->ofStdPresUnits[0] >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->ofStdPresUnits[0] & 0x0F);
				conversionStrings[2] = (sbyte)((cFData->ofStdPresUnits[1] >> 4) & 0x0F);
				conversionStrings[3] = (sbyte)(cFData->ofStdPresUnits[1] & 0x0F);
				conversionStrings[4] = (sbyte)((cFData->ofStdPresUnits[2] >> 4) & 0x0F);
				conversionStrings[5] = (sbyte)(cFData->ofStdPresUnits[2] & 0x0F);
				conversionStrings[6] = (sbyte)((cFData->ofStdPresUnits[3] >> 4) & 0x0F);
				conversionStrings[7] = (sbyte)(cFData->ofStdPresUnits[3] & 0x0F);
				conversionStrings[8] = (sbyte)((cFData->ofStdTempUnits[0] >> 4) & 0x0F);
				conversionStrings[9] = (sbyte)(cFData->ofStdTempUnits[0] & 0x0F);
				conversionStrings[10] = (sbyte)((cFData->ofStdTempUnits[1] >> 4) & 0x0F);
				conversionStrings[11] = (sbyte)(cFData->ofStdTempUnits[1] & 0x0F);
				conversionStrings[12] = (sbyte)((cFData->ofStdTempUnits[2] >> 4) & 0x0F);
				conversionStrings[13] = (sbyte)(cFData->ofStdTempUnits[2] & 0x0F);
				conversionStrings[14] = (sbyte)((cFData->ofStdTempUnits[3] >> 4) & 0x0F);
				conversionStrings[15] = (sbyte)(cFData->ofStdTempUnits[3] & 0x0F);
				Single stdPresUnits;
				Single stdTempUnits;
				// The four stored bytes are read as a Single directly when littleEndian is set,
				// and through QCOM_ReverseFloatValue otherwise. The raw digits above still show
				// the bytes as stored.
				if(littleEndian)
				{
					stdPresUnits = *(Single *)cFData->ofStdPresUnits;
					stdTempUnits = *(Single *)cFData->ofStdTempUnits;
				}
				else
				{
					stdPresUnits = QCOM_ReverseFloatValue(*(Single *)cFData->ofStdPresUnits);
					stdTempUnits = QCOM_ReverseFloatValue(*(Single *)cFData->ofStdTempUnits);
				}
				Label units1Label = new Label();
				// Displayed values are the float times 4096, so a stored 0.25 appears as 1024.0.
				units1Label.Text = string.Format("Std Pressure Units : {0:F1} psi < {1:X1}{2:X1} {3:X1}{4:X1} {5:X1}{6:X1} {7:X1}{8:X1} >   Std Temperature Units : {9:F1} °C < {10:X1}{11:X1} {12:X1}{13:X1} {14:X1}{15:X1} {16:X1}{17:X1} >", (stdPresUnits * 4096.0), conversionStrings[0], conversionStrings[1], conversionStrings[2], conversionStrings[3], conversionStrings[4], conversionStrings[5], conversionStrings[6], conversionStrings[7], (stdTempUnits * 4096.0), conversionStrings[8], conversionStrings[9], conversionStrings[10], conversionStrings[11], conversionStrings[12], conversionStrings[13], conversionStrings[14], conversionStrings[15]);
				units1Label.Location = new Point(dataLabel.Left, rangeLabel.Bottom + 4);
				units1Label.Size = new Size(600, 18);
				units1Label.BackColor = Color.Transparent;

				// Same layout as the standard units: alternate pressure bytes go to slots 0–7 and
				// temperature bytes to slots 8–15.
				conversionStrings[0] = (sbyte)((cFData->ofAlt1PresUnits[0] >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->ofAlt1PresUnits[0] & 0x0F);
				conversionStrings[2] = (sbyte)((cFData->ofAlt1PresUnits[1] >> 4) & 0x0F);
				conversionStrings[3] = (sbyte)(cFData->ofAlt1PresUnits[1] & 0x0F);
				conversionStrings[4] = (sbyte)((cFData->ofAlt1PresUnits[2] >> 4) & 0x0F);
				conversionStrings[5] = (sbyte)(cFData->ofAlt1PresUnits[2] & 0x0F);
				conversionStrings[6] = (sbyte)((cFData->ofAlt1PresUnits[3] >> 4) & 0x0F);
				conversionStrings[7] = (sbyte)(cFData->ofAlt1PresUnits[3] & 0x0F);
				conversionStrings[8] = (sbyte)((cFData->ofAlt1TempUnits[0] >> 4) & 0x0F);
				conversionStrings[9] = (sbyte)(cFData->ofAlt1TempUnits[0] & 0x0F);
				conversionStrings[10] = (sbyte)((cFData->ofAlt1TempUnits[1] >> 4) & 0x0F);
				conversionStrings[11] = (sbyte)(cFData->ofAlt1TempUnits[1] & 0x0F);
				conversionStrings[12] = (sbyte)((cFData->ofAlt1TempUnits[2] >> 4) & 0x0F);
				conversionStrings[13] = (sbyte)(cFData->ofAlt1TempUnits[2] & 0x0F);
				conversionStrings[14] = (sbyte)((cFData->ofAlt1TempUnits[3] >> 4) & 0x0F);
				conversionStrings[15] = (sbyte)(cFData->ofAlt1TempUnits[3] & 0x0F);
				Single alt1PresUnits;
				Single alt1TempUnits;
				if(littleEndian)
				{
					alt1PresUnits = *(Single *)cFData->ofAlt1PresUnits;
					alt1TempUnits = *(Single *)cFData->ofAlt1TempUnits;
				}
				else
				{
					alt1PresUnits = QCOM_ReverseFloatValue(*(Single *)cFData->ofAlt1PresUnits);
					alt1TempUnits = QCOM_ReverseFloatValue(*(Single *)cFData->ofAlt1TempUnits);
				}
				Label units2Label = new Label();
				// Same ×4096 scaling as the standard units, but pressure is shown to seven
				// decimals with the bar label and temperature with °F.
				units2Label.Text = string.Format("Alt Pressure Units : {0:F7} bar < {1:X1}{2:X1} {3:X1}{4:X1} {5:X1}{6:X1} {7:X1}{8:X1} >   Alt Temperature Units : {9:F1} °F < {10:X1}{11:X1} {12:X1}{13:X1} {14:X1}{15:X1} {16:X1}{17:X1} >", (alt1PresUnits * 4096.0), conversionStrings[0], conversionStrings[1], conversionStrings[2], conversionStrings[3], conversionStrings[4], conversionStrings[5], conversionStrings[6], conversionStrings[7], (alt1TempUnits * 4096.0), conversionStrings[8], conversionStrings[9], conversionStrings[10], conversionStrings[11], conversionStrings[12], conversionStrings[13], conversionStrings[14], conversionStrings[15]);
				units2Label.Location = new Point(dataLabel.Left, units1Label.Bottom + 4);
				units2Label.Size = new Size(620, 18);
				units2Label.BackColor = Color.Transparent;

				// The offsets are 32-bit integers. Their raw digits are taken before any reversal,
				// low byte first, as with transducer_number.
				UInt32 offset;
				offset = cFData->ofAlt1PresUnitsOffset;
				conversionStrings[0] = (sbyte)((offset >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(offset & 0x0F);
				conversionStrings[2] = (sbyte)((offset >> 12) & 0x0F);
				conversionStrings[3] = (sbyte)((offset >> 8) & 0x0F);
				conversionStrings[4] = (sbyte)((offset >> 20) & 0x0F);
				conversionStrings[5] = (sbyte)((offset >> 16) & 0x0F);
				conversionStrings[6] = (sbyte)((offset >> 28) & 0x0F);
				conversionStrings[7] = (sbyte)((offset >> 24) & 0x0F);
				// alt1PresUnits and alt1TempUnits are reused here to hold the offsets.
				// units2Label.Text was already built, so overwriting them leaves that label
				// unchanged.
				if(littleEndian)
				{
					alt1PresUnits = (Single)offset;
				}
				else
				{
					alt1PresUnits = (Single)QCOM_ReverseIntegerValue(offset);
				}
				offset = cFData->ofAlt1TempUnitsOffset;
				conversionStrings[8] = (sbyte)((offset >> 4) & 0x0F);
				conversionStrings[9] = (sbyte)(offset & 0x0F);
				conversionStrings[10] = (sbyte)((offset >> 12) & 0x0F);
				conversionStrings[11] = (sbyte)((offset >> 8) & 0x0F);
				conversionStrings[12] = (sbyte)((offset >> 20) & 0x0F);
				conversionStrings[13] = (sbyte)((offset >> 16) & 0x0F);
				conversionStrings[14] = (sbyte)((offset >> 28) & 0x0F);
				conversionStrings[15] = (sbyte)((offset >> 24) & 0x0F);
				if(littleEndian)
				{
					alt1TempUnits = (Single)offset;
				}
				else
				{
					alt1TempUnits = (Single)QCOM_ReverseIntegerValue(offset);
				}
				Label offsetLabel = new Label();
				// Offsets are divided by 4096 and shown to three decimals, so an offset of 8192
				// shows as 2.000.
				offsetLabel.Text = string.Format("Alt Pressure Units Offset : {0:F3} psi < {1:X1}{2:X1} {3:X1}{4:X1} {5:X1}{6:X1} {7:X1}{8:X1} >   Alt Temperature Units Offset : {9:F3} °C < {10:X1}{11:X1} {12:X1}{13:X1} {14:X1}{15:X1} {16:X1}{17:X1} >", (alt1PresUnits / 4096.0), conversionStrings[0], conversionStrings[1], conversionStrings[2], conversionStrings[3], conversionStrings[4], conversionStrings[5], conversionStrings[6], conversionStrings[7], (alt1TempUnits / 4096.0), conversionStrings[8], conversionStrings[9], conversionStrings[10], conversionStrings[11], conversionStrings[12], conversionStrings[13], conversionStrings[14], conversionStrings[15]);
				offsetLabel.Location = new Point(dataLabel.Left, units2Label.Bottom + 4);
				offsetLabel.Size = new Size(720, 18);
				offsetLabel.BackColor = Color.Transparent;

				string coefficientType;
				// num_of_coeff 1 gives Pressure, 2 gives Temperature and any other value gives
				// Unknown; num_of_coeff2 is mapped the same way below.
				switch(cFData->num_of_coeff)
				{
					case 1:	coefficientType = "Pressure";	break;
					case 2:	coefficientType = "Temperature";	break;
					default:	coefficientType = "Unknown";	break;
				}
				conversionStrings[0] = (sbyte)((cFData->num_of_coeff >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->num_of_coeff & 0x0F);
				Label type1Label = new Label();
				type1Label.Text = string.Format("{0} Coefficients < {1:X1}{2:X1} > :", coefficientType, conversionStrings[0], conversionStrings[1]);
				type1Label.Location = new Point(dataLabel.Left, offsetLabel.Bottom + 8);
				type1Label.Size = new Size(200, 18);
				type1Label.BackColor = Color.Transparent;

				conversionStrings[0] = (sbyte)((cFData->prescale_type >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->prescale_type & 0x0F);
				conversionStrings[2] = (sbyte)((cFData->n1_coeff >> 4) & 0x0F);
				conversionStrings[3] = (sbyte)(cFData->n1_coeff & 0x0F);
				conversionStrings[4] = (sbyte)((cFData->n2_coeff >> 4) & 0x0F);
				conversionStrings[5] = (sbyte)(cFData->n2_coeff & 0x0F);

				Label type1PrescalesLabel = new Label();
				type1PrescalesLabel.Text = string.Format("Prescale Type = < {0:X1}{1:X1} >   N1 = < {2:X1}{3:X1} >   N2 = < {4:X1}{5:X1} >", conversionStrings[0], conversionStrings[1], conversionStrings[2], conversionStrings[3], conversionStrings[4], conversionStrings[5]);
				// Shares a row with type1Label, 330 pixels in from the form's Right edge, which
				// again depends on the Size set earlier.
				type1PrescalesLabel.Location = new Point(displayCFDataWindowArray[i].Right - 330, type1Label.Top);
				type1PrescalesLabel.Size = new Size(314, 18);
				type1PrescalesLabel.BackColor = Color.Transparent;

				// Expands the first 100 bytes of conversion_stuff into all 200 buffer slots. Even
				// j takes the high nibble of byte j/2 and odd j takes the low nibble of byte
				// (j-1)/2, so a byte 0xA7 at index 5 fills slots 10 and 11 with A and 7.
				for(int j = 0; j < 200; j++)
				{
					if((j % 2) == 1)
					{
						conversionStrings[j] = (sbyte)(cFData->conversion_stuff[((j - 1) / 2)] & 0x0F);
					}
					else
					{
						conversionStrings[j] = (sbyte)((cFData->conversion_stuff[(j >> 1)] >> 4) & 0x0F);
					}
				}
				Label type1CoefficientsALabel = new Label();
				// Each of the three coefficient lines receives the whole nibble buffer and a line
				// index of 0, 1 or 2. The bold monospace font gives every digit the same width.
				type1CoefficientsALabel.Text = QCOM_BuildCoefficientDataLine(conversionStrings, 0);
				type1CoefficientsALabel.Location = new Point(dataLabel.Left, type1Label.Bottom + 8);
				type1CoefficientsALabel.Size = new Size(850, 18);
				type1CoefficientsALabel.BackColor = Color.Transparent;
				type1CoefficientsALabel.Font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Bold);

				Label type1CoefficientsBLabel = new Label();
				type1CoefficientsBLabel.Text = QCOM_BuildCoefficientDataLine(conversionStrings, 1);
				type1CoefficientsBLabel.Location = new Point(dataLabel.Left, type1CoefficientsALabel.Bottom + 8);
				type1CoefficientsBLabel.Size = type1CoefficientsALabel.Size;
				type1CoefficientsBLabel.BackColor = Color.Transparent;
				type1CoefficientsBLabel.Font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Bold);

				Label type1CoefficientsCLabel = new Label();
				type1CoefficientsCLabel.Text = QCOM_BuildCoefficientDataLine(conversionStrings, 2);
				type1CoefficientsCLabel.Location = new Point(dataLabel.Left, type1CoefficientsBLabel.Bottom + 8);
				type1CoefficientsCLabel.Size = type1CoefficientsALabel.Size;
				type1CoefficientsCLabel.BackColor = Color.Transparent;
				type1CoefficientsCLabel.Font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Bold);

				Label type1ChecksumLabel = new Label();
				// Shows slots 192–199, the nibbles of conversion_stuff bytes 96–99, with no
				// caption.
				type1ChecksumLabel.Text = string.Format("{0:X1}{1:X1} {2:X1}{3:X1} {4:X1}{5:X1} {6:X1}{7:X1}", conversionStrings[192], conversionStrings[193], conversionStrings[194], conversionStrings[195], conversionStrings[196], conversionStrings[197], conversionStrings[198], conversionStrings[199]);
				type1ChecksumLabel.Location = new Point(dataLabel.Left, type1CoefficientsCLabel.Bottom + 8);
				type1ChecksumLabel.Size = new Size(100, 18);
				type1ChecksumLabel.BackColor = Color.Transparent;
				type1ChecksumLabel.Font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Bold);

				switch(cFData->num_of_coeff2)
				{
					case 1:	coefficientType = "Pressure";	break;
					case 2:	coefficientType = "Temperature";	break;
					default:	coefficientType = "Unknown";	break;
				}
				conversionStrings[0] = (sbyte)((cFData->num_of_coeff2 >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->num_of_coeff2 & 0x0F);
				Label type2Label = new Label();
				// The title reuses coefficientType, which the switch above has just reset from
				// num_of_coeff2.
				type2Label.Text = string.Format("{0} Coefficients < {1:X1}{2:X1} > :", coefficientType, conversionStrings[0], conversionStrings[1]);
				type2Label.Location = new Point(dataLabel.Left, type1ChecksumLabel.Bottom + 8);
				type2Label.Size = new Size(250, 18);
				type2Label.BackColor = Color.Transparent;

				conversionStrings[0] = (sbyte)((cFData->prescale_type2 >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->prescale_type2 & 0x0F);
				conversionStrings[2] = (sbyte)((cFData->n1_coeff2 >> 4) & 0x0F);
				conversionStrings[3] = (sbyte)(cFData->n1_coeff2 & 0x0F);
				conversionStrings[4] = (sbyte)((cFData->n2_coeff2 >> 4) & 0x0F);
				conversionStrings[5] = (sbyte)(cFData->n2_coeff2 & 0x0F);
				Label type2PrescalesLabel = new Label();
				type2PrescalesLabel.Text = string.Format("Prescale Type = < {0:X1}{1:X1} >   N1 = < {2:X1}{3:X1} >   N2 = < {4:X1}{5:X1} >", conversionStrings[0], conversionStrings[1], conversionStrings[2], conversionStrings[3], conversionStrings[4], conversionStrings[5]);
				type2PrescalesLabel.Location = new Point(displayCFDataWindowArray[i].Right - 330, type2Label.Top);
				type2PrescalesLabel.Size = new Size(314, 18);
				type2PrescalesLabel.BackColor = Color.Transparent;
				// Only 96 bytes of conversion_stuff2 are expanded, filling slots 0–191 with the
				// same even/odd nibble rule.
				for(int j = 0; j < 192; j++)
				{
					if((j % 2) == 1)
					{
						conversionStrings[j] = (sbyte)(cFData->conversion_stuff2[((j - 1) / 2)] & 0x0F);
					}
					else
					{
						conversionStrings[j] = (sbyte)((cFData->conversion_stuff2[(j >> 1)] >> 4) & 0x0F);
					}
				}
				Label type2CoefficientsALabel = new Label();
				type2CoefficientsALabel.Text = QCOM_BuildCoefficientDataLine(conversionStrings, 0);
				type2CoefficientsALabel.Location = new Point(dataLabel.Left, type2Label.Bottom + 8);
				type2CoefficientsALabel.Size = new Size(type1CoefficientsALabel.Width, 18);
				type2CoefficientsALabel.BackColor = Color.Transparent;
				type2CoefficientsALabel.Font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Bold);

				Label type2CoefficientsBLabel = new Label();
				type2CoefficientsBLabel.Text = QCOM_BuildCoefficientDataLine(conversionStrings, 1);
				type2CoefficientsBLabel.Location = new Point(dataLabel.Left, type2CoefficientsALabel.Bottom + 8);
				type2CoefficientsBLabel.Size = type2CoefficientsALabel.Size;
				type2CoefficientsBLabel.BackColor = Color.Transparent;
				type2CoefficientsBLabel.Font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Bold);

				Label type2CoefficientsCLabel = new Label();
				type2CoefficientsCLabel.Text = QCOM_BuildCoefficientDataLine(conversionStrings, 2);
				type2CoefficientsCLabel.Location = new Point(dataLabel.Left, type2CoefficientsBLabel.Bottom + 8);
				type2CoefficientsCLabel.Size = type2CoefficientsALabel.Size;
				type2CoefficientsCLabel.BackColor = Color.Transparent;
				type2CoefficientsCLabel.Font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Bold);

				// The three end-of-file bytes and the checksum byte are shown raw, one byte each,
				// with no decoded value.
				conversionStrings[0] = (sbyte)((cFData->eof_sum_hi >> 4) & 0x0F);
				conversionStrings[1] = (sbyte)(cFData->eof_sum_hi & 0x0F);
				conversionStrings[2] = (sbyte)((cFData->eof_sum_lo >> 4) & 0x0F);
				conversionStrings[3] = (sbyte)(cFData->eof_sum_lo & 0x0F);
				conversionStrings[4] = (sbyte)((cFData->eof_sum_lolo >> 4) & 0x0F);
				conversionStrings[5] = (sbyte)(cFData->eof_sum_lolo & 0x0F);
				conversionStrings[6] = (sbyte)((cFData->checksum >> 4) & 0x0F);
				conversionStrings[7] = (sbyte)(cFData->checksum & 0x0F);
				Label eofLabel = new Label();
				eofLabel.Text = string.Format("End-Of-File = < {0:X1}{1:X1} {2:X1}{3:X1} {4:X1}{5:X1} >   Checksum = < {6:X1}{7:X1} >", conversionStrings[0], conversionStrings[1], conversionStrings[2], conversionStrings[3], conversionStrings[4], conversionStrings[5], conversionStrings[6], conversionStrings[7]);
				eofLabel.Location = new Point(dataLabel.Left, type2CoefficientsCLabel.Bottom + 8);
				eofLabel.Size = new Size(320, 18);
				eofLabel.BackColor = Color.Transparent;

				dataLabelArray[0] = dataLabel;
				dataLabelArray[1] = conversionTypeLabel;
				dataLabelArray[2] = conversionLabel;
				dataLabelArray[3] = calDateLabel;
				dataLabelArray[4] = rangeLabel;
				dataLabelArray[5] = units1Label;
				dataLabelArray[6] = units2Label;
				dataLabelArray[7] = offsetLabel;
				dataLabelArray[8] = type1Label;
				dataLabelArray[9] = type1PrescalesLabel;
				dataLabelArray[10] = type1CoefficientsALabel;
				dataLabelArray[11] = type1CoefficientsBLabel;
				dataLabelArray[12] = type1CoefficientsCLabel;
				dataLabelArray[13] = type1ChecksumLabel;
				dataLabelArray[14] = type2Label;
				dataLabelArray[15] = type2PrescalesLabel;
				dataLabelArray[16] = type2CoefficientsALabel;
				dataLabelArray[17] = type2CoefficientsBLabel;
				dataLabelArray[18] = type2CoefficientsCLabel;
				dataLabelArray[19] = eofLabel;
				// Adds all 20 labels in one call after the close button, which was added first.
				displayCFDataWindowArray[i].Controls.AddRange(dataLabelArray);

				// Enter and Esc both act on the Close button.
				displayCFDataWindowArray[i].AcceptButton = closeWindowButton;
				displayCFDataWindowArray[i].CancelButton = closeWindowButton;
				// Blocks until the dialog ends. Only then is the scratch buffer released; the
				// labels hold their own strings, so freeing it does not affect them.
				displayCFDataWindowArray[i].ShowDialog();
				Marshal.FreeHGlobal((IntPtr)conversionStrings);
			}
			else
			{
				// Reached when coefficientData or the buffer pointer is null. Any allocated buffer
				// is freed before QCOM_ErrorAlert is called with the method name, and no window is
				// created.
				if(conversionStrings != null)
					Marshal.FreeHGlobal((IntPtr)conversionStrings);
				QCOM_ErrorAlert(moduleSerialNumberString, null, 0, 272, "Unable to allocate the necessary buffers");
			}
		}
	}
}
