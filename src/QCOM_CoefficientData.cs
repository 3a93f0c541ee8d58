/*
 * Moves a transducer's 256-byte coefficient record between the module, the transducer, Intel HEX
 * files and the native source files, and shows it in dialogs. Most paths that read a record check
 * it with QCOM_CoefficientDataIsValid, which restamps a copy with
 * QCOM_StampCoefficientDataChecksum and compares the four trailing bytes; the native conversion
 * stamps the record it builds before writing it. Records live in buffers from Module1.malloc that
 * each method frees itself, except unit.coefficientData, which stays with the unit.
 * QCOM_CheckForTransducerCoefficientData reloads that buffer and sets or clears flag 0x8000, which
 * export and the check page read, so erase and import call it afterwards. The slot operations
 * refresh the window that QCOM_SetUpUnitMultipleCoefficientWindow builds, so that window must be
 * set up first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: coefficient data
//
//	A transducer's coefficient data is a _CoefficientDataFormat record of 256 bytes. Its test_id holds the file type
//	13 (Lorvarix) in its first byte; with the little-endian flag 1024 as well (test_id 1037) its numbers are
//	little-endian, else big-endian, and the code reverses them. It ends in the 24-bit sum of the bytes before it
//	(eof_sum_hi, eof_sum_lo, eof_sum_lolo) and a checksum that brings the 8-bit sum of all its bytes to zero.
//	Coefficient files hold the record in Intel HEX form (.hex), or its native source files: the reference pair
//	(.crf pressure, .crt temperature) and the non-reference pair (.cff, .cft), a parameter a line.
public unsafe partial class QCOM_GUIClass : Form
{
	/// <summary>
	/// The extensions that QCOM_PromptForDownloadCoefficientFiles tries in turn for one serial
	/// number; each is appended both to the remote address and to the local file name.
	/// </summary>
	private static readonly string[] QCOM_CoefficientFileTypes = { ".hex", ".crf", ".crt", ".cff", ".cft" };

	private unsafe string QCOM_BuildCoefficientDataLine(sbyte *conversionStrings, uint lineNumber)
	{
		StringBuilder dataLine = new StringBuilder();

		//	32 bytes (64 nibbles) a line, a space between bytes and two between the 4-byte coefficients
		for (uint nibble = lineNumber * 64; nibble < (lineNumber + 1) * 64; nibble += 2)
		{
			if (nibble != lineNumber * 64)
				dataLine.Append(((nibble % 8) == 0) ? "  " : " ");
			dataLine.AppendFormat("{0:X1}{1:X1}", conversionStrings[nibble], conversionStrings[nibble + 1]);
		}
		return dataLine.ToString();
	}

	/// <summary>
	/// Refreshes unit.coefficientData and the loaded flag 0x8000. The flag is cleared first, so a
	/// read failure or a bad record leaves it off, and it is set again only when the module returns
	/// a record that passes QCOM_CoefficientDataIsValid. When flag 0x400 is off, nothing is read
	/// and the flag stays off.
	/// </summary>
	private void QCOM_CheckForTransducerCoefficientData(UnitInfo unit)
	{
		string functionName = "QCOM_CheckForTransducerCoefficientData";

		// A null unit, or one without QCOM_UNIT_EXISTS, is reported as a modal error and nothing
		// else happens; most unit methods below share this guard, though the slot operations do
		// not.
		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			unit.flags &= ~0x00008000u;
			if ((unit.flags & 0x00000400) != 0)
			{
				//	the module keeps the coefficient data of its transducer
				if (unit.coefficientData == null)
					unit.coefficientData = (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat));
				// Passing 1 reads the module's copy. On failure the flag stays clear, so
				// QCOM_ExportCoefficientDataToFile refuses to write whatever the buffer now holds.
				uint status = Module1.QD_ReadCoefficientData(unit.unitHandle, 1, (byte *) unit.coefficientData);
				if (status != 0)
				{
					QCOM_ErrorAlert(functionName, unit, status, 0x103, "QD_ReadCoefficientData");
				}
				else if (QCOM_CoefficientDataIsValid(unit.coefficientData))
				{
					unit.flags |= 0x00008000;
					QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
						"    Coefficient data for transducer {0} loaded from module {1}", unit.transducerSerialNumber, unit.moduleSerialNumber);
				}
				else
				{
					QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
						"!!! Module {0} holds no valid coefficient data for transducer {1}", unit.moduleSerialNumber, unit.transducerSerialNumber);
				}
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	the folder where coefficient files are exported and downloaded
	private string QCOM_CoefficientFilesFolder()
	{
		// Built with a forward slash, which Windows path calls accept. Directory.CreateDirectory
		// does nothing when the folder already exists, so every caller gets a folder that exists.
		string folder = QCOM_GeneralInfo.generalUsePath + "/Coefficients";

		Directory.CreateDirectory(folder);
		return folder;
	}

	//	a number of the record, in the byte order that its test_id gives
	private unsafe float QCOM_CoefficientDataFloat(_CoefficientDataFormat *cFData, byte *location)
	{
		// Reads the four bytes at location as a float. With test_id 1037 they are taken in host
		// order; any other test_id, plain 13 included, reverses them, so big-endian bytes 3F 80 00
		// 00 read as 1.0 on a little-endian host.
		return (cFData->test_id == (UInt16) (1024 | 13)) ? *(float *) location : QCOM_ReverseFloatValue(*(float *) location);
	}

	/// <summary>
	/// Applies the same rule to a 32-bit field already read as value: it is unchanged under test_id
	/// 1037 and byte-reversed otherwise. A big-endian transducer number stored as bytes 00 00 30 39
	/// comes back as 12345.
	/// </summary>
	private unsafe uint QCOM_CoefficientDataInteger(_CoefficientDataFormat *cFData, uint value)
	{
		return (cFData->test_id == (UInt16) (1024 | 13)) ? value : QCOM_ReverseIntegerValue(value);
	}

	/// <summary>
	/// Judges validity only by the trailing sums: a copy of the record is restamped and its four
	/// sum bytes are compared with the original's, so the caller's record is not changed. Any byte
	/// changed without restamping fails the check, but field contents, test_id included, are not
	/// examined.
	/// </summary>
	private unsafe bool QCOM_CoefficientDataIsValid(_CoefficientDataFormat *cFData)
	{
		_CoefficientDataFormat stamped = *cFData;

		QCOM_StampCoefficientDataChecksum(&stamped);
		return (stamped.eof_sum_hi == cFData->eof_sum_hi) && (stamped.eof_sum_lo == cFData->eof_sum_lo) && (stamped.eof_sum_lolo == cFData->eof_sum_lolo) && (stamped.checksum == cFData->checksum);
	}

	//	converts the reference pair of native files (.crf pressure, .crt temperature) into a hex file of the same name
	private unsafe void QCOM_ConvertNativeCoefficientFileSet()
	{
		string functionName = "QCOM_ConvertNativeCoefficientFileSet";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		string pressureFilePath = QCOM_PromptForCoefficientFile("Select the native coefficient file set (.crf / .crt) to convert", "Native coefficient files (*.crf)|*.crf", null);
		if (pressureFilePath != null)
		{
			// The .crt partner and the output .hex share the directory and base name of the chosen
			// .crf, so a.crf yields a.crt and a.hex.
			string filePathRoot = Path.GetDirectoryName(pressureFilePath) + "/" + Path.GetFileNameWithoutExtension(pressureFilePath);
			string hexFilePath = filePathRoot + ".hex";
			if (File.Exists(filePathRoot + ".crt"))
			{
				// Freed at the end of this branch whether or not the user allows the hex file to
				// be written.
				_CoefficientDataFormat *cFData = (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat));
				byte *data = (byte *) cFData;
				// Holds one 44-entry line array per file, with index 0 for the .crf and index 1
				// for the .crt. Lines beyond 44 are dropped by
				// QCOM_RetrieveCoefficientFileParameters, and lines a file lacks stay null.
				string[][] parameters = { new string[44], new string[44] };
				int set, k;

				// malloc does not clear memory. Zeroing leaves every field not set below at zero,
				// such as ofAlt1PresUnitsOffset and any unused coefficient positions, so the sums
				// stamped later are repeatable.
				for (k = 0; k < sizeof(_CoefficientDataFormat); k++)
					data[k] = 0;
				// Each file is copied into its array one trimmed line per entry.
				QCOM_RetrieveCoefficientFileParameters(filePathRoot + ".crf", parameters[0]);
				QCOM_RetrieveCoefficientFileParameters(filePathRoot + ".crt", parameters[1]);
				string[] p = parameters[0];
				// Entries 7 and 3 of the .crf hold hex digits giving the coefficient grid's two
				// sizes less one; with both "4" the grid is 5 × 5 = 25. That count locates the
				// trailing fields: the ranges lie 13 to 16 entries past it, the date 17 past it
				// and the part number 18 past it. With 25 coefficients the part number is entry
				// 43, the last of the 44.
				int numberOfCoefficients = (Convert.ToInt32(p[7], 16) + 1) * (Convert.ToInt32(p[3], 16) + 1);
				// DateTime.Parse uses the current culture and throws FormatException on text it
				// cannot read; nothing here catches it.
				DateTime calibrationDate = DateTime.Parse(p[numberOfCoefficients + 17]);

				//	the file type 13 without the little-endian flag, version 1.00, and big-endian numbers, as the device keeps them
				cFData->test_id = 13;
				((byte *) &cFData->version)[0] = 0x01;
				// The transducer number is parsed as decimal and stored byte-reversed, matching
				// the big-endian test_id just set.
				cFData->transducer_number = QCOM_ReverseIntegerValue(Convert.ToUInt32(p[0]));
				// Copies at most eight characters of the part number, one byte per char, so any
				// character above 255 keeps only its low byte; the remaining bytes stay zero from
				// the clearing above.
				for (k = 0; (k < 8) && (k < p[numberOfCoefficients + 18].Length); k++)
					cFData->transducer_part[k] = (byte) p[numberOfCoefficients + 18][k];
				((byte *) &cFData->cal_year)[0] = QCOM_BCDByte(calibrationDate.Year / 100);
				((byte *) &cFData->cal_year)[1] = QCOM_BCDByte(calibrationDate.Year % 100);
				// Month and day are stored as BCD, so month 11 is stored as 0x11;
				// QCOM_RetrieveCoefficientFileParameters turns this back into a month name.
				cFData->cal_month = QCOM_BCDByte(calibrationDate.Month);
				cFData->cal_day = QCOM_BCDByte(calibrationDate.Day);
				// Temperatures are kept in 5 °C steps and pressures in 1000 psi steps, truncated
				// toward zero. A maximum of 152 °C becomes 30 and reads back as 150, and 20000 psi
				// becomes 20.
				cFData->min_temperature = (byte) (Convert.ToDouble(p[numberOfCoefficients + 13]) / 5);
				cFData->max_temperature = (byte) (Convert.ToDouble(p[numberOfCoefficients + 14]) / 5);
				cFData->min_pressure = (byte) (Convert.ToDouble(p[numberOfCoefficients + 15]) / 1000);
				cFData->max_pressure = (byte) (Convert.ToDouble(p[numberOfCoefficients + 16]) / 1000);
				//	the alternate units are bar and °F
				float pressureUnits = (float) (Convert.ToDouble(parameters[0][9]) / 4096);
				float temperatureUnits = (float) (Convert.ToDouble(parameters[1][5]) / 4096);
				*(uint *) cFData->ofStdPresUnits = QCOM_ReverseIntegerValue(*(uint *) &pressureUnits);
				*(uint *) cFData->ofStdTempUnits = QCOM_ReverseIntegerValue(*(uint *) &temperatureUnits);
				// The alternate factors are derived from the standard ones: pressure is multiplied
				// by entry 2 of QCOM_PressureUnitsPerPSIArray and temperature by 1.8, so a
				// standard factor of 1.0 gives 1.8.
				pressureUnits *= (float) QCOM_PressureUnitsPerPSIArray[2];
				temperatureUnits *= 1.8f;
				*(uint *) cFData->ofAlt1PresUnits = QCOM_ReverseIntegerValue(*(uint *) &pressureUnits);
				*(uint *) cFData->ofAlt1TempUnits = QCOM_ReverseIntegerValue(*(uint *) &temperatureUnits);
				// The °F offset of 32 is stored scaled by 4096, as 131072, and byte-reversed. No
				// pressure offset is written, so that field stays zero.
				cFData->ofAlt1TempUnitsOffset = QCOM_ReverseIntegerValue(32 * 4096);
				//	the pressure coefficients (set 0, at most 25) from the .crf file, the temperature ones (set 1, at most 24) from the .crt file
				for (set = 0; set < 2; set++)
				{
					p = parameters[set];
					// Both sets share one layout, reached through a byte pointer. Four header
					// bytes come first: the type, a decimal value from entry 8 or 4, and the two
					// grid sizes from entries 7 and 3. The coefficients follow as 32-bit words
					// from header + 4.
					byte *header = (set == 0) ? &cFData->num_of_coeff : &cFData->num_of_coeff2;
					// Type 1 marks pressure and type 2 temperature, the indices that
					// QCOM_RetrieveCoefficientFileParameters uses to name a set.
					header[0] = (byte) (set + 1);
					header[1] = Convert.ToByte((set == 0) ? p[8] : p[4]);
					header[2] = (byte) Convert.ToInt32(p[7], 16);
					header[3] = (byte) Convert.ToInt32(p[3], 16);
					// Recomputed for each set, so the .crt file's grid governs the temperature
					// set.
					numberOfCoefficients = (header[2] + 1) * (header[3] + 1);
					// Coefficients are read from entry 11 onward. A grid larger than the set's
					// room is cut short rather than spilling into the next field.
					for (k = 0; (k < numberOfCoefficients) && (k < 25 - set); k++)
					{
						// Each coefficient is narrowed to a float, and its bit pattern is stored
						// byte-reversed in the same big-endian form as the unit factors.
						float coefficient = (float) Convert.ToDouble(p[11 + k]);
						((uint *) (header + 4))[k] = QCOM_ReverseIntegerValue(*(uint *) &coefficient);
					}
				}
				// Stamped last, after every field is filled, because the sums cover all the bytes
				// before them.
				QCOM_StampCoefficientDataChecksum(cFData);
				// An existing hex file is replaced only after a yes; on no, the converted record
				// is discarded.
				if (!File.Exists(hexFilePath) || QCOM_PromptYesNoModal("Coefficient File Exists", string.Empty, string.Empty, "Over-write {0} ?", hexFilePath))
				{
					QCOM_WriteCoefficientHexFile(hexFilePath, cFData);
					QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
						"    Native coefficient file set {0}.crf / .crt converted into {1}", filePathRoot, hexFilePath);
					// Shows the parameters read back from the new file, which reads them only if
					// the file holds a valid record.
					QCOM_DisplayHexCFParameters(hexFilePath, true);
				}
				Module1.free(cFData);
			}
			else
			{
				QCOM_ErrorAlert(functionName, null, 0, 0x110, "File '{0}'\ncould not be found", filePathRoot + ".crt");
			}
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	the record as it stands in the module (fromModule 1) or in the transducer (0), a row of 16 bytes a line
	private unsafe void QCOM_DisplayRawCoefficientData(UnitInfo unit, uint fromModule)
	{
		string functionName = "QCOM_DisplayRawCoefficientData";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			uint unitNumber = unit.unitNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unitNumber);
			_CoefficientDataFormat *cFData = (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat));
			// fromModule goes to the device unchanged: 1 reads the module's copy and 0 the
			// transducer's. The error code chosen below follows the same split.
			uint status = Module1.QD_ReadCoefficientData(unit.unitHandle, fromModule, (byte *) cFData);
			if (status == 0)
			{
				Form rawWindow = new Form();
				rawWindow.MaximizeBox = false;
				rawWindow.HelpButton = false;
				rawWindow.Icon = QCOM_SoftwareIcon;
				rawWindow.BackgroundImage = whiteSandBackground;
				rawWindow.Text = (fromModule != 0) ? "Raw Coefficient Data in Module " + unit.moduleSerialNumber
					: "Raw Coefficient Data in Transducer " + unit.transducerSerialNumber + " on Module " + unit.moduleSerialNumber;
				rawWindow.Size = new Size(540, 470);
				rawWindow.Font = new Font(FontFamily.GenericMonospace, 10, FontStyle.Regular);
				rawWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
				// 256 / 16 gives 16 rows, each labelled with its starting offset; row 3, for
				// example, begins "0030 :".
				for (int row = 0; row < sizeof(_CoefficientDataFormat) / 16; row++)
				{
					StringBuilder rowText = new StringBuilder(String.Format("{0:X4} :", row * 16));
					for (int column = 0; column < 16; column++)
						rowText.AppendFormat(" {0:X2}", ((byte *) cFData)[row * 16 + column]);
					Label rowLabel = new Label();
					rowLabel.Text = rowText.ToString();
					rowLabel.Location = new Point(10, 10 + row * 20);
					rowLabel.Size = new Size(500, 18);
					rowLabel.BackColor = Color.Transparent;
					rawWindow.Controls.Add(rowLabel);
				}
				Label checksumLabel = new Label();
				// The verdict shows the transducer number only when the sums check, and decodes it
				// with the record's own byte order.
				checksumLabel.Text = QCOM_CoefficientDataIsValid(cFData)
					? String.Format("Valid coefficient data for transducer {0}", QCOM_CoefficientDataInteger(cFData, cFData->transducer_number))
					: "No valid coefficient data (end-of-file sum or checksum wrong)";
				// Placed 8 pixels under the last row: 10 + 16 × 20 + 8 = 338.
				checksumLabel.Location = new Point(10, 10 + sizeof(_CoefficientDataFormat) / 16 * 20 + 8);
				checksumLabel.Size = new Size(500, 18);
				checksumLabel.BackColor = Color.Transparent;
				rawWindow.Controls.Add(checksumLabel);

				Button closeWindowButton = new Button();
				closeWindowButton.Text = "Close";
				// Positioned from the form's bounds before the form is shown, which puts it near
				// the lower right of the 540 × 470 window.
				closeWindowButton.Location = new Point(rawWindow.Right - 100, rawWindow.Bottom - 70);
				closeWindowButton.Size = new Size(75, 25);
				closeWindowButton.Font = new Font(FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);
				closeWindowButton.DialogResult = DialogResult.OK;
				// Tag carries the unit number to QCOM_CloseRawCFWindow, and the window is also
				// recorded for its unit in displayRawCFDataWindowArray.
				closeWindowButton.Tag = unitNumber;
				closeWindowButton.BackgroundImage = sandBackground;
				closeWindowButton.BackColor = Color.Transparent;
				closeWindowButton.Cursor = Cursors.Hand;
				closeWindowButton.Click += new EventHandler(QCOM_CloseRawCFWindow);
				rawWindow.Controls.Add(closeWindowButton);
				rawWindow.AcceptButton = closeWindowButton;
				rawWindow.CancelButton = closeWindowButton;
				displayRawCFDataWindowArray[unitNumber] = rawWindow;
				// ShowDialog blocks until the window closes. The buffer is freed only after that,
				// and it is freed in both branches.
				rawWindow.ShowDialog();
			}
			else
			{
				// A failed read shows no window, and the error code differs between module and
				// transducer.
				QCOM_ErrorAlert(functionName, unit, status, (fromModule != 0) ? 0x103u : 0x105u, "QD_ReadCoefficientData");
			}
			Module1.free(cFData);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	the Transducer Coefficient Check page: the coefficient data that the module and the transducer hold,
	//	whether each is valid, whether they match, and whether it is loaded for use
	private unsafe void QCOM_DisplayTCCheck(UnitInfo unit)
	{
		string functionName = "QCOM_DisplayTCCheck";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			uint unitNumber = unit.unitNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unitNumber);
			// Entry 0 receives the module's copy and entry 1 the transducer's; both are freed
			// after the window closes.
			_CoefficientDataFormat *[] data = { (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat)), (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat)) };
			uint[] status = new uint[2];
			string[] checkLines = new string[4];
			bool match = true;
			int source;

			for (source = 0; source < 2; source++)
			{
				// 1 - source maps source 0 to fromModule 1 (the module) and source 1 to fromModule
				// 0 (the transducer).
				status[source] = Module1.QD_ReadCoefficientData(unit.unitHandle, (uint) (1 - source), (byte *) data[source]);
				checkLines[source] = ((source == 0) ? "Module " + unit.moduleSerialNumber : "Transducer " + unit.transducerSerialNumber) + " : " +
					((status[source] != 0) ? String.Format("the coefficient data could not be read (status 0x{0:X8})", status[source])
					: QCOM_CoefficientDataIsValid(data[source]) ? String.Format("valid coefficient data for transducer {0}", QCOM_CoefficientDataInteger(data[source], data[source]->transducer_number))
					: "no valid coefficient data");
			}
			// Compares all 256 bytes even after a failed read. The verdict below says "match" only
			// when both reads also succeeded, so the contents of a failed buffer cannot yield a
			// match.
			for (int i = 0; i < sizeof(_CoefficientDataFormat); i++)
				match &= (((byte *) data[0])[i] == ((byte *) data[1])[i]);
			checkLines[2] = "The module's and the transducer's coefficient data " + ((match && (status[0] == 0) && (status[1] == 0)) ? "match" : "differ");
			// Reports flag 0x8000 as QCOM_CheckForTransducerCoefficientData last left it, without
			// reloading.
			checkLines[3] = "Coefficient data loaded for use : " + (((unit.flags & 0x00008000) != 0) ? "yes" : "no");
			// The four lines are logged as one event, joined by newlines, before the window is
			// shown.
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    " + String.Join("\n", checkLines));

			Form checkWindow = new Form();
			checkWindow.MaximizeBox = false;
			checkWindow.HelpButton = false;
			checkWindow.Icon = QCOM_SoftwareIcon;
			checkWindow.BackgroundImage = whiteSandBackground;
			checkWindow.Text = "Coefficient Check for Transducer " + unit.transducerSerialNumber + " on Module " + unit.moduleSerialNumber;
			checkWindow.Size = new Size(560, 210);
			checkWindow.Font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
			checkWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
			for (int line = 0; line < checkLines.Length; line++)
			{
				Label checkLabel = new Label();
				checkLabel.Text = checkLines[line];
				checkLabel.Location = new Point(10, 10 + line * 22);
				checkLabel.Size = new Size(530, 18);
				checkLabel.BackColor = Color.Transparent;
				checkWindow.Controls.Add(checkLabel);
			}
			Button closeWindowButton = new Button();
			closeWindowButton.Text = "Close";
			closeWindowButton.Location = new Point(checkWindow.Right - 100, checkWindow.Bottom - 70);
			closeWindowButton.Size = new Size(75, 25);
			closeWindowButton.DialogResult = DialogResult.OK;
			closeWindowButton.BackgroundImage = sandBackground;
			closeWindowButton.BackColor = Color.Transparent;
			closeWindowButton.Cursor = Cursors.Hand;
			checkWindow.Controls.Add(closeWindowButton);
			checkWindow.AcceptButton = closeWindowButton;
			checkWindow.CancelButton = closeWindowButton;
			checkWindow.ShowDialog();
			// Disposed after ShowDialog returns. The close button needs no handler because its
			// DialogResult ends the dialog.
			checkWindow.Dispose();
			Module1.free(data[0]);
			Module1.free(data[1]);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	/// <summary>
	/// After a confirmed erase, the loaded state is refreshed even when the erase call failed, so
	/// flag 0x8000 and unit.coefficientData follow what the module now holds.
	/// </summary>
	private void QCOM_EraseCoefficientDataFromDevice(UnitInfo unit)
	{
		string functionName = "QCOM_EraseCoefficientDataFromDevice";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			if (QCOM_PromptYesNoModal("Erase Coefficient Data", string.Empty, string.Empty, "Erase all four copies of the coefficient data stored in module {0} ?", unit.moduleSerialNumber))
			{
				uint status = Module1.QD_EraseCoefficientData(unit.unitHandle);
				if (status == 0)
					QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Coefficient data erased from module {0}", unit.moduleSerialNumber);
				else
					QCOM_ErrorAlert(functionName, unit, status, 0x103, "QD_EraseCoefficientData");
				QCOM_CheckForTransducerCoefficientData(unit);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	saves the loaded coefficient data as <transducer serial number>.hex in the coefficient files folder
	private void QCOM_ExportCoefficientDataToFile(UnitInfo unit)
	{
		string functionName = "QCOM_ExportCoefficientDataToFile";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// Only a record that passed the check in QCOM_CheckForTransducerCoefficientData is
			// exported. The flag guards unit.coefficientData, which is null when no read was ever
			// made.
			if ((unit.flags & 0x00008000) != 0)
			{
				// The file is named after the transducer serial number, and an existing file is
				// replaced only after a yes.
				string filePath = QCOM_CoefficientFilesFolder() + "/" + unit.transducerSerialNumber + ".hex";
				if (!File.Exists(filePath) || QCOM_PromptYesNoModal("Coefficient File Exists", string.Empty, string.Empty, "Over-write {0} ?", filePath))
				{
					QCOM_WriteCoefficientHexFile(filePath, unit.coefficientData);
					// Remembered so that later file prompts for this unit open in this folder.
					unit.coefficientFilePath = filePath;
					QCOM_UpdateStatusLine("Coefficient data for transducer " + unit.transducerSerialNumber + " saved as " + filePath);
					QCOM_RecordAndModalEventByFlags(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
						Module1.QCOM_BasicMessagesEnabled, functionName, "The coefficient data for transducer {0} was saved as\n{1}", unit.transducerSerialNumber, filePath);
				}
			}
			else
			{
				QCOM_ErrorAlert(functionName, unit, 0, 0x114, "No valid coefficient data is loaded");
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	writes a coefficient hex file's record into the module, and loads it for use
	private unsafe void QCOM_ImportCoefficientDataFromFile(UnitInfo unit, string coefficientFilePath)
	{
		string functionName = "QCOM_ImportCoefficientDataFromFile";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}, {2}) called", functionName, unit.unitNumber, coefficientFilePath);
			_CoefficientDataFormat *cFData = (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat));
			// The file must hold all 256 bytes and pass the sum check before anything is sent to
			// the module.
			if (QCOM_ReadCoefficientHexFile(coefficientFilePath, cFData) && QCOM_CoefficientDataIsValid(cFData))
			{
				// Passing 1 writes the module's copy.
				uint status = Module1.QD_WriteCoefficientData(unit.unitHandle, 1, (byte *) cFData);
				if (status == 0)
				{
					// The path is recorded only when the write succeeded.
					unit.coefficientFilePath = coefficientFilePath;
					QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
						"    Coefficient data imported into module {0} from {1}", unit.moduleSerialNumber, coefficientFilePath);
				}
				else
				{
					QCOM_ErrorAlert(functionName, unit, status, 0x103, "QD_WriteCoefficientData");
				}
				// Runs after success or failure, so the loaded flag reflects whatever the module
				// now returns.
				QCOM_CheckForTransducerCoefficientData(unit);
			}
			else
			{
				QCOM_ErrorAlert(functionName, unit, 0, 0x110, "File '{0}'\ndoes not hold valid coefficient data", coefficientFilePath);
			}
			Module1.free(cFData);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	the module's slots (toModule 1) and the transducer's (0) : load a hex file's record, verify, clear, copy
	//	to the same slot of the other side
	private unsafe void QCOM_MultipleCoefficientLoadSlot(UnitInfo unit, byte slotNumber, uint toModule)
	{
		string functionName = "QCOM_MultipleCoefficientLoadSlot";
		string deviceString = (toModule != 0) ? "module " + unit.moduleSerialNumber : "transducer " + unit.transducerSerialNumber;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D} slot {2:D} of {3}) called", functionName, unit.unitNumber, slotNumber, deviceString);
		// The dialog starts in the folder of the unit's last coefficient file when there is one.
		// toModule picks the side: 1 for the module, 0 for the transducer.
		string filePath = QCOM_PromptForCoefficientFile(String.Format("Select the coefficient file to load into slot {0:D} of {1}", slotNumber, deviceString), "Coefficient hex files (*.hex)|*.hex", unit.coefficientFilePath);
		if (filePath != null)
		{
			_CoefficientDataFormat *cFData = (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat));
			// As in import, a short or badly summed file is refused before any write.
			if (QCOM_ReadCoefficientHexFile(filePath, cFData) && QCOM_CoefficientDataIsValid(cFData))
			{
				uint status = Module1.QD_WriteCoefficientSlot(unit.unitHandle, toModule, slotNumber, (byte *) cFData);
				if (status == 0)
					QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Coefficient data from {0} loaded into slot {1:D} of {2}", filePath, slotNumber, deviceString);
				else
					QCOM_ErrorAlert(functionName, unit, status, 0x107, "QD_WriteCoefficientSlot");
			}
			else
			{
				QCOM_ErrorAlert(functionName, unit, 0, 0x110, "File '{0}'\ndoes not hold valid coefficient data", filePath);
			}
			Module1.free(cFData);
			// The window is refreshed whenever a file was chosen, whatever the outcome; a
			// cancelled dialog leaves it alone.
			QCOM_UpdateMultipleCoefficientWindow(unit);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	/// <summary>
	/// Reads one slot and reports it through a yes/no modal used as a message box, whose answer is
	/// ignored. A read failure raises an error alert instead.
	/// </summary>
	private unsafe void QCOM_MultipleCoefficientVerifySlot(UnitInfo unit, byte slotNumber, uint fromModule)
	{
		string functionName = "QCOM_MultipleCoefficientVerifySlot";
		string deviceString = (fromModule != 0) ? "module " + unit.moduleSerialNumber : "transducer " + unit.transducerSerialNumber;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D} slot {2:D} of {3}) called", functionName, unit.unitNumber, slotNumber, deviceString);
		_CoefficientDataFormat *cFData = (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat));
		uint status = Module1.QD_ReadCoefficientSlot(unit.unitHandle, fromModule, slotNumber, (byte *) cFData);
		if (status != 0)
			QCOM_ErrorAlert(functionName, unit, status, 0x107, "QD_ReadCoefficientSlot");
		else if (QCOM_CoefficientDataIsValid(cFData))
			QCOM_PromptYesNoModal("Verify Slot " + slotNumber, null, null, "Slot {0:D} of {1} holds valid coefficient data\nfor transducer {2}", slotNumber, deviceString, QCOM_CoefficientDataInteger(cFData, cFData->transducer_number));
		else
			QCOM_PromptYesNoModal("Verify Slot " + slotNumber, null, null, "Slot {0:D} of {1} holds no valid coefficient data", slotNumber, deviceString);
		Module1.free(cFData);
		QCOM_UpdateMultipleCoefficientWindow(unit);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	/// <summary>
	/// Erases one slot on the chosen side, then refreshes the slot window whatever the status.
	/// </summary>
	private void QCOM_MultipleCoefficientClearSlot(UnitInfo unit, byte slotNumber, uint fromModule)
	{
		string functionName = "QCOM_MultipleCoefficientClearSlot";
		string deviceString = (fromModule != 0) ? "module " + unit.moduleSerialNumber : "transducer " + unit.transducerSerialNumber;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D} slot {2:D} of {3}) called", functionName, unit.unitNumber, slotNumber, deviceString);
		uint status = Module1.QD_EraseCoefficientSlot(unit.unitHandle, fromModule, slotNumber);
		if (status == 0)
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Slot {0:D} of {1} cleared", slotNumber, deviceString);
		else
			QCOM_ErrorAlert(functionName, unit, status, 0x107, "QD_EraseCoefficientSlot");
		QCOM_UpdateMultipleCoefficientWindow(unit);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	/// <summary>
	/// Copies a slot to the same slot number on the opposite side, since 1 - fromModule turns 1
	/// into 0 and 0 into 1. The write is attempted only if the read succeeded, and a single status
	/// carries whichever step failed. The record is copied as read, without a sum check.
	/// </summary>
	private unsafe void QCOM_MultipleCoefficientCopySlot(UnitInfo unit, byte slotNumber, uint fromModule)
	{
		string functionName = "QCOM_MultipleCoefficientCopySlot";
		string deviceString = (fromModule != 0) ? "module " + unit.moduleSerialNumber + " to its transducer" : "transducer " + unit.transducerSerialNumber + " to the module";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D} slot {2:D} of {3}) called", functionName, unit.unitNumber, slotNumber, deviceString);
		_CoefficientDataFormat *cFData = (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat));
		uint status = Module1.QD_ReadCoefficientSlot(unit.unitHandle, fromModule, slotNumber, (byte *) cFData);
		if (status == 0)
			status = Module1.QD_WriteCoefficientSlot(unit.unitHandle, 1 - fromModule, slotNumber, (byte *) cFData);
		if (status == 0)
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Slot {0:D} copied from {1}", slotNumber, deviceString);
		else
			QCOM_ErrorAlert(functionName, unit, status, 0x107, "Copying slot {0:D} from {1}", slotNumber, deviceString);
		Module1.free(cFData);
		QCOM_UpdateMultipleCoefficientWindow(unit);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	/// <summary>
	/// These eight wrappers fix the side: the Module ones pass 1 and the Transducer ones pass 0.
	/// </summary>
	private void QCOM_MultipleCoefficientModuleClearSlot(UnitInfo unit, byte slotNumber)
	{
		QCOM_MultipleCoefficientClearSlot(unit, slotNumber, 1);
	}

	private void QCOM_MultipleCoefficientModuleCopyToTransducer(UnitInfo unit, byte slotNumber)
	{
		QCOM_MultipleCoefficientCopySlot(unit, slotNumber, 1);
	}

	private void QCOM_MultipleCoefficientModuleLoadSlot(UnitInfo unit, byte slotNumber)
	{
		QCOM_MultipleCoefficientLoadSlot(unit, slotNumber, 1);
	}

	private void QCOM_MultipleCoefficientModuleVerifySlot(UnitInfo unit, byte slotNumber)
	{
		QCOM_MultipleCoefficientVerifySlot(unit, slotNumber, 1);
	}

	private void QCOM_MultipleCoefficientTransducerClearSlot(UnitInfo unit, byte slotNumber)
	{
		QCOM_MultipleCoefficientClearSlot(unit, slotNumber, 0);
	}

	private void QCOM_MultipleCoefficientTransducerCopyToModule(UnitInfo unit, byte slotNumber)
	{
		QCOM_MultipleCoefficientCopySlot(unit, slotNumber, 0);
	}

	private void QCOM_MultipleCoefficientTransducerLoadSlot(UnitInfo unit, byte slotNumber)
	{
		QCOM_MultipleCoefficientLoadSlot(unit, slotNumber, 0);
	}

	private void QCOM_MultipleCoefficientTransducerVerifySlot(UnitInfo unit, byte slotNumber)
	{
		QCOM_MultipleCoefficientVerifySlot(unit, slotNumber, 0);
	}

	//	prompts for a coefficient file to open, starting in the folder of the default file (else the coefficient files folder)
	private string QCOM_PromptForCoefficientFile(string promptString, string filter, string defaultFilePath)
	{
		string filePath = null;
		OpenFileDialog fileDialog = new OpenFileDialog();

		fileDialog.Title = promptString;
		fileDialog.Filter = filter;
		fileDialog.InitialDirectory = String.IsNullOrEmpty(defaultFilePath) ? QCOM_CoefficientFilesFolder() : Path.GetDirectoryName(defaultFilePath);
		// The elapsed-time count is paused while the dialog is open and resumed afterwards,
		// whether the user chose a file or cancelled.
		QCOM_PauseElapsedTime();
		if (fileDialog.ShowDialog() == DialogResult.OK)
			filePath = fileDialog.FileName;
		QCOM_ResumeElapsedTime();
		fileDialog.Dispose();
		return filePath;
	}

	//	downloads the coefficient files that the maker's site has for a transducer serial number into the coefficient files folder
	private void QCOM_PromptForDownloadCoefficientFiles()
	{
		string functionName = "QCOM_PromptForDownloadCoefficientFiles";
		StringBuilder serialNumberBuilder = new StringBuilder();
		uint serialNumber;
		int filesDownloaded = 0;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		if (QCOM_InternetIsAvailable())
		{
			// The serial number is taken as text from the builder and trimmed. The same text names
			// both the remote file and the local copy.
			if (QCOM_PromptInputModal("Download Coefficient Files", null, &serialNumber, serialNumberBuilder, 10, "Enter the serial number of the transducer\nwhose coefficient files to download"))
			{
				string folder = QCOM_CoefficientFilesFolder();
				string serialNumberString = serialNumberBuilder.ToString().Trim();
				WebClient content = new WebClient();
				// Each extension is tried on its own: a WebException for one file is logged and
				// the loop goes on, so any subset of the five types may arrive.
				foreach (string fileType in QCOM_CoefficientFileTypes)
				{
					// The serial number and extension are appended to the base address that
					// QCOM_WebAddress returns.
					string fileAddress = QCOM_WebAddress("https://updates.example/public/QCOM/Coefficients/") + serialNumberString + fileType;
					try
					{
						content.DownloadFile(fileAddress, folder + "/" + serialNumberString + fileType);
						filesDownloaded++;
						QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Downloaded {0}", fileAddress);
					}
					catch (WebException exception)
					{
						QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    {0} not downloaded : {1}", fileAddress, exception.Message);
					}
				}
				content.Dispose();
				// The summary counts successes only. With none, an error alert gives the remote
				// address that was searched.
				if (filesDownloaded > 0)
					QCOM_PromptYesNoModal("Coefficient Files Downloaded", null, null, "{0:D} coefficient file{1} for transducer {2} downloaded into\n\n    {3}", filesDownloaded, (filesDownloaded == 1) ? "" : "s", serialNumberString, folder);
				else
					QCOM_ErrorAlert(functionName, null, 0, 0x110, "No coefficient files for transducer {0} were found at\n{1}", serialNumberString, QCOM_WebAddress("https://updates.example/public/QCOM/Coefficients/"));
			}
		}
		else
		{
			// An empty argument array is passed because the message has no placeholders.
			QCOM_RecordAndModalEventByFlags(Module1.QCOM_EventLogBasicEnabled, Module1.QCOM_VerboseMessagesEnabled, functionName, "The internet is unavailable at the moment", new object[] { });
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded, {1:D} files downloaded", functionName, filesDownloaded);
	}

	private void QCOM_PromptForImportCoefficientDataFromFile(UnitInfo unit)
	{
		string functionName = "QCOM_PromptForImportCoefficientDataFromFile";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			string filePath = QCOM_PromptForCoefficientFile("Select the coefficient file to import into module " + unit.moduleSerialNumber, "Coefficient hex files (*.hex)|*.hex", unit.coefficientFilePath);
			if (filePath != null)
				QCOM_ImportCoefficientDataFromFile(unit, filePath);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	private void QCOM_PromptForRetrieveCoefficientFileParameters()
	{
		string functionName = "QCOM_PromptForRetrieveCoefficientFileParameters";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		string filePath = QCOM_PromptForCoefficientFile("Select the coefficient file whose parameters to display",
			"Coefficient files (*.hex;*.crf;*.crt;*.cff;*.cft)|*.hex;*.crf;*.crt;*.cff;*.cft", null);
		if (filePath != null)
		{
			// Dispatch ignores case: .hex goes to the hex display, and every other extension the
			// filter allows goes to the native one.
			if (Path.GetExtension(filePath).ToLower() == ".hex")
				QCOM_DisplayHexCFParameters(filePath, true);
			else
				QCOM_DisplayNativeCFParameters(filePath, true);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	reads the data lines of an Intel HEX coefficient file into the record; false unless the file holds a whole record
	private unsafe bool QCOM_ReadCoefficientHexFile(string coefficientFilePath, _CoefficientDataFormat *cFData)
	{
		int bytesRead = 0;

		foreach (string fileLine in File.ReadAllLines(coefficientFilePath))
		{
			string line = fileLine.Trim();
			// Only data records count: a line of more than 10 characters that starts with ':' and
			// has record type "00" in characters 7 and 8. The end-of-file line and records of any
			// other type are skipped.
			if ((line.Length > 10) && (line[0] == ':') && (line.Substring(7, 2) == "00"))
			{
				// Characters 1–2 give the byte count and 3–6 the load address, and the data bytes
				// follow from character 9, two hex digits each; ":10003000…" loads 16 bytes at
				// offset 0x30. A non-hex character throws FormatException, which is not caught
				// here.
				int count = Convert.ToInt32(line.Substring(1, 2), 16);
				int address = Convert.ToInt32(line.Substring(3, 4), 16);
				// Bytes addressed past the record's end stop that line's loop without error.
				// bytesRead counts every byte stored, so the result is true when the count is
				// exactly 256, as with the 16 full lines that QCOM_WriteCoefficientHexFile writes.
				for (int i = 0; (i < count) && (address + i < sizeof(_CoefficientDataFormat)); i++, bytesRead++)
					((byte *) cFData)[address + i] = Convert.ToByte(line.Substring(9 + 2 * i, 2), 16);
			}
		}
		return bytesRead == sizeof(_CoefficientDataFormat);
	}

	//	a hex file's 70 parameters, in the order of QCOM_DisplayHexCFParameters, or a native file's lines;
	//	returns 0, or 1 when a hex file holds no valid record
	private unsafe uint QCOM_RetrieveCoefficientFileParameters(string coefficientFilePath, string[] parameterArray)
	{
		string functionName = "QCOM_RetrieveCoefficientFileParameters";
		// Indexed by a set's type byte, 1 for pressure and 2 for temperature; any other value
		// shows as Unknown.
		string[] coefficientTypes = { "Unknown", "Pressure", "Temperature" };
		uint status = 0;

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1}) called", functionName, coefficientFilePath);
		if (Path.GetExtension(coefficientFilePath).ToLower() == ".hex")
		{
			_CoefficientDataFormat *cFData = (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat));
			// A hex file yields parameters only if it holds a whole record with correct sums.
			// Otherwise the status is 1 and the array is left untouched.
			if (QCOM_ReadCoefficientHexFile(coefficientFilePath, cFData) && QCOM_CoefficientDataIsValid(cFData))
			{
				byte *calibrationYear = (byte *) &cFData->cal_year;
				parameterArray[0] = QCOM_CoefficientDataInteger(cFData, cFData->transducer_number).ToString();
				// The eight part bytes are read as a string with trailing zeros dropped, so a part
				// number shorter than eight characters shows without padding.
				parameterArray[1] = new string((sbyte *) cFData->transducer_part, 0, 8).TrimEnd('\0');
				// Day and year bytes are BCD, so printing them with X2 shows their decimal digits:
				// day 0x25 prints "25". The month index converts BCD to a number: 0x01 to 0x09
				// already equal 1 to 9, and 0x10 to 0x12 (16 to 18) less 6 give 10 to 12.
				parameterArray[2] = String.Format("{0:X2} {1} {2:X2}{3:X2}", cFData->cal_day, QCOM_MonthStringArray[(cFData->cal_month > 9) ? cFData->cal_month - 6 : cFData->cal_month], calibrationYear[0], calibrationYear[1]);
				// The range bytes are scaled back from their 1000 psi and 5 °C steps, so a stored
				// 20 shows as "20000 psi".
				parameterArray[3] = String.Format("{0:D} psi", cFData->min_pressure * 1000);
				parameterArray[4] = String.Format("{0:D} psi", cFData->max_pressure * 1000);
				parameterArray[5] = String.Format("{0:D} °C", cFData->min_temperature * 5);
				parameterArray[6] = String.Format("{0:D} °C", cFData->max_temperature * 5);
				//	the pressure set from parameter 7 (25 coefficients), the temperature set from parameter 39 (24 coefficients)
				for (int set = 0; set < 2; set++)
				{
					byte *header = (set == 0) ? &cFData->num_of_coeff : &cFData->num_of_coeff2;
					// Pressure fills entries 7 to 38 and temperature entries 39 to 69, each as
					// seven header entries followed by 25 or 24 coefficients, so the array needs
					// at least 70 entries.
					int first = (set == 0) ? 7 : 39;
					parameterArray[first] = coefficientTypes[(header[0] < coefficientTypes.Length) ? header[0] : 0];
					parameterArray[first + 1] = header[1].ToString();
					parameterArray[first + 2] = header[2].ToString();
					parameterArray[first + 3] = header[3].ToString();
					// Unit factors are printed in E7 notation, with the byte order taken from the
					// record's test_id.
					parameterArray[first + 4] = QCOM_CoefficientDataFloat(cFData, (set == 0) ? cFData->ofStdPresUnits : cFData->ofStdTempUnits).ToString("E7");
					parameterArray[first + 5] = QCOM_CoefficientDataFloat(cFData, (set == 0) ? cFData->ofAlt1PresUnits : cFData->ofAlt1TempUnits).ToString("E7");
					// The offset is shown as stored, still scaled, so the °F offset written by the
					// conversion reads 131072.
					parameterArray[first + 6] = QCOM_CoefficientDataInteger(cFData, (set == 0) ? cFData->ofAlt1PresUnitsOffset : cFData->ofAlt1TempUnitsOffset).ToString();
					// Every coefficient position of the set is printed whatever the grid size, so
					// unused positions show their stored values.
					for (int k = 0; k < 25 - set; k++)
						parameterArray[first + 7 + k] = QCOM_CoefficientDataFloat(cFData, header + 4 + 4 * k).ToString("E7");
				}
			}
			else
			{
				status = 1;
			}
			Module1.free(cFData);
		}
		else if (File.Exists(coefficientFilePath))
		{
			// A native file is copied line by line, trimmed. Lines past the array's length are
			// dropped, and entries beyond the file's last line keep their earlier values.
			string[] lines = File.ReadAllLines(coefficientFilePath);
			for (int i = 0; (i < lines.Length) && (i < parameterArray.Length); i++)
				parameterArray[i] = lines[i].Trim();
		}
		else
		{
			// The status is also 1 for a native file that does not exist.
			status = 1;
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded, returning {1:D}", functionName, status);
		return status;
	}

	//	the value with its four bytes in the reverse order (big-endian <-> little-endian)
	private float QCOM_ReverseFloatValue(float value)
	{
		// GetBytes and ToSingle both use the host's byte order, so reversing the bytes between
		// them swaps the order on any host.
		byte[] bytes = BitConverter.GetBytes(value);

		Array.Reverse(bytes);
		return BitConverter.ToSingle(bytes, 0);
	}

	//	a number from 0 to 99 as two binary-coded decimal digits
	private static byte QCOM_BCDByte(int value)
	{
		// Tens go in the high nibble and units in the low one, so 47 becomes 0x47. Values above 99
		// do not fit: 123 gives 0xC3.
		return (byte) (((value / 10) << 4) | (value % 10));
	}

	private uint QCOM_ReverseIntegerValue(uint value)
	{
		// Moves each byte to its mirror position, so 0x12345678 becomes 0x78563412. Applying it
		// twice returns the original, so the same call converts in either direction.
		return (value >> 24) | ((value >> 8) & 0x0000FF00) | ((value << 8) & 0x00FF0000) | (value << 24);
	}

	private void QCOM_SetUpUnitMultipleCoefficientWindow(UnitInfo unit)
	{
		uint		unitNumber;
		uint		slotNumber;
		uint		numberOfSlots = 8;		// coefficient data slots shown for the module and for the transducer
		int			side;
		int			buttonIndex;
		Form		multipleWindow;
		GroupBox	slotGroupBox;
		GroupBox	moduleGroupBox = null;
		Label		slotLabel;
		Label		serialNumberLabel;
		Label		headerLabel;
		Button		slotButton;
		Button		closeWindowButton;
		ToolTip		multipleToolTip;
		string		deviceString;
		string		functionName = "QCOM_SetUpUnitMultipleCoefficientWindow";
		// The button columns, in order, are Update (which loads a file), Verify, Clear and Copy.
		// The handler table is indexed [side][column] in the same order, with side 0 the module.
		string[]	buttonTexts = { "Update", "Verify", "Clear", "Copy" };
		string[]	buttonTitles = { "Update Slot", "Verify Slot", "Clear Slot", "Copy Slot" };
		EventHandler[][]	buttonHandlers =
		{
			new EventHandler[] { QCOM_MultipleCoefficientModuleUpdateButtonClicked, QCOM_MultipleCoefficientModuleVerifyButtonClicked,
				QCOM_MultipleCoefficientModuleClearButtonClicked, QCOM_MultipleCoefficientModuleCopyButtonClicked },
			new EventHandler[] { QCOM_MultipleCoefficientTransducerUpdateButtonClicked, QCOM_MultipleCoefficientTransducerVerifyButtonClicked,
				QCOM_MultipleCoefficientTransducerClearButtonClicked, QCOM_MultipleCoefficientTransducerCopyButtonClicked }
		};

		if (unit != null)
		{
			unitNumber = unit.unitNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unitNumber);

			// The copy button table is created once for all units. The two label tables are
			// indexed without such a check, so they must already exist before this runs.
			if (multipleModuleCopyButtonArray == null)
				multipleModuleCopyButtonArray = new Button[(int)QCOM_DLL.QCOM_MaximumUnitCount][];
			// Rebuilding the per-unit arrays drops the references to the controls of any earlier
			// window for this unit.
			multipleModuleCopyButtonArray[unitNumber] = new Button[numberOfSlots];
			multipleSerialNumberModuleLabelArray[unitNumber] = new Label[numberOfSlots];
			multipleSerialNumberTransducerLabelArray[unitNumber] = new Label[numberOfSlots];

			multipleWindow = new Form();
			multipleWindow.SuspendLayout();
			multipleWindow.Tag = unitNumber;
			multipleWindow.Text = "Multiple Coefficient Storage Management for Module " + unit.moduleSerialNumber;
			multipleWindow.MaximizeBox = false;
			multipleWindow.HelpButton = false;
			multipleWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
			multipleWindow.Icon = QCOM_SoftwareIcon;
			multipleWindow.BackgroundImage = whiteSandBackground;
			// The height grows 29 pixels per slot: with 8 slots the window is 900 × 380 and each
			// group box 430 × 272.
			multipleWindow.Size = new Size(900, 148 + (int)numberOfSlots * 29);
			multipleCoefficientDataWindowArray[unitNumber] = multipleWindow;

			//	one group of slots for the module (side 0), one for its transducer (side 1)
			for (side = 0; side < 2; side++)
			{
				deviceString = (side == 0) ? "module " + unit.moduleSerialNumber : "the transducer on module " + unit.moduleSerialNumber;
				slotGroupBox = new GroupBox();
				slotGroupBox.Text = (side == 0) ? "Module Coefficient Data Slots" : "Transducer Coefficient Data Slots";
				// The transducer box is placed from the module box's bounds, so side 0 must be
				// built first; moduleGroupBox is set just below for that.
				slotGroupBox.Location = (side == 0) ? new Point(10, 10) : new Point(moduleGroupBox.Right + 10, moduleGroupBox.Top);
				slotGroupBox.Size = new Size(430, 40 + (int)numberOfSlots * 29);
				slotGroupBox.ForeColor = Color.Black;
				slotGroupBox.BackColor = Color.Transparent;
				multipleWindow.Controls.Add(slotGroupBox);
				if (side == 0)
					moduleGroupBox = slotGroupBox;

				headerLabel = new Label();
				headerLabel.Text = "Slot";
				headerLabel.Location = new Point(10, 18);
				headerLabel.Size = new Size(36, 14);
				headerLabel.BackColor = Color.Transparent;
				headerLabel.TextAlign = ContentAlignment.MiddleCenter;
				slotGroupBox.Controls.Add(headerLabel);

				headerLabel = new Label();
				headerLabel.Text = "Transducer S/N";
				headerLabel.Location = new Point(50, 18);
				headerLabel.Size = new Size(100, 14);
				headerLabel.BackColor = Color.Transparent;
				headerLabel.TextAlign = ContentAlignment.MiddleCenter;
				slotGroupBox.Controls.Add(headerLabel);

				for (slotNumber = 0; slotNumber < numberOfSlots; slotNumber++)
				{
					slotLabel = new Label();
					slotLabel.Text = slotNumber.ToString();
					// Rows start 36 pixels down, under the headers, and step by 29 pixels, so slot
					// 7 sits at 239.
					slotLabel.Location = new Point(10, 36 + (int)slotNumber * 29);
					slotLabel.Size = new Size(36, 25);
					slotLabel.BackColor = Color.Transparent;
					slotLabel.TextAlign = ContentAlignment.MiddleCenter;
					slotGroupBox.Controls.Add(slotLabel);

					//	shows the serial number of the transducer whose coefficient data the slot holds
					serialNumberLabel = new Label();
					// The label starts 4 pixels right of the 36-wide slot number, at 50, under the
					// "Transducer S/N" header. Its text is filled in by
					// QCOM_UpdateMultipleCoefficientWindow.
					serialNumberLabel.Location = new Point(slotLabel.Right + 4, slotLabel.Top);
					serialNumberLabel.Size = new Size(100, 25);
					serialNumberLabel.BackColor = Color.Transparent;
					serialNumberLabel.TextAlign = ContentAlignment.MiddleCenter;
					slotGroupBox.Controls.Add(serialNumberLabel);
					if (side == 0)
						multipleSerialNumberModuleLabelArray[unitNumber][slotNumber] = serialNumberLabel;
					else
						multipleSerialNumberTransducerLabelArray[unitNumber][slotNumber] = serialNumberLabel;

					// Each control gets its own ToolTip, shown for up to ten seconds.
					multipleToolTip = new ToolTip();
					multipleToolTip.ShowAlways = true;
					multipleToolTip.AutoPopDelay = 10000;
					multipleToolTip.ToolTipTitle = "Coefficient Data Slot " + slotNumber;
					multipleToolTip.SetToolTip(serialNumberLabel, "Displays the serial number of the transducer whose" + Environment.NewLine
						+ "coefficient data is stored in slot " + slotNumber + " of " + deviceString);

					for (buttonIndex = 0; buttonIndex < 4; buttonIndex++)
					{
						slotButton = new Button();
						slotButton.Text = buttonTexts[buttonIndex];
						// Buttons step by 66 pixels from 6 pixels after the serial label: 156,
						// 222, 288 and 354, the last ending at 416 inside the 430-wide box.
						slotButton.Location = new Point(serialNumberLabel.Right + 6 + buttonIndex * 66, slotLabel.Top);
						slotButton.Size = new Size(62, 25);
						if (slotButton != null)
						{
							// Tag packs the unit number into bits 0–7 and the slot into bits 8 and
							// up, so unit 3, slot 5 gives 0x503. The two parts stay apart only
							// while unit numbers are below 256.
							slotButton.Tag = unitNumber | (slotNumber << 8);
							slotButton.BackgroundImage = sandBackground;
							slotButton.BackColor = Color.Transparent;
							slotButton.Cursor = Cursors.Hand;
						}
						slotButton.Click += buttonHandlers[side][buttonIndex];
						slotGroupBox.Controls.Add(slotButton);
						// Only the module side's Copy buttons are kept, so that
						// QCOM_UpdateMultipleCoefficientWindow can enable or disable them.
						if ((side == 0) && (buttonIndex == 3))
							multipleModuleCopyButtonArray[unitNumber][slotNumber] = slotButton;

						multipleToolTip = new ToolTip();
						multipleToolTip.ShowAlways = true;
						multipleToolTip.AutoPopDelay = 10000;
						multipleToolTip.ToolTipTitle = buttonTitles[buttonIndex] + " " + slotNumber;
						switch (buttonIndex)
						{
							case 0:
								multipleToolTip.SetToolTip(slotButton, "Loads coefficient data into" + Environment.NewLine
									+ "slot " + slotNumber + " of " + deviceString);
								break;
							case 1:
								multipleToolTip.SetToolTip(slotButton, "Verifies the coefficient data stored in" + Environment.NewLine
									+ "slot " + slotNumber + " of " + deviceString);
								break;
							case 2:
								multipleToolTip.SetToolTip(slotButton, "Clears the coefficient data stored in" + Environment.NewLine
									+ "slot " + slotNumber + " of " + deviceString);
								break;
							default:
								multipleToolTip.SetToolTip(slotButton, "Copies the coefficient data stored in slot " + slotNumber + " of" + Environment.NewLine
									+ deviceString + ((side == 0) ? " to its transducer" : " to the module"));
								break;
						}
					}
				}
			}

			closeWindowButton = new Button();
			closeWindowButton.Text = "Close";
			// Placed from the bounds of the form before it is shown, near the lower right of the
			// 900-wide window.
			closeWindowButton.Location = new Point(multipleWindow.Right - 100, multipleWindow.Bottom - 70);
			closeWindowButton.Size = new Size(75, 25);
			closeWindowButton.DialogResult = DialogResult.OK;
			if (closeWindowButton != null)
			{
				closeWindowButton.Tag = unitNumber;
				closeWindowButton.BackgroundImage = sandBackground;
				closeWindowButton.BackColor = Color.Transparent;
				closeWindowButton.Cursor = Cursors.Hand;
			}
			closeWindowButton.Click += new EventHandler(QCOM_MultipleCoefficientCloseWindow);
			multipleWindow.Controls.Add(closeWindowButton);

			multipleToolTip = new ToolTip();
			multipleToolTip.ShowAlways = true;
			multipleToolTip.AutoPopDelay = 10000;
			multipleToolTip.ToolTipTitle = "Close Window";
			multipleToolTip.SetToolTip(closeWindowButton, "Closes the multiple coefficient storage" + Environment.NewLine
				+ "management window for module " + unit.moduleSerialNumber);

			// Closing goes through QCOM_MultipleCoefficientClosingWindow, and the window is
			// registered for its unit in multipleCoefficientDataWindowArray above.
			multipleWindow.FormClosing += new FormClosingEventHandler(QCOM_MultipleCoefficientClosingWindow);
			multipleWindow.AcceptButton = closeWindowButton;
			multipleWindow.CancelButton = closeWindowButton;
			multipleWindow.ResumeLayout();

			//	keep the window hidden until the Expert tab's Manage button presents it
			multipleWindow.Hide();
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	//	sets the end-of-file sum (the 24-bit sum of the bytes before it) and the checksum (which brings the 8-bit sum of all the bytes to zero)
	private unsafe void QCOM_StampCoefficientDataChecksum(_CoefficientDataFormat *cFData)
	{
		byte *data = (byte *) cFData;
		uint sum = 0;
		int i;

		// Sums the first 252 bytes, all but the last four, into a uint. The sum is at most 252 ×
		// 255 = 64260, so it cannot overflow, and for a 256-byte record the high byte written
		// below is always zero.
		for (i = 0; i < sizeof(_CoefficientDataFormat) - 4; i++)
			sum += data[i];
		// The sum is split big-endian across three bytes, so 64260 = 0x00FB04 gives 00, FB and 04.
		cFData->eof_sum_hi = (byte) (sum >> 16);
		cFData->eof_sum_lo = (byte) (sum >> 8);
		cFData->eof_sum_lolo = (byte) sum;
		// Continues from byte 252 up to the byte before the checksum, so the end-of-file sum just
		// written also counts toward the checksum.
		for (; i < sizeof(_CoefficientDataFormat) - 1; i++)
			sum += data[i];
		// Takes the two's complement of the low byte: a running sum ending in 0x37 gives 0xC9, and
		// 0x37 + 0xC9 = 0x100. When the low byte is 0, the value 0x100 is cast to 0.
		cFData->checksum = (byte) (0x100 - (sum & 0xFF));
	}

	//	the slots' serial numbers, and the module's Copy buttons enabled where the transducer has memory
	//	(not a frequency transducer)
	private unsafe void QCOM_UpdateMultipleCoefficientWindow(UnitInfo unit)
	{
		string functionName = "QCOM_UpdateMultipleCoefficientWindow";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			uint unitNumber = unit.unitNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unitNumber);
			// One buffer is reused for every slot read and freed at the end.
			_CoefficientDataFormat *cFData = (_CoefficientDataFormat *) Module1.malloc((uint) sizeof(_CoefficientDataFormat));
			// The slot count comes from the module label table, so
			// QCOM_SetUpUnitMultipleCoefficientWindow must have run for this unit first.
			for (uint slotNumber = 0; slotNumber < multipleSerialNumberModuleLabelArray[unitNumber].Length; slotNumber++)
			{
				for (uint fromModule = 0; fromModule < 2; fromModule++)
				{
					Label serialNumberLabel = (fromModule != 0) ? multipleSerialNumberModuleLabelArray[unitNumber][slotNumber] : multipleSerialNumberTransducerLabelArray[unitNumber][slotNumber];
					// A slot shows None when its read fails or its record fails the sum check.
					// Otherwise it shows the transducer number, decoded in the record's byte
					// order.
					if ((Module1.QD_ReadCoefficientSlot(unit.unitHandle, fromModule, slotNumber, (byte *) cFData) == 0) && QCOM_CoefficientDataIsValid(cFData))
						serialNumberLabel.Text = QCOM_CoefficientDataInteger(cFData, cFData->transducer_number).ToString();
					else
						serialNumberLabel.Text = "None";
				}
				// The rule uses only unit state, so every module Copy button in the window gets
				// the same value: flag 0x400 must be set, and transducerType must be neither 1 nor
				// 5.
				multipleModuleCopyButtonArray[unitNumber][slotNumber].Enabled = ((unit.flags & 0x00000400) != 0) && (unit.transducerType != 1) && (unit.transducerType != 5);
			}
			Module1.free(cFData);
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	writes the record as an Intel HEX file, 16 bytes a line, ending with the end-of-file line
	private unsafe void QCOM_WriteCoefficientHexFile(string coefficientFilePath, _CoefficientDataFormat *cFData)
	{
		StringBuilder hexFile = new StringBuilder();

		// The record size, 256, is a multiple of 16, so this writes 16 full data lines at
		// addresses 0x0000 to 0x00F0.
		for (int address = 0; address < sizeof(_CoefficientDataFormat); address += 16)
		{
			// Each line's checksum covers the byte count 0x10, both address bytes, record type 0
			// and the data. For address 0x0020 it starts at 16 + 0 + 32 = 48.
			int lineSum = 16 + (address >> 8) + (address & 0xFF);
			hexFile.AppendFormat(":10{0:X4}00", address);
			for (int i = address; i < address + 16; i++)
			{
				hexFile.AppendFormat("{0:X2}", ((byte *) cFData)[i]);
				lineSum += ((byte *) cFData)[i];
			}
			// The two's complement of the low byte, masked so that a sum ending in 0x00 gives 00
			// rather than 100.
			hexFile.AppendFormat("{0:X2}\r\n", (0x100 - (lineSum & 0xFF)) & 0xFF);
		}
		// The Intel HEX end-of-file record, which QCOM_ReadCoefficientHexFile skips because its
		// type is 01.
		hexFile.Append(":00000001FF\r\n");
		// WriteAllText replaces any existing file, which is why both callers in this class ask
		// before overwriting.
		File.WriteAllText(coefficientFilePath, hexFile.ToString());
	}
}
