/*
 * Builds and starts the main window, keeps a config file, and shuts the program down. Start-up
 * fills the general info, scans the attached modules into QCOM_UnitInfoArray, builds the home tab
 * pages with one tab for each existing unit, starts the clock timers, and redraws buttons and
 * labels from the flags. The general info flag words, each unit's flag words and the Module1
 * switches are the shared state. The command line, the config file and the UI check boxes all
 * write into that state, and the UpdateGlobalObjects methods read it back into the controls.
 * Closing the window offers to save unsaved data, stops sampling, and finalizes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Media;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: start, home window, status line, config file, shut-down
public unsafe partial class QCOM_GUIClass : Form
{
	//	general flags that the config file keeps
	private const uint QCOM_CONFIG_GENERAL_FLAGS = 0x80001000;
	//	log, test and unit flags that only hold state while the program runs
	private const uint QCOM_STATE_LOG_FLAGS      = 0x0000000E;
	private const uint QCOM_STATE_TEST_FLAGS     = 0x00000306;
	private const uint QCOM_STATE_UNIT_TEST_FLAGS = 0x00000006;
	/// <summary>
	/// Unit flag bits that the config file keeps; loading and saving both mask unit.flags with
	/// this, so bits outside it keep their running value.
	/// </summary>
	private const uint QCOM_CONFIG_UNIT_FLAGS    = 0x233B0800;

	/// <summary>
	/// Tick count taken when a modal window opened; QCOM_ResumeElapsedTime subtracts it from the
	/// current count.
	/// </summary>
	private uint QCOM_ElapsedTimePausedAt;

	/// <summary>
	/// Keeps the whole raw command line, program path included, as one string.
	/// </summary>
	private void QCOM_CaptureCommandLine()
	{
		QCOM_GeneralInfo.commandLine = Environment.CommandLine;
	}

	/// <summary>
	/// The error entry is written before the bit is cleared, because QCOM_EstablishErrorLog sets
	/// bit 0x00004000 together with the error log path.
	/// </summary>
	private void QCOM_ConcludeErrorLog(string finalErrorEntry)
	{
		QCOM_UpdateErrorLog(finalErrorEntry);
		QCOM_GeneralInfo.flags &= ~0x00004000u;
	}

	/// <summary>
	/// Writes the last entry, then clears bit 0x00000020. mostRecentEventLogPath keeps the closed
	/// log's path, and the next QCOM_EstablishEventLog call starts a new file.
	/// </summary>
	private void QCOM_ConcludeEventLog(string finalEventEntry)
	{
		QCOM_UpdateEventLog(finalEventEntry);
		QCOM_GeneralInfo.mostRecentEventLogPath = QCOM_GeneralInfo.eventLogPath;
		QCOM_GeneralInfo.flags &= ~0x00000020u;
	}

	/// <summary>
	/// Each click flips bit 0x04000000, and a set bit means no config file is written on exit.
	/// QCOM_UpdateGlobalObjectsPerFlags then relabels the menu button and the matching check box.
	/// </summary>
	private void QCOM_ConfigFileSaveDontSaveAreaClicked(object sender, EventArgs evt)
	{
		QCOM_GeneralInfo.flags ^= 0x04000000;
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Config file will {0}be saved on exit", ((QCOM_GeneralInfo.flags & 0x04000000) != 0) ? "not " : "");
		QCOM_UpdateGlobalObjectsPerFlags();
	}

	/// <summary>
	/// Builds the Readout, Utilities, Testing and Expert pages. The first three each hold a general
	/// group box above a nested tab control that gets one page per existing unit, and the Expert
	/// page holds its own nested control starting with a General page.
	/// </summary>
	private void QCOM_ConstructHomeTabPages()
	{
		string functionName = "QCOM_ConstructHomeTabPages";
		UnitInfo unit;

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);

		homeTabControl = new TabControl();
		homeTabControl.Location = new Point(10, 65);
		homeTabControl.Size = new Size(930, 405);
		homeTabControl.SelectedIndexChanged += new EventHandler(QCOM_HomeTabSelected);
		homeTabControl.MouseEnter += new EventHandler(QCOM_HomeTabMouseEntered);
		homeTabControl.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
		Controls.Add(homeTabControl);

		TabPage readoutTabPage = new TabPage("Readout");
		readoutTabPage.TabIndex = 0;
		readoutTabPage.BackgroundImage = whiteMarbleBackground;
		TabPage utilitiesTabPage = new TabPage("Utilities");
		utilitiesTabPage.TabIndex = 1;
		utilitiesTabPage.BackgroundImage = whiteMarbleBackground;
		TabPage testingTabPage = new TabPage("Testing");
		testingTabPage.TabIndex = 2;
		testingTabPage.BackgroundImage = whiteMarbleBackground;
		TabPage expertTabPage = new TabPage("Expert");
		expertTabPage.TabIndex = 3;
		expertTabPage.BackgroundImage = whiteMarbleBackground;

		QCOM_ConstructGeneralReadoutGroupBox(readoutTabPage);
		readoutTabControl = new TabControl();
		readoutTabControl.Location = new Point(15, 182);
		readoutTabControl.Size = new Size(885, 195);
		readoutTabPage.Controls.Add(readoutTabControl);

		QCOM_ConstructGeneralUtilitiesGroupBox(utilitiesTabPage);
		utilitiesTabControl = new TabControl();
		utilitiesTabControl.Location = new Point(15, 182);
		utilitiesTabControl.Size = new Size(885, 195);
		utilitiesTabPage.Controls.Add(utilitiesTabControl);

		QCOM_ConstructGeneralTestingGroupBox(testingTabPage);
		testingTabControl = new TabControl();
		testingTabControl.Location = new Point(15, 182);
		testingTabControl.Size = new Size(885, 195);
		testingTabPage.Controls.Add(testingTabControl);

		expertTabControl = new TabControl();
		expertTabControl.Location = new Point(5, 5);
		expertTabControl.Size = new Size(910, 370);
		expertHomeTabPage = new TabPage("General");
		expertHomeTabPage.BackgroundImage = whiteMarbleBackground;
		QCOM_ConstructGeneralExpertGroupBox(expertHomeTabPage);
		expertTabControl.TabPages.Add(expertHomeTabPage);
		expertTabPage.Controls.Add(expertTabControl);

		// Units that are null or lack QCOM_UNIT_EXISTS get no pages, so a nested control's page
		// order follows unit number with gaps skipped, not page index equal to unit number.
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
			{
				QCOM_ConstructUnitReadoutGroupBox(unit);
				// Each unit's tab shows its module serial number; the page objects come from
				// arrays that the unit group box builders fill.
				readoutUnitTabPageArray[unitNumber].Text = unit.moduleSerialNumber;
				readoutTabControl.TabPages.Add(readoutUnitTabPageArray[unitNumber]);
				QCOM_ConstructUnitUtilitiesGroupBox(unit);
				utilitiesUnitTabPageArray[unitNumber].Text = unit.moduleSerialNumber;
				utilitiesTabControl.TabPages.Add(utilitiesUnitTabPageArray[unitNumber]);
				QCOM_ConstructUnitTestingGroupBox(unit);
				QCOM_ConstructUnitExpertGroupBox(unit);
			}
		}

		homeTabControl.TabPages.AddRange(new TabPage[] { readoutTabPage, utilitiesTabPage, testingTabPage });
		// The Expert page is added only in expert mode. It is always kept in Tag, so
		// QCOM_UpdateGlobalObjectsPerFlags can add or remove it later when the mode is toggled.
		if ((QCOM_GeneralInfo.flags & 0x80000000) != 0)
		{
			homeTabControl.TabPages.Add(expertTabPage);
		}
		homeTabControl.Tag = expertTabPage;

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	/// <summary>
	/// Returns 0 when the log folder exists and 1 when it does not. A missing driver is only logged
	/// and does not change the result, and the operating environment is read either way.
	/// </summary>
	private uint QCOM_EnsureMinimumEnvironment()
	{
		uint status = 0;
		string functionName = "QCOM_EnsureMinimumEnvironment";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		if (!Directory.Exists(QCOM_GeneralInfo.logDirectory))
		{
			QCOM_RecordAndModalErrorEvent("{0} :\nThe folder {1} could not be created", functionName, QCOM_GeneralInfo.logDirectory);
			status = 1;
		}
		if (!QCOM_DriverInstalled())
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"    The QCOM driver is not installed on {0}", Environment.MachineName);
		}
		QCOM_GetOperatingEnvironment();
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded, returning 0x{1:X8}", functionName, status);
		return status;
	}

	/// <summary>
	/// Sets the error log path and bit 0x00004000, and writes nothing itself. The file name uses a
	/// two-digit year, month, day, hour, minute and second, each padded to two digits, so names
	/// sort in time order.
	/// </summary>
	private void QCOM_EstablishErrorLog()
	{
		DateTime now = DateTime.Now;

		// Year % 100 with D2 turns a year ending in 05 into "05", which keeps the stamp at six
		// digits.
		QCOM_GeneralInfo.errorLogPath = QCOM_GeneralInfo.logDirectory + "/" + String.Format("QCOM-ErrorLog-{0:D2}{1:D2}{2:D2}-{3:D2}{4:D2}{5:D2}.log",
			now.Year % 100, now.Month, now.Day, now.Hour, now.Minute, now.Second);
		QCOM_GeneralInfo.flags |= 0x00004000;
	}

	/// <summary>
	/// Does nothing unless at least one event log level is on. The first call with bit 0x00000020
	/// clear picks a time-stamped file and writes a header line, and later calls only append their
	/// entry until QCOM_ConcludeEventLog clears the bit.
	/// </summary>
	private void QCOM_EstablishEventLog(string firstEventEntry)
	{
		DateTime now = DateTime.Now;

		if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
		{
			if ((QCOM_GeneralInfo.flags & 0x00000020) == 0)
			{
				QCOM_GeneralInfo.eventLogPath = QCOM_GeneralInfo.logDirectory + "/" + String.Format("QCOM-EventLog-{0:D2}{1:D2}{2:D2}-{3:D2}{4:D2}{5:D2}.log",
					now.Year % 100, now.Month, now.Day, now.Hour, now.Minute, now.Second);
				// mostRecentEventLogPath tracks the open log here and keeps that path after the
				// log is concluded.
				QCOM_GeneralInfo.mostRecentEventLogPath = QCOM_GeneralInfo.eventLogPath;
				QCOM_GeneralInfo.flags |= 0x00000020;
				QCOM_UpdateEventLog(String.Format("QCOM {0} build {1:D} event log started by {2} on {3}", "1.0.7.4", Module1.QCOM_BuildNumber,
					Environment.UserName, Environment.MachineName));
			}
			QCOM_UpdateEventLog(firstEventEntry);
		}
	}

	/// <summary>
	/// Each timer and sound is null-checked because this can run before
	/// QCOM_InitializeGUIComponents or the sound loading created them. Timers are stopped before
	/// disposal so no Tick fires during teardown.
	/// </summary>
	private void QCOM_FreeGeneralElements()
	{
		Timer[] timers = { oneSecondTimer, oneMinuteTimer, programTimer, samplingTimer };
		foreach (Timer timer in timers)
		{
			if (timer != null)
			{
				timer.Stop();
				timer.Dispose();
			}
		}
		SoundPlayer[] sounds = { downSound, errorSound, openSound, tadaSound };
		foreach (SoundPlayer sound in sounds)
		{
			if (sound != null)
				sound.Dispose();
		}
	}

	private void QCOM_GetWindowsVersion()
	{
		QCOM_GeneralInfo.windowsVersion = Environment.OSVersion.VersionString;
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    Operating system : {0}", QCOM_GeneralInfo.windowsVersion);
	}

	/// <summary>
	/// Returns at once if an earlier FormClosing handler has already cancelled the close. Otherwise
	/// it asks about unsaved log data, then unsaved test results, and only then shuts down.
	/// </summary>
	private void QCOM_HomeClosingWindow(object sender, FormClosingEventArgs evt)
	{
		if (evt.Cancel)
			return;
		string functionName = "QCOM_HomeClosingWindow";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		QCOM_QuerySaveUnsavedLogData();
		QCOM_QuerySaveUnsavedTestResults();
		QCOM_ShutDownSoftware();
	}

	/// <summary>
	/// Creates the four timers without starting them. The sampling timer takes
	/// Module1.QCOM_CurrentSamplingInterval as read now, so a later change to that value needs its
	/// Interval set again, and a Windows Forms Timer rejects an interval below 1 with
	/// ArgumentOutOfRangeException.
	/// </summary>
	private void QCOM_InitializeGUIComponents()
	{
		string functionName = "QCOM_InitializeGUIComponents";

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);
		QCOM_SetDecimalPrecisionFormat();

		oneSecondTimer = new Timer();
		oneSecondTimer.Interval = 1000;
		oneSecondTimer.Tick += new EventHandler(QCOM_OneSecondTimerElapsed);
		// No Tick handler is attached to this timer in this method.
		oneMinuteTimer = new Timer();
		oneMinuteTimer.Interval = 60000;
		programTimer = new Timer();
		programTimer.Interval = 1000;
		programTimer.Tick += new EventHandler(QCOM_ProgramTimerElapsed);
		samplingTimer = new Timer();
		samplingTimer.Interval = (int) Module1.QCOM_CurrentSamplingInterval;
		samplingTimer.Tick += new EventHandler(QCOM_SamplingTimerElapsed);

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	/// <summary>
	/// Builds a composite format from the current precision: precision 3 gives "{0:F3}", which
	/// formats 12.3456 as "12.346".
	/// </summary>
	private void QCOM_SetDecimalPrecisionFormat()
	{
		QCOM_PrecisionFormatString = "{0:F" + Module1.QCOM_CurrentPrecision + "}";
	}

	/// <summary>
	/// Writes the clock into the right end of the status strip, such as "07 Mar 2024 14:05:09" if
	/// the month array holds short names. The array is indexed by DateTime.Month, which runs 1 to
	/// 12, so it needs an entry at index 12. The null check covers ticks or direct calls before
	/// QCOM_InstallStatusStrip has run.
	/// </summary>
	private void QCOM_OneSecondTimerElapsed(object sender, EventArgs evt)
	{
		DateTime now = DateTime.Now;

		if (nowStatusLineTSSLabel != null)
		{
			nowStatusLineTSSLabel.Text = String.Format("{0:D2} {1} {2:D4} {3:D2}:{4:D2}:{5:D2}", now.Day, QCOM_MonthStringArray[now.Month], now.Year, now.Hour, now.Minute, now.Second);
		}
	}

	/// <summary>
	/// Sets the defaults that the config file and command line may override. These are the per-user
	/// folder paths, with the log folder created if needed, general flags with only the sound bit
	/// 0x00001000 set, the default log display flags, and the unit name tables. Basic event logging
	/// starts on.
	/// </summary>
	private void QCOM_InitializeProgramComponents()
	{
		string[] pressureUnits = { "psi", "atm", "bar", "mbar", "kPa", "MPa", "mmHg", "inHg" };
		string[] temperatureUnits = { "°C", "°F", "K", "°R" };

		QCOM_GeneralInfo.maximumNumberOfUnits = QCOM_MAX_UNIT_NUM;
		QCOM_GeneralInfo.generalUsePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/Lorvarix/QCOM";
		QCOM_GeneralInfo.configFilePath = QCOM_GeneralInfo.generalUsePath + "/QCOM-Config.txt";
		QCOM_GeneralInfo.logDirectory = QCOM_GeneralInfo.generalUsePath + "/QLog";
		// CreateDirectory also creates the missing parent folders and does nothing if the folder
		// already exists.
		Directory.CreateDirectory(QCOM_GeneralInfo.logDirectory);
		QCOM_GeneralInfo.flags = 0x00001000;
		QCOM_GeneralInfo.logFlags = QCOM_DATA_LOG_DISPLAY_SUMMARY | QCOM_DATA_LOG_DISPLAY_WRAP | QCOM_DATA_LOG_DISPLAY_CAPTIONS | QCOM_DATA_LOG_EMBED_CAPTIONS | QCOM_DATA_LOG_APPEND_FILES;
		QCOM_GeneralInfo.testFlags = 0;
		QCOM_PressureUnitsStringArray = pressureUnits;
		QCOM_TemperatureUnitsStringArray = temperatureUnits;
		QCOM_AmperageUnitsStringArray = new string[] { "mA" };
		Module1.QCOM_EventLogBasicEnabled = true;
		Module1.QCOM_AlternatePressureUnits = 4;
		Module1.QCOM_AlternateTemperatureUnits = 1;
		QCOM_LoadImagesAndSounds();
	}

	/// <summary>
	/// Sets bit 0x00000010, which QCOM_ShutDownSoftware clears again. It fills the banner and
	/// expert boxes, redraws the controls from the flags, and starts the clock timers.
	/// </summary>
	private void QCOM_InitializeUserInterface()
	{
		string functionName = "QCOM_InitializeUserInterface";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		QCOM_GeneralInfo.flags |= 0x00000010;
		if (Module1.QCOM_CurrentNumberOfUnits == 0)
		{
			openingBannerLabel.Text = "No QCOM modules are attached";
		}
		else
		{
			// The plural "s" is dropped only for exactly one module, so 1 gives "QCOM found 1
			// module" and 3 gives "QCOM found 3 modules".
			openingBannerLabel.Text = String.Format("QCOM found {0:D} module{1}", Module1.QCOM_CurrentNumberOfUnits, (Module1.QCOM_CurrentNumberOfUnits == 1) ? "" : "s");
		}
		expertExperimentNumberBox.Text = String.Format("{0:D}", Module1.QCOM_CurrentExperimentNumber);
		expertProgramIntervalBox.Text = String.Format("{0:D}", programTimer.Interval);
		QCOM_UpdateGlobalObjectsPerFlags();
		QCOM_UpdateStatusLine("QCOM Ready");
		// A direct call fills the clock at once instead of leaving it blank until the first tick
		// one second later.
		QCOM_OneSecondTimerElapsed(this, EventArgs.Empty);
		oneSecondTimer.Start();
		oneMinuteTimer.Start();
		QCOM_AffirmStartupConditions();
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	/// <summary>
	/// Spring makes the message label take all width left over, which pushes the 100-pixel progress
	/// bar and the 160-pixel clock label to the right end.
	/// </summary>
	private void QCOM_InstallStatusStrip()
	{
		homeStatusStrip = new StatusStrip();
		homeStatusStrip.SizingGrip = false;
		homeStatusLineTSSLabel = new ToolStripStatusLabel();
		homeStatusLineTSSLabel.Spring = true;
		homeStatusLineTSSLabel.TextAlign = ContentAlignment.MiddleLeft;
		homeTSProgressBar = new ToolStripProgressBar();
		homeTSProgressBar.Size = new Size(100, 16);
		nowStatusLineTSSLabel = new ToolStripStatusLabel();
		nowStatusLineTSSLabel.Size = new Size(160, 16);
		homeStatusStrip.Items.AddRange(new ToolStripItem[] { homeStatusLineTSSLabel, homeTSProgressBar, nowStatusLineTSSLabel });
		Controls.Add(homeStatusStrip);
	}

	/// <summary>
	/// Flips bit 0x08000000. When the bit is set, QCOM_SaveConfigData deletes the config file, and
	/// this takes precedence over both saving and not saving.
	/// </summary>
	private void QCOM_MiscDeleteConfigChecked(object sender, EventArgs evt)
	{
		QCOM_GeneralInfo.flags ^= 0x08000000;
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Delete Config File on Exit {0}", ((QCOM_GeneralInfo.flags & 0x08000000) != 0) ? "checked" : "un-checked");
	}

	/// <summary>
	/// Flips bit 0x00001000, which QCOM_InitializeProgramComponents sets by default, so the first
	/// click turns sounds off.
	/// </summary>
	private void QCOM_MiscEnableSoundsChecked(object sender, EventArgs evt)
	{
		QCOM_GeneralInfo.flags ^= 0x00001000;
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Enable Sounds {0}", ((QCOM_GeneralInfo.flags & 0x00001000) != 0) ? "checked" : "un-checked");
	}

	//	a modal window stops the clock of each running sampling, logging and test
	private void QCOM_PauseElapsedTime()
	{
		QCOM_ElapsedTimePausedAt = Module1.GetTickCount();
	}

	/// <summary>
	/// Adds the time spent in the modal window to each unit's logging, testing and test-loop start
	/// times, so elapsed times computed from them leave out the pause. For example, paused at tick
	/// 1000 and resumed at 4500 moves each start 3500 ms later.
	/// </summary>
	private void QCOM_ResumeElapsedTime()
	{
		uint pausedTime = Module1.GetTickCount() - QCOM_ElapsedTimePausedAt;

		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if (unit != null)
			{
				unit.loggingStats.startTime += pausedTime;
				unit.testingStats.startTime += pausedTime;
				unit.testingStats.startLoopTime += pausedTime;
			}
		}
	}

	//	-e / -ev / -ed / -et : record basic, verbose, detailed or test events
	//	-m / -mv / -md / -me / -mx : show basic, verbose, detailed, error or experiment messages
	//	-s : stack traces   -h : halt operations on errors   -x : experiments   -c : command line only
	private uint QCOM_ProcessCommandLineParameters()
	{
		string functionName = "QCOM_ProcessCommandLineParameters";
		// Element 0 is the program path, so the loop starts at 1.
		string[] parameters = Environment.GetCommandLineArgs();

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		// Switches only turn settings on, never off, and a repeated switch has no further effect.
		for (int i = 1; i < parameters.Length; i++)
		{
			// Matching ignores case, and every '/' becomes '-', so "/EV" and "-ev" both match;
			// "/e/v" becomes "-e-v" and is logged as unknown.
			switch (parameters[i].ToLower().Replace('/', '-'))
			{
				case "-e":  Module1.QCOM_EventLogBasicEnabled = true;        break;
				case "-ev": Module1.QCOM_EventLogVerboseEnabled = true;      break;
				case "-ed": Module1.QCOM_EventLogDetailedEnabled = true;     break;
				case "-et": Module1.QCOM_EventLogTestEnabled = true;         break;
				case "-m":  Module1.QCOM_BasicMessagesEnabled = true;        break;
				case "-mv": Module1.QCOM_VerboseMessagesEnabled = true;      break;
				case "-md": Module1.QCOM_DetailedMessagesEnabled = true;     break;
				case "-me": Module1.QCOM_ErrorMessagesEnabled = true;        break;
				case "-mx": Module1.QCOM_ExpMessagesEnabled = true;          break;
				case "-s":  Module1.QCOM_StackTracesEnabled = true;          break;
				case "-h":  Module1.QCOM_HaltOperationsOnErrors = true;      break;
				case "-x":  Module1.QCOM_ExperimentsEnabled = true;          break;
				case "-c":  Module1.QCOM_CommandLineOnly = true;             break;
				default:
					QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
						"    Unknown command-line parameter '{0}' ignored", parameters[i]);
					break;
			}
		}
		// Opens the event log once the switches are known, so a log level turned on here is
		// already in force for this first entry.
		QCOM_EstablishEventLog(functionName + " concluded");
		return 0;
	}

	/// <summary>
	/// Returns true only when the user confirms. Only then is the builder cleared and refilled with
	/// the chosen path, so after Cancel the caller's text is left as it was.
	/// </summary>
	private bool QCOM_PromptForSaveFile(string promptString, StringBuilder filePathBuilder, string defaultFilePath, uint fileType)
	{
		bool fileSelected = false;
		SaveFileDialog fileDialog = new SaveFileDialog();

		fileDialog.Title = promptString;
		fileDialog.InitialDirectory = Path.GetDirectoryName(defaultFilePath);
		fileDialog.FileName = Path.GetFileName(defaultFilePath);
		// fileType 1 offers .log, 2 .csv, 16 .png and 32 .pdf; any other value shows all files.
		switch (fileType)
		{
			case 1:  fileDialog.Filter = "Data log files (*.log)|*.log|All files (*.*)|*.*"; break;
			case 2:  fileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";      break;
			case 16: fileDialog.Filter = "PNG files (*.png)|*.png";       break;
			case 32: fileDialog.Filter = "PDF files (*.pdf)|*.pdf";       break;
			default: fileDialog.Filter = "All files (*.*)|*.*";           break;
		}
		// The elapsed-time clocks are held while the dialog is open, so the time the user spends
		// choosing is not counted in running logs or tests.
		QCOM_PauseElapsedTime();
		if (fileDialog.ShowDialog() == DialogResult.OK)
		{
			filePathBuilder.Clear();
			filePathBuilder.Append(fileDialog.FileName);
			fileSelected = true;
		}
		QCOM_ResumeElapsedTime();
		fileDialog.Dispose();
		return fileSelected;
	}

	//	the config file holds one "name = value" line a setting
	private void QCOM_RetrieveConfigData()
	{
		string functionName = "QCOM_RetrieveConfigData";
		UnitInfo unit = null;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		if (File.Exists(QCOM_GeneralInfo.configFilePath))
		{
			foreach (string line in File.ReadAllLines(QCOM_GeneralInfo.configFilePath))
			{
				int equalsAt = line.IndexOf('=');
				if (equalsAt < 0)
					continue;
				string name = line.Substring(0, equalsAt).Trim();
				string value = line.Substring(equalsAt + 1).Trim();
				uint number;
				// The TryParse result is not checked, which leaves number at 0 on failure; string
				// settings use value directly and do not depend on it.
				UInt32.TryParse(value, out number);
				bool on = (number != 0);
				switch (name)
				{
					// Only the bits in QCOM_CONFIG_GENERAL_FLAGS come from the file. For example,
					// flags 0x00001010 with a stored 2147483648 (0x80000000) become 0x80000010,
					// because the sound bit is cleared and the expert bit is set.
					case "GeneralFlags":            QCOM_GeneralInfo.flags = (QCOM_GeneralInfo.flags & ~QCOM_CONFIG_GENERAL_FLAGS) | (number & QCOM_CONFIG_GENERAL_FLAGS); break;
					// Running-state bits are stripped on load, as they are on save, so a log or
					// test that was running at exit does not appear to still be running.
					case "LogFlags":                QCOM_GeneralInfo.logFlags = number & ~QCOM_STATE_LOG_FLAGS;         break;
					case "TestFlags":               QCOM_GeneralInfo.testFlags = number & ~QCOM_STATE_TEST_FLAGS;       break;
					case "PersistentFlags":         QCOM_GeneralInfo.persistentFlags = number;              break;
					case "PersistentLogFlags":      QCOM_GeneralInfo.persistentLogFlags = number;           break;
					case "PersistentTestFlags":     QCOM_GeneralInfo.persistentTestFlags = number;          break;
					case "PersistentUnitFlags":     QCOM_GeneralInfo.persistentUnitFlags = number;          break;
					case "PersistentUnitLogFlags":  QCOM_GeneralInfo.persistentUnitLogFlags = number;       break;
					case "PersistentUnitLogDataPoints": QCOM_GeneralInfo.persistentUnitLogDataPoints = number; break;
					case "PersistentUnitTestFlags": QCOM_GeneralInfo.persistentUnitTestFlags = number;      break;
					case "PersistentUnitGraphingFlags": QCOM_GeneralInfo.persistentUnitGraphingFlags = number; break;
					case "EventLogBasic":           Module1.QCOM_EventLogBasicEnabled = on;                 break;
					case "EventLogVerbose":         Module1.QCOM_EventLogVerboseEnabled = on;               break;
					case "EventLogDetailed":        Module1.QCOM_EventLogDetailedEnabled = on;              break;
					case "EventLogTest":            Module1.QCOM_EventLogTestEnabled = on;                  break;
					case "BasicMessages":           Module1.QCOM_BasicMessagesEnabled = on;                 break;
					case "VerboseMessages":         Module1.QCOM_VerboseMessagesEnabled = on;               break;
					case "DetailedMessages":        Module1.QCOM_DetailedMessagesEnabled = on;              break;
					case "ErrorMessages":           Module1.QCOM_ErrorMessagesEnabled = on;                 break;
					case "ExpMessages":             Module1.QCOM_ExpMessagesEnabled = on;                   break;
					case "StackTraces":             Module1.QCOM_StackTracesEnabled = on;                   break;
					case "Experiments":             Module1.QCOM_ExperimentsEnabled = on;                   break;
					case "ExperimentNumber":        Module1.QCOM_CurrentExperimentNumber = number;          break;
					case "HaltOperationsOnErrors":  Module1.QCOM_HaltOperationsOnErrors = on;               break;
					case "SendEmailErrorMessages":  Module1.QCOM_SendEmailErrorMessagesEnabled = on;        break;
					case "SendTextErrorMessages":   Module1.QCOM_SendTextErrorMessagesEnabled = on;         break;
					case "ProgramInterval":         Module1.QCOM_ProgramIntervalEnabled = on;               break;
					case "Precision":               Module1.QCOM_CurrentPrecision = number;                 break;
					case "SamplingInterval":        Module1.QCOM_CurrentSamplingInterval = number;          break;
					case "IntervalUnits":           Module1.QCOM_CurrentIntervalUnitsOffset = number;       break;
					case "TestLoopCount":           Module1.QCOM_TestLoopCount = number;                    break;
					case "AlternatePressureUnits":  Module1.QCOM_AlternatePressureUnits = (int) number;     break;
					case "AlternateTemperatureUnits": Module1.QCOM_AlternateTemperatureUnits = (int) number; break;
					case "EmailAddress":            QCOM_GeneralInfo.emailAddress = value;                  break;
					case "EmailMessageToAddress":   QCOM_GeneralInfo.emailMessageToAddress = value;         break;
					case "EmailMessageCCAddress":   QCOM_GeneralInfo.emailMessageCCAddress = value;         break;
					case "TextMessageToNumber":     QCOM_GeneralInfo.textMessageToNumber = value;           break;
					case "TextMessageCCNumber":     QCOM_GeneralInfo.textMessageCCNumber = value;           break;
					// A "Module" line selects the loaded unit whose serial number matches, so the
					// lines that follow apply to that module whichever index it was scanned at. An
					// unmatched serial sets unit to null, and its lines are then skipped.
					case "Module":
						unit = null;
						for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
						{
							if ((QCOM_UnitInfoArray[unitNumber] != null) && (QCOM_UnitInfoArray[unitNumber].moduleSerialNumber == value))
								unit = QCOM_UnitInfoArray[unitNumber];
						}
						break;
				}
				// Unit lines count only after a matching Module line, so unit lines before any
				// Module line are ignored.
				if (unit != null)
				{
					switch (name)
					{
						case "UnitFlags":           unit.flags = (unit.flags & ~QCOM_CONFIG_UNIT_FLAGS) | (number & QCOM_CONFIG_UNIT_FLAGS); break;
						case "UnitLogFlags":        unit.dataLogFlags = number & ~QCOM_STATE_LOG_FLAGS;     break;
						case "UnitLogDataPoints":   unit.dataLogPoints = number;                            break;
						case "UnitTestFlags":       unit.testFlags = number & ~QCOM_STATE_UNIT_TEST_FLAGS;  break;
						case "UnitTestSuites":      unit.testSuites = number;                               break;
						case "UnitGraphingFlags":   unit.graphingFlags = number;                            break;
						case "DataLogFilePath":     unit.dataLogFilePath = QCOM_ReadFilePathFromLine(line, "= ");     break;
						case "TestResultsFilePath": unit.testResultsFilePath = QCOM_ReadFilePathFromLine(line, "= "); break;
						case "CoefficientFilePath": unit.coefficientFilePath = QCOM_ReadFilePathFromLine(line, "= "); break;
					}
				}
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    Config data read from {0}", QCOM_GeneralInfo.configFilePath);
		}
		// Persistent flags are ORed in after the file is read, and also when no file exists. Bits
		// saved as persistent are therefore set every run, whatever the ordinary flag lines held.
		QCOM_GeneralInfo.flags |= QCOM_GeneralInfo.persistentFlags;
		QCOM_GeneralInfo.logFlags |= QCOM_GeneralInfo.persistentLogFlags;
		QCOM_GeneralInfo.testFlags |= QCOM_GeneralInfo.persistentTestFlags;
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			unit = QCOM_UnitInfoArray[unitNumber];
			if (unit != null)
			{
				unit.flags |= QCOM_GeneralInfo.persistentUnitFlags;
				unit.dataLogFlags |= QCOM_GeneralInfo.persistentUnitLogFlags;
				unit.dataLogPoints |= QCOM_GeneralInfo.persistentUnitLogDataPoints;
				unit.testFlags |= QCOM_GeneralInfo.persistentUnitTestFlags;
				unit.graphingFlags |= QCOM_GeneralInfo.persistentUnitGraphingFlags;
			}
		}
		// Opens or appends to the event log, which takes into account any log levels the file has
		// just turned on.
		QCOM_EstablishEventLog(functionName + " concluded");
	}

	/// <summary>
	/// Either deletes the config file, writes it, or leaves it alone when bit 0x04000000 is set.
	/// Each setting is written as "Name = value" in decimal, which is the form
	/// QCOM_RetrieveConfigData parses.
	/// </summary>
	private void QCOM_SaveConfigData()
	{
		string functionName = "QCOM_SaveConfigData";
		StringBuilder config = new StringBuilder();

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		// Deleting comes first, so with both bits set the file is removed rather than left
		// unchanged.
		if ((QCOM_GeneralInfo.flags & 0x08000000) != 0)
		{
			File.Delete(QCOM_GeneralInfo.configFilePath);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"    Config file {0} deleted", QCOM_GeneralInfo.configFilePath);
		}
		else if ((QCOM_GeneralInfo.flags & 0x04000000) == 0)
		{
			// Only the configurable general bits are written, and log and test flags lose their
			// running-state bits, the same masks used on load.
			config.AppendLine("GeneralFlags = " + (QCOM_GeneralInfo.flags & QCOM_CONFIG_GENERAL_FLAGS));
			config.AppendLine("LogFlags = " + (QCOM_GeneralInfo.logFlags & ~QCOM_STATE_LOG_FLAGS));
			config.AppendLine("TestFlags = " + (QCOM_GeneralInfo.testFlags & ~QCOM_STATE_TEST_FLAGS));
			config.AppendLine("PersistentFlags = " + QCOM_GeneralInfo.persistentFlags);
			config.AppendLine("PersistentLogFlags = " + QCOM_GeneralInfo.persistentLogFlags);
			config.AppendLine("PersistentTestFlags = " + QCOM_GeneralInfo.persistentTestFlags);
			config.AppendLine("PersistentUnitFlags = " + QCOM_GeneralInfo.persistentUnitFlags);
			config.AppendLine("PersistentUnitLogFlags = " + QCOM_GeneralInfo.persistentUnitLogFlags);
			config.AppendLine("PersistentUnitLogDataPoints = " + QCOM_GeneralInfo.persistentUnitLogDataPoints);
			config.AppendLine("PersistentUnitTestFlags = " + QCOM_GeneralInfo.persistentUnitTestFlags);
			config.AppendLine("PersistentUnitGraphingFlags = " + QCOM_GeneralInfo.persistentUnitGraphingFlags);
			config.AppendLine("EventLogBasic = " + (Module1.QCOM_EventLogBasicEnabled ? 1 : 0));
			config.AppendLine("EventLogVerbose = " + (Module1.QCOM_EventLogVerboseEnabled ? 1 : 0));
			config.AppendLine("EventLogDetailed = " + (Module1.QCOM_EventLogDetailedEnabled ? 1 : 0));
			config.AppendLine("EventLogTest = " + (Module1.QCOM_EventLogTestEnabled ? 1 : 0));
			config.AppendLine("BasicMessages = " + (Module1.QCOM_BasicMessagesEnabled ? 1 : 0));
			config.AppendLine("VerboseMessages = " + (Module1.QCOM_VerboseMessagesEnabled ? 1 : 0));
			config.AppendLine("DetailedMessages = " + (Module1.QCOM_DetailedMessagesEnabled ? 1 : 0));
			config.AppendLine("ErrorMessages = " + (Module1.QCOM_ErrorMessagesEnabled ? 1 : 0));
			config.AppendLine("ExpMessages = " + (Module1.QCOM_ExpMessagesEnabled ? 1 : 0));
			config.AppendLine("StackTraces = " + (Module1.QCOM_StackTracesEnabled ? 1 : 0));
			config.AppendLine("Experiments = " + (Module1.QCOM_ExperimentsEnabled ? 1 : 0));
			config.AppendLine("ExperimentNumber = " + Module1.QCOM_CurrentExperimentNumber);
			config.AppendLine("HaltOperationsOnErrors = " + (Module1.QCOM_HaltOperationsOnErrors ? 1 : 0));
			config.AppendLine("SendEmailErrorMessages = " + (Module1.QCOM_SendEmailErrorMessagesEnabled ? 1 : 0));
			config.AppendLine("SendTextErrorMessages = " + (Module1.QCOM_SendTextErrorMessagesEnabled ? 1 : 0));
			config.AppendLine("ProgramInterval = " + (Module1.QCOM_ProgramIntervalEnabled ? 1 : 0));
			config.AppendLine("Precision = " + Module1.QCOM_CurrentPrecision);
			config.AppendLine("SamplingInterval = " + Module1.QCOM_CurrentSamplingInterval);
			config.AppendLine("IntervalUnits = " + Module1.QCOM_CurrentIntervalUnitsOffset);
			config.AppendLine("TestLoopCount = " + Module1.QCOM_TestLoopCount);
			config.AppendLine("AlternatePressureUnits = " + Module1.QCOM_AlternatePressureUnits);
			config.AppendLine("AlternateTemperatureUnits = " + Module1.QCOM_AlternateTemperatureUnits);
			config.AppendLine("EmailAddress = " + QCOM_GeneralInfo.emailAddress);
			config.AppendLine("EmailMessageToAddress = " + QCOM_GeneralInfo.emailMessageToAddress);
			config.AppendLine("EmailMessageCCAddress = " + QCOM_GeneralInfo.emailMessageCCAddress);
			config.AppendLine("TextMessageToNumber = " + QCOM_GeneralInfo.textMessageToNumber);
			config.AppendLine("TextMessageCCNumber = " + QCOM_GeneralInfo.textMessageCCNumber);
			// One block per existing unit, each headed by its serial number, which on load finds
			// the module again even if it is scanned at a different index.
			for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
			{
				UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
				if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
				{
					config.AppendLine("Module = " + unit.moduleSerialNumber);
					config.AppendLine("UnitFlags = " + (unit.flags & QCOM_CONFIG_UNIT_FLAGS));
					config.AppendLine("UnitLogFlags = " + (unit.dataLogFlags & ~QCOM_STATE_LOG_FLAGS));
					config.AppendLine("UnitLogDataPoints = " + unit.dataLogPoints);
					config.AppendLine("UnitTestFlags = " + (unit.testFlags & ~QCOM_STATE_UNIT_TEST_FLAGS));
					config.AppendLine("UnitTestSuites = " + unit.testSuites);
					config.AppendLine("UnitGraphingFlags = " + unit.graphingFlags);
					// Empty paths are written as "None" so the line still has a value after "= ".
					config.AppendLine("DataLogFilePath = " + (String.IsNullOrEmpty(unit.dataLogFilePath) ? "None" : unit.dataLogFilePath));
					config.AppendLine("TestResultsFilePath = " + (String.IsNullOrEmpty(unit.testResultsFilePath) ? "None" : unit.testResultsFilePath));
					config.AppendLine("CoefficientFilePath = " + (String.IsNullOrEmpty(unit.coefficientFilePath) ? "None" : unit.coefficientFilePath));
				}
			}
			// The folder is created first because WriteAllText does not create missing folders;
			// the write replaces any earlier file in full.
			Directory.CreateDirectory(QCOM_GeneralInfo.generalUsePath);
			File.WriteAllText(QCOM_GeneralInfo.configFilePath, config.ToString());
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    Config data saved to {0}", QCOM_GeneralInfo.configFilePath);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	/// <summary>
	/// Opens every module the driver reports, up to QCOM_MAX_UNIT_NUM, and builds a UnitInfo for
	/// each with empty log buffers and default flags. Successful identity queries add flag bits and
	/// counts, and each scanned unit sets its bit in both unit bitmaps.
	/// </summary>
	private void QCOM_ScanForDevices()
	{
		string functionName = "QCOM_ScanForDevices";
		uint powerState;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		// With 5 modules reported and a maximum of 4, only indices 0 to 3 are opened.
		Module1.QCOM_CurrentNumberOfUnits = Math.Min(Module1.QD_GetNumberOfModules(), QCOM_MAX_UNIT_NUM);
		QCOM_GeneralInfo.numberOfUnits = Module1.QCOM_CurrentNumberOfUnits;
		QCOM_GeneralInfo.numberOfTransducers = 0;
		QCOM_GeneralInfo.validUnitBitMap = 0;
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = new UnitInfo();
			unit.unitNumber = unitNumber;
			unit.physicalUnitNumber = unitNumber;
			unit.unitHandle = Module1.QD_OpenModuleByIndex(unitNumber);
			// Each ID array holds four ints; for the firmware ID, the first two are shown as
			// characters and the last two as a version.
			unit.firmwareID = new int[4];
			unit.transducerChipID = new int[4];
			unit.loggingStats = new LoggingStatsInfo();
			unit.testingStats = new TestingStatsInfo();
			unit.dataLogSize = 1000000;
			unit.dataLog = new StringBuilder();
			unit.dataLogLine = new StringBuilder();
			unit.dataLogDisplay = new StringBuilder();
			unit.dataLogFlags = QCOM_GeneralInfo.logFlags;
			unit.dataLogPoints = QCOM_LOG_DEFAULT_POINTS;
			unit.testSummaryResultsLogSize = 1000000;
			unit.testSummaryResultsLog = new StringBuilder();
			unit.testDetailedResultsLogSize = 1000000;
			unit.testDetailedResultsLog = new StringBuilder();
			// Every scanned unit starts with bits 0x00000001 and 0x00000800, so
			// QCOM_UpdateGlobalObjects, which skips units without bit 0x00000001, includes every
			// unit made here.
			unit.flags = 0x00000001 | 0x00000800;
			if (Module1.QD_GetModuleSerialNumber(unit.unitHandle, out unit.moduleSerialNumber) == 0)
			{
				unit.flags |= 0x00000004 | 0x00000200;
				unit.unitDescriptionString = "QCOM Module " + unit.moduleSerialNumber;
			}
			if (Module1.QD_GetFirmwareID(unit.unitHandle, unit.firmwareID) == 0)
			{
				// For example, the IDs 65, 66, 1, 5 give "AB 1.05", since the minor number is
				// padded to two digits.
				unit.firmwareString = String.Format("{0}{1} {2:D}.{3:D2}", (char) unit.firmwareID[0], (char) unit.firmwareID[1], unit.firmwareID[2], unit.firmwareID[3]);
			}
			if (Module1.QD_GetTransducerIdentity(unit.unitHandle, out unit.transducerSerialNumber, out unit.transducerPartNumber, out unit.transducerType) == 0)
			{
				unit.flags |= 0x00000008 | 0x00000400;
				QCOM_GeneralInfo.numberOfTransducers++;
			}
			// The power bit is set only when the query succeeds and reports a non-zero state; a
			// failed query leaves it clear.
			if ((Module1.QD_GetTransducerPowerState(unit.unitHandle, out powerState) == 0) && (powerState != 0))
			{
				unit.flags |= 0x80000000;
			}
			QCOM_UnitInfoArray[unitNumber] = unit;
			// The bit for unit n is 1 << n, so three units give a map of 7 (binary 111).
			QCOM_GeneralInfo.validUnitBitMap |= (1u << (int) unitNumber);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"    Unit {0:D} : module {1} with transducer {2}", unitNumber, unit.moduleSerialNumber, unit.transducerSerialNumber);
		}
		// Every scanned unit starts out ready.
		QCOM_GeneralInfo.readyUnitBitMap = QCOM_GeneralInfo.validUnitBitMap;
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded, {1:D} unit{2} found",
			functionName, Module1.QCOM_CurrentNumberOfUnits, (Module1.QCOM_CurrentNumberOfUnits == 1) ? "" : "s");
	}

	//	the build number counts the days from 1 January 2000 to the day QCOM.exe was built
	private void QCOM_SetBuildNumber()
	{
		// Days counts whole days only, so an executable last written ten days and five hours after
		// the reference day gets build number 10.
		Module1.QCOM_BuildNumber = (uint) (File.GetLastWriteTime(Application.ExecutablePath) - new DateTime(2000, 1, 1)).Days;
	}

	/// <summary>
	/// Clears bit 0x00000010 before anything else, then stops sampling on each unit that has bit
	/// 0x10000000 set, and finalizes last with the closing entry.
	/// </summary>
	private void QCOM_ShutDownSoftware()
	{
		string functionName = "QCOM_ShutDownSoftware";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		QCOM_GeneralInfo.flags &= ~0x00000010u;
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & 0x10000000) != 0))
			{
				QCOM_StopSamplingUnit(unit);
			}
		}
		QCOM_Finalize(functionName + " concluded");
	}

	/// <summary>
	/// Width in pixels of the text drawn in the form's current font.
	/// </summary>
	private uint QCOM_StringWidth(string text)
	{
		return (uint) TextRenderer.MeasureText(text, Font).Width;
	}

	//	Functions > Refresh : brings the displays up to date with the hardware
	private void QCOM_ToolStripRefreshDropDownClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Refresh function drop-down button clicked");
		QCOM_UpdateGlobalObjectsPerFlags();
		QCOM_UpdateAllReadouts();
	}

	/// <summary>
	/// Flips bit 0x80000000. QCOM_UpdateGlobalObjectsPerFlags then shows or hides the Expert tab
	/// and the expert-only buttons to match.
	/// </summary>
	private void QCOM_ToggleExpertMode()
	{
		string functionName = "QCOM_ToggleExpertMode";

		QCOM_GeneralInfo.flags ^= 0x80000000;
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"{0} : Expert Mode {1}", functionName, ((QCOM_GeneralInfo.flags & 0x80000000) != 0) ? "enabled" : "disabled");
		QCOM_UpdateGlobalObjectsPerFlags();
	}

	/// <summary>
	/// After the general flag is flipped, each existing unit's flag is set to match it, not
	/// flipped. Units that differed before therefore all end up the same, and each unit's controls
	/// are redrawn.
	/// </summary>
	private void QCOM_ToggleGeneralFlagThenSetUnitFlags(uint generalFlag, uint unitFlag)
	{
		QCOM_GeneralInfo.flags ^= generalFlag;
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
			{
				if ((QCOM_GeneralInfo.flags & generalFlag) != 0)
					unit.flags |= unitFlag;
				else
					unit.flags &= ~unitFlag;
				QCOM_UpdateGlobalUnitObjectsPerFlags(unit);
			}
		}
	}

	//	whether every valid unit has the unit flag in its flags (flagWord 0), its data log flags (1) or its test flags (2)
	private bool QCOM_EveryUnitHasFlag(uint flagWord, uint unitFlag)
	{
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
			{
				uint unitFlags = (flagWord == 2) ? unit.testFlags : (flagWord == 1) ? unit.dataLogFlags : unit.flags;
				if ((unitFlags & unitFlag) == 0)
					return false;
			}
		}
		return true;
	}

	//	the general flag is set when every unit has the unit flag
	private void QCOM_ToggleUnitFlagThenSetGeneralFlag(UnitInfo unit, uint generalFlag, uint unitFlag)
	{
		unit.flags ^= unitFlag;
		if (QCOM_EveryUnitHasFlag(0, unitFlag))
			QCOM_GeneralInfo.flags |= generalFlag;
		else
			QCOM_GeneralInfo.flags &= ~generalFlag;
		QCOM_UpdateGlobalObjectsPerFlags();
	}

	//	reflects the sampling, logging, testing and sending states in the buttons and labels
	private void QCOM_UpdateGlobalObjects(uint objectFlags)
	{
		bool sampling = ((QCOM_GeneralInfo.flags & 0x00000040) != 0);
		bool logging = ((QCOM_GeneralInfo.logFlags & 0x00000002) != 0);
		bool testing = ((QCOM_GeneralInfo.testFlags & 0x00000100) != 0);
		bool sending = false;

		// Runs on every redraw, so the program timer always follows
		// Module1.QCOM_ProgramIntervalEnabled, however it was changed.
		programTimer.Enabled = Module1.QCOM_ProgramIntervalEnabled;
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			// Units without bit 0x00000001 add nothing to the totals and keep their buttons as
			// they were.
			if ((unit == null) || ((unit.flags & 0x00000001) == 0))
				continue;
			sampling |= ((unit.flags & 0x10000000) != 0);
			logging |= ((unit.dataLogFlags & 0x00000002) != 0);
			testing |= ((unit.testFlags & 0x00000002) != 0);
			sending |= ((unit.flags & 0x20000000) != 0);
			if ((objectFlags & 0x00010000) != 0)
			{
				readoutStartStopSamplingButtonArray[unitNumber].Text = ((unit.flags & 0x10000000) != 0) ? "Stop Sampling" : "Start Sampling";
				readoutStartStopLoggingButtonArray[unitNumber].Text = ((unit.dataLogFlags & 0x00000002) != 0) ? "Stop Logging" : "Start Logging";
				// The graphing buttons copy the readout captions so that both views always offer
				// the same action.
				graphingStartStopSamplingButtonArray[unitNumber].Text = readoutStartStopSamplingButtonArray[unitNumber].Text;
				graphingStartStopLoggingButtonArray[unitNumber].Text = readoutStartStopLoggingButtonArray[unitNumber].Text;
				testingStartStopButtonArray[unitNumber].Text = ((unit.testFlags & 0x00000002) != 0) ? "Stop Tests" : "Start Tests";
				QCOM_ReadoutReflectUnitFlags(unit);
			}
		}
		if ((objectFlags & 0x00000001) != 0)
		{
			homeSamplingStatusButton.BackgroundImage = sampling ? yellowLEDOnImage : yellowLEDOffImage;
			homeSamplingStatusLabel.Text = sampling ? "Sampling" : "Idle";
			readoutStartStopAllSamplingButton.Text = sampling ? "Stop All Sampling" : "Start All Sampling";
			QCOM_ReadoutReflectSamplingInterval();
		}
		if ((objectFlags & 0x00000002) != 0)
		{
			homeLoggingStatusButton.BackgroundImage = logging ? yellowLEDOnImage : yellowLEDOffImage;
			homeLoggingStatusLabel.Text = logging ? "Logging" : "Not Logging";
			readoutStartStopAllLoggingButton.Text = logging ? "Stop All Logging" : "Start All Logging";
		}
		if ((objectFlags & 0x00000004) != 0)
		{
			homeTestingStatusButton.BackgroundImage = testing ? yellowLEDOnImage : yellowLEDOffImage;
			homeTestingStatusLabel.Text = testing ? "Testing" : "Not Testing";
			testingStartStopAllButton.Text = testing ? "Stop All Tests" : "Start All Tests";
		}
		if ((objectFlags & 0x00000008) != 0)
		{
			homeSendingStatusButton.BackgroundImage = sending ? yellowLEDOnImage : yellowLEDOffImage;
			homeSendingStatusLabel.Text = sending ? "Sending" : "Not Sending";
		}
	}

	//	reflects the general and unit flags in the menus, checks and tab pages
	private void QCOM_UpdateGlobalObjectsPerFlags()
	{
		bool expertMode = ((QCOM_GeneralInfo.flags & 0x80000000) != 0);

		configFileTSButton.Text = ((QCOM_GeneralInfo.flags & 0x04000000) != 0) ? "Save Config File on Exit" : "Don't Save Config File on Exit";
		saveLogFilesOnExitTSButton.Text = ((QCOM_GeneralInfo.logFlags & 0x10000000) != 0) ? "Save Unsaved Log Files on Exit" : "Don't Save Unsaved Log Files on Exit";
		expertFunctionTSButton.Text = expertMode ? "Disable Expert Mode" : "Enable Expert Mode";
		advancedTSDDButton.Visible = expertMode;
		homeSendingStatusButton.Visible = expertMode;
		homeSendingStatusLabel.Visible = expertMode;
		// The Tag check lets this run before QCOM_ConstructHomeTabPages has built the tab control.
		// The Contains checks prevent adding the Expert page twice or removing it when it is
		// absent.
		if ((homeTabControl != null) && (homeTabControl.Tag is TabPage))
		{
			TabPage expertTabPage = (TabPage) homeTabControl.Tag;
			if (expertMode && !homeTabControl.TabPages.Contains(expertTabPage))
				QCOM_TabPageAddDelegate(homeTabControl, expertTabPage);
			if (!expertMode && homeTabControl.TabPages.Contains(expertTabPage))
				QCOM_TabPageRemoveDelegate(homeTabControl, expertTabPage);
		}
		miscDontSaveConfigCheck.Checked = ((QCOM_GeneralInfo.flags & 0x04000000) != 0);
		QCOM_UpdateMessageChecks();
		QCOM_UpdateDeleteLogFilesDropDown();
		QCOM_ReadoutReflectGeneralFlags();
		// Redraws the status buttons and labels last, after all flag-driven menus and checks are
		// set.
		QCOM_UpdateGlobalObjects((uint) DisplayButtonState.UPDATE_TO_ENABLE);
	}
}
