/*
 * Starts the whole program, on the form and from the command line, and checks what it leaves
 * behind in a temporary config folder: readout tabs, the event log, the saved config file and
 * settings carried over to the next start. Form tests call private handlers through QCOM_Access
 * and then close the form. The command-line tests run the built executable as a child process and
 * point it at the same folder through environment variables. EventLogText is read after a close
 * because the shutdown entries are written then.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class QCOM_StartTests : IDisposable
{
	readonly string configHome = Path.Combine(Path.GetTempPath(), "QCOM-Tests-" + Guid.NewGuid().ToString("N"));

	string EventLogText()
	{
		// Every event log file in the log folder is joined into one string, so a check passes
		// whichever file holds the line.
		string logs = Path.Combine(configHome, "Lorvarix", "QCOM", "QLog");
		return String.Concat(Directory.GetFiles(logs, "QCOM-EventLog-*.log").Select(File.ReadAllText));
	}

	[Fact]
	public void StartOnTwoModulesShowsAReadoutTabForEachAndRecordsTheEventLog()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001,QM1002", configHome);

		TabControl readoutTabs = QCOM_Access.Field<TabControl>(gui, "readoutTabControl");
		Assert.Equal(new[] { "QM1001", "QM1002" }, readoutTabs.TabPages.Cast<TabPage>().Select(page => page.Text));

		//	a close that a box's validation cancels leaves the program running
		TextBox intervalBox = QCOM_Access.Field<TextBox>(gui, "readoutSamplingIntervalBox");
		// Cancelling validation on the focused box makes the first Close cancel, because the form
		// validates focused controls before it closes.
		CancelEventHandler invalid = (sender, evt) => { evt.Cancel = true; };
		intervalBox.Validating += invalid;
		intervalBox.Focus();
		gui.Close();
		// The one-second timer still running and no shutdown entry in the log show that the
		// cancelled close left the program running.
		Assert.True(QCOM_Access.Field<Timer>(gui, "oneSecondTimer").Enabled);
		Assert.DoesNotContain("QCOM_ShutDownSoftware", EventLogText());
		intervalBox.Validating -= invalid;
		// With the handler removed, the second Close goes through, and the log holds both the scan
		// of two units and the shutdown.
		gui.Close();
		string log = EventLogText();
		Assert.Contains("QCOM_ScanForDevices concluded, 2 units found", log);
		Assert.Contains("QCOM_ShutDownSoftware concluded", log);
	}

	[Fact]
	public void ExpertModeChosenBeforeExitIsBackAfterTheNextStart()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		Assert.Equal(0u, QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").flags & 0x80000000);
		// The click is followed by a close, so the second start in the same config folder shows
		// whether the choice was saved.
		QCOM_Access.Call(gui, "QCOM_ToolStripExpertModeDropDownClicked", null, EventArgs.Empty);
		gui.Close();

		gui = QCOM_Access.Started("QM1001", configHome);
		Assert.Contains("Expert", QCOM_Access.Field<TabControl>(gui, "homeTabControl").TabPages.Cast<TabPage>().Select(page => page.Text));
		gui.Close();
	}

	[Fact]
	public void ConfigFileIsNotSavedWhenDontSaveIsChosen()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		QCOM_Access.Call(gui, "QCOM_ConfigFileSaveDontSaveAreaClicked", null, EventArgs.Empty);
		gui.Close();

		// After Don't Save is chosen, closing must not create the config file in this fresh
		// folder.
		Assert.False(File.Exists(Path.Combine(configHome, "Lorvarix", "QCOM", "QCOM-Config.txt")));
	}

	[Fact]
	public void DeletingTheEventLogFilesKeepsTheCurrentOne()
	{
		QCOM_GUIClass gui = QCOM_Access.Started("QM1001", configHome);
		QCOM_Access.Call(gui, "QCOM_ToggleExpertMode");
		string logs = Path.Combine(configHome, "Lorvarix", "QCOM", "QLog");
		// An extra log file with another name is written next to the current one, so the delete
		// has a file to remove.
		File.WriteAllText(Path.Combine(logs, "QCOM-EventLog-000101-000000.log"), "an earlier event log");

		QCOM_Access.Call(gui, "QCOM_ToolStripDeleteAllEventLogFilesDropDownClicked", null, EventArgs.Empty);

		// Only the current log, at eventLogPath, may be left after the delete.
		Assert.Equal(new[] { QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").eventLogPath }, Directory.GetFiles(logs, "QCOM-EventLog-*.log"));
		gui.Close();
	}

	int RunCommandLine(string switches)
	{
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QCOM.exe") + "\" " + switches);
		// Shell execution has to be off so that standard error can be redirected and the
		// environment variables passed on.
		start.UseShellExecute = false;
		start.RedirectStandardError = true;
		start.EnvironmentVariables["XDG_CONFIG_HOME"] = configHome;
		// The child process gets this test's config folder and the module list "QM1001" only
		// through these variables.
		start.EnvironmentVariables["QCOM_STUB_MODULES"] = "QM1001";
		Process qcom = Process.Start(start);
		// Standard error is read to the end before waiting, because a child that fills the pipe
		// would otherwise block and WaitForExit would never return.
		qcom.StandardError.ReadToEnd();
		qcom.WaitForExit();
		return qcom.ExitCode;
	}

	[Fact]
	public void CommandLineOnlyStartPerformsItsTasksAndExitsWithZero()
	{
		Assert.Equal(0, RunCommandLine("-c"));
		Assert.Contains("QCOM_PerformCommandLineTasks concluded", EventLogText());
	}

	[Fact]
	public void ACommandLineSwitchHoldsOverTheConfigFile()
	{
		string configFile = Path.Combine(configHome, "Lorvarix", "QCOM", "QCOM-Config.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(configFile));
		// The file starts with Experiments set to 0, so a 1 after the run can only come from the
		// -x switch being saved.
		File.WriteAllText(configFile, "Experiments = 0\n");

		RunCommandLine("-c -x");
		Assert.Contains("Experiments = 1", File.ReadAllLines(configFile));
	}

	public void Dispose()
	{
		Directory.Delete(configHome, true);
	}
}
