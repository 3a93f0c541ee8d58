using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: start, home window, status line, config file, shut-down
public partial class QCOM_GUIClass : Form
{
	private void QCOM_CaptureCommandLine()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ConcludeErrorLog(string finalErrorEntry)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ConcludeEventLog(string finalEventEntry)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ConfigFileSaveDontSaveAreaClicked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ConstructHomeTabPages()
	{
		throw new NotImplementedException();
	}

	private uint QCOM_EnsureMinimumEnvironment()
	{
		throw new NotImplementedException();
	}

	private void QCOM_EstablishErrorLog()
	{
		throw new NotImplementedException();
	}

	private void QCOM_EstablishEventLog(string firstEventEntry)
	{
		throw new NotImplementedException();
	}

	private void QCOM_FreeGeneralElements()
	{
		throw new NotImplementedException();
	}

	private void QCOM_GetWindowsVersion()
	{
		throw new NotImplementedException();
	}

	private void QCOM_HomeClosingWindow(object sender, FormClosingEventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_InitializeGUIComponents()
	{
		throw new NotImplementedException();
	}

	private void QCOM_InitializeProgramComponents()
	{
		throw new NotImplementedException();
	}

	private void QCOM_InitializeUserInterface()
	{
		throw new NotImplementedException();
	}

	private void QCOM_InstallStatusStrip()
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscDeleteConfigChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MiscEnableSoundsChecked(object sender, EventArgs evt)
	{
		throw new NotImplementedException();
	}

	private void QCOM_PauseElapsedTime()
	{
		throw new NotImplementedException();
	}

	private uint QCOM_ProcessCommandLineParameters()
	{
		throw new NotImplementedException();
	}

	private bool QCOM_PromptForSaveFile(string promptString, StringBuilder filePathBuilder, string defaultFilePath, uint fileType)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ResumeElapsedTime()
	{
		throw new NotImplementedException();
	}

	private void QCOM_RetrieveConfigData()
	{
		throw new NotImplementedException();
	}

	private void QCOM_SaveConfigData()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ScanForDevices()
	{
		throw new NotImplementedException();
	}

	private void QCOM_SetBuildNumber()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ShutDownSoftware()
	{
		throw new NotImplementedException();
	}

	private uint QCOM_StringWidth(string text)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ToggleExpertMode()
	{
		throw new NotImplementedException();
	}

	private void QCOM_ToggleGeneralFlagThenSetUnitFlags(uint generalFlag, uint unitFlag)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ToggleUnitFlagThenSetGeneralFlag(UnitInfo unit, uint unitFlag, uint generalFlag)
	{
		throw new NotImplementedException();
	}

	private void QCOM_UpdateGlobalObjects(uint objectFlags)
	{
		throw new NotImplementedException();
	}

	private void QCOM_UpdateGlobalObjectsPerFlags()
	{
		throw new NotImplementedException();
	}
}
