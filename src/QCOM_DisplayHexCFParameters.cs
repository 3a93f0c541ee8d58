/*
 * Shows the calibration parameters of a coefficient file in a modal WinForms window.
 * QCOM_DisplayHexCFParameters reads the file's first text line to work out a file version and a
 * byte-order flag. It asks QCOM_RetrieveCoefficientFileParameters for the parameter values and
 * lays out 70 labelled values in two columns. The window is kept in the shared field
 * displayHexCFParametersWindow, which the Close handler uses, and it is disposed once ShowDialog
 * returns. QCOM_DisplayHexCFParametersButtonClicked opens the same view for the path stored in a
 * button's Tag, without the extra native-file buttons.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public partial class QCOM_GUIClass
{

	/// <summary>
	/// Builds, shows and disposes the parameter window for filePathString. When primaryDisplay is
	/// true, it also offers buttons for sibling native files that share the file's base name. It
	/// returns only after the window closes. Any failure is reported through QCOM_ErrorAlert.
	/// </summary>
	private void QCOM_DisplayHexCFParameters (string filePathString, [MarshalAs(UnmanagedType.U1)] bool primaryDisplay)
	{
		string[] QCOM_CF_ParameterArray;
		string version;
		Button displayNativeRefCFFButton;
		Button displayNativeNonRefCFFButton;
		Button closeParametersWindowButton;
		Label fileVersionLabel;
		long parametersPerColumn;
		Label parameterLabel;
		Label littleEndianLabel;
		string firstLine;
		StreamReader textStreamReader;
		string refCrfPath;
		string refCrtPath;
		uint windowWidth;
		string nonRefCffPath;
		string nonRefCftPath;
		int parameterIndex;
		uint status;
		string[] parameterValueArray;
		int column;
		int col1_mshb;
		int col1_mlsb;
		int col1_llsb;
		int col1_lshb;
		int col2_mshb;
		int col2_mlsb;
		int col2_llsb;
		int col2_lshb;
		byte isLittleEndian;
		
		// version stays null if no first line is parsed, and isLittleEndian stays 0 (big-endian)
		// unless the first line matches the expected pattern.
		version = null;
		isLittleEndian = 0;
		// Logged when any of the four event-log levels is enabled. The matching "concluded" entry
		// is written on every path, including the error paths.
		QCOM_RecordEvent (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", "QCOM_DisplayHexCFParameters");
		// A non-empty path to a missing file is reported separately from a null or empty path in
		// the branches below.
		if (filePathString != null && filePathString.Length != 0 && File.Exists (filePathString)) {
			// The captions match parameterValueArray by index: 0–38 are general and pressure
			// settings, and 39–69 are temperature settings. The array length (70) also sets the
			// column split below.
			QCOM_CF_ParameterArray = new string[70];
			QCOM_CF_ParameterArray [0] = "Transducer serial number";
			QCOM_CF_ParameterArray [1] = "Transducer model / part number";
			QCOM_CF_ParameterArray [2] = "Calibration date";
			QCOM_CF_ParameterArray [3] = "Minimum pressure";
			QCOM_CF_ParameterArray [4] = "Maximum pressure";
			QCOM_CF_ParameterArray [5] = "Minimum temperature";
			QCOM_CF_ParameterArray [6] = "Maximum temperature";
			QCOM_CF_ParameterArray [7] = "Primary calibration type";
			QCOM_CF_ParameterArray [8] = "Pressure prescale type";
			QCOM_CF_ParameterArray [9] = "Pressure polynomial order for pressure";
			QCOM_CF_ParameterArray [10] = "Pressure polynomial order for temperature";
			QCOM_CF_ParameterArray [11] = "Pressure scale factor (standard units)";
			QCOM_CF_ParameterArray [12] = "Pressure scale factor (alternate units)";
			QCOM_CF_ParameterArray [13] = "Pressure alternate units offset";
			QCOM_CF_ParameterArray [14] = "Pressure Coefficient 0";
			QCOM_CF_ParameterArray [15] = "Pressure Coefficient 1";
			QCOM_CF_ParameterArray [16] = "Pressure Coefficient 2";
			QCOM_CF_ParameterArray [17] = "Pressure Coefficient 3";
			QCOM_CF_ParameterArray [18] = "Pressure Coefficient 4";
			QCOM_CF_ParameterArray [19] = "Pressure Coefficient 5";
			QCOM_CF_ParameterArray [20] = "Pressure Coefficient 6";
			QCOM_CF_ParameterArray [21] = "Pressure Coefficient 7";
			QCOM_CF_ParameterArray [22] = "Pressure Coefficient 8";
			QCOM_CF_ParameterArray [23] = "Pressure Coefficient 9";
			QCOM_CF_ParameterArray [24] = "Pressure Coefficient 10";
			QCOM_CF_ParameterArray [25] = "Pressure Coefficient 11";
			QCOM_CF_ParameterArray [26] = "Pressure Coefficient 12";
			QCOM_CF_ParameterArray [27] = "Pressure Coefficient 13";
			QCOM_CF_ParameterArray [28] = "Pressure Coefficient 14";
			QCOM_CF_ParameterArray [29] = "Pressure Coefficient 15";
			QCOM_CF_ParameterArray [30] = "Pressure Coefficient 16";
			QCOM_CF_ParameterArray [31] = "Pressure Coefficient 17";
			QCOM_CF_ParameterArray [32] = "Pressure Coefficient 18";
			QCOM_CF_ParameterArray [33] = "Pressure Coefficient 19";
			QCOM_CF_ParameterArray [34] = "Pressure Coefficient 20";
			QCOM_CF_ParameterArray [35] = "Pressure Coefficient 21";
			QCOM_CF_ParameterArray [36] = "Pressure Coefficient 22";
			QCOM_CF_ParameterArray [37] = "Pressure Coefficient 23";
			QCOM_CF_ParameterArray [38] = "Pressure Coefficient 24";
			QCOM_CF_ParameterArray [39] = "Secondary calibration type";
			QCOM_CF_ParameterArray [40] = "Temperature prescale type";
			QCOM_CF_ParameterArray [41] = "Temperature polynomial order for pressure";
			QCOM_CF_ParameterArray [42] = "Temperature polynomial order for temperature";
			QCOM_CF_ParameterArray [43] = "Temperature scale factor (standard units)";
			QCOM_CF_ParameterArray [44] = "Temperature scale factor (alternate units)";
			QCOM_CF_ParameterArray [45] = "Temperature alternate units offset";
			QCOM_CF_ParameterArray [46] = "Temperature Coefficient 0";
			QCOM_CF_ParameterArray [47] = "Temperature Coefficient 1";
			QCOM_CF_ParameterArray [48] = "Temperature Coefficient 2";
			QCOM_CF_ParameterArray [49] = "Temperature Coefficient 3";
			QCOM_CF_ParameterArray [50] = "Temperature Coefficient 4";
			QCOM_CF_ParameterArray [51] = "Temperature Coefficient 5";
			QCOM_CF_ParameterArray [52] = "Temperature Coefficient 6";
			QCOM_CF_ParameterArray [53] = "Temperature Coefficient 7";
			QCOM_CF_ParameterArray [54] = "Temperature Coefficient 8";
			QCOM_CF_ParameterArray [55] = "Temperature Coefficient 9";
			QCOM_CF_ParameterArray [56] = "Temperature Coefficient 10";
			QCOM_CF_ParameterArray [57] = "Temperature Coefficient 11";
			QCOM_CF_ParameterArray [58] = "Temperature Coefficient 12";
			QCOM_CF_ParameterArray [59] = "Temperature Coefficient 13";
			QCOM_CF_ParameterArray [60] = "Temperature Coefficient 14";
			QCOM_CF_ParameterArray [61] = "Temperature Coefficient 15";
			QCOM_CF_ParameterArray [62] = "Temperature Coefficient 16";
			QCOM_CF_ParameterArray [63] = "Temperature Coefficient 17";
			QCOM_CF_ParameterArray [64] = "Temperature Coefficient 18";
			QCOM_CF_ParameterArray [65] = "Temperature Coefficient 19";
			QCOM_CF_ParameterArray [66] = "Temperature Coefficient 20";
			QCOM_CF_ParameterArray [67] = "Temperature Coefficient 21";
			QCOM_CF_ParameterArray [68] = "Temperature Coefficient 22";
			QCOM_CF_ParameterArray [69] = "Temperature Coefficient 23";
			textStreamReader = File.OpenText (filePathString);
			if (textStreamReader != null) {
				// Trimming comes before padding, so the character positions count from the first
				// non-blank character. Padding to 17 characters with '0' keeps indexes 9–16 valid
				// for a short, empty or missing line. A missing line becomes "" and then seventeen
				// '0's.
				firstLine = (textStreamReader.ReadLine () ?? "").Trim ().PadRight (17, '0');
				// Each character is read as one hex digit. A decimal digit subtracts 48 ('0').
				// Anything else is uppercased and has 55 subtracted, so 'a' or 'A' (65) gives 10
				// and 'F' gives 15. Characters 11, 12, 9 and 10 are taken in that order.
				if (Module1.isdigit ((byte)firstLine [11]) != 0) {
					col1_mshb = (int)firstLine [11] - 48;
				} else {
					col1_mshb = (int)Module1.toupper ((byte)firstLine [11]) - 55;
				}
				if (Module1.isdigit ((byte)firstLine [12]) != 0) {
					col1_mlsb = (int)firstLine [12] - 48;
				} else {
					col1_mlsb = (int)Module1.toupper ((byte)firstLine [12]) - 55;
				}
				if (Module1.isdigit ((byte)firstLine [9]) != 0) {
					col1_llsb = (int)firstLine [9] - 48;
				} else {
					col1_llsb = (int)Module1.toupper ((byte)firstLine [9]) - 55;
				}
				if (Module1.isdigit ((byte)firstLine [10]) != 0) {
					col1_lshb = (int)firstLine [10] - 48;
				} else {
					col1_lshb = (int)Module1.toupper ((byte)firstLine [10]) - 55;
				}
				// Masking each digit with 15 and shifting by 4 packs the four digits into one
				// 16-bit value, with character 11 as the most significant digit and character 10
				// as the least. Only an exact match with 1037 marks the file as little-endian.
				if (((((col1_mshb & 15) << 4 | col1_mlsb & 15) << 4 | col1_llsb & 15) << 4 | col1_lshb & 15) == 1037) {
					isLittleEndian = 1;
				}
				// Characters 15, 16, 13 and 14 are read the same way, but here they feed the
				// version string instead of a packed value.
				if (Module1.isdigit ((byte)firstLine [15]) != 0) {
					col2_mshb = (int)firstLine [15] - 48;
				} else {
					col2_mshb = (int)Module1.toupper ((byte)firstLine [15]) - 55;
				}
				if (Module1.isdigit ((byte)firstLine [16]) != 0) {
					col2_mlsb = (int)firstLine [16] - 48;
				} else {
					col2_mlsb = (int)Module1.toupper ((byte)firstLine [16]) - 55;
				}
				if (Module1.isdigit ((byte)firstLine [13]) != 0) {
					col2_llsb = (int)firstLine [13] - 48;
				} else {
					col2_llsb = (int)Module1.toupper ((byte)firstLine [13]) - 55;
				}
				if (Module1.isdigit ((byte)firstLine [14]) != 0) {
					col2_lshb = (int)firstLine [14] - 48;
				} else {
					col2_lshb = (int)Module1.toupper ((byte)firstLine [14]) - 55;
				}
				// Each digit pair is combined in base 10, not base 16. For example, characters
				// 13–16 of "0102" give major 0*10+1 = 1 and minor 0*10+2 = 2, shown as "1.02".
				version = string.Format ("{0}.{1:D2}", col2_llsb * 10 + col2_lshb, col2_mshb * 10 + col2_mlsb);
				textStreamReader.Close ();
			}
			parameterValueArray = new string[71];
			// A status of 0 is the only case that builds the window. Any other status is passed to
			// QCOM_ErrorAlert, and no window is shown.
			status = QCOM_RetrieveCoefficientFileParameters (filePathString, parameterValueArray);
			if (status == 0) {
				displayHexCFParametersWindow = new Form ();
				displayHexCFParametersWindow.MaximizeBox = false;
				displayHexCFParametersWindow.HelpButton = false;
				displayHexCFParametersWindow.Icon = QCOM_SoftwareIcon;
				displayHexCFParametersWindow.BackgroundImage = whiteSandBackground;
				displayHexCFParametersWindow.Text = string.Format ("Coefficient File Parameters from " + "{0}", filePathString);
				// The width is the title text width plus 430, with a floor of 890. A 500-pixel
				// title gives 930, while a 300-pixel title stays at 890.
				if (QCOM_StringWidth (displayHexCFParametersWindow.Text) + 430 > 890) {
					windowWidth = QCOM_StringWidth (displayHexCFParametersWindow.Text) + 430;
				} else {
					windowWidth = 890;
				}
				displayHexCFParametersWindow.Size = new Size ((int)windowWidth, 790);
				displayHexCFParametersWindow.Font = new Font (FontFamily.GenericSansSerif, 10.0f, FontStyle.Regular);
				displayHexCFParametersWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
				parameterIndex = 0;
				for (; ; ) {
					column = 0;
					parameterLabel = new Label ();
					parameterLabel.Text = string.Format ("{0} : {1}", QCOM_CF_ParameterArray [parameterIndex], parameterValueArray [parameterIndex]);
					// 70 / 2 gives 35 rows per column. Indexes 0–34 go in the left column and
					// 35–69 in the right.
					parametersPerColumn = (long)QCOM_CF_ParameterArray.Length / 2;
					if ((long)parameterIndex > parametersPerColumn - 1)
						column = 1;

					// x is column*430+10 and y is (index % 35)*20+10. For example, index 40 lands
					// at (440, 110). The last row sits at y = 690, which is inside the
					// 790-pixel-high form.
					parameterLabel.Location = new Point (column * 430 + 10, parameterIndex % (int)parametersPerColumn * 20 + 10);
					parameterLabel.Size = new Size (420, 16);
					parameterLabel.BackColor = System.Drawing.Color.Transparent;
					parameterLabel.TextAlign = ContentAlignment.MiddleLeft;
					displayHexCFParametersWindow.Controls.Add (parameterLabel);
					parameterIndex++;
					// The loop stops after index 69, so the label count follows the fixed 70, not
					// the 71 slots in parameterValueArray.
					if (!(parameterIndex < 70)) {
						break;
					}
				}
				fileVersionLabel = new Label ();
				fileVersionLabel.Text = string.Format ("File Version: {0}", version);
				// The bottom-row controls are placed using the form's Right and Bottom, read
				// before the form is shown. Moving or resizing the form earlier would shift them.
				fileVersionLabel.Location = new Point (10, displayHexCFParametersWindow.Bottom - 66);
				fileVersionLabel.Size = new Size (120, 16);
				fileVersionLabel.BackColor = System.Drawing.Color.Transparent;
				fileVersionLabel.TextAlign = ContentAlignment.MiddleLeft;
				displayHexCFParametersWindow.Controls.Add (fileVersionLabel);
				littleEndianLabel = new Label ();
				// The byte-order text depends only on the first-line check above, not on the
				// parameter values.
				if ((int)isLittleEndian != 0) {
					littleEndianLabel.Text = "Coefficient and floating-point storage orientation: " + "Little-endian";
				} else {
					littleEndianLabel.Text = "Coefficient and floating-point storage orientation: " + "Big-endian";
				}
				littleEndianLabel.Location = new Point (fileVersionLabel.Right + 15, fileVersionLabel.Top);
				littleEndianLabel.Size = new Size (400, 16);
				littleEndianLabel.BackColor = System.Drawing.Color.Transparent;
				littleEndianLabel.TextAlign = ContentAlignment.MiddleLeft;
				displayHexCFParametersWindow.Controls.Add (littleEndianLabel);
				// Buttons for native files are offered only in a primary display. Opening the
				// window through QCOM_DisplayHexCFParametersButtonClicked passes false, so that
				// window never shows them.
				if (primaryDisplay) {
					refCrfPath = string.Format ("{0}/{1}.crf", Path.GetDirectoryName (filePathString), Path.GetFileNameWithoutExtension (filePathString));
					refCrtPath = string.Format ("{0}/{1}.crt", Path.GetDirectoryName (filePathString), Path.GetFileNameWithoutExtension (filePathString));
					// Both files of a pair must exist, or the button is not created. The paths are
					// built from the directory and base name of filePathString, joined with '/'.
					if (File.Exists (refCrfPath) && File.Exists (refCrtPath)) {
						displayNativeRefCFFButton = new Button ();
						// The Tag carries the .crf path to the click handler. The .crt path is
						// used only for the existence check.
						displayNativeRefCFFButton.Tag = refCrfPath;
						displayNativeRefCFFButton.Text = "Display Native\nRef Files";
						displayNativeRefCFFButton.Location = new Point (displayHexCFParametersWindow.Right - 330, displayHexCFParametersWindow.Bottom - 77);
						displayNativeRefCFFButton.Size = new Size (100, 32);
						displayNativeRefCFFButton.Font = new Font (FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);
						if (displayNativeRefCFFButton != null) {
							displayNativeRefCFFButton.BackgroundImage = sandBackground;
							displayNativeRefCFFButton.BackColor = System.Drawing.Color.Transparent;
							displayNativeRefCFFButton.Cursor = Cursors.Hand;
						}
						// Wired before the button is added to the form, so the button is clickable
						// from the moment the dialog appears.
						displayNativeRefCFFButton.Click += QCOM_DisplayNativeRefCFParametersButtonClicked;
						displayHexCFParametersWindow.Controls.Add (displayNativeRefCFFButton);
					}
					nonRefCffPath = string.Format ("{0}/{1}.cff", Path.GetDirectoryName (filePathString), Path.GetFileNameWithoutExtension (filePathString));
					nonRefCftPath = string.Format ("{0}/{1}.cft", Path.GetDirectoryName (filePathString), Path.GetFileNameWithoutExtension (filePathString));
					// The non-reference pair follows the same rule with .cff and .cft. Its button
					// sits 115 pixels to the right of the reference button.
					if (File.Exists (nonRefCffPath) && File.Exists (nonRefCftPath)) {
						displayNativeNonRefCFFButton = new Button ();
						displayNativeNonRefCFFButton.Tag = nonRefCffPath;
						displayNativeNonRefCFFButton.Text = "Display Native\nNon-ref Files";
						displayNativeNonRefCFFButton.Location = new Point (displayHexCFParametersWindow.Right - 215, displayHexCFParametersWindow.Bottom - 77);
						displayNativeNonRefCFFButton.Size = new Size (100, 32);
						displayNativeNonRefCFFButton.Font = new Font (FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);
						if (displayNativeNonRefCFFButton != null) {
							displayNativeNonRefCFFButton.BackgroundImage = sandBackground;
							displayNativeNonRefCFFButton.BackColor = System.Drawing.Color.Transparent;
							displayNativeNonRefCFFButton.Cursor = Cursors.Hand;
						}
						displayNativeNonRefCFFButton.Click += QCOM_DisplayNativeNonRefCFParametersButtonClicked;
						displayHexCFParametersWindow.Controls.Add (displayNativeNonRefCFFButton);
					}
				}
				closeParametersWindowButton = new Button ();
				closeParametersWindowButton.Text = "Close";
				closeParametersWindowButton.Location = new Point (displayHexCFParametersWindow.Right - 100, displayHexCFParametersWindow.Bottom - 70);
				closeParametersWindowButton.Size = new Size (75, 25);
				closeParametersWindowButton.Font = new Font (FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);
				// Setting DialogResult makes the button end ShowDialog by itself. The Click
				// handler also calls Close on the shared field.
				closeParametersWindowButton.DialogResult = DialogResult.OK;
				if (closeParametersWindowButton != null) {
					closeParametersWindowButton.BackgroundImage = sandBackground;
					closeParametersWindowButton.BackColor = System.Drawing.Color.Transparent;
					closeParametersWindowButton.Cursor = Cursors.Hand;
				}
				closeParametersWindowButton.Click += QCOM_DisplayHexCFParametersCloseWindow;
				displayHexCFParametersWindow.Controls.Add (closeParametersWindowButton);
				// Using the Close button as both AcceptButton and CancelButton lets Enter and
				// Escape dismiss the window too.
				displayHexCFParametersWindow.AcceptButton = closeParametersWindowButton;
				displayHexCFParametersWindow.CancelButton = closeParametersWindowButton;
				// ShowDialog blocks until the window closes. Dispose then releases the form and
				// all the controls created above.
				displayHexCFParametersWindow.ShowDialog ();
				displayHexCFParametersWindow.Dispose ();
			} else {
				QCOM_ErrorAlert ("QCOM_DisplayHexCFParameters", null, status, 257u, string.Format ("QCOM_RetrieveCoefficientFileParameters(hex) for\n" + "{0}", filePathString));
			}
		} else if (filePathString != null && filePathString.Length != 0) {
			// Reached when the path is non-empty but File.Exists was false.
			QCOM_ErrorAlert ("QCOM_DisplayHexCFParameters", null, 0, 256u, "File '{0}'\n" + "could not be found", filePathString);
		} else {
			// Reached only for a null or empty path.
			QCOM_ErrorAlert ("QCOM_DisplayHexCFParameters", null, 0, 256u, "Invalid filename pointer");
		}
		QCOM_RecordEvent (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", "QCOM_DisplayHexCFParameters");
		return;
	}

	/// <summary>
	/// Reopens the parameter view for another file, taking the path from the Tag of the button that
	/// raised the event.
	/// </summary>
	private void QCOM_DisplayHexCFParametersButtonClicked (object sender, EventArgs evt)
	{
		string cffPath;
		
		// The sender must be a Button whose Tag holds a string path. A null Tag leads to the
		// "Invalid filename pointer" alert.
		cffPath = (string)(sender as Button).Tag;
		QCOM_RecordEvent (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Display Hex Coefficient File Parameters button clicked");
		// Passing false suppresses the native-file buttons in the window this opens.
		QCOM_DisplayHexCFParameters (cffPath, false);
		return;
	}

	/// <summary>
	/// Closes whichever form displayHexCFParametersWindow refers to when the Close button is
	/// clicked.
	/// </summary>
	private void QCOM_DisplayHexCFParametersCloseWindow (object sender, EventArgs evt)
	{
		QCOM_RecordEvent (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Hex Coefficient File Parameters window closed");
		// Ends the modal loop in QCOM_DisplayHexCFParameters, which then disposes the form.
		displayHexCFParametersWindow.Close();
		return;
	}


}
