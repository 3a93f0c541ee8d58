/*
 * Exercises the per-unit data log. It covers starting and stopping, the sample-line and CSV
 * formats and conversion between them, data-point selection, and comments. It also covers the
 * overwrite, append, immediate and auto-save modes, trimming a full log, clearing, and the
 * all-units wrap and start/stop controls. Started gives every test the same setup: a program on
 * the named modules whose first unit logs to data.log in the test's own folder with auto-save
 * chosen. Tests then drive the unit's controls through Click, feed samples through Sample, and
 * read back the log file, the in-memory dataLog buffer and the display boxes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

public class QCOM_LoggingTests : IDisposable
{
	/// <summary>
	/// Unique per instance; Dispose deletes it along with everything written there.
	/// </summary>
	readonly string configHome = Path.Combine(Path.GetTempPath(), "QCOM-Tests-" + Guid.NewGuid().ToString("N"));

	//	starts the program on stand-in modules; the first unit's data log file is in the test's folder, auto-saved so that no save asks
	QCOM_GUIClass Started(string modules, out UnitInfo unit)
	{
		QCOM_GUIClass gui = QCOM_Access.Started(modules, configHome);
		unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		QCOM_Access.Call(gui, "QCOM_LogUnitSetDataLogFilePath", unit, Path.Combine(configHome, "data.log"));
		Click(gui, "QCOM_LogFileAutoSaveRadioSelected", "logUnitAutoSaveRadioArray", 0);
		return gui;
	}

	//	clicks a control of a unit's data log window, as its handler gets the click
	static void Click(QCOM_GUIClass gui, string handler, string controlArray, int unitNumber)
	{
		// The array is asked for as Control[], so one helper serves buttons, check boxes and radio
		// buttons alike. The handler receives that control as its sender, as a real click would
		// pass it.
		QCOM_Access.Call(gui, handler, QCOM_Access.Field<Control[]>(gui, controlArray)[unitNumber], EventArgs.Empty);
	}

	//	one sampling interval
	static void Sample(QCOM_GUIClass gui)
	{
		QCOM_Access.Call(gui, "QCOM_SamplingTimerElapsed", null, EventArgs.Empty);
	}

	/// <summary>
	/// Puts the text in the first unit's comment box and then runs the insert-comment handler; this
	/// is how every test here adds a comment.
	/// </summary>
	static void AddComment(QCOM_GUIClass gui, string comment)
	{
		QCOM_Access.Field<TextBox[]>(gui, "logUnitInsertCommentBoxArray")[0].Text = comment;
		Click(gui, "QCOM_LogUnitInsertCommentButtonClicked", "logUnitInsertCommentButtonArray", 0);
	}

	[Fact]
	public void LoggingAStandInModuleWritesItsSamplesToTheDataLogFileInTheSampleLineFormat()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = Started("QM1001", out unit);
		Button startStopButton = QCOM_Access.Field<Button[]>(gui, "logUnitStartStopButtonArray")[0];
		// With entry numbers on, each sample line starts with a six-digit counter, which the
		// pattern below expects.
		Click(gui, "QCOM_LogUnitPrependEntryNumbersChecked", "logUnitPrependEntryNumbersCheckArray", 0);

		// The first click turns the button into Stop and sets the unit's logging flag bit; the
		// later click stops logging.
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);
		Assert.Equal("Stop Logging", startStopButton.Text);
		Assert.NotEqual(0u, unit.flags & 0x10000000);
		for (int sample = 0; sample < 3; sample++)
			Sample(gui);
		// Taken after the third sample, so it must match the end of the last sample line exactly.
		string lastValues = String.Format("{0:F3} {1:F3}", unit.pressureValuePSI, unit.temperatureValueCelsius);
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);

		string[] lines = File.ReadAllLines(unit.dataLogFilePath);
		string unitText = String.Format("Transducer {0} on QCOM Module QM1001", unit.transducerSerialNumber);
		// Six lines: the start notice, the column heading, three samples and the stop notice.
		Assert.Equal(6, lines.Length);
		Assert.EndsWith(" : Logging started at 1000 Msec intervals for " + unitText, lines[0]);
		Assert.Contains("Entry", lines[1]);
		for (int sample = 1; sample <= 3; sample++)
			Assert.Matches(@"^00000" + sample + @"  \d\d [A-Z][a-z]{2} \d{4}  \d\d:\d\d:\d\d -?\d+\.\d{3} -?\d+\.\d{3}$", lines[1 + sample]);
		Assert.EndsWith(lastValues, lines[4]);
		Assert.EndsWith(" : Logging stopped for " + unitText, lines[5]);
		// The summary goes to the display only; it is not among the six file lines.
		Assert.Contains("Summary of 3 samples for " + unitText, QCOM_Access.Field<TextBox[]>(gui, "logUnitBoxArray")[0].Text);
		Assert.Equal("Start Logging", startStopButton.Text);
		Assert.Equal(0u, unit.flags & 0x10000000);
		// Stopping clears both of these data-log flag bits as well as the unit's logging bit.
		Assert.Equal(0u, unit.dataLogFlags & 0x0000000A);
		gui.Close();
	}

	[Fact]
	public void TheCSVFileOfALogConvertsBackToItsSampleLines()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = Started("QM1001", out unit);
		Click(gui, "QCOM_LogUnitPrependEntryNumbersChecked", "logUnitPrependEntryNumbersCheckArray", 0);
		// With both formats chosen, stopping also writes a .csv next to the log.
		Click(gui, "QCOM_LogUnitBothFileFormatsChecked", "logUnitBothFileFormatsCheckArray", 0);
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);
		Sample(gui);
		AddComment(gui, "valve opened");
		Sample(gui);
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);
		string csvPath = Path.ChangeExtension(unit.dataLogFilePath, ".csv");
		string convertedPath = Path.Combine(configHome, "converted.csv");
		string backPath = Path.Combine(configHome, "back.log");

		string[] csvLines = File.ReadAllLines(csvPath);
		// Two samples give two CSV rows; the comment line and the start and stop notices do not
		// appear in the CSV.
		Assert.Equal(2, csvLines.Length);
		Assert.All(csvLines, line => Assert.Matches(@"^\d\d-[A-Z][a-z]{2}-\d{4}, \d\d:\d\d:\d\d,-?\d+\.\d{3},-?\d+\.\d{3}$", line));
		// The last argument picks the direction: true turns a sample-line log into CSV, and false
		// turns CSV back into sample lines. Converting the saved log must rebuild the program's
		// own CSV line for line.
		QCOM_Access.Call(gui, "QCOM_LogConvertFile", unit.dataLogFilePath, convertedPath, true);
		Assert.Equal(csvLines, File.ReadAllLines(convertedPath));
		QCOM_Access.Call(gui, "QCOM_LogConvertFile", csvPath, backPath, false);
		// Going back yields only the entry-numbered sample lines, so the log is filtered to lines
		// beginning with six digits and two spaces.
		Assert.Equal(File.ReadAllLines(unit.dataLogFilePath).Where(line => Regex.IsMatch(line, @"^\d{6}  ")), File.ReadAllLines(backPath));

		//	the date stamp switched off part-way: the later line gets today's date
		File.WriteAllText(unit.dataLogFilePath, "03 Mar 2025  04:36:39 -2.417 36.907\r\n05:39:22 981.852 18774243 3.30\r\n");
		// Invariant culture keeps the month abbreviation in English, matching the dd-MMM-yyyy
		// dates the converter writes.
		string today = DateTime.Now.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture);
		QCOM_Access.Call(gui, "QCOM_LogConvertFile", unit.dataLogFilePath, convertedPath, true);
		// The dated line keeps its own date, while the undated line gets today's. Its extra fields
		// are carried over unchanged, so rows may differ in field count.
		Assert.Equal(new[] { "03-Mar-2025, 04:36:39,-2.417,36.907", today + ", 05:39:22,981.852,18774243,3.30" }, File.ReadAllLines(convertedPath));
		QCOM_Access.Call(gui, "QCOM_LogConvertFile", convertedPath, backPath, false);
		// Converting back numbers the lines from 000001 and turns the date's dashes into spaces.
		Assert.Equal(new[] { "000001  03 Mar 2025  04:36:39 -2.417 36.907", "000002  " + today.Replace('-', ' ') + "  05:39:22 981.852 18774243 3.30" }, File.ReadAllLines(backPath));
		gui.Close();
	}

	[Fact]
	public void AClearedDataPointCheckLeavesItsValueOutOfTheNextLoggedLine()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = Started("QM1001", out unit);
		CheckBox temperatureCheck = QCOM_Access.Field<CheckBox[]>(gui, "logUnitDefTemperatureCheckArray")[0];
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);
		Sample(gui);

		// Unchecking does not run the handler, so it is clicked by hand; the next sample line then
		// ends after pressure.
		temperatureCheck.Checked = false;
		Click(gui, "QCOM_LogUnitDataPointChecked", "logUnitDefTemperatureCheckArray", 0);
		Sample(gui);
		// Picks the sample lines out of the buffer by a time followed by a number, which skips
		// notices and headings.
		string[] lines = unit.dataLog.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Where(line => Regex.IsMatch(line, @":\d\d -?\d+\.")).ToArray();
		Assert.Equal(2, lines.Length);
		Assert.Matches(@"  \d\d:\d\d:\d\d -?\d+\.\d{3} -?\d+\.\d{3}$", lines[0]);
		Assert.Matches(@"  \d\d:\d\d:\d\d -?\d+\.\d{3}$", lines[1]);
		// Changing a single data point also unchecks the defaults check.
		Assert.False(temperatureCheck.Checked || QCOM_Access.Field<CheckBox[]>(gui, "logUnitDefaultsCheckArray")[0].Checked);
		gui.Close();
	}

	[Fact]
	public void OverwriteSavesTheWholeLogAndAppendOnlyTheEntriesNotSavedYet()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = Started("QM1001", out unit);
		// Overwrite rewrites the whole log at each save, so two saves leave each comment once
		// rather than the first comment twice.
		Click(gui, "QCOM_LogFileOverwriteRadioSelected", "logUnitOverwriteRadioArray", 0);

		AddComment(gui, "first");
		QCOM_Access.Call(gui, "QCOM_QuerySaveDataLog", unit);
		AddComment(gui, "second");
		QCOM_Access.Call(gui, "QCOM_QuerySaveDataLog", unit);
		// Comment lines are stored as "# " followed by the text.
		Assert.Equal(new[] { "# first", "# second" }, File.ReadAllLines(unit.dataLogFilePath));

		Click(gui, "QCOM_LogFileAppendRadioSelected", "logUnitAppendRadioArray", 0);
		AddComment(gui, "third");
		QCOM_Access.Call(gui, "QCOM_QuerySaveDataLog", unit);
		// The second save in append mode finds nothing new and adds nothing, so "third" appears
		// once.
		QCOM_Access.Call(gui, "QCOM_QuerySaveDataLog", unit);
		Assert.Equal(new[] { "# first", "# second", "# third" }, File.ReadAllLines(unit.dataLogFilePath));
		gui.Close();
	}

	[Fact]
	public void ALogOfVoltagesAloneSavesACSVFileOnlyWhenCSVIsChosen()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = Started("QM1001", out unit);
		// Sets the points mask directly, bypassing the check boxes; with this mask each logged
		// value line is a single number with two decimals.
		unit.dataLogPoints = 0x00001000;
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);
		Sample(gui);
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);

		Assert.Contains(File.ReadAllLines(unit.dataLogFilePath), line => Regex.IsMatch(line, @"^\d\.\d\d$"));
		// Without both formats chosen, no CSV is written.
		Assert.False(File.Exists(Path.ChangeExtension(unit.dataLogFilePath, ".csv")));

		//	with both formats, each voltage line is too short to hold a date, so it is taken as undated
		Click(gui, "QCOM_LogUnitBothFileFormatsChecked", "logUnitBothFileFormatsCheckArray", 0);
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);
		Sample(gui);
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);
		// The CSV row shows a dd-Mon-yyyy date followed by the value alone.
		Assert.Contains(File.ReadAllLines(Path.ChangeExtension(unit.dataLogFilePath, ".csv")), line => Regex.IsMatch(line, @"^\d\d-[A-Za-z]{3}-\d{4}, \d\.\d\d$"));
		gui.Close();
	}

	[Fact]
	public void SavingImmediatelyPutsEachEntryInTheDefaultFileWithoutAsking()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = Started("QM1001", out unit);
		Click(gui, "QCOM_LogFilePromptRadioSelected", "logUnitPromptRadioArray", 0);
		// With the path cleared in prompt mode, the program must choose the file itself.
		QCOM_Access.Call(gui, "QCOM_LogUnitSetDataLogFilePath", unit, null);
		Click(gui, "QCOM_LogUnitSaveLoggedDataImmediatelyChecked", "logUnitSaveLoggedDataImmediatelyCheckArray", 0);

		AddComment(gui, "at once");
		// The default file is under a QLog folder and is named from the transducer serial number
		// and six digits.
		Assert.Matches(@"/QLog/QCOM-DataLog-" + unit.transducerSerialNumber + @"-\d{6}\.log$", unit.dataLogFilePath);
		Assert.Equal(new[] { "# at once" }, File.ReadAllLines(unit.dataLogFilePath));
		// The entry is written at once, and this dataLogFlags bit stays clear afterwards.
		Assert.Equal(0u, unit.dataLogFlags & 0x00000008);
		gui.Close();
	}

	[Fact]
	public void CommentsAreMarkedForTheCSVConversionAndTimeStampedWhenChosen()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = Started("QM1001", out unit);

		AddComment(gui, "plain");
		Click(gui, "QCOM_LogUnitCommentTimeStampChecked", "logUnitInsertCommentTimeStampCheckArray", 0);
		AddComment(gui, "stamped");
		// An empty comment adds nothing, so three inserts leave two lines.
		AddComment(gui, "");

		string[] lines = unit.dataLog.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(2, lines.Length);
		Assert.Equal("# plain", lines[0]);
		// A stamped comment reads "# dd Mon yyyy hh:mm:ss : text".
		Assert.Matches(@"^# \d\d [A-Z][a-z]{2} \d{4} \d\d:\d\d:\d\d : stamped$", lines[1]);
		// The same line also appears in the all-units display.
		Assert.Contains(lines[1], QCOM_Access.Field<TextBox[]>(gui, "logAllBoxArray")[0].Text);
		gui.Close();
	}

	[Fact]
	public void AFullLogIsSavedThenClearedAndTheDisplaysSayWhereItsLinesWent()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = Started("QM1001", out unit);
		// Caps the in-memory log at 300 characters, so twelve comments overflow it.
		unit.dataLogSize = 300;
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);
		for (int comment = 1; comment <= 12; comment++)
			AddComment(gui, "comment number " + comment);

		// When the buffer is full it is saved to the log file and emptied, and the unit's display
		// marks the spot with this notice naming the file.
		Assert.Contains(String.Format("<Lines above for Transducer {0} on QCOM Module QM1001 have been moved to {1}>", unit.transducerSerialNumber, unit.dataLogFilePath),
			QCOM_Access.Field<TextBox[]>(gui, "logUnitBoxArray")[0].Text);
		// After each move the buffer stays within the cap yet still holds the latest comment.
		Assert.True(unit.dataLog.Length <= 300);
		Assert.Contains("# comment number 12", unit.dataLog.ToString());
		Click(gui, "QCOM_LogUnitStartStopButtonClicked", "logUnitStartStopButtonArray", 0);
		// Stopping saves the remainder; across all the moves, every comment reaches the file once
		// and in order.
		Assert.Equal(Enumerable.Range(1, 12).Select(comment => "# comment number " + comment), File.ReadAllLines(unit.dataLogFilePath).Where(line => line.StartsWith("#")));
		gui.Close();
	}

	[Fact]
	public void ClearingSavesTheUnsavedDataThenEmptiesTheLogAndItsDisplays()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = Started("QM1001", out unit);
		AddComment(gui, "cleared");
		// The clear button is enabled while the log holds data.
		Assert.True(QCOM_Access.Field<Button[]>(gui, "logUnitClearButtonArray")[0].Enabled);

		// Clearing saves unsaved entries first, then empties the buffer and both displays.
		Click(gui, "QCOM_LogUnitClearDataButtonClicked", "logUnitClearButtonArray", 0);
		Assert.Equal(new[] { "# cleared" }, File.ReadAllLines(unit.dataLogFilePath));
		Assert.Equal(0, unit.dataLog.Length);
		Assert.Equal("", QCOM_Access.Field<TextBox[]>(gui, "logUnitBoxArray")[0].Text);
		Assert.Equal("", QCOM_Access.Field<TextBox[]>(gui, "logAllBoxArray")[0].Text);
		Assert.False(QCOM_Access.Field<Button[]>(gui, "logUnitClearButtonArray")[0].Enabled);
		// Both of these general log flag bits are clear after clearing.
		Assert.Equal(0u, QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").logFlags & 0x0000000C);
		gui.Close();
	}

	[Fact]
	public void AGeneralLogFlagIsSetOnlyWhileEveryUnitHasItsUnitFlag()
	{
		UnitInfo unit;
		// Two modules, so the general flag depends on two units.
		QCOM_GUIClass gui = Started("QM1001,QM1002", out unit);
		GeneralInfo general = QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo");
		UnitInfo otherUnit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[1];
		CheckBox allWrapCheck = QCOM_Access.Field<CheckBox>(gui, "logAllDisplayWrapCheck");
		TextBox logBox = QCOM_Access.Field<TextBox[]>(gui, "logUnitBoxArray")[0];
		Assert.True(allWrapCheck.Checked);

		// Turning wrap off for one unit means not every unit wraps, so the general bit clears and
		// the all-units check follows it.
		Click(gui, "QCOM_LogUnitWrapDisplayChecked", "logUnitDisplayWrapCheckArray", 0);
		Assert.Equal(0u, general.logFlags & 0x00004000);
		Assert.False(allWrapCheck.Checked);
		Assert.False(logBox.WordWrap);

		// Run with the all-units box unchecked, the handler sets the wrap bit on both units and in
		// the general flags, and checks the box again.
		QCOM_Access.Call(gui, "QCOM_LogAllWrapDisplayChecked", allWrapCheck, EventArgs.Empty);
		Assert.Equal(0x00004000u, unit.dataLogFlags & otherUnit.dataLogFlags & general.logFlags & 0x00004000);
		Assert.True(allWrapCheck.Checked);
		Assert.True(logBox.WordWrap);
		gui.Close();
	}

	[Fact]
	public void StartAllLoggingLogsTheUnitsIncludedInSamplingAndStopAllSavesTheirLogs()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = Started("QM1001,QM1002", out unit);
		UnitInfo otherUnit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[1];
		// The second unit needs auto-save too, or stop-all would have to ask where to save its
		// log.
		Click(gui, "QCOM_LogFileAutoSaveRadioSelected", "logUnitAutoSaveRadioArray", 1);
		Button startStopAllButton = QCOM_Access.Field<Button>(gui, "logAllStartStopButton");

		QCOM_Access.Call(gui, "QCOM_LogAllStartStopButtonClicked", startStopAllButton, EventArgs.Empty);
		// Start-all sets the logging bit on both units.
		Assert.Equal(0x00000002u, unit.dataLogFlags & otherUnit.dataLogFlags & 0x00000002);
		Assert.Equal("Stop All Logging", startStopAllButton.Text);
		// The readout tab's start/stop-all button shows the same state.
		Assert.Equal("Stop All Logging", QCOM_Access.Field<Button>(gui, "readoutStartStopAllLoggingButton").Text);

		QCOM_Access.Call(gui, "QCOM_LogAllStartStopButtonClicked", startStopAllButton, EventArgs.Empty);
		// Stop-all clears these bits on both units and saves each log, so the second unit's file
		// holds the stop notice.
		Assert.Equal(0u, (unit.dataLogFlags | otherUnit.dataLogFlags) & 0x0000000A);
		Assert.Equal("Start All Logging", startStopAllButton.Text);
		Assert.Contains("Logging stopped", File.ReadAllText(otherUnit.dataLogFilePath));
		gui.Close();
	}

	public void Dispose()
	{
		Directory.Delete(configHome, true);
	}
}
