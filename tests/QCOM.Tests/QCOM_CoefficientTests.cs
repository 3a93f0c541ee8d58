using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public unsafe class QCOM_CoefficientTests : IDisposable
{
	/// <summary>
	/// A new GUID per test instance keeps each test's exports and logs apart.
	/// </summary>
	readonly string configHome = Path.Combine(Path.GetTempPath(), "QCOM-Tests-" + Guid.NewGuid().ToString("N"));

	static byte[] ModuleRecord(UnitInfo unit)
	{
		byte[] record = new byte[sizeof(_CoefficientDataFormat)];
		fixed (byte *bytes = record)
			Module1.QD_ReadCoefficientData(unit.unitHandle, 1, bytes);
		return record;
	}

	static void WriteModuleRecord(UnitInfo unit, byte[] record)
	{
		fixed (byte *bytes = record)
			Module1.QD_WriteCoefficientData(unit.unitHandle, 1, bytes);
	}

	//	the record ends in the 24-bit sum of its bytes 0 to 251, then a checksum that brings the 8-bit sum of all its bytes to zero
	static void Stamp(byte[] record)
	{
		int sum = record.Take(252).Sum(b => b);
		record[252] = (byte) (sum >> 16);
		record[253] = (byte) (sum >> 8);
		record[254] = (byte) sum;
		// Example: if bytes 0 to 254 sum to 0x1234, the low byte 0x34 needs 0xCC to reach zero.
		record[255] = (byte) ((0x100 - record.Take(255).Sum(b => b)) & 0xFF);
	}

	static bool Loaded(QCOM_GUIClass gui, UnitInfo unit, byte[] record)
	{
		WriteModuleRecord(unit, record);
		QCOM_Access.Call(gui, "QCOM_CheckForTransducerCoefficientData", unit);
		// The 0x8000 flag is set only when the check accepts the record.
		return (unit.flags & 0x8000) != 0;
	}

	[Fact]
	public void DisplayCoefficientDataShowsTheValuesOfTheModulesRecord()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		Label[] shown = null;
		//	reads the window's labels, then closes it, as soon as the display shows it
		Timer reader = new Timer();
		reader.Interval = 50;
		reader.Tick += (sender, evt) =>
		{
			Form window = QCOM_Access.Field<Form[]>(gui, "displayCFDataWindowArray")[0];
			if ((window != null) && window.Visible)
			{
				reader.Stop();
				shown = window.Controls.OfType<Label>().ToArray();
				window.Close();
			}
		};
		reader.Start();
		Button displayButton = new Button();
		// The uint tag 0 matches the index the tick reads from displayCFDataWindowArray.
		displayButton.Tag = 0u;
		QCOM_Access.Call(gui, "QCOM_DisplayLoadedCoefficientDataButtonClicked", displayButton, EventArgs.Empty);
		reader.Dispose();
		gui.Close();
		string[] labels = shown.Select(label => label.Text).ToArray();

		// The serial's digits 1001 are 0x3E9, stored big-endian as 00 00 03 E9.
		Assert.Contains("Transducer Serial Number : XQM1001 < 00 00 03 E9 >", labels);
		Assert.Contains("File Type : Lorvarix < 0D 00 >   File Version : 1.00 < 01 00 >", labels);
		Assert.Contains("Calibration Date : 15 Jun 2023 < 20 23 06 15 >", labels);
		// The raw 0x10 (16) shows as 16000 psi and 0x28 (40) as 200 °C.
		Assert.Contains("Pmin : 0 psi < 00 >   Pmax : 16000 psi < 10 >   Tmin : 0 °C < 00 >   Tmax : 200 °C < 28 >", labels);
		// 1/4096 is 2^-12, a float of 0x39800000, shown scaled back to 1.0.
		Assert.Contains("Std Pressure Units : 1.0 psi < 39 80 00 00 >   Std Temperature Units : 1.0 °C < 39 80 00 00 >", labels);
		Assert.Contains(labels, label => label.StartsWith("Alt Pressure Units : 0.0689476 bar") && label.Contains("Alt Temperature Units : 1.8 °F"));
		// 32 × 4096 = 131072 = 0x00020000, shown as 32.000.
		Assert.Contains("Alt Pressure Units Offset : 0.000 psi < 00 00 00 00 >   Alt Temperature Units Offset : 32.000 °C < 00 02 00 00 >", labels);
		Assert.Contains("Pressure Coefficients < 01 > :", labels);
		// The first three coefficients, 10000, -11370 and 1274, as big-endian floats.
		Assert.Contains(labels, label => label.StartsWith("46 1C 40 00  C6 31 A8 00  44 9F 40 00"));
		//	the 25th pressure coefficient (4.288E-008) on its own line, tall enough for its font to be drawn
		Assert.Contains(shown, label => (label.Text == "33 38 2B 0F") && (label.Height >= label.Font.Height));
	}

	[Fact]
	public void ExportedCoefficientDataImportsBackIntoTheErasedModule()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		UnitInfo unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		byte[] original = ModuleRecord(unit);
		// The export lands under XDG_CONFIG_HOME, which Started set to configHome.
		string exported = Path.Combine(configHome, "Lorvarix", "QCOM", "Coefficients", "XQM1001.hex");

		QCOM_Access.Call(gui, "QCOM_ExportCoefficientDataToFile", unit);
		Module1.QD_EraseCoefficientData(unit.unitHandle);
		QCOM_Access.Call(gui, "QCOM_CheckForTransducerCoefficientData", unit);
		// An erased module must clear the flag before the import can prove that it sets it again.
		Assert.Equal(0u, unit.flags & 0x8000);
		QCOM_Access.Call(gui, "QCOM_ImportCoefficientDataFromFile", unit, exported);

		Assert.Equal(exported, unit.coefficientFilePath);
		Assert.Equal(0x8000u, unit.flags & 0x8000);
		Assert.Equal(original, ModuleRecord(unit));
		gui.Close();
	}

	[Fact]
	public void DisplayCoefficientDataAfterAnEraseOpensNoWindow()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		UnitInfo unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		Button displayButton = new Button();
		displayButton.Tag = 0u;

		Module1.QD_EraseCoefficientData(unit.unitHandle);
		QCOM_Access.Call(gui, "QCOM_CheckForTransducerCoefficientData", unit);
		QCOM_Access.Call(gui, "QCOM_DisplayLoadedCoefficientDataButtonClicked", displayButton, EventArgs.Empty);

		Assert.Null(QCOM_Access.Field<Form[]>(gui, "displayCFDataWindowArray")[0]);
		gui.Close();
	}

	[Fact]
	public void ARecordWithTheLittleEndianFlagHoldsItsNumbersLittleEndian()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001,QM1002", configHome);
		UnitInfo[] units = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray");
		byte[] littleEndian = ModuleRecord(units[0]);
		//	test_id 1037: file type 13 and the little-endian flag 1024; then each 4-byte number reversed
		littleEndian[1] = 0x04;
		// Offsets 52 to 148 hold the 25 pressure coefficients. From 156 come 24 more words of the
		// second coefficient block.
		foreach (int offset in new[] { 4, 24, 28, 32, 36, 40, 44 }.Concat(Enumerable.Range(0, 49).Select(k => (k < 25) ? 52 + 4 * k : 156 + 4 * (k - 25))))
			Array.Reverse(littleEndian, offset, 4);
		// The sums are stamped again because byte 1 went from 0 to 4, raising the byte sum by 4;
		// reversing bytes leaves it alone.
		Stamp(littleEndian);
		Assert.True(Loaded(gui, units[1], littleEndian));
		string[][] parameters = { new string[71], new string[71] };

		for (int unitNumber = 0; unitNumber < 2; unitNumber++)
		{
			QCOM_Access.Call(gui, "QCOM_ExportCoefficientDataToFile", units[unitNumber]);
			Assert.Equal(0u, QCOM_Access.Call(gui, "QCOM_RetrieveCoefficientFileParameters", units[unitNumber].coefficientFilePath, parameters[unitNumber]));
		}
		gui.Close();

		// Both units must decode to the same parameters, whichever byte order they hold.
		Assert.Equal(parameters[0], parameters[1]);
		Assert.Equal("1001", parameters[0][0]);
		Assert.Equal("1.0000000E+004", parameters[0][14]);
		// 131072 is the stored 32 × 4096 temperature offset.
		Assert.Equal("131072", parameters[0][45]);
	}

	[Fact]
	public void CoefficientDataIsLoadedOnlyWhenItsEndOfFileSumAndChecksumHold()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		UnitInfo unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		byte[] record = ModuleRecord(unit);

		Assert.Equal(0x8000u, unit.flags & 0x8000);
		// Byte 60 lies in the third pressure coefficient, so this breaks both the 24-bit sum and
		// the checksum.
		record[60]++;
		Assert.False(Loaded(gui, unit, record));
		// This makes the 8-bit total zero again, yet the 24-bit sum still disagrees, so the record
		// stays rejected.
		record[255]--;
		Assert.False(Loaded(gui, unit, record));
		Stamp(record);
		Assert.True(Loaded(gui, unit, record));
		gui.Close();
	}

	[Fact]
	public void ANativeCoefficientFileWhoseCompanionIsMissingIsReportedAndNoWindowOpens()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		string nonReferenceFile = Path.Combine(configHome, "1001.crf");
		// Only the .crf file is written into the folder, so its companion cannot be found.
		File.WriteAllLines(nonReferenceFile, new[] { "", "", "", "4", "", "", "", "4" });

		QCOM_Access.Call(gui, "QCOM_DisplayNativeCFParameters", nonReferenceFile, true);
		Assert.Contains("QCOM_RetrieveCoefficientFileParameters(native) for", File.ReadAllText(QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").errorLogPath));
		Assert.Null(QCOM_Access.Field<Form>(gui, "displayNativeCFParametersWindow"));
		gui.Close();
	}

	public void Dispose()
	{
		if (Directory.Exists(configHome))
			Directory.Delete(configHome, true);
	}
}
