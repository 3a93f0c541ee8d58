/*
 * Covers the first unit's miscellaneous and expert controls. These include raw I2C commands and
 * their syntax, the I2C data rate box, firmware updates and the Intel HEX reader behind them, and
 * transducer power and reset. They also include a persistent flag kept across restarts, key
 * handling in prompts, and the program poller. Most tests start the program on module QM1001 in a
 * fresh config folder and call handlers directly through QCOM_Access, while the syntax and HEX
 * tests use an unstarted instance. The folder lasts for the whole test, so the persistence test
 * can close and start again on the same configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class QCOM_MiscTests : IDisposable
{
	readonly string configHome = Path.Combine(Path.GetTempPath(), "QCOM-Tests-" + Guid.NewGuid().ToString("N"));

	//	sends an I2C command to unit 0 through the Send button and gives back the response box
	static string SendI2CCommand(QCOM_GUIClass gui, string command)
	{
		// The combo text may carry a bracketed label after the command, as the pressure test
		// sends.
		QCOM_Access.Field<ComboBox[]>(gui, "miscI2CCommandComboArray")[0].Text = command;
		QCOM_Access.Call(gui, "QCOM_MiscSendI2CCommandButtonClicked", QCOM_Access.Field<Button[]>(gui, "miscI2CSendButtonArray")[0], EventArgs.Empty);
		return QCOM_Access.Field<TextBox[]>(gui, "miscI2CResponseBoxArray")[0].Text;
	}

	[Fact]
	public void PressureReadThroughTheI2CSendButtonAnswersFourBytesAndAVerifiedChecksum()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);

		// Ten hex digits are five bytes: four of pressure data and the checksum, which the reply
		// label reports as verified.
		Assert.Matches("^[0-9A-F]{10}$", SendI2CCommand(gui, "S9DFFFFFFFFFFP [ Read Pres w/chk ]"));
		Assert.Equal("Checksum verified", QCOM_Access.Field<Label[]>(gui, "miscI2CReplyInterpLabelArray")[0].Text);
		gui.Close();
	}

	[Fact]
	public void PersistentHexCountsFlagIsKeptInTheConfigFileAndSetsTheUnitsAtTheNextStart()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		QCOM_Access.Call(gui, "QCOM_MiscPFUnitDisplayHexCountsChecked", null, EventArgs.Empty);
		// Closing saves the configuration. The second start on the same folder must load the flag
		// from it, show the check ticked and apply the flag to the unit.
		gui.Close();

		gui = QCOM_Access.Started("QM1001", configHome);
		Assert.Equal(0x00020000u, QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").persistentUnitFlags);
		Assert.True(QCOM_Access.Field<CheckBox>(gui, "miscPFUnitHexCountsCheck").Checked);
		Assert.Equal(0x00020000u, QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0].flags & 0x00020000);
		gui.Close();
	}

	[Fact]
	public void FirmwareUpdateFromAHexFileGivesTheModuleTheFirmwareIDOfTheImage()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		UnitInfo unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		string hexFilePath = Path.Combine(configHome, "QCOM-Firmware.hex");
		// An extended-address record, one six-byte data record and the end record.
		File.WriteAllLines(hexFilePath, new[] { ":020000040800F2", ":0600000051430109DEADD1", ":00000001FF" });

		// Zero means success. The module then reports the image's firmware ID both as text and as
		// spaced hex bytes, and this unit flag bit is clear.
		Assert.Equal(0u, QCOM_Access.Call(gui, "QCOM_UpdateModuleFirmwareFromHexFile", unit, hexFilePath));
		Assert.Equal("QC 1.09", unit.firmwareString);
		Assert.Equal("51 43 01 09", QCOM_Access.Field<TextBox[]>(gui, "miscGetFirmwareIDBoxArray")[0].Text);
		Assert.Equal(0u, unit.flags & 0x00200000);
		gui.Close();
	}

	[Fact]
	public void TheTransducerPowerButtonTurnsThePowerOffSoTheReadingsFailThenOnAgain()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		UnitInfo unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		Button powerButton = QCOM_Access.Field<Button[]>(gui, "expertTransducerPowerButtonArray")[0];

		// The button text names the next action, so after disabling power it offers Enable.
		QCOM_Access.Call(gui, "QCOM_ExpertTransducerPowerButtonClicked", powerButton, EventArgs.Empty);
		Assert.Equal("Enable Transducer Power", powerButton.Text);
		// With power off, the readings fail with QD_ERROR_TRANSDUCER_UNAVAILABLE; after power is
		// enabled again they return 0.
		Assert.Equal(Module1.QD_ERROR_TRANSDUCER_UNAVAILABLE, QCOM_Access.Call(gui, "QCOM_RetrieveTransducerReadings", unit));
		QCOM_Access.Call(gui, "QCOM_ExpertTransducerPowerButtonClicked", powerButton, EventArgs.Empty);
		Assert.Equal("Disable Transducer Power", powerButton.Text);
		Assert.Equal(0u, QCOM_Access.Call(gui, "QCOM_RetrieveTransducerReadings", unit));
		gui.Close();
	}

	[Fact]
	public void ResettingTheTransducerReportsItOnTheStatusLine()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);

		QCOM_Access.Call(gui, "QCOM_ResetTransducer", QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0]);

		Assert.Equal("Transducer XQM1001 reset", QCOM_Access.Field<ToolStripStatusLabel>(gui, "homeStatusLineTSSLabel").Text);
		gui.Close();
	}

	[Fact]
	public void HexFileReadingNamesTheFirstWrongLineAndCorrectsWrongChecksums()
	{
		QCOM_GUIClass gui = QCOM_Access.Unstarted();
		// Unstarted does not make the config folder, so it is created here for the HEX file.
		Directory.CreateDirectory(configHome);
		string hexFilePath = Path.Combine(configHome, "QCOM-Test.hex");
		SortedDictionary<uint, byte> image = new SortedDictionary<uint, byte>();
		StringBuilder corrected = new StringBuilder();
		// Writes the lines as a file and reads it into the shared image and corrected buffers. It
		// returns the result together with the fourth argument as it stands after the call, which
		// holds the count of corrected lines.
		object ReadHexFile(params string[] lines)
		{
			File.WriteAllLines(hexFilePath, lines);
			object[] arguments = { hexFilePath, image, corrected, 0u };
			return new[] { QCOM_Access.Call(gui, "QCOM_ReadHexFile", arguments), arguments[3] };
		}

		// The result is the number of the first wrong line, or 0 when there is none. Here the 04
		// record sets the upper address half to 0x0800, and the data record's offset 0x0010 is
		// added, so the four bytes land at 0x08000010 to 0x08000013.
		Assert.Equal(new object[] { 0u, 0u }, ReadHexFile(":020000040800F2", ":0400100001020304E2", ":00000001FF"));
		Assert.Equal(new uint[] { 0x08000010, 0x08000011, 0x08000012, 0x08000013 }, image.Keys);
		// A wrong checksum is not an error: the line is counted as corrected, and its fixed copy
		// with checksum E2 goes to the corrected text.
		Assert.Equal(new object[] { 0u, 1u }, ReadHexFile(":0400100001020304FF", ":00000001FF"));
		Assert.StartsWith(":0400100001020304E2", corrected.ToString());
		Assert.Equal(new object[] { 2u, 0u }, ReadHexFile(":00000001FF", ":00000001FF"));
		Assert.Equal(new object[] { 1u, 0u }, ReadHexFile(":04001000010203G4E2", ":00000001FF"));
		Assert.Equal(new object[] { 1u, 0u }, ReadHexFile(":0500100001020304E2", ":00000001FF"));
		Assert.Equal(new object[] { 1u, 0u }, ReadHexFile("0400100001020304E2", ":00000001FF"));
		// Without an end record, the line after the last one, here 2, is named.
		Assert.Equal(new object[] { 2u, 0u }, ReadHexFile(":0400100001020304E2"));
	}

	[Theory]
	[InlineData("S9CR9DFFFFFFFFFFP", true)]
	[InlineData("SP", false)]
	[InlineData("SAC0000XXP", false)]
	[InlineData("S9DFFFP", false)]
	[InlineData("S9CRP", false)]
	public void I2CCommandIsAStartThenWholeHexBytesInTransfersThenAStop(string command, bool valid)
	{
		// A command starts with S and ends with P. Between them come transfers of whole hex bytes,
		// separated by R, and each transfer must hold at least one byte.
		Assert.Equal(valid, QCOM_Access.Call(QCOM_Access.Unstarted(), "QCOM_MiscI2CCommandIsValid", command));
	}

	[Fact]
	public void AnI2CDataRateThatIsNotANumberIsRefusedAndTheRateInForceShownAgain()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		TextBox dataRateBox = QCOM_Access.Field<TextBox[]>(gui, "miscGetDataRateBoxArray")[0];
		string rateInForce = dataRateBox.Text;
		CancelEventArgs validation = new CancelEventArgs();

		dataRateBox.Text = "fast";
		// A non-number is refused by setting Cancel, and the box goes back to the rate in force.
		QCOM_Access.Call(gui, "QCOM_MiscValidateI2CDataRateBox", dataRateBox, validation);
		Assert.True(validation.Cancel);
		Assert.Equal(rateInForce, dataRateBox.Text);
		gui.Close();
	}

	[Fact]
	public void APromptKeyBeyondOneByteIsTakenAsAnOrdinaryKey()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		// A character above 0xFF: its full code must reach QCOM_ModalKeyStroke, and the key is
		// left unhandled, as an ordinary key is.
		KeyPressEventArgs keyPress = new KeyPressEventArgs('\u20AC');

		QCOM_Access.Call(gui, "QCOM_PromptKeyPressed", new Button(), keyPress);
		Assert.Equal(0x20ACu, Module1.QCOM_ModalKeyStroke);
		Assert.False(keyPress.Handled);
		gui.Close();
	}

	[Fact]
	public void TheProgramPollerNoticesAModuleAttachedAfterTheStart()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		// Writing a second module into this file in the config folder counts as attaching one
		// after the start.
		File.WriteAllText(Path.Combine(configHome, "Lorvarix", "QCOM", "QCOM-StubModules.txt"), "QM1001,QM1002");

		// The poller's timer handler is called directly, and it logs the attached and known module
		// counts to the event log.
		QCOM_Access.Call(gui, "QCOM_ProgramTimerElapsed", null, EventArgs.Empty);

		Assert.Contains("Program poller : 2 modules attached, 1 known", File.ReadAllText(QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").eventLogPath));
		gui.Close();
	}

	public void Dispose()
	{
		if (Directory.Exists(configHome))
			Directory.Delete(configHome, true);
	}
}
