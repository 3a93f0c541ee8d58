/*
 * Fits file paths and other text into a given measured width, loads the form's images and sounds
 * from the startup folder, and handles the "Log All" controls that act on every unit at once. Both
 * width limiters measure with QCOM_StringWidth and first subtract a fixed reserve from the width
 * they are given. Loading runs only outside command-line-only mode; each missing file is recorded
 * as an event and its field is left unassigned. The checkbox handlers toggle a general log flag
 * through QCOM_ToggleGeneralLogFlagThenSetUnitFlags and then report the state read back from
 * QCOM_GeneralInfo.logFlags, so the toggle must come before the report. The logging window is
 * hidden rather than closed, so the display handler can show the same instance again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form
{
	/// <summary>
	/// Returns the path unchanged when it is null, empty, already fits, or maximumWidth is no
	/// larger than the reserve. Otherwise it prefixes "..." and drops leading folders, then single
	/// characters, until the text after the dots fits. Example: "C:/a/b/file.txt" that is too wide
	/// becomes ".../a/b/file.txt", then ".../b/file.txt", then ".../file.txt", then "...file.txt".
	/// After that it loses one character at a time from the front. Only '/' counts as a separator,
	/// so a path with backslashes is trimmed character by character.
	/// </summary>
	private string QCOM_LimitFilePathStringWidth(string filePath, uint maximumWidth)
	{
		// The measured text must fit in maximumWidth minus 28, or minus 38 on a 64-bit operating
		// system.
		uint reservedWidth = 28u;
		if (Environment.Is64BitOperatingSystem)
		{
			reservedWidth = 38u;
		}
		if (!string.IsNullOrEmpty(filePath) && maximumWidth > reservedWidth)
		{
			maximumWidth -= reservedWidth;
			if (QCOM_StringWidth(filePath) > maximumWidth)
			{
				// Indices 0 to 2 now hold the dots, so every removal below starts at index 3, and
				// each width test measures Substring(3), leaving the dots out.
				filePath = filePath.PadLeft(filePath.Length + 3, '.');
				if (QCOM_StringWidth(filePath.Substring(3)) > maximumWidth)
				{
					do
					{
						if (filePath.Contains("/"))
						{
							// The text after the dots already starts with a slash, so the next
							// whole folder name and its trailing slash are removed, keeping the
							// leading slash.
							if (filePath[3] == '/')
							{
								if (filePath.Substring(4).Contains("/"))
								{
									filePath = filePath.Remove(4, filePath.Substring(4).IndexOf('/') + 1);
								}
								else
								{
									// The last folder is gone; dropping the lone slash leaves the
									// bare file name after the dots.
									filePath = filePath.Remove(3, 1);
								}
							}
							else if (filePath.IndexOf('/') > 3)
							{
								// Removes the text between the dots and the first slash, such as a
								// drive name, so the remainder starts with '/'.
								filePath = filePath.Remove(3, filePath.IndexOf('/') - 3);
							}
							else
							{
								filePath = filePath.Remove(3, 1);
							}
						}
						else if (QCOM_StringWidth(filePath.Substring(3)) > maximumWidth)
						{
							do
							{
								filePath = filePath.Remove(3, 1);
							}
							while (QCOM_StringWidth(filePath.Substring(3)) > maximumWidth);
						}
					}
					while (!(QCOM_StringWidth(filePath.Substring(3)) <= maximumWidth));
				}
			}
		}
		return filePath;
	}

	/// <summary>
	/// Removes characters one at a time until the text fits in maximumWidth minus 26. With
	/// truncateString set it cuts from the end; otherwise it cuts from the start. No ellipsis is
	/// added. Empty or null text, or a width of 26 or less, is returned unchanged.
	/// </summary>
	private string QCOM_LimitStringWidth(string textString, uint maximumWidth, [MarshalAs(UnmanagedType.U1)] bool truncateString)
	{
		// Stays 0 when not truncating, so each pass removes the first character.
		int removeIndex = 0;
		if (!string.IsNullOrEmpty(textString) && maximumWidth > 26)
		{
			maximumWidth -= 26u;
			if (QCOM_StringWidth(textString) > maximumWidth)
			{
				do
				{
					if (truncateString)
					{
						// Recomputed each pass because the string shrinks by one character each
						// time.
						removeIndex = textString.Length - 1;
					}
					textString = textString.Remove(removeIndex, 1);
				}
				while (QCOM_StringWidth(textString) > maximumWidth);
			}
		}
		return textString;
	}

	/// <summary>
	/// Checks each asset with File.Exists before loading it. A present file is assigned to its
	/// field, and a missing one produces a "!!!" event while the field keeps its previous value. In
	/// command-line-only mode nothing is loaded, but the called and concluded events are still
	/// recorded.
	/// </summary>
	private void QCOM_LoadImagesAndSounds()
	{
		string functionName = "QCOM_LoadImagesAndSounds";
		// The first argument is true when any of the four event-log levels is enabled, and it is
		// passed in the same form to every QCOM_RecordEvent call in this file.
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"{0} called", new object[1] { functionName });
		if (!Module1.QCOM_CommandLineOnly)
		{
			if (File.Exists(Application.StartupPath + "/QCOM.ico"))
			{
				QCOM_SoftwareIcon = new Icon(Application.StartupPath + "/QCOM.ico");
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM.ico" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-BG-GreenMarble.jpg"))
			{
				// Passing useIcm as true has the Bitmap constructor apply colour management
				// embedded in the image file.
				greenMarbleBackground = new Bitmap(Application.StartupPath + "/QCOM-BG-GreenMarble.jpg", useIcm: true);
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-BG-GreenMarble.jpg" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-BG-PinkTexture.jpg"))
			{
				pinkTextureBackground = new Bitmap(Application.StartupPath + "/QCOM-BG-PinkTexture.jpg", useIcm: true);
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-BG-PinkTexture.jpg" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-BG-Sand.jpg"))
			{
				sandBackground = new Bitmap(Application.StartupPath + "/QCOM-BG-Sand.jpg", useIcm: true);
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-BG-Sand.jpg" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-BG-VioletStucco.jpg"))
			{
				violetStuccoBackground = new Bitmap(Application.StartupPath + "/QCOM-BG-VioletStucco.jpg", useIcm: true);
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-BG-VioletStucco.jpg" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-BG-WhiteMarble.gif"))
			{
				whiteMarbleBackground = new Bitmap(Application.StartupPath + "/QCOM-BG-WhiteMarble.gif", useIcm: true);
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-BG-WhiteMarble.gif" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-BG-WhiteSand.jpg"))
			{
				whiteSandBackground = new Bitmap(Application.StartupPath + "/QCOM-BG-WhiteSand.jpg", useIcm: true);
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-BG-WhiteSand.jpg" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-BG-LightPoplar.bmp"))
			{
				woodGrainBackground = new Bitmap(Application.StartupPath + "/QCOM-BG-LightPoplar.bmp", useIcm: true);
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-BG-LightPoplar.bmp" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-IMG-Yellow-LED-Off.gif"))
			{
				yellowLEDOffImage = new Bitmap(Application.StartupPath + "/QCOM-IMG-Yellow-LED-Off.gif", useIcm: true);
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-IMG-Yellow-LED-Off.gif" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-IMG-Yellow-LED-On.gif"))
			{
				yellowLEDOnImage = new Bitmap(Application.StartupPath + "/QCOM-IMG-Yellow-LED-On.gif", useIcm: true);
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-IMG-Yellow-LED-On.gif" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-IMG-Yellow-LED-Blink.gif"))
			{
				yellowLEDBlinkImage = new Bitmap(Application.StartupPath + "/QCOM-IMG-Yellow-LED-Blink.gif", useIcm: true);
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-IMG-Yellow-LED-Blink.gif" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-Down.wav"))
			{
				// Load reads the WAV file now and synchronously, so the first play does not have
				// to read it.
				SoundPlayer downPlayer = new SoundPlayer(Application.StartupPath + "/QCOM-Down.wav");
				downSound = downPlayer;
				downPlayer.Load();
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-Down.wav" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-Error.wav"))
			{
				SoundPlayer errorPlayer = new SoundPlayer(Application.StartupPath + "/QCOM-Error.wav");
				errorSound = errorPlayer;
				errorPlayer.Load();
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-Error.wav" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-Open.wav"))
			{
				SoundPlayer openPlayer = new SoundPlayer(Application.StartupPath + "/QCOM-Open.wav");
				openSound = openPlayer;
				openPlayer.Load();
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-Open.wav" });
			}
			if (File.Exists(Application.StartupPath + "/QCOM-Tada.wav"))
			{
				SoundPlayer tadaPlayer = new SoundPlayer(Application.StartupPath + "/QCOM-Tada.wav");
				tadaSound = tadaPlayer;
				tadaPlayer.Load();
			}
			else
			{
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
					"!!! " + "    File {0} is missing", new object[1] { Application.StartupPath + "/QCOM-Tada.wav" });
			}
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"{0} concluded", new object[1] { functionName });
	}

	/// <summary>
	/// The same flag is passed as both arguments, so the unit-level flags follow the general
	/// toggle. The message then reports the state after the toggle.
	/// </summary>
	private void QCOM_LogAllBothFileFormatsChecked(object sender, EventArgs evt)
	{
		QCOM_ToggleGeneralLogFlagThenSetUnitFlags(QCOM_DATA_LOG_SAVE_BOTH_FORMATS, QCOM_DATA_LOG_SAVE_BOTH_FORMATS);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Log All Selection for Both CSV and Text file formats {0}",
			new object[1] { (QCOM_GeneralInfo.logFlags & QCOM_DATA_LOG_SAVE_BOTH_FORMATS) != 0 ? "checked" : "un-checked" });
	}

	/// <summary>
	/// A minimized window is restored in place, and any other window is shown. It is then raised,
	/// and given focus and selection only where the form reports that it can take them.
	/// </summary>
	private void QCOM_LogAllDisplayButtonClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Log All Data button clicked", new object[0]);
		if (logAllDataWindow.WindowState == FormWindowState.Minimized)
		{
			logAllDataWindow.WindowState = FormWindowState.Normal;
		}
		else
		{
			logAllDataWindow.Show();
		}
		logAllDataWindow.BringToFront();
		if (logAllDataWindow.CanFocus)
		{
			logAllDataWindow.Focus();
		}
		if (logAllDataWindow.CanSelect)
		{
			logAllDataWindow.Select();
		}
	}

	private void QCOM_LogAllClearCommentButtonClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Log All Comment Clear button clicked", new object[0]);
		logAllInsertCommentBox.Clear();
	}

	/// <summary>
	/// Hides the window instead of closing it, so the display handler can show the same instance
	/// again.
	/// </summary>
	private void QCOM_LogAllCloseWindow(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"All Data Logging Window closed", new object[0]);
		logAllDataWindow.Hide();
	}

	/// <summary>
	/// Cancelling the close keeps the form from being closed and disposed when the user clicks X.
	/// The window is only hidden, so it stays usable for the display handler.
	/// </summary>
	private void QCOM_LogAllClosingWindow(object sender, FormClosingEventArgs evt)
	{
		evt.Cancel = true;
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"All Data Logging window closed by X", new object[0]);
		logAllDataWindow.Hide();
	}

	private void QCOM_LogAllCommentTimeStampChecked(object sender, EventArgs evt)
	{
		// Unlike the other checkbox handlers, this passes 0 as the second argument instead of
		// repeating the flag. The timestamp setting is instead read from the general flags when a
		// comment is inserted.
		QCOM_ToggleGeneralLogFlagThenSetUnitFlags(QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP, 0u);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Log All Comment Time Stamp {0}",
			new object[1] { (QCOM_GeneralInfo.logFlags & QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP) != 0 ? "checked" : "un-checked" });
	}

	private void QCOM_LogAllDisplayAllSummariesChecked(object sender, EventArgs evt)
	{
		QCOM_ToggleGeneralLogFlagThenSetUnitFlags(QCOM_DATA_LOG_DISPLAY_SUMMARY, QCOM_DATA_LOG_DISPLAY_SUMMARY);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Log All Display Summaries {0}",
			new object[1] { (QCOM_GeneralInfo.logFlags & QCOM_DATA_LOG_DISPLAY_SUMMARY) != 0 ? "checked" : "un-checked" });
	}

	/// <summary>
	/// Acts only on a non-null unit whose flags have bit 0 set; any other unit produces a "!!!"
	/// event and no change. A non-empty comment box replaces the whole contents of the unit's
	/// dataLogLine. When the box is empty, dataLogLine is left as it was, but
	/// QCOM_LogUnitUpdateDataLog still runs.
	/// </summary>
	private void QCOM_LogAllInsertComment(UnitInfo unit)
	{
		string functionName = "QCOM_LogAllInsertComment";
		if (unit != null && (unit.flags & 1u) == 1u)
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"{0} called", new object[1] { functionName });
			if (!string.IsNullOrEmpty(logAllInsertCommentBox.Text) && unit.dataLogLine != null)
			{
				unit.dataLogLine.Clear();
				unit.dataLogLine.Insert(0, logAllInsertCommentBox.Text);
			}
			// The two update values differ only by 0x20: 0x80000009 without the timestamp option
			// and 0x80000029 with it.
			uint updateFlags = 2147483657u;
			if ((QCOM_GeneralInfo.logFlags & QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP) != 0)
			{
				updateFlags = 2147483689u;
			}
			QCOM_LogUnitUpdateDataLog(unit, updateFlags);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"{0} concluded by adding\n'{1}'", new object[2] { functionName, logAllInsertCommentBox.Text });
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"!!! " + "{0} called with an invalid unit pointer", new object[1] { functionName });
		}
	}

	/// <summary>
	/// Inserts the same comment into every unit, one unit at a time.
	/// </summary>
	private void QCOM_LogAllInsertCommentButtonClicked(object sender, EventArgs evt)
	{
		string functionName = "QCOM_GUIClass::QCOM_LogAllInsertCommentButtonClicked";
		if (functionName.Contains("::"))
		{
			// Strips the class prefix, leaving "QCOM_LogAllInsertCommentButtonClicked" for the
			// error text.
			functionName = functionName.Substring(functionName.IndexOf("::") + 2);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Log All Insert Comment button clicked", new object[0]);
		uint unitNumber = 0u;
		// Guards the do-while loop, so no unit is touched when the unit count is zero.
		if (unitNumber < Module1.QCOM_CurrentNumberOfUnits)
		{
			do
			{
				// An index above 20 is reported as invalid rather than read from the array. Any
				// unit that is null or lacks bit 0 raises a modal error, and the loop then goes on
				// to the next unit.
				if (unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & 1u) == 1u)
				{
					QCOM_LogAllInsertComment(QCOM_UnitInfoArray[unitNumber]);
				}
				else
				{
					QCOM_RecordAndModalErrorEvent("{0}\nUnit number {1:D} should be valid,\nbut is not (number of units = {2:D})",
						new object[3] { functionName, unitNumber, Module1.QCOM_CurrentNumberOfUnits });
				}
				unitNumber++;
			}
			while (unitNumber < Module1.QCOM_CurrentNumberOfUnits);
		}
	}

	/// <summary>
	/// Toggles entry numbering for all units, then refreshes each valid unit's captions so they
	/// match the new setting.
	/// </summary>
	private void QCOM_LogAllPrependEntryNumbersChecked(object sender, EventArgs evt)
	{
		string functionName = "QCOM_GUIClass::QCOM_LogAllPrependEntryNumbersChecked";
		if (functionName.Contains("::"))
		{
			functionName = functionName.Substring(functionName.IndexOf("::") + 2);
		}
		// The toggle has to run before the caption refresh below, because the refresh relies on
		// the updated flags.
		QCOM_ToggleGeneralLogFlagThenSetUnitFlags(QCOM_DATA_LOG_PREPEND_NUMBERS, QCOM_DATA_LOG_PREPEND_NUMBERS);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Log All Prepend Entry Numbers {0}",
			new object[1] { (QCOM_GeneralInfo.logFlags & QCOM_DATA_LOG_PREPEND_NUMBERS) != 0 ? "checked" : "un-checked" });
		uint unitNumber = 0u;
		if (unitNumber < Module1.QCOM_CurrentNumberOfUnits)
		{
			do
			{
				// Applies the same validity test as the insert-comment loop: index at most 20, a
				// non-null entry, and bit 0 set.
				if (unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null && (QCOM_UnitInfoArray[unitNumber].flags & 1u) == 1u)
				{
					QCOM_LogUnitUpdateCaptions(QCOM_UnitInfoArray[unitNumber]);
				}
				else
				{
					QCOM_RecordAndModalErrorEvent("{0}\nUnit number {1:D} should be valid,\nbut is not (number of units = {2:D})",
						new object[3] { functionName, unitNumber, Module1.QCOM_CurrentNumberOfUnits });
				}
				unitNumber++;
			}
			while (unitNumber < Module1.QCOM_CurrentNumberOfUnits);
		}
	}

	/// <summary>
	/// Toggles the immediate-save flag for the general settings and, through the second argument,
	/// for the units. It then reports the resulting state.
	/// </summary>
	private void QCOM_LogAllSaveLoggedDataImmediatelyChecked(object sender, EventArgs evt)
	{
		QCOM_ToggleGeneralLogFlagThenSetUnitFlags(QCOM_DATA_LOG_SAVE_IMMEDIATELY, QCOM_DATA_LOG_SAVE_IMMEDIATELY);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Log All Selection for Save Logged Data Immediately {0}",
			new object[1] { (QCOM_GeneralInfo.logFlags & QCOM_DATA_LOG_SAVE_IMMEDIATELY) != 0 ? "checked" : "un-checked" });
	}

	/// <summary>
	/// Wraps QCOM_LogAllSnapshotData with called and concluded events under this handler's name.
	/// </summary>
	private void QCOM_LogAllSnapshotDataButtonClicked(object sender, EventArgs evt)
	{
		string name = "QCOM_LogAllSnapshotDataButtonClicked";
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"{0} called", new object[1] { name });
		QCOM_LogAllSnapshotData();
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"{0} concluded", new object[1] { name });
	}

	private void QCOM_LogAllStartStopButtonClicked(object sender, EventArgs evt)
	{
		// The word is chosen from logFlags bit value 2 before QCOM_StartStopDataLoggingAll runs:
		// "Stop" when that bit is set, "Start" otherwise.
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"{0} Data Logging All button clicked",
			new object[1] { (QCOM_GeneralInfo.logFlags & 2) != 0 ? "Stop" : "Start" });
		QCOM_StartStopDataLoggingAll();
	}
}
