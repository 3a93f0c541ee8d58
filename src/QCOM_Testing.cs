/*
 * Builds and runs each unit's testing page. Every unit gets a tab with test check boxes, buttons,
 * two results logs, state labels and a progress bar, all kept in arrays indexed by unit number and
 * mirroring bits of the unit and general test flags. Starting a unit copies its selected tests and
 * loop count and starts one shared 100 ms timer; each tick runs one test on every unit that is
 * testing, so units advance in step. Each test works the module through Module1 calls, logs a
 * details line and a pass or fail line through the unit's shared results line, and counts errors.
 * A run ends when its loops are done, when it is stopped, or on a failure when stopping on errors
 * is chosen; the logs can then be saved to a per-unit file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: testing
public unsafe partial class QCOM_GUIClass : Form
{
	//	the tests, in the order they run: module tests (firmware, I²C, QMEM, readings, X2, X3, X4), then transducer tests
	private static readonly uint[] QCOM_TestFlagArray = { 0x00800000, 0x00200000, 0x00100000, 0x00400000, 0x01000000, 0x02000000, 0x04000000, 0x10000000, 0x20000000, 0x40000000 };
	/// <summary>
	/// Names by the same index as QCOM_TestFlagArray; they head the pass or fail lines and the list
	/// of tests in the start line, so both arrays must keep the same length and order.
	/// </summary>
	private static readonly string[] QCOM_TestNameArray = { "Firmware", "I²C", "Memory (QMEM)", "Readings", "X2", "X3", "X4", "Transducer Communication", "Transducer Integrity", "Transducer Memory" };

	//	runs the selected tests of each testing unit, one test a tick
	private Timer testingTimer;
	//	the loops a unit's run is to make (0: forever), and the errors it met
	private uint[] testingLoopCountArray = new uint[QCOM_DLL.QCOM_MaximumUnitCount];
	/// <summary>
	/// Set to zero at each start and raised by one for each failed test; any nonzero count makes
	/// the run end as Failed, however many loops it reached.
	/// </summary>
	private uint[] testingErrorCountArray = new uint[QCOM_DLL.QCOM_MaximumUnitCount];

	//	builds the testing tab page of a unit in testingTabControl: its test selections, controls, state, progress and results logs
	private void QCOM_ConstructUnitTestingGroupBox(UnitInfo unit)
	{
		string functionName = "QCOM_ConstructUnitTestingGroupBox";
		uint unitNumber = unit.unitNumber;
		// These five arrays are indexed like QCOM_TestFlagArray, so entry n of each belongs to
		// test n; a new test needs an entry in each, in the same place.
		EventHandler[] checkedHandlers = { QCOM_TestUnitFirmwareChecked, QCOM_TestUnitI2CChecked, QCOM_TestUnitQMEMChecked, QCOM_TestUnitReadingsChecked,
			QCOM_TestUnitX2Checked, QCOM_TestUnitX3Checked, QCOM_TestUnitX4Checked, QCOM_TestUnitXDCommChecked, QCOM_TestUnitXDIntegrityChecked, QCOM_TestUnitXDMemoryChecked };
		EventHandler[] enteredHandlers = { QCOM_TestUnitFirmwareCheckMouseEntered, QCOM_TestUnitI2CCheckMouseEntered, QCOM_TestUnitQMEMCheckMouseEntered, QCOM_TestUnitReadingsCheckMouseEntered,
			QCOM_TestUnitX2CheckMouseEntered, QCOM_TestUnitX3CheckMouseEntered, QCOM_TestUnitX4CheckMouseEntered, QCOM_TestUnitXDCommCheckMouseEntered, QCOM_TestUnitXDIntegrityCheckMouseEntered, QCOM_TestUnitXDMemoryCheckMouseEntered };
		string[] checkTexts = { "Firmware", "I²C", "Memory", "Readings", "X2", "X3", "X4", "Communication", "Integrity", "Memory" };
		// Three columns: the four basic module tests at x 145, X2 to X4 at 240, and the three
		// transducer tests at 310, each column stepping down 18 pixels from 30.
		int[] checkLeft = { 145, 145, 145, 145, 240, 240, 240, 310, 310, 310 };
		int[] checkTop = { 30, 48, 66, 84, 30, 48, 66, 30, 48, 66 };

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unitNumber);
		TabPage tabPage = new TabPage(unit.moduleSerialNumber);
		tabPage.TabIndex = (int) unitNumber;
		tabPage.BackgroundImage = whiteMarbleBackground;
		// The tab, group box and every control are stored per unit, so the handlers, which learn
		// only the unit number from a control's Tag, can reach them later.
		testingUnitTabPageArray[unitNumber] = tabPage;
		GroupBox groupBox = new GroupBox();
		groupBox.Location = new Point(10, 6);
		groupBox.Size = new Size(850, 165);
		groupBox.ForeColor = Color.Black;
		groupBox.BackColor = Color.Transparent;
		tabPage.Controls.Add(groupBox);
		testingGroupBoxArray[unitNumber] = groupBox;

		testingStartStopButtonArray[unitNumber] = QCOM_TestUnitAddButton(groupBox, unitNumber, "Start Tests", 15, QCOM_TestUnitStartStopButtonClicked, QCOM_TestUnitStartStopButtonMouseEntered);
		testingSelectResultsFileButtonArray[unitNumber] = QCOM_TestUnitAddButton(groupBox, unitNumber, "Select Results File", 45, QCOM_TestUnitSelectResultsFileButtonClicked, QCOM_TestUnitSelectResultsFileButtonMouseEntered);
		testingSaveResultsButtonArray[unitNumber] = QCOM_TestUnitAddButton(groupBox, unitNumber, "Save Results", 75, QCOM_TestUnitSaveResultsButtonClicked, QCOM_TestUnitSaveResultsButtonMouseEntered);
		testingClearResultsButtonArray[unitNumber] = QCOM_TestUnitAddButton(groupBox, unitNumber, "Clear Results", 105, QCOM_TestUnitClearResultsButtonClicked, QCOM_TestUnitClearResultsButtonMouseEntered);
		testingSaveResultsButtonArray[unitNumber].Enabled = false;
		testingClearResultsButtonArray[unitNumber].Enabled = false;

		testingAllModuleCheckArray[unitNumber] = QCOM_TestUnitAddCheck(groupBox, unitNumber, "All module tests", 135, 12, QCOM_TestUnitAllModuleChecked, QCOM_TestUnitAllModuleCheckMouseEntered);
		testingAllTransducerCheckArray[unitNumber] = QCOM_TestUnitAddCheck(groupBox, unitNumber, "All transducer tests", 300, 12, QCOM_TestUnitAllTransducerChecked, QCOM_TestUnitAllTransducerCheckMouseEntered);
		for (int testIndex = 0; testIndex < QCOM_TestFlagArray.Length; testIndex++)
		{
			QCOM_TestCheckArray(testIndex)[unitNumber] = QCOM_TestUnitAddCheck(groupBox, unitNumber, checkTexts[testIndex], checkLeft[testIndex], checkTop[testIndex], checkedHandlers[testIndex], enteredHandlers[testIndex]);
			// The default check width of 150 would overlap the next column, so widths are cut to
			// the column spacing: 145 + 90 stays left of 240, and 240 + 50 stays left of 310.
			QCOM_TestCheckArray(testIndex)[unitNumber].Width = (testIndex < 4) ? 90 : (testIndex < 7) ? 50 : 140;
		}
		testingDetailedCheckArray[unitNumber] = QCOM_TestUnitAddCheck(groupBox, unitNumber, "Detailed results", 135, 106, QCOM_TestUnitDetailedResultsChecked, QCOM_TestUnitDetailedResultsCheckMouseEntered);
		testingTimeStampCheckArray[unitNumber] = QCOM_TestUnitAddCheck(groupBox, unitNumber, "Time stamp results", 300, 106, QCOM_TestUnitTimeStampResultsChecked, QCOM_TestUnitTimeStampResultsCheckMouseEntered);

		// Both results boxes lie in the same place; the unit flag 0x1000 picks which one is
		// visible, and QCOM_TestUnitReflectFlags keeps the two in step afterwards.
		testingSummaryResultsBoxArray[unitNumber] = QCOM_TestUnitAddResultsBox(groupBox, unitNumber, ((unit.testFlags & 0x00001000) == 0));
		testingDetailedResultsBoxArray[unitNumber] = QCOM_TestUnitAddResultsBox(groupBox, unitNumber, ((unit.testFlags & 0x00001000) != 0));
		testingStateLabelArray[unitNumber] = QCOM_TestUnitAddLabel(groupBox, unitNumber, "Untested", 470, 126, 120, QCOM_TestUnitStateAreaMouseEntered);
		testingStateLabelArray[unitNumber].ForeColor = Color.Green;
		testingPassCountLabelArray[unitNumber] = QCOM_TestUnitAddLabel(groupBox, unitNumber, "", 600, 126, 110, QCOM_TestUnitPassCountLabelMouseEntered);
		testingRunningTimeLabelArray[unitNumber] = QCOM_TestUnitAddLabel(groupBox, unitNumber, "", 720, 126, 120, QCOM_TestUnitRunningTimeLabelMouseEntered);
		testingPercentCompleteLabelArray[unitNumber] = QCOM_TestUnitAddLabel(groupBox, unitNumber, "0% Complete", 470, 145, 100, QCOM_TestUnitProgressBarAreaMouseEntered);
		testingResultsFileLabelArray[unitNumber] = QCOM_TestUnitAddLabel(groupBox, unitNumber, "Results file : " + (String.IsNullOrEmpty(unit.testResultsFilePath) ? "None" : unit.testResultsFilePath),
			135, 130, 325, QCOM_TestUnitResultsFileLabelMouseEntered);
		// Taller than the other labels, so a long results file path has room for a second line.
		testingResultsFileLabelArray[unitNumber].Height = 30;
		ProgressBar progressBar = new ProgressBar();
		progressBar.Location = new Point(575, 144);
		progressBar.Size = new Size(265, 15);
		progressBar.Minimum = 0;
		progressBar.Maximum = 100;
		progressBar.MouseEnter += new EventHandler(QCOM_TestUnitProgressBarAreaMouseEntered);
		progressBar.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
		groupBox.Controls.Add(progressBar);
		testingPercentCompleteProgressArray[unitNumber] = progressBar;

		// The page joins the tab control only once all its controls exist.
		testingTabControl.TabPages.Add(tabPage);
		// Reflecting the flags also redraws both results boxes from the logs, so this must come
		// after every control above has been created and stored.
		QCOM_TestUnitReflectFlags(unit);
		QCOM_TestReflectGeneralFlags();
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	/// <summary>
	/// Adds a 115 by 25 button at x 10 and the given top, wired to its click and hover handlers and
	/// to the shared mouse-exit handler. Its Tag holds the unit number as a boxed uint, which the
	/// handlers unbox with a (uint) cast; a Tag of any other type would make that cast throw.
	/// </summary>
	private Button QCOM_TestUnitAddButton(GroupBox groupBox, uint unitNumber, string text, int top, EventHandler clickedHandler, EventHandler enteredHandler)
	{
		Button button = new Button();
		button.Text = text;
		button.Location = new Point(10, top);
		button.Size = new Size(115, 25);
		button.Tag = unitNumber;
		button.BackgroundImage = sandBackground;
		button.BackColor = Color.Transparent;
		button.Cursor = Cursors.Hand;
		button.Click += clickedHandler;
		button.MouseEnter += enteredHandler;
		button.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
		groupBox.Controls.Add(button);
		return button;
	}

	/// <summary>
	/// Adds a 150 by 16 check box at the given place, wired like the buttons. It reacts on Click,
	/// and a check box flips its Checked state before raising Click, so handlers read the new
	/// state.
	/// </summary>
	private CheckBox QCOM_TestUnitAddCheck(GroupBox groupBox, uint unitNumber, string text, int left, int top, EventHandler clickedHandler, EventHandler enteredHandler)
	{
		CheckBox check = new CheckBox();
		check.Text = text;
		check.Location = new Point(left, top);
		check.Size = new Size(150, 16);
		check.Tag = unitNumber;
		check.BackColor = Color.Transparent;
		check.Cursor = Cursors.Hand;
		check.Click += clickedHandler;
		check.MouseEnter += enteredHandler;
		check.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
		groupBox.Controls.Add(check);
		return check;
	}

	/// <summary>
	/// Adds a label one text line (16 pixels) tall with the given width; labels get only a hover
	/// handler, and their Tag also holds the unit number as a uint.
	/// </summary>
	private Label QCOM_TestUnitAddLabel(GroupBox groupBox, uint unitNumber, string text, int left, int top, int width, EventHandler enteredHandler)
	{
		Label label = new Label();
		label.Text = text;
		label.Location = new Point(left, top);
		label.Size = new Size(width, 16);
		label.Tag = unitNumber;
		label.BackColor = Color.Transparent;
		label.MouseEnter += enteredHandler;
		label.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
		groupBox.Controls.Add(label);
		return label;
	}

	/// <summary>
	/// Adds a read-only rich text box at (470, 12); its visibility is chosen by the caller, since
	/// the summary and detailed boxes lie on top of each other.
	/// </summary>
	private RichTextBox QCOM_TestUnitAddResultsBox(GroupBox groupBox, uint unitNumber, bool visible)
	{
		RichTextBox resultsBox = new RichTextBox();
		resultsBox.Location = new Point(470, 12);
		resultsBox.Size = new Size(370, 110);
		resultsBox.Tag = unitNumber;
		resultsBox.ReadOnly = true;
		resultsBox.BackColor = Color.White;
		resultsBox.ScrollBars = RichTextBoxScrollBars.Both;
		resultsBox.Visible = visible;
		resultsBox.MouseEnter += new EventHandler(QCOM_TestUnitResultsBoxMouseEntered);
		resultsBox.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
		groupBox.Controls.Add(resultsBox);
		return resultsBox;
	}

	//	the unit check boxes of a test, by its place in QCOM_TestFlagArray
	private CheckBox[] QCOM_TestCheckArray(int testIndex)
	{
		// The order here must follow QCOM_TestFlagArray, since callers index by test place. The
		// jagged array is rebuilt on each call but holds references to the form's own arrays, so
		// writing an element changes the form's array.
		CheckBox[][] checkArrays = { testingFirmwareCheckArray, testingI2CCheckArray, testingQMEMCheckArray, testingReadingsCheckArray, testingX2CheckArray,
			testingX3CheckArray, testingX4CheckArray, testingXDCommCheckArray, testingXDIntegrityCheckArray, testingXDMemoryCheckArray };
		return checkArrays[testIndex];
	}

	//	the testing controls of a unit show its test flags, its transducer tests show when chosen, and its results box the results chosen
	private void QCOM_TestUnitReflectFlags(UnitInfo unit)
	{
		uint unitNumber = unit.unitNumber;

		// All module tests shows checked only when all seven module bits, 0x00100000 through
		// 0x04000000, are set; with six of them it shows unchecked.
		testingAllModuleCheckArray[unitNumber].Checked = ((unit.testFlags & 0x07F00000) == 0x07F00000);
		testingAllTransducerCheckArray[unitNumber].Checked = ((unit.testFlags & 0x70000000) == 0x70000000);
		// The transducer checks are shown only while the general flag 0x10 is set; hiding them
		// leaves their unit flags as they are.
		testingAllTransducerCheckArray[unitNumber].Visible = ((QCOM_GeneralInfo.testFlags & 0x00000010) != 0);
		for (int testIndex = 0; testIndex < QCOM_TestFlagArray.Length; testIndex++)
		{
			// Setting Checked from code raises no Click, so the Click handlers do not run again
			// here and flags are not toggled back.
			QCOM_TestCheckArray(testIndex)[unitNumber].Checked = ((unit.testFlags & QCOM_TestFlagArray[testIndex]) != 0);
			// Places 0 to 6 are the module tests and are always visible.
			QCOM_TestCheckArray(testIndex)[unitNumber].Visible = (testIndex < 7) || ((QCOM_GeneralInfo.testFlags & 0x00000010) != 0);
		}
		testingDetailedCheckArray[unitNumber].Checked = ((unit.testFlags & 0x00001000) != 0);
		testingTimeStampCheckArray[unitNumber].Checked = ((unit.testFlags & 0x00002000) != 0);
		testingSummaryResultsBoxArray[unitNumber].Visible = ((unit.testFlags & 0x00001000) == 0);
		testingDetailedResultsBoxArray[unitNumber].Visible = ((unit.testFlags & 0x00001000) != 0);
		// Update flag 0x4000 only redraws both boxes from the logs, so the boxes follow a change
		// of the display or wrap flags.
		QCOM_TestUnitUpdateResultsLog(unit, 0x00004000);
	}

	//	the general testing checks show the general test flags
	private void QCOM_TestReflectGeneralFlags()
	{
		// Each general check mirrors one bit of QCOM_GeneralInfo.testFlags; like the unit checks,
		// setting Checked here raises no Click.
		testingLoopCheck.Checked = ((QCOM_GeneralInfo.testFlags & 0x00100000) != 0);
		testingLoopForeverCheck.Checked = ((QCOM_GeneralInfo.testFlags & 0x00200000) != 0);
		testingStopOnErrorsCheck.Checked = ((QCOM_GeneralInfo.testFlags & 0x00400000) != 0);
		testingDetailAllCheck.Checked = ((QCOM_GeneralInfo.testFlags & 0x00010000) != 0);
		testingDisplayTransducerTestsCheck.Checked = ((QCOM_GeneralInfo.testFlags & 0x00000010) != 0);
		testingDisplayTestResultsCheck.Checked = ((QCOM_GeneralInfo.testFlags & 0x00001000) != 0);
		testingAppendCheck.Checked = ((QCOM_GeneralInfo.testFlags & 0x00004000) != 0);
		testingAutoSaveCheck.Checked = ((QCOM_GeneralInfo.testFlags & 0x00008000) != 0);
		testingWrapCheck.Checked = ((QCOM_GeneralInfo.testFlags & 0x00002000) != 0);
		testingInsertCommentTimeStampCheck.Checked = ((QCOM_GeneralInfo.testFlags & 0x00800000) != 0);
	}

	//	saves the unsaved test results of a unit, without asking when auto-save is on
	private void QCOM_QuerySaveTestResultsFile(UnitInfo unit)
	{
		string functionName = "QCOM_QuerySaveTestResultsFile";

		// As in the other methods taking a unit, only a non-null unit with flag 0x1 set is acted
		// on; otherwise the error event is raised.
		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// Nothing is saved unless the unit flag 0x8 is set; it is set whenever a line is
			// logged and cleared by a good save. With the unit flag 0x800 set, the question is
			// skipped, since || stops at the first true operand.
			if (((unit.testFlags & 0x00000008) != 0) && (((unit.testFlags & 0x00000800) != 0) ||
				QCOM_PromptYesNoModal("Unsaved Test Results", "", "", "Module {0} has unsaved test results. Save them now?", unit.moduleSerialNumber)))
			{
				QCOM_TestUnitSaveResults(unit);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
	}

	//	selects the results file of a unit; a file already in use moves to the new name
	private bool QCOM_SelectTestResultsFile(UnitInfo unit)
	{
		string functionName = "QCOM_SelectTestResultsFile";
		bool fileSelected = false;

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			DateTime now = DateTime.Now;
			// With no file yet, the default name is built in the log directory from the module
			// serial number and the two-digit year, month and day.
			string pathString = String.IsNullOrEmpty(unit.testResultsFilePath) ? String.Format("{0}/QCOM-TestResults-{1}-{2:D2}{3:D2}{4:D2}.log",
				QCOM_GeneralInfo.logDirectory, unit.moduleSerialNumber, now.Year % 100, now.Month, now.Day) : unit.testResultsFilePath;
			StringBuilder filePathBuilder = new StringBuilder(pathString);
			// The prompt edits filePathBuilder in place; its text is used only when the prompt
			// returns true.
			fileSelected = QCOM_PromptForSaveFile(String.Format("Select the test results file for module {0}", unit.moduleSerialNumber), filePathBuilder, pathString, 0);
			if (fileSelected)
			{
				// A file already in use is moved to the new name so earlier results follow it;
				// with no earlier file, or the same name chosen, nothing moves.
				if (!String.IsNullOrEmpty(unit.testResultsFilePath) && (filePathBuilder.ToString() != unit.testResultsFilePath))
					QCOM_TestFileMove(unit.testResultsFilePath, filePathBuilder.ToString());
				unit.testResultsFilePath = filePathBuilder.ToString();
				// The label shows the path shortened to fit the label's width in pixels.
				testingResultsFileLabelArray[unit.unitNumber].Text = "Results file : " + QCOM_LimitFilePathStringWidth(unit.testResultsFilePath, (uint) testingResultsFileLabelArray[unit.unitNumber].Width);
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"    Test results file for module {0} : {1}", unit.moduleSerialNumber, unit.testResultsFilePath);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		return fileSelected;
	}

	//	stamps the results logs of a unit as a loop of its tests begins (loop 0: the tests go on in a cleared log; loop count 0: forever)
	private void QCOM_StampTestResultsLogBeginLoop(UnitInfo unit, uint loopNumber, uint loopCount)
	{
		string functionName = "QCOM_StampTestResultsLogBeginLoop";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// Flags 0x29 send the heading to both logs with a time stamp. The suffix depends on
			// the loop: loop 0 or a single loop gives none, a forever run in loop 3 gives ", loop
			// 3", and loop 3 of 5 gives ", loop 3 of 5".
			QCOM_TestUnitAddResultsLine(unit, 0x00000029, "Testing module {0} with transducer {1}{2}", unit.moduleSerialNumber, unit.transducerSerialNumber,
				(loopNumber == 0) ? "" : (loopCount == 0) ? String.Format(", loop {0:D}", loopNumber) : (loopCount > 1) ? String.Format(", loop {0:D} of {1:D}", loopNumber, loopCount) : "");
			// The state label changes only while the unit is testing (flag 0x2).
			if ((unit.testFlags & 0x00000002) != 0)
			{
				testingStateLabelArray[unit.unitNumber].Text = "Testing";
				testingStateLabelArray[unit.unitNumber].ForeColor = Color.Blue;
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with an invalid unit pointer", functionName);
	}

	//	stops the tests on all units and sets their progress, loops, time and state back to the start; the results stay
	private void QCOM_TestAllResetButtonClicked(object sender, EventArgs evt)
	{
		string functionName = "QCOM_TestAllResetButtonClicked";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Reset All Tests button clicked");
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
			{
				// A running unit is stopped first through the start-stop toggle, which also writes
				// its closing summary line into the logs.
				if ((unit.testFlags & 0x00000002) != 0)
					QCOM_TestUnitStartStopTests(unit);
				// Both counts go to zero before the progress bar is redrawn.
				unit.testsCompleted = 0;
				unit.testsToComplete = 0;
				QCOM_TestUnitUpdateProgressBar(unit);
				// The Tag keeps the unit number in its low byte and the loop number above it;
				// setting it to the bare unit number sets the loop back to 0.
				testingPassCountLabelArray[unitNumber].Tag = unitNumber;
				testingPassCountLabelArray[unitNumber].Text = "";
				testingRunningTimeLabelArray[unitNumber].Text = "";
				testingStateLabelArray[unitNumber].Text = "Untested";
				testingStateLabelArray[unitNumber].ForeColor = Color.Green;
				// Check colors from the last run go back to black.
				QCOM_TestUnitColorChecks(unitNumber, Color.Black);
			}
			else
				QCOM_RecordAndModalErrorEvent("{0}\nUnit number {1:D} should be valid,\nbut is not (number of units = {2:D})", functionName, unitNumber, Module1.QCOM_CurrentNumberOfUnits);
		}
	}

	private void QCOM_TestAllSaveResultsButtonClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Save All Test Results button clicked");
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			// Only units holding results (unit flag 0x4) are saved; each may prompt for a file.
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001) && ((unit.testFlags & 0x00000004) != 0))
				QCOM_TestUnitSaveResults(unit);
		}
	}

	private void QCOM_TestUnitSaveResultsButtonClicked(object sender, EventArgs evt)
	{
		// The Tag holds the unit number; a number above QCOM_MAX_UNIT_NUM is treated as invalid
		// without indexing QCOM_UnitInfoArray.
		uint unitNumber = (uint) ((sender as Button).Tag);
		UnitInfo unit = (unitNumber <= QCOM_MAX_UNIT_NUM) ? QCOM_UnitInfoArray[unitNumber] : null;

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Save Test Results button clicked for module {0}", unit.moduleSerialNumber);
			QCOM_TestUnitSaveResults(unit);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", "QCOM_TestUnitSaveResultsButtonClicked", unitNumber);
	}

	//	saves the detailed results log of a unit in its results file (asking for one when none is assigned), then counts the results as saved
	private void QCOM_TestUnitSaveResults(UnitInfo unit)
	{
		// With no file assigned, the user is asked to select one first; if none is chosen, nothing
		// is saved and the flags stay.
		if (!String.IsNullOrEmpty(unit.testResultsFilePath) || QCOM_QuerySelectTestResultsFile(unit))
		{
			// Only a zero return clears the unsaved flag 0x8; after a failed save the results stay
			// marked unsaved, so QCOM_QuerySaveTestResultsFile still offers them later.
			if (QCOM_TestUnitSaveResultsLog(unit, unit.testResultsFilePath) == 0)
				unit.testFlags &= ~0x00000008u;
			// The general flags are recomputed whether or not the save succeeded.
			QCOM_TestUpdateGeneralResultsFlags();
		}
	}

	//	the general flags 0x200 and 0x400 tell whether any unit holds test results, and unsaved ones
	private void QCOM_TestUpdateGeneralResultsFlags()
	{
		// Both bits are cleared and rebuilt from every valid unit, so they drop as soon as no unit
		// has the matching unit flag.
		QCOM_GeneralInfo.testFlags &= ~0x00000600u;
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			// Shifting left by 7 turns unit 0x4 into general 0x200 and unit 0x8 into general
			// 0x400; a unit with both gives 0x600.
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
				QCOM_GeneralInfo.testFlags |= ((unit.testFlags & 0x00000004) << 7) | ((unit.testFlags & 0x00000008) << 7);
		}
	}

	private void QCOM_TestUnitAllModuleChecked(object sender, EventArgs evt)
	{
		// 0x07F00000 covers the seven module tests, from 0x00100000 (memory) through 0x04000000
		// (X4).
		QCOM_TestUnitSelectTests((uint) ((sender as CheckBox).Tag), 0x07F00000, (sender as CheckBox).Checked, "All Module Tests");
	}

	private void QCOM_TestUnitAllTransducerChecked(object sender, EventArgs evt)
	{
		// 0x70000000 covers the three transducer tests, 0x10000000 through 0x40000000.
		QCOM_TestUnitSelectTests((uint) ((sender as CheckBox).Tag), 0x70000000, (sender as CheckBox).Checked, "All Transducer Tests");
	}

	//	selects or de-selects at once the given tests of a unit
	private void QCOM_TestUnitSelectTests(uint unitNumber, uint testFlags, bool selected, string checkName)
	{
		UnitInfo unit = (unitNumber <= QCOM_MAX_UNIT_NUM) ? QCOM_UnitInfoArray[unitNumber] : null;

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			// The whole mask is set or cleared at once: unchecking all module tests with testFlags
			// 0x10700000 leaves 0x10000000, and the checks are then redrawn to match.
			unit.testFlags = selected ? (unit.testFlags | testFlags) : (unit.testFlags & ~testFlags);
			QCOM_TestUnitReflectFlags(unit);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"{0} {1} for module {2}", checkName, selected ? "checked" : "un-checked", unit.moduleSerialNumber);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", "QCOM_TestUnitSelectTests", unitNumber);
	}

	/// <summary>
	/// Colors the two group checks and every test check of a unit alike; a run sets them to black
	/// at its start, and each test then paints its own check green or red.
	/// </summary>
	private void QCOM_TestUnitColorChecks(uint unitNumber, Color color)
	{
		testingAllModuleCheckArray[unitNumber].ForeColor = color;
		testingAllTransducerCheckArray[unitNumber].ForeColor = color;
		for (int testIndex = 0; testIndex < QCOM_TestFlagArray.Length; testIndex++)
			QCOM_TestCheckArray(testIndex)[unitNumber].ForeColor = color;
	}

	//	adds the comment of the general testing group box to the results logs of a unit, time stamped when chosen
	private void QCOM_TestInsertComment(UnitInfo unit)
	{
		string functionName = "QCOM_TestInsertComment";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			if (!String.IsNullOrEmpty(testingInsertCommentBox.Text))
			{
				// Line ends are first folded to "\n" and then widened back to "\r\n", so text with
				// "\r\n" or a lone "\n" ends up with "\r\n" throughout, without a doubled "\r".
				unit.testResultsLine = testingInsertCommentBox.Text.Replace("\r\n", "\n").Replace("\n", "\r\n");
				// The comment goes to both logs (0x9), with a time stamp (0x20) when the general
				// flag 0x00800000 is set.
				QCOM_TestUnitUpdateResultsLog(unit, ((QCOM_GeneralInfo.testFlags & 0x00800000) != 0) ? 0x00000029u : 0x00000009u);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"{0} concluded by adding\n'{1}'", functionName, testingInsertCommentBox.Text);
		}
		else
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with an invalid unit pointer", functionName);
	}

	//	starts the selected tests of a unit (the loop count, or forever, when looping), or stops them
	private void QCOM_TestUnitStartStopTests(UnitInfo unit)
	{
		string functionName = "QCOM_TestUnitStartStopTests";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			uint unitNumber = unit.unitNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unitNumber);
			// Unit flag 0x2 means the unit is testing, so this call stops it; otherwise the call
			// starts a run.
			if ((unit.testFlags & 0x00000002) != 0)
			{
				// The loop number is kept above the unit number in the pass count label's Tag.
				uint loopNumber = ((uint) testingPassCountLabelArray[unitNumber].Tag) >> 8;
				// A forever run restarts testsCompleted at each loop, so the total adds the
				// finished loops: with 3 tests a loop, stopping in loop 4 after 2 tests gives 3 ×
				// 3 + 2 = 11. Counted runs never reset it, so it already holds the total.
				uint testsRun = (testingLoopCountArray[unitNumber] == 0) ? (loopNumber - 1) * QCOM_TestCount(unit.testSuites) + unit.testsCompleted : unit.testsCompleted;
				// Only a counted run that reached testsToComplete counts as completed; a forever
				// run ends as Stopped or Failed.
				bool completed = (testingLoopCountArray[unitNumber] != 0) && (unit.testsCompleted == unit.testsToComplete);
				string result = (testingErrorCountArray[unitNumber] != 0) ? "Failed" : completed ? "Passed" : "Stopped";

				unit.testFlags &= ~0x00000002u;
				// The elapsed milliseconds are kept in cumulative, so the time label still reads
				// right after the running flag is cleared.
				unit.testingStats.cumulative = Module1.GetTickCount() - unit.testingStats.startTime;
				QCOM_TestUnitShowRunningTime(unit);
				// Substring(5) drops the "Time " prefix of the running time label, leaving
				// hh:mm:ss.
				QCOM_TestUnitAddResultsLine(unit, 0x00000029, "Testing {0} on module {1} : {2:D} test{3} run, {4:D} error{5}, in {6}", result.ToLower(), unit.moduleSerialNumber,
					testsRun, (testsRun == 1) ? "" : "s", testingErrorCountArray[unitNumber], (testingErrorCountArray[unitNumber] == 1) ? "" : "s", testingRunningTimeLabelArray[unitNumber].Text.Substring(5));
				testingStateLabelArray[unitNumber].Text = result;
				testingStateLabelArray[unitNumber].ForeColor = (testingErrorCountArray[unitNumber] != 0) ? Color.Red : completed ? Color.Green : Color.Black;
				// The general flag 0x100 is rebuilt as "any unit still testing"; when no unit is,
				// the next timer tick stops the timer.
				QCOM_GeneralInfo.testFlags &= ~0x00000100u;
				for (uint otherUnitNumber = 0; otherUnitNumber < Module1.QCOM_CurrentNumberOfUnits; otherUnitNumber++)
				{
					UnitInfo otherUnit = QCOM_UnitInfoArray[otherUnitNumber];
					if ((otherUnit != null) && ((otherUnit.flags & 0x00000001) == 0x00000001) && ((otherUnit.testFlags & 0x00000002) != 0))
						QCOM_GeneralInfo.testFlags |= 0x00000100;
				}
			}
			else if ((unit.testFlags & 0x77F00000) == 0)
			{
				// 0x77F00000 holds every module and transducer test bit; with none selected, the
				// call only logs this and nothing starts.
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    No tests are selected for module {0}", unit.moduleSerialNumber);
			}
			else
			{
				string testNames = "";
				// The selection is copied into testSuites, so checking or unchecking tests during
				// a run does not change the tests it runs or its counts.
				unit.testSuites = unit.testFlags & 0x77F00000;
				foreach (int testIndex in QCOM_SelectedTests(unit.testSuites))
					testNames += ((testNames.Length == 0) ? "" : ", ") + QCOM_TestNameArray[testIndex];
				// With unit flag 0x10000 clear, the run makes one loop; with it set, 0x20000 gives
				// 0 (forever) and otherwise the validated QCOM_TestLoopCount applies.
				testingLoopCountArray[unitNumber] = ((unit.testFlags & 0x00010000) == 0) ? 1 : ((unit.testFlags & 0x00020000) != 0) ? 0 : Module1.QCOM_TestLoopCount;
				testingErrorCountArray[unitNumber] = 0;
				unit.testsCompleted = 0;
				// A forever run (loop count 0) counts one loop's tests, so 4 tests over 5 loops
				// give 20 tests to complete, while 4 tests run forever give 4.
				unit.testsToComplete = QCOM_TestCount(unit.testSuites) * Math.Max(testingLoopCountArray[unitNumber], 1);
				// The run begins at loop 1: for unit 2 the Tag becomes 0x102. The unit number must
				// stay below 256 to fit the low byte.
				testingPassCountLabelArray[unitNumber].Tag = unitNumber | 0x00000100;
				QCOM_TestUnitShowLoop(unit);
				QCOM_TestUnitColorChecks(unitNumber, Color.Black);
				QCOM_TestUnitUpdateProgressBar(unit);
				// The start time is set before the running flag, because the running time is read
				// from it while that flag is set.
				unit.testingStats.startTime = Module1.GetTickCount();
				unit.testingStats.cumulative = 0;
				unit.testFlags |= 0x00000002;
				QCOM_GeneralInfo.testFlags |= 0x00000100;
				QCOM_TestUnitAddResultsLine(unit, 0x00000029, "Testing started on module {0} : {1} test{2}{3}", unit.moduleSerialNumber,
					testNames,
					(QCOM_TestCount(unit.testSuites) == 1) ? "" : "s",
					(testingLoopCountArray[unitNumber] == 0) ? ", looping forever" : (testingLoopCountArray[unitNumber] > 1) ? String.Format(", {0:D} loops", testingLoopCountArray[unitNumber]) : "");
				// One timer serves all units; it is created on the first start, and each later
				// start calls Start again, which leaves an already running timer running.
				if (testingTimer == null)
				{
					testingTimer = new Timer();
					// A Windows Forms timer ticks on the form's thread, so a tick never overlaps
					// another tick or a button handler; a slow test only delays the next tick.
					testingTimer.Interval = 100;
					testingTimer.Tick += new EventHandler(QCOM_TestingTimerElapsed);
				}
				testingTimer.Start();
			}
			QCOM_UpdateGlobalObjects(0x00010004);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
	}

	//	the places in QCOM_TestFlagArray of the tests among the given flags, in the order they run
	private static List<int> QCOM_SelectedTests(uint testFlags)
	{
		List<int> testIndexes = new List<int>();

		// The array is walked in order, so 0x10300000 gives [1, 2, 7]: I²C, memory, then
		// transducer communication. Bits outside the array are ignored.
		for (int testIndex = 0; testIndex < QCOM_TestFlagArray.Length; testIndex++)
			if ((testFlags & QCOM_TestFlagArray[testIndex]) != 0)
				testIndexes.Add(testIndex);
		return testIndexes;
	}

	private static uint QCOM_TestCount(uint testFlags)
	{
		// Counts through the same list, so 0x10300000 gives 3; it is rebuilt on each call,
		// including once per tick for each testing unit.
		return (uint) QCOM_SelectedTests(testFlags).Count;
	}

	private void QCOM_TestUnitShowLoop(UnitInfo unit)
	{
		uint loopNumber = ((uint) testingPassCountLabelArray[unit.unitNumber].Tag) >> 8;
		uint loopCount = testingLoopCountArray[unit.unitNumber];

		// A forever run shows "Loop 3", a counted run "Loop 3 / 5", and a single loop nothing.
		testingPassCountLabelArray[unit.unitNumber].Text = (loopCount == 0) ? String.Format("Loop {0:D}", loopNumber) : (loopCount > 1) ? String.Format("Loop {0:D} / {1:D}", loopNumber, loopCount) : "";
	}

	private void QCOM_TestUnitShowRunningTime(UnitInfo unit)
	{
		// While testing, the time since the start is shown; after stopping, the stored total is
		// shown. For example, 3 725 000 ms is 3725 s, shown as "Time 01:02:05"; hours are not
		// capped at 24.
		uint seconds = (((unit.testFlags & 0x00000002) != 0) ? Module1.GetTickCount() - unit.testingStats.startTime : unit.testingStats.cumulative) / 1000;

		testingRunningTimeLabelArray[unit.unitNumber].Text = String.Format("Time {0:D2}:{1:D2}:{2:D2}", seconds / 3600, (seconds / 60) % 60, seconds % 60);
	}

	//	each tick runs the next test of each testing unit, unless paused
	private void QCOM_TestingTimerElapsed(object sender, EventArgs evt)
	{
		// The timer stops when no unit is testing (general 0x100 clear) or the general flag 0x10
		// is clear; a later start restarts it.
		if (((QCOM_GeneralInfo.testFlags & 0x00000100) == 0) || ((QCOM_GeneralInfo.flags & 0x00000010) == 0))
		{
			testingTimer.Stop();
			return;
		}
		// The general flag 0x10000000 is checked before each unit, so once it is set, the units
		// still left skip this tick.
		for (uint unitNumber = 0; (unitNumber < Module1.QCOM_CurrentNumberOfUnits) && ((QCOM_GeneralInfo.flags & 0x10000000) == 0); unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001) && ((unit.testFlags & 0x00000002) != 0))
				QCOM_TestUnitRunNextTest(unit);
		}
	}

	//	runs the next selected test of a unit, then begins its next loop or concludes its run as they complete
	private void QCOM_TestUnitRunNextTest(UnitInfo unit)
	{
		uint unitNumber = unit.unitNumber;
		// testsPerLoop is at least 1, because a run starts only with a bit of 0x77F00000 set, and
		// each of those bits is a test.
		uint testsPerLoop = QCOM_TestCount(unit.testSuites);
		// In a counted run with 3 tests a loop and 7 completed, 7 % 3 = 1, so the second selected
		// test of loop 3 runs next.
		uint testInLoop = unit.testsCompleted % testsPerLoop;
		uint loopNumber = ((uint) testingPassCountLabelArray[unitNumber].Tag) >> 8;
		int testIndex = QCOM_SelectedTests(unit.testSuites)[(int) testInLoop];

		QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", "QCOM_TestUnitRunNextTest", unitNumber);
		// The first test of a loop starts the loop timer and stamps the loop heading into the
		// logs.
		if (testInLoop == 0)
		{
			unit.testingStats.startLoopTime = Module1.GetTickCount();
			QCOM_StampTestResultsLogBeginLoop(unit, loopNumber, testingLoopCountArray[unitNumber]);
		}
		bool passed = QCOM_TestUnitRunTest(unit, testIndex);
		CheckBox groupCheck = (testIndex < 7) ? testingAllModuleCheckArray[unitNumber] : testingAllTransducerCheckArray[unitNumber];
		QCOM_TestCheckArray(testIndex)[unitNumber].ForeColor = passed ? Color.Green : Color.Red;
		// The group check turns red at the first failure in its group and stays red for the rest
		// of the run; it shows green only while none has failed.
		groupCheck.ForeColor = (!passed || (groupCheck.ForeColor == Color.Red)) ? Color.Red : Color.Green;
		if (!passed)
			testingErrorCountArray[unitNumber]++;
		unit.testsCompleted++;
		QCOM_TestUnitUpdateProgressBar(unit);
		QCOM_TestUnitShowRunningTime(unit);
		// With stop on errors (unit flag 0x40000), a failure stops testing on every unit, and the
		// end-of-loop step below is skipped.
		if (!passed && ((unit.testFlags & 0x00040000) != 0))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"    {0} test failed on module {1}; all testing stops on errors", QCOM_TestNameArray[testIndex], unit.moduleSerialNumber);
			QCOM_TestStartStopTestingAllUnits();
		}
		else if (testInLoop == testsPerLoop - 1)
		{
			// The loop's time is logged to the detailed log only (0x1), in seconds with one
			// decimal.
			unit.testingStats.cumulativeLoop = Module1.GetTickCount() - unit.testingStats.startLoopTime;
			QCOM_TestUnitAddResultsLine(unit, 0x00000001, "Loop {0:D} took {1:F1} seconds", loopNumber, unit.testingStats.cumulativeLoop / 1000.0);
			// Another loop follows in a forever run, or while loopNumber is below the count; after
			// loop 5 of 5, the run ends through the start-stop toggle.
			if ((testingLoopCountArray[unitNumber] == 0) || (loopNumber < testingLoopCountArray[unitNumber]))
			{
				testingPassCountLabelArray[unitNumber].Tag = unitNumber | ((loopNumber + 1) << 8);
				QCOM_TestUnitShowLoop(unit);
				// Forever runs reset testsCompleted so the position in the loop starts again at 0;
				// counted runs keep counting toward testsToComplete.
				if (testingLoopCountArray[unitNumber] == 0)
					unit.testsCompleted = 0;
			}
			else
				QCOM_TestUnitStartStopTests(unit);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", "QCOM_TestUnitRunNextTest");
	}

	//	runs one test on a unit through the module, writes its details and result in the results logs, and returns whether it passed
	private bool QCOM_TestUnitRunTest(UnitInfo unit, int testIndex)
	{
		// status keeps the code of the first failing call; later calls in a branch are skipped
		// once it is nonzero, and only that code is reported.
		void *handle = unit.unitHandle;
		uint testFlag = QCOM_TestFlagArray[testIndex];
		uint status = 0;
		bool passed = false;
		string details = "";

		if (testFlag == 0x00800000)
		{
			//	the module reports the firmware found at the start, and the firmware image holds its checksum
			int[] firmwareID = new int[4];
			// The buffer holds up to 64 KiB; the read reports in length how many bytes are valid.
			byte[] image = new byte[65536];
			int length = 0;
			ushort sum = 0;
			status = Module1.QD_GetFirmwareID(handle, firmwareID);
			if (status == 0)
				status = Module1.QD_ReadFirmwareImage(handle, image, out length);
			if ((status == 0) && (length >= 2))
			{
				// All bytes but the last two go into a 16-bit sum that wraps past 0xFFFF. The last
				// two bytes hold the stored checksum low byte first, so ending bytes 0x34 0x12
				// give 0x1234.
				for (int i = 0; i < length - 2; i++)
					sum += image[i];
				ushort checksum = (ushort) (image[length - 2] | (image[length - 1] << 8));
				// Passes only when all four ID numbers, compared as joined text, match
				// unit.firmwareID and the two sums agree.
				passed = (String.Join(" ", firmwareID) == String.Join(" ", unit.firmwareID)) && (sum == checksum);
				details = String.Format("firmware {0}{1} {2:D}.{3:D2}, image of {4:D} bytes with checksum 0x{5:X4}, computed 0x{6:X4}",
					(char) firmwareID[0], (char) firmwareID[1], firmwareID[2], firmwareID[3], length, checksum, sum);
			}
		}
		else if ((testFlag == 0x00200000) || (testFlag == 0x01000000) || (testFlag == 0x02000000) || (testFlag == 0x04000000))
		{
			//	the module answers an I²C exchange; X2, X3 and X4 exchange at two, three and four times its I²C data rate
			uint multiple = (testFlag == 0x00200000) ? 1u : (testFlag == 0x01000000) ? 2u : (testFlag == 0x02000000) ? 3u : 4u;
			double dataRate = 0;
			status = Module1.QD_GetI2CDataRate(handle, out dataRate);
			// For X2 to X4, the rate is raised to the multiple before the exchange; I²C itself
			// runs at the current rate.
			if ((status == 0) && (multiple > 1))
				status = Module1.QD_SetI2CDataRate(handle, dataRate * multiple);
			if (status == 0)
				passed = QCOM_TestI2CExchange(unit, 0xA2, ref status, out details);
			// The rate is set back after X2, X3 or X4 whether or not the exchange passed; the
			// status of this call is not reported.
			if (multiple > 1)
				Module1.QD_SetI2CDataRate(handle, dataRate);
		}
		else if (testFlag == 0x00100000)
		{
			//	each page of the module memory reads back what was written to it, and is restored
			int memorySize = 0;
			status = Module1.QD_GetModuleMemorySize(handle, out memorySize);
			// Size and page count are stored in the unit; integer division leaves a partial last
			// page uncounted.
			unit.moduleMemorySize = memorySize;
			unit.numberOfModuleMemoryPages = memorySize / Module1.QD_MEMORY_PAGE_SIZE;
			int pagesAlike = QCOM_TestMemoryPages(unit, false, 0, unit.numberOfModuleMemoryPages, ref status);
			// Passes only when every page read back alike and no call failed; a failure stops
			// QCOM_TestMemoryPages at that page, so pagesAlike tells how far it got.
			passed = (status == 0) && (pagesAlike == unit.numberOfModuleMemoryPages);
			details = String.Format("{0:D} of {1:D} pages of module memory read back as written", pagesAlike, unit.numberOfModuleMemoryPages);
		}
		else if (testFlag == 0x00400000)
		{
			//	the transducer's pressure and temperature counts, read as sampling reads them, are counts of its oscillating crystals
			status = QCOM_RetrieveTransducerReadings(unit);
			// Passes when the readings call succeeded and both counts are above zero.
			passed = (status == 0) && (unit.pressureCount > 0) && (unit.temperatureCount > 0);
			details = String.Format("pressure count {0:D} ({1:F3} psi), temperature count {2:D} ({3:F3} °C)", unit.pressureCount, unit.pressureValuePSI, unit.temperatureCount, unit.temperatureValueCelsius);
		}
		else if (testFlag == 0x10000000)
		{
			//	the transducer found at the start identifies itself, and answers an I²C exchange
			string serialNumber, partNumber;
			uint transducerType;
			status = Module1.QD_GetTransducerIdentity(handle, out serialNumber, out partNumber, out transducerType);
			// Passes when the exchange at transducer address 0xAC passes and the serial number
			// read matches unit.transducerSerialNumber; a failed identity read skips the exchange.
			if (status == 0)
				passed = QCOM_TestI2CExchange(unit, 0xAC, ref status, out details) && (serialNumber == unit.transducerSerialNumber);
			details = String.Format("transducer {0} identified; {1}", serialNumber, details);
		}
		else if (testFlag == 0x20000000)
		{
			//	the bytes of the coefficient record at the start of the transducer memory add up to zero
			int memorySize = 0;
			int recordSize = sizeof(_CoefficientDataFormat);
			// The buffer is rounded up to whole pages: a 70-byte record with 64-byte pages needs
			// ((69 / 64) + 1) × 64 = 128 bytes, two pages.
			byte[] record = new byte[((recordSize - 1) / Module1.QD_MEMORY_PAGE_SIZE + 1) * Module1.QD_MEMORY_PAGE_SIZE];
			byte sum = 0;
			status = Module1.QD_GetTransducerMemorySize(handle, out memorySize);
			unit.transducerMemorySize = memorySize;
			unit.numberOfTransducerMemoryPages = memorySize / Module1.QD_MEMORY_PAGE_SIZE;
			// Transducer memory (true) is read page by page from page 0, stopping at the first
			// failure.
			for (int page = 0; (page < record.Length / Module1.QD_MEMORY_PAGE_SIZE) && (status == 0); page++)
			{
				byte[] pageData = new byte[Module1.QD_MEMORY_PAGE_SIZE];
				status = Module1.QD_ReadMemoryPage(handle, true, (uint) page, pageData);
				Array.Copy(pageData, 0, record, page * Module1.QD_MEMORY_PAGE_SIZE, Module1.QD_MEMORY_PAGE_SIZE);
			}
			// Only the record's own bytes are summed, into an 8-bit sum that wraps, so bytes 0x80
			// and 0x80 add up to 0x00.
			for (int i = 0; i < recordSize; i++)
				sum += record[i];
			passed = (status == 0) && (sum == 0);
			details = String.Format("coefficient record of {0:D} bytes adds up to 0x{1:X2}", recordSize, sum);
		}
		else if (testFlag == 0x40000000)
		{
			//	the last page of the transducer memory reads back what was written to it, and is restored
			int memorySize = 0;
			status = Module1.QD_GetTransducerMemorySize(handle, out memorySize);
			// Only the last whole page, size / page size − 1, is tested; the rest of the
			// transducer memory is left untouched.
			int pagesAlike = QCOM_TestMemoryPages(unit, true, memorySize / Module1.QD_MEMORY_PAGE_SIZE - 1, 1, ref status);
			passed = (status == 0) && (pagesAlike == 1);
			details = String.Format("page {0:D} of transducer memory {1}read back as written", memorySize / Module1.QD_MEMORY_PAGE_SIZE - 1, (pagesAlike == 1) ? "" : "not ");
		}
		// A failing status is appended with its text from QD_InterpretErrorCode, read from a
		// 256-byte stack buffer that lasts only for this call.
		if (status != 0)
		{
			sbyte *errorBuffer = stackalloc sbyte[256];
			details += String.Format(" (status 0x{0:X8} : {1})", status, new string(Module1.QD_InterpretErrorCode(status, errorBuffer)));
		}
		// The details go to the detailed log only (0x1), and the pass or fail line goes to both
		// logs (0x9).
		QCOM_TestUnitAddResultsLine(unit, 0x00000001, "        {0}", details);
		QCOM_TestUnitAddResultsLine(unit, 0x00000009, "    {0} test {1}", QCOM_TestNameArray[testIndex], passed ? "passed" : "FAILED");
		return passed;
	}

	//	writes eight bytes at address 0x0020 of the memory of an I²C device on the module's bus (0xA2 the module's, 0xAC the
	//	transducer's, unlocked for the while), reads them back, and restores them
	private bool QCOM_TestI2CExchange(UnitInfo unit, byte address, ref uint status, out string details)
	{
		// For address 0xA2, the write command is "SA20020" and the read command
		// "SA20020RA3FFFFFFFFFFFFFFFFP": the read part uses address + 1 and holds eight FF bytes.
		string writeCommand = String.Format("S{0:X2}0020", address);
		string readCommand = String.Format("{0}R{1:X2}FFFFFFFFFFFFFFFFP", writeCommand, address + 1);
		string pattern = "";
		double dataRate = 0;
		int bytesAlike = 0;

		// The pattern is eight bytes taken from the tick count plus multiples of 37, as 16 hex
		// digits, so each run writes different data.
		for (int i = 1; i <= 8; i++)
			pattern += String.Format("{0:X2}", (byte) (Environment.TickCount + i * 37));
		// The data rate is read only for the details line; its status is not checked.
		Module1.QD_GetI2CDataRate(unit.unitHandle, out dataRate);
		if (address == 0xAC)
			QCOM_TestI2CCommand(unit, "S9C1FP", ref status);
		// The bytes at 0x0020 are read first so they can be put back afterwards.
		string savedData = QCOM_TestI2CCommand(unit, readCommand, ref status);
		QCOM_TestI2CCommand(unit, writeCommand + pattern + "P", ref status);
		string readData = QCOM_TestI2CCommand(unit, readCommand, ref status);
		//	the saved bytes are written back, and the memory locked again, even after a command failed
		uint restoreStatus = 0, lockStatus = 0;
		// The bytes are restored only when the saved reply holds exactly 16 hex digits, the
		// pattern's length; a failed read returns "" and nothing is written back.
		if (savedData.Length == pattern.Length)
			QCOM_TestI2CCommand(unit, writeCommand + savedData + "P", ref restoreStatus);
		if (address == 0xAC)
			QCOM_TestI2CCommand(unit, "S9C3FP", ref lockStatus);
		// The restore and lock steps keep their own statuses, so they still run after a failure;
		// their errors are reported only when the exchange itself succeeded.
		if (status == 0)
			status = (restoreStatus != 0) ? restoreStatus : lockStatus;
		// The bytes are compared as pairs of hex digits; a short reply counts only the pairs it
		// holds, so 12 digits can match at most 6 bytes.
		for (int i = 0; (i < pattern.Length) && (i + 2 <= readData.Length); i += 2)
			if (readData.Substring(i, 2) == pattern.Substring(i, 2))
				bytesAlike++;
		details = String.Format("{0:D} of {1:D} bytes written to I²C address 0x{2:X2} at {3:F1} kHz read back alike", bytesAlike, pattern.Length / 2, address, dataRate);
		// Passes only when no call failed and all 8 bytes read back alike.
		return (status == 0) && (bytesAlike == pattern.Length / 2);
	}

	//	sends an I²C command while the status is good, and returns its reply
	private string QCOM_TestI2CCommand(UnitInfo unit, string command, ref uint status)
	{
		sbyte *reply = stackalloc sbyte[256];

		// Once status is nonzero, the command is not sent and "" is returned, so a chain of calls
		// stops at the first failure while keeping its code.
		if (status == 0)
			status = Module1.QD_SendI2CCommand(unit.unitHandle, command, reply);
		return (status == 0) ? new string(reply) : "";
	}

	//	writes a pattern to each of the given memory pages of the module or transducer, reads it back, and restores the page; returns the pages alike
	private int QCOM_TestMemoryPages(UnitInfo unit, bool transducer, int firstPage, int pageCount, ref uint status)
	{
		byte[] savedData = new byte[Module1.QD_MEMORY_PAGE_SIZE];
		byte[] pattern = new byte[Module1.QD_MEMORY_PAGE_SIZE];
		byte[] readData = new byte[Module1.QD_MEMORY_PAGE_SIZE];
		int pagesAlike = 0;

		for (int page = firstPage; (page < firstPage + pageCount) && (status == 0); page++)
		{
			// Each page gets its own pattern: byte i of page p is (p × 17 + i) XOR 0xA5, cut to a
			// byte, so page 2 starts 0x87, 0x86.
			for (int i = 0; i < pattern.Length; i++)
				pattern[i] = (byte) ((page * 17 + i) ^ 0xA5);
			status = Module1.QD_ReadMemoryPage(unit.unitHandle, transducer, (uint) page, savedData);
			// saved records whether the original contents were read; only then is the page written
			// back.
			bool saved = (status == 0);
			if (status == 0)
				status = Module1.QD_WriteMemoryPage(unit.unitHandle, transducer, (uint) page, pattern);
			if (status == 0)
				status = Module1.QD_ReadMemoryPage(unit.unitHandle, transducer, (uint) page, readData);
			// BitConverter.ToString turns both buffers into hex text, so this compares every byte
			// of the page.
			if ((status == 0) && (BitConverter.ToString(readData) == BitConverter.ToString(pattern)))
				pagesAlike++;
			if (saved)
			{
				uint restoreStatus = Module1.QD_WriteMemoryPage(unit.unitHandle, transducer, (uint) page, savedData);
				// The restore's status is reported only when the earlier steps succeeded; a failed
				// restore still ends the loop.
				if (status == 0)
					status = restoreStatus;
			}
		}
		return pagesAlike;
	}

	private void QCOM_TestUnitAddResultsLine(UnitInfo unit, uint updateFlags, string formatString, params object[] parameters)
	{
		// The formatted line passes through unit.testResultsLine, which
		// QCOM_TestUnitUpdateResultsLog then reads; the two steps share that field.
		unit.testResultsLine = String.Format(formatString, parameters);
		QCOM_TestUnitUpdateResultsLog(unit, updateFlags);
	}

	//	update flags : 0x1 adds the results line to the detailed log, 0x8 to the summary log too, 0x20 time stamps it;
	//	0x2 clears the summary log, 0x4 the detailed log; 0x4000 shows the logs anew in the results boxes (when results are displayed)
	private void QCOM_TestUnitUpdateResultsLog(UnitInfo unit, uint updateFlags)
	{
		string functionName = "QCOM_TestUnitUpdateResultsLog";

		if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
		{
			uint unitNumber = unit.unitNumber;
			// Place 0 is the summary log and place 1 the detailed log; the parallel arrays pair
			// each log with its size limit, box, add flag and clear flag.
			StringBuilder[] logs = { unit.testSummaryResultsLog, unit.testDetailedResultsLog };
			uint[] logSizes = { unit.testSummaryResultsLogSize, unit.testDetailedResultsLogSize };
			RichTextBox[] resultsBoxes = { testingSummaryResultsBoxArray[unitNumber], testingDetailedResultsBoxArray[unitNumber] };
			uint[] addFlags = { 0x00000008, 0x00000001 };
			uint[] clearFlags = { 0x00000002, 0x00000004 };
			// While the unit flag 0x100 is clear, the boxes are kept empty, but the logs still
			// grow.
			bool display = ((unit.testFlags & 0x00000100) != 0);
			string line = null;

			QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}, 0x{2:X8}) called", functionName, unitNumber, updateFlags);
			// A line is built only when adding to a log (0x1 or 0x8) and the results line is not
			// empty.
			if (((updateFlags & 0x00000009) != 0) && !String.IsNullOrEmpty(unit.testResultsLine))
			{
				DateTime now = DateTime.Now;
				line = unit.testResultsLine + "\r\n";
				// Flag 0x20 or the unit flag 0x2000 puts the day, month name, year and time in
				// front of the line.
				if (((updateFlags & 0x00000020) != 0) || ((unit.testFlags & 0x00002000) != 0))
					line = String.Format("{0:D2} {1} {2:D4} {3:D2}:{4:D2}:{5:D2} : {6}", now.Day, QCOM_MonthStringArray[now.Month], now.Year, now.Hour, now.Minute, now.Second, line);
			}
			for (int i = 0; i < logs.Length; i++)
			{
				// A box is refilled from its log when results are hidden, when that log is
				// cleared, or on 0x4000; otherwise the new line is just appended, which avoids
				// resetting a long text.
				bool showAnew = !display || ((updateFlags & (clearFlags[i] | 0x00004000)) != 0);
				// Clearing comes before adding, so a clear and an add together leave only the new
				// line.
				if ((updateFlags & clearFlags[i]) != 0)
					logs[i].Clear();
				if ((line != null) && ((updateFlags & addFlags[i]) != 0))
				{
					logs[i].Append(line);
					// A log over its size drops whole lines from its start: at size 1000 and
					// length 1030, the first "\r\n" at or after index 30 is found and everything
					// through it is removed. With none found, the log empties. Either way the box
					// is refilled.
					if (logs[i].Length > logSizes[i])
					{
						int lineEnd = logs[i].ToString().IndexOf("\r\n", logs[i].Length - (int) logSizes[i]);
						logs[i].Remove(0, (lineEnd < 0) ? logs[i].Length : lineEnd + 2);
						showAnew = true;
					}
					// The box gets "\n" line ends, while the log keeps "\r\n".
					if (!showAnew)
						resultsBoxes[i].AppendText(line.Replace("\r\n", "\n"));
				}
				if (showAnew)
					resultsBoxes[i].Text = display ? logs[i].ToString().Replace("\r\n", "\n") : "";
				// Wrapping follows the unit flag 0x200, and the caret moves to the end so the
				// newest line shows.
				resultsBoxes[i].WordWrap = ((unit.testFlags & 0x00000200) != 0);
				resultsBoxes[i].SelectionStart = resultsBoxes[i].TextLength;
				resultsBoxes[i].ScrollToCaret();
			}
			// The room left in each log is its size minus its current length.
			unit.testSummaryResultsLogRemaining = unit.testSummaryResultsLogSize - (uint) unit.testSummaryResultsLog.Length;
			unit.testDetailedResultsLogRemaining = unit.testDetailedResultsLogSize - (uint) unit.testDetailedResultsLog.Length;
			// Adding any line marks the unit as holding results (0x4) and unsaved (0x8); both
			// clear only when no line was added and both logs are empty.
			if (line != null)
				unit.testFlags |= 0x0000000C;
			else if ((unit.testDetailedResultsLog.Length == 0) && (unit.testSummaryResultsLog.Length == 0))
				unit.testFlags &= ~0x0000000Cu;
			// The general flags and the data presence are refreshed after every update, including
			// redraw-only ones.
			QCOM_TestUpdateGeneralResultsFlags();
			QCOM_TestReflectDataPresence(unit);
			QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
		}
		else
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
	}

	//	toggles a general test flag, then gives every unit the unit flag as the general flag stands
	private void QCOM_ToggleGeneralTestFlagThenSetUnitFlags(uint generalFlag, uint unitFlag)
	{
		// XOR flips the general flag; each valid unit then gets unitFlag set or cleared to match
		// the new general state, so units that differed are brought into line.
		QCOM_GeneralInfo.testFlags ^= generalFlag;
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x00000001) == 0x00000001))
			{
				if ((QCOM_GeneralInfo.testFlags & generalFlag) != 0)
					unit.testFlags |= unitFlag;
				else
					unit.testFlags &= ~unitFlag;
				QCOM_TestUnitReflectFlags(unit);
			}
		}
		QCOM_TestReflectGeneralFlags();
	}

	//	toggles a unit test flag; the general flag is set when every unit has the unit flag
	private void QCOM_ToggleUnitTestFlagThenSetGeneralFlag(UnitInfo unit, uint generalFlag, uint unitFlag)
	{
		unit.testFlags ^= unitFlag;
		// After this unit's toggle, the general flag is set only if every unit has unitFlag, so
		// toggling one unit off clears the general flag at once.
		if (QCOM_EveryUnitHasFlag(2, unitFlag))
			QCOM_GeneralInfo.testFlags |= generalFlag;
		else
			QCOM_GeneralInfo.testFlags &= ~generalFlag;
		QCOM_TestUnitReflectFlags(unit);
		QCOM_TestReflectGeneralFlags();
	}

	private void QCOM_ValidateTestLoopCountValue(object sender, CancelEventArgs evt)
	{
		string functionName = "QCOM_ValidateTestLoopCountValue";
		uint loopCount;

		// Accepts whole numbers 1 through 9999; 0 is refused here, so a forever run comes only
		// from the unit flag 0x20000, not from a zero count.
		if (QCOM_ParseAndConvertStringToUnsigned(testingLoopCountBox.Text, &loopCount) && (loopCount >= 1) && (loopCount <= 9999))
		{
			Module1.QCOM_TestLoopCount = loopCount;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : Loop count set to {1:D}", functionName, loopCount);
			evt.Cancel = false;
		}
		else
		{
			// A refused value is replaced by the last accepted count, and Cancel keeps the focus
			// in the box.
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "Valid values are {0:D} through {1:D}, inclusive", 1, 9999);
			testingLoopCountBox.Text = String.Format("{0:D}", Module1.QCOM_TestLoopCount);
			evt.Cancel = true;
		}
	}
}
