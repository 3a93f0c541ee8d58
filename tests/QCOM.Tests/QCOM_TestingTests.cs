/*
 * Runs module tests and saves their results on a single module, with the results file in the
 * test's temporary folder. StartedOnOneModule turns on auto-save, so closing the form writes
 * results instead of asking. RunTests calls the start handler and then processes pending form
 * events until that unit's test flag clears, for at most 20 seconds. Tests then read the unit's
 * summary and detailed logs, the state labels and the results file. AddComment types into the
 * comment box and clicks Insert, which leaves results that have not been saved yet.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

public class QCOM_TestingTests : IDisposable
{
	readonly string configHome = Path.Combine(Path.GetTempPath(), "QCOM-Tests-" + Guid.NewGuid().ToString("N"));

	//	starts the program on one stand-in module whose results file is in the test's folder, auto-saved so that exit never asks
	QCOM_GUIClass StartedOnOneModule(out UnitInfo unit)
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		unit = QCOM_Access.Field<UnitInfo[]>(gui, "QCOM_UnitInfoArray")[0];
		// The results path is set on the unit record the form holds, so every save in these tests
		// writes into the test folder.
		unit.testResultsFilePath = Path.Combine(configHome, "results.log");
		QCOM_Access.Call(gui, "QCOM_TestAllAutoSaveResultsChecked", null, EventArgs.Empty);
		return gui;
	}

	static void RunTests(QCOM_GUIClass gui, UnitInfo unit)
	{
		Stopwatch stopwatch = Stopwatch.StartNew();
		QCOM_Access.Call(gui, "QCOM_TestUnitStartStopTests", unit);
		// The tests advance on form events, so the loop handles pending events on this thread
		// until that testFlags bit clears, and gives up after 20 s so a run that never ends still
		// lets the assertions fail.
		while (((unit.testFlags & 0x00000002) != 0) && (stopwatch.ElapsedMilliseconds < 20000))
			Application.DoEvents();
	}

	static void AddComment(QCOM_GUIClass gui, string comment)
	{
		QCOM_Access.Field<TextBox>(gui, "testingInsertCommentBox").Text = comment;
		QCOM_Access.Call(gui, "QCOM_TestInsertCommentButtonClicked", null, EventArgs.Empty);
	}

	[Fact]
	public void TestRunOnAStandInModuleWritesItsPassingResultsInTheResultsLogs()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = StartedOnOneModule(out unit);
		CheckBox allModuleTests = QCOM_Access.Field<CheckBox[]>(gui, "testingAllModuleCheckArray")[0];
		allModuleTests.Checked = true;
		// Setting Checked alone does not select the tests; the handler has to be called with that
		// check box.
		QCOM_Access.Call(gui, "QCOM_TestUnitAllModuleChecked", allModuleTests, EventArgs.Empty);

		RunTests(gui, unit);

		string summary = unit.testSummaryResultsLog.ToString();
		foreach (string test in new[] { "Firmware", "I²C", "Memory (QMEM)", "Readings", "X2", "X3", "X4" })
			Assert.Contains("    " + test + " test passed", summary);
		Assert.Contains("Testing passed on module QM1001 : 7 tests run, 0 errors", summary);
		Assert.Contains("16 of 16 pages of module memory read back as written", unit.testDetailedResultsLog.ToString());
		Assert.Equal("Passed", QCOM_Access.Field<Label[]>(gui, "testingStateLabelArray")[0].Text);
		Assert.Equal("Completed", QCOM_Access.Field<Label[]>(gui, "testingPercentCompleteLabelArray")[0].Text);

		//	the results box shown follows the Detailed results check, whether or not the results are displayed
		QCOM_Access.Field<TabControl>(gui, "homeTabControl").SelectedIndex = 2;
		QCOM_Access.Call(gui, "QCOM_TestUnitDetailedResultsChecked", QCOM_Access.Field<CheckBox[]>(gui, "testingDetailedCheckArray")[0], EventArgs.Empty);
		Assert.True(QCOM_Access.Field<RichTextBox[]>(gui, "testingDetailedResultsBoxArray")[0].Visible);
		Assert.False(QCOM_Access.Field<RichTextBox[]>(gui, "testingSummaryResultsBoxArray")[0].Visible);
		gui.Close();
	}

	[Fact]
	public void LoopCountFrom1To9999IsTakenAndTheTestsLoopThatManyTimes()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = StartedOnOneModule(out unit);
		TextBox loopCountBox = QCOM_Access.Field<TextBox>(gui, "testingLoopCountBox");
		CancelEventArgs validation = new CancelEventArgs();
		loopCountBox.Text = "2";
		// A value that is taken leaves Cancel false and stores the count in the static
		// QCOM_TestLoopCount.
		QCOM_Access.Call(gui, "QCOM_ValidateTestLoopCountValue", loopCountBox, validation);
		Assert.False(validation.Cancel);
		Assert.Equal(2u, Module1.QCOM_TestLoopCount);
		QCOM_Access.Call(gui, "QCOM_TestAllLoopChecked", null, EventArgs.Empty);
		// Only the Readings test is selected, so each loop adds exactly one "Readings test passed"
		// line, two in all.
		QCOM_Access.Call(gui, "QCOM_TestUnitReadingsChecked", QCOM_Access.Field<CheckBox[]>(gui, "testingReadingsCheckArray")[0], EventArgs.Empty);

		RunTests(gui, unit);

		string summary = unit.testSummaryResultsLog.ToString();
		Assert.Contains("loop 1 of 2", summary);
		Assert.Contains("loop 2 of 2", summary);
		Assert.Equal(2, Regex.Matches(summary, "Readings test passed").Count);
		Assert.Equal("Loop 2 / 2", QCOM_Access.Field<Label[]>(gui, "testingPassCountLabelArray")[0].Text);
		gui.Close();
	}

	[Fact]
	public void SavingOverwritesTheResultsFileUnlessAppendIsChosen()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = StartedOnOneModule(out unit);
		AddComment(gui, "first results");

		QCOM_Access.Call(gui, "QCOM_TestAllSaveResultsButtonClicked", null, EventArgs.Empty);
		// The second save without append still leaves one line, so each save overwrites the file.
		QCOM_Access.Call(gui, "QCOM_TestAllSaveResultsButtonClicked", null, EventArgs.Empty);
		Assert.Equal(new[] { "first results" }, File.ReadAllLines(unit.testResultsFilePath));

		QCOM_Access.Call(gui, "QCOM_TestAllAppendResultsChecked", null, EventArgs.Empty);
		// With append chosen, the same results are added after the existing line.
		QCOM_Access.Call(gui, "QCOM_TestAllSaveResultsButtonClicked", null, EventArgs.Empty);
		Assert.Equal(new[] { "first results", "first results" }, File.ReadAllLines(unit.testResultsFilePath));
		gui.Close();
	}

	[Fact]
	public void AutoSaveSavesUnsavedResultsWithoutAskingWhenTheyAreClearedAndAtExit()
	{
		UnitInfo unit;
		QCOM_GUIClass gui = StartedOnOneModule(out unit);
		GeneralInfo general = QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo");
		AddComment(gui, "cleared results");
		// Adding a comment sets both bits of 0x00000600 in testFlags; the clear below must reset
		// them.
		Assert.Equal(0x00000600u, general.testFlags & 0x00000600);

		QCOM_Access.Call(gui, "QCOM_TestAllClearResultsButtonClicked", null, EventArgs.Empty);
		// With auto-save on, clearing writes the pending results to the file first, without
		// asking, and then empties the logs.
		Assert.Equal(new[] { "cleared results" }, File.ReadAllLines(unit.testResultsFilePath));
		Assert.Equal(0, unit.testDetailedResultsLog.Length);
		Assert.Equal(0u, general.testFlags & 0x00000600);

		AddComment(gui, "results at exit");
		gui.Close();
		// The exit save replaces the file, because append was never chosen, so only the newer
		// comment is left.
		Assert.Equal(new[] { "results at exit" }, File.ReadAllLines(unit.testResultsFilePath));
	}

	public void Dispose()
	{
		Directory.Delete(configHome, true);
	}
}
