/*
 * Keeps the per-unit data log and the home-screen status lights in step with logging, sampling and
 * testing, and handles the "Test All" controls on the form. For a valid unit, the stamp methods
 * build a timestamped line, put it in the unit's line or display buffer, and then hand it to
 * QCOM_LogUnitUpdateDataLog. The blinker pair switches the home status buttons between a blinking
 * image and steady on/off images, and the shared blinkerCurrentlyAnimating flag keeps animation
 * from being registered or removed twice. The Test All handlers pass general and per-unit flag bit
 * pairs to a shared toggle helper, then log the state read back from QCOM_GeneralInfo.testFlags.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
public partial class QCOM_GUIClass : Form
{
	
	/// <summary>
	/// Animated image that ImageAnimator drives while the blinker runs; both blinker methods do
	/// nothing when it is null.
	/// </summary>
	private Bitmap yellowLEDBlinkImage;
	
	/// <summary>
	/// Steady image that QCOM_StopPausedBlinker puts on a status button whose matching flag bit is
	/// clear.
	/// </summary>
	private Bitmap yellowLEDOffImage;
	
	/// <summary>
	/// Steady image that QCOM_StopPausedBlinker puts on a status button whose matching flag bit is
	/// set.
	/// </summary>
	private Bitmap yellowLEDOnImage;
	
	/// <summary>
	/// Home status button tied to QCOM_GeneralInfo.logFlags bit 2; it blinks only while that bit is
	/// set.
	/// </summary>
	private Button homeLoggingStatusButton;
	
	/// <summary>
	/// Home status button tied to QCOM_GeneralInfo.flags bit 64.
	/// </summary>
	private Button homeSamplingStatusButton;
	
	/// <summary>
	/// Home status button changed only when QCOM_GeneralInfo.flags bit 2147483648 is set, and then
	/// by whether any valid unit has flags bit 536870912.
	/// </summary>
	private Button homeSendingStatusButton;
	
	/// <summary>
	/// Home status button tied to QCOM_GeneralInfo.testFlags bit 256.
	/// </summary>
	private Button homeTestingStatusButton;
	
	
	
	
	
	
	
	private void QCOM_StampDataLogStarted(UnitInfo unit)
	{
		// Time is read once up front, so every field of the stamp comes from the same instant.
		DateTime now = DateTime.Now;
		// A unit counts as valid only when it is non-null and has bit 1 of flags set; any other
		// unit gets the "!!!" event instead.
		if ((unit != null) && ((unit.flags & 1u) == 1u))
		{
			 string methodName = "QCOM_StampDataLogStarted";
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", methodName, unit.unitNumber);
			// Nothing is written unless bit 1 of dataLogFlags is set, but the called and concluded
			// events are still recorded.
			if ((unit.dataLogFlags & 1u) == 1u)
			{
				// D2 pads the day, hour, minute and second, so day 5 at 9:07:03 prints as "05 …
				// 09:07:03". The month name comes from QCOM_MonthStringArray indexed directly by
				// Month, which runs 1 to 12. With flags bit 1024 set and serial "T1" the text
				// reads "Transducer T1 on QCOM Module …". With the bit clear it reads "Transducer
				// on QCOM Module …".
				string logLine = string.Format("{0:D2} {1} {2:D4} {3:D2}:{4:D2}:{5:D2} : Logging started at {6:D} {7} intervals for Transducer {8}{9} QCOM Module {10}", now.Day, QCOM_MonthStringArray[now.Month], now.Year, now.Hour, now.Minute, now.Second, Module1.QCOM_CurrentSamplingInterval, QCOM_IntervalUnitsStringArray[(int)Module1.QCOM_CurrentIntervalUnitsOffset], ((unit.flags & 1024u) != 0u) ? unit.transducerSerialNumber : "", ((unit.flags & 1024u) != 0u) ? " on" : "on", unit.moduleSerialNumber);
				if ((logLine != null) && (logLine.Length > 0) && unit.dataLogLine != null)
				{
					// The buffer is cleared before the insert, so it holds only this one stamp
					// when QCOM_LogUnitUpdateDataLog reads it.
					unit.dataLogLine.Clear();
					unit.dataLogLine.Insert(0, logLine);
				}
				QCOM_LogUnitUpdateDataLog(unit, 9u);
				// Captions are refreshed after the start stamp is written.
				QCOM_LogUnitUpdateCaptions(unit);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0} concluded", methodName);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with an invalid unit pointer", "QCOM_StampDataLogStarted");
		}
	}
	private void QCOM_StampDataLogStopped(UnitInfo unit)
	{
		DateTime now = DateTime.Now;
		if ((unit != null) && ((unit.flags & 1u) == 1u))
		{
			 string methodName = "QCOM_StampDataLogStopped";
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", methodName, unit.unitNumber);
			if ((unit.dataLogFlags & 1u) == 1u)
			{
				// Here the captions are refreshed before the stop stamp is built, which is the
				// reverse of the start path.
				QCOM_LogUnitUpdateCaptions(unit);
				// Uses the same timestamp and transducer wording as the start stamp, without the
				// interval part.
				string logLine = string.Format("{0:D2} {1} {2:D4} {3:D2}:{4:D2}:{5:D2} : Logging stopped for Transducer {6}{7} QCOM Module {8}", now.Day, QCOM_MonthStringArray[now.Month], now.Year, now.Hour, now.Minute, now.Second, ((unit.flags & 1024u) != 0u) ? unit.transducerSerialNumber : "", ((unit.flags & 1024u) != 0u) ? " on" : "on", unit.moduleSerialNumber);
				if ((logLine != null) && (logLine.Length > 0) && unit.dataLogLine != null)
				{
					unit.dataLogLine.Clear();
					unit.dataLogLine.Insert(0, logLine);
				}
				QCOM_LogUnitUpdateDataLog(unit, 9u);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0} concluded", methodName);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with an invalid unit pointer", "QCOM_StampDataLogStopped");
		}
	}
	/// <summary>
	/// The stamp has no timestamp. It goes into dataLogDisplay rather than dataLogLine and is
	/// passed on with 17u rather than 9u. The U1 attribute only affects how the bool is marshaled
	/// as one byte and does not change managed calls.
	/// </summary>
	private void QCOM_StampDataLogTruncated(UnitInfo unit, [MarshalAs(UnmanagedType.U1)] bool logWasSaved)
	{
		if ((unit != null) && ((unit.flags & 1u) == 1u))
		{
			 string methodName = "QCOM_StampDataLogTruncated";
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", methodName, unit.unitNumber);
			if ((unit.dataLogFlags & 1u) == 1u)
			{
				string dataLogLine;
				// When the log was saved, the line names unit.dataLogFilePath as the place the
				// lines were moved to. Otherwise it says they were cleared.
				if (logWasSaved)
				{
					dataLogLine = string.Format("<Lines above for Transducer {0}{1} QCOM Module {2} have been moved to {3}>", ((unit.flags & 1024u) != 0u) ? unit.transducerSerialNumber : "", ((unit.flags & 1024u) != 0u) ? " on" : "on", unit.moduleSerialNumber, unit.dataLogFilePath);
				}
				else
				{
					dataLogLine = string.Format("<Lines above for Transducer {0}{1} QCOM Module {2} have been cleared>", ((unit.flags & 1024u) != 0u) ? unit.transducerSerialNumber : "", ((unit.flags & 1024u) != 0u) ? " on" : "on", unit.moduleSerialNumber);
				}
				if ((dataLogLine != null) && (dataLogLine.Length > 0) && unit.dataLogDisplay != null)
				{
					unit.dataLogDisplay.Clear();
					unit.dataLogDisplay.Insert(0, dataLogLine);
				}
				QCOM_LogUnitUpdateDataLog(unit, 17u);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0} concluded", methodName);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with an invalid unit pointer", "QCOM_StampDataLogTruncated");
		}
	}
	/// <summary>
	/// Puts the blinking image on every home status button whose state bit is set, then starts one
	/// animation shared by all of them.
	/// </summary>
	private void QCOM_StartPausedBlinker()
	{
		 string methodName = "QCOM_StartPausedBlinker";
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled, "{0} called", methodName);
		Bitmap blinkImage = yellowLEDBlinkImage;
		if (blinkImage != null)
		{
			// The guard keeps ImageAnimator from being registered a second time with the same
			// handler while an animation is already running.
			if (blinkerCurrentlyAnimating == false)
			{
				Button button = homeSamplingStatusButton;
				if ((button != null) && ((QCOM_GeneralInfo.flags & 64u) != 0u))
				{
					button.BackgroundImage = blinkImage;
					// Update forces an immediate repaint, so the change shows even if the message
					// loop is busy.
					homeSamplingStatusButton.Update();
				}
				Button loggingButton = homeLoggingStatusButton;
				if ((loggingButton != null) && ((QCOM_GeneralInfo.logFlags & 2u) != 0u))
				{
					loggingButton.BackgroundImage = yellowLEDBlinkImage;
					homeLoggingStatusButton.Update();
				}
				Button testingButton = homeTestingStatusButton;
				if ((testingButton != null) && ((QCOM_GeneralInfo.testFlags & 256u) != 0u))
				{
					testingButton.BackgroundImage = yellowLEDBlinkImage;
					homeTestingStatusButton.Update();
				}
				// The sending button is considered only when general flags bit 2147483648 is set.
				// The scan then looks for the first valid unit with flags bit 536870912.
				if ((QCOM_GeneralInfo.flags & 2147483648u) != 0u)
				{
					bool USBTransmitActive = false;
					for (uint unitNumber = 0u; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber += 1u)
					{
						// Unit numbers above 20 are skipped even if QCOM_CurrentNumberOfUnits is
						// larger.
						if (unitNumber <= 20u)
						{
							if (QCOM_UnitInfoArray[(int)unitNumber] != null)
							{
								UnitInfo unit = QCOM_UnitInfoArray[(int)unitNumber];
								if (((unit.flags & 1u) == 1u) && ((unit.flags & 536870912u) != 0u))
								{
									USBTransmitActive = true;
									// One active unit is enough, so the scan stops at the first
									// match.
									break;
								}
							}
						}
					}
					Button statusButton = homeSendingStatusButton;
					if ((statusButton != null) && USBTransmitActive)
					{
						statusButton.BackgroundImage = yellowLEDBlinkImage;
						homeSendingStatusButton.Update();
					}
				}
				// QCOM_AnimateBlinker is called for each frame change. The flag is set after
				// Animate so that QCOM_StopPausedBlinker knows there is something to stop.
				ImageAnimator.Animate(yellowLEDBlinkImage, new EventHandler(QCOM_AnimateBlinker));
				blinkerCurrentlyAnimating = true;
			}
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", methodName);
	}
	/// <summary>
	/// Acts as a toggle. While dataLogFlags bit 2 is set, logging is concluded. Otherwise sampling
	/// is started first and logging second, since logging relies on a running sample stream.
	/// </summary>
	private void QCOM_StartStopDataLoggingUnit(UnitInfo unit)
	{
		 string methodName = "QCOM_StartStopDataLoggingUnit";
		if ((unit != null) && ((unit.flags & 1u) == 1u))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", methodName, unit.unitNumber);
			if ((unit.dataLogFlags & 2u) != 0u)
			{
				QCOM_ConcludeDataLoggingUnit(unit);
			}
			else
			{
				QCOM_StartSamplingUnit(unit);
				QCOM_StartDataLoggingUnit(unit);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0} concluded", methodName);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "!!! " + "{0} called with an invalid unit pointer", "QCOM_StartStopDataLoggingUnit");
		}
	}
	/// <summary>
	/// Acts as a toggle on flags bit 268435456. When the bit is set, sampling is stopped and then
	/// logging. When it is clear, only sampling is started, and logging is left for the user to
	/// start.
	/// </summary>
	private void QCOM_StartStopSamplingUnit(UnitInfo unit)
	{
		 string methodName = "QCOM_StartStopSamplingUnit";
		if ((unit != null) && ((unit.flags & 1u) == 1u))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", methodName, unit.unitNumber);
			if ((unit.flags & 268435456u) != 0u)
			{
				QCOM_StopSamplingUnit(unit);
				QCOM_StopDataLoggingUnit(unit);
			}
			else
			{
				QCOM_StartSamplingUnit(unit);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0} concluded", methodName);
		}
		else
		{
			// Unlike its sibling methods, this one reports an invalid unit through a modal error
			// rather than a plain event.
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", methodName);
		}
	}
	/// <summary>
	/// Undoes QCOM_StartPausedBlinker. It stops the shared animation and gives each button a steady
	/// on or off image that reflects the current flags.
	/// </summary>
	private void QCOM_StopPausedBlinker()
	{
		 string methodName = "QCOM_StopPausedBlinker";
		QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} called", methodName);
		if (yellowLEDBlinkImage != null)
		{
			if (blinkerCurrentlyAnimating)
			{
				// A new delegate for the same method and target compares equal to the one passed
				// to Animate, so it removes that registration.
				ImageAnimator.StopAnimate(yellowLEDBlinkImage, new EventHandler(QCOM_AnimateBlinker));
				// The flag is cleared right away, so a later start call can register the animation
				// again.
				blinkerCurrentlyAnimating = false;
				Button button = homeSamplingStatusButton;
				if (button != null)
				{
					if ((QCOM_GeneralInfo.flags & 64u) != 0u)
					{
						button.BackgroundImage = yellowLEDOnImage;
					}
					else
					{
						button.BackgroundImage = yellowLEDOffImage;
					}
					homeSamplingStatusButton.Update();
				}
				Button loggingButton = homeLoggingStatusButton;
				if (loggingButton != null)
				{
					if ((QCOM_GeneralInfo.logFlags & 2u) != 0u)
					{
						loggingButton.BackgroundImage = yellowLEDOnImage;
					}
					else
					{
						loggingButton.BackgroundImage = yellowLEDOffImage;
					}
					homeLoggingStatusButton.Update();
				}
				Button testingButton = homeTestingStatusButton;
				if (testingButton != null)
				{
					if ((QCOM_GeneralInfo.testFlags & 256u) != 0u)
					{
						testingButton.BackgroundImage = yellowLEDOnImage;
					}
					else
					{
						testingButton.BackgroundImage = yellowLEDOffImage;
					}
					homeTestingStatusButton.Update();
				}
				// Repeats the same scan as the start path, with the same 20-unit cap, so that the
				// sending button shows on only while some unit is still transmitting.
				if ((QCOM_GeneralInfo.flags & 2147483648u) != 0u)
				{
					bool USBTransmitActive = false;
					for (uint unitNumber = 0u; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber += 1u)
					{
						if (unitNumber <= 20u)
						{
							if (QCOM_UnitInfoArray[(int)unitNumber] != null)
							{
								UnitInfo unit = QCOM_UnitInfoArray[(int)unitNumber];
								if (((unit.flags & 1u) == 1u) && ((unit.flags & 536870912u) != 0u))
								{
									USBTransmitActive = true;
									break;
								}
							}
						}
					}
					Button statusButton = homeSendingStatusButton;
					if (statusButton != null)
					{
						if (USBTransmitActive)
						{
							statusButton.BackgroundImage = yellowLEDOnImage;
						}
						else
						{
							statusButton.BackgroundImage = yellowLEDOffImage;
						}
					}
				}
			}
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", methodName);
	}
	/// <summary>
	/// Adds the page to the tab control's collection, which makes it appear as a tab.
	/// QCOM_TabPageRemoveDelegate below reverses this.
	/// </summary>
	private void QCOM_TabPageAddDelegate(TabControl parentTabControl, TabPage childTabPage)
	{
		parentTabControl.Controls.Add(childTabPage);
	}
	private void QCOM_TabPageRemoveDelegate(TabControl parentTabControl, TabPage childTabPage)
	{
		parentTabControl.Controls.Remove(childTabPage);
	}
	private void QCOM_TestAllAppendResultsChecked(object sender, EventArgs evt)
	{
		// Each Test All check handler passes a general testFlags bit and a unit testFlags bit to
		// the same helper. This handler uses 16384 and 1024.
		QCOM_ToggleGeneralTestFlagThenSetUnitFlags(16384u, 1024u);
		// The state is read back after the toggle, so the log shows the new setting, not the one
		// before the click.
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "Append Test Results {0}", ((QCOM_GeneralInfo.testFlags & 16384u) != 0u) ? "checked" : "un-checked");
	}
	private void QCOM_TestAllAppendResultsCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Check to append the current test results onto past results for all units; uncheck to over-write");
	}
	private void QCOM_TestAllAutoSaveResultsChecked(object sender, EventArgs evt)
	{
		QCOM_ToggleGeneralTestFlagThenSetUnitFlags(32768u, 2048u);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "Auto-save Test Results {0}", ((QCOM_GeneralInfo.testFlags & 32768u) != 0u) ? "checked" : "un-checked");
	}
	private void QCOM_TestAllAutoSaveResultsCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Check to have the software automatically save the test results for all units to respective files; uncheck to have it prompt you");
	}
	private void QCOM_TestAllClearResultsButtonClicked(object sender, EventArgs evt)
	{
		 // Keeps the text after "::", which gives "QCOM_TestAllClearResultsButtonClicked" for the
		 // error message.
		 string methodName = "QCOM_GUIClass::QCOM_TestAllClearResultsButtonClicked".Contains("::") ? "QCOM_GUIClass::QCOM_TestAllClearResultsButtonClicked".Substring("QCOM_GUIClass::QCOM_TestAllClearResultsButtonClicked".IndexOf("::") + 2) : "QCOM_GUIClass::QCOM_TestAllClearResultsButtonClicked";
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "Clear All Test Results button clicked");
		// Clears results for each valid unit. The continue skips the error, so only units that are
		// out of range, null or invalid reach the modal error, and the loop goes on to the next
		// unit.
		for (uint unitNumber = 0u; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber += 1u)
		{
			if (unitNumber <= 20u)
			{
				if (QCOM_UnitInfoArray[(int)unitNumber] != null)
				{
					UnitInfo unit = QCOM_UnitInfoArray[(int)unitNumber];
					if ((unit.flags & 1u) == 1u)
					{
						QCOM_ClearTestResults(unit);
						continue;
					}
				}
			}
			// Raises one modal error per bad unit number, so several bad entries give several
			// dialogs.
			QCOM_RecordAndModalErrorEvent("{0}\nUnit number {1:D} should be valid,\nbut is not (number of units = {2:D})", methodName, unitNumber, Module1.QCOM_CurrentNumberOfUnits);
		}
	}
	private void QCOM_TestAllClearResultsButtonMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Clears (erases) the test results for all units");
	}
	private void QCOM_TestAllDetailedResultsChecked(object sender, EventArgs evt)
	{
		// The unit bit 4096 passed here is the same bit the loop below reads to choose between the
		// detailed and summary boxes.
		QCOM_ToggleGeneralTestFlagThenSetUnitFlags(65536u, 4096u);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "All Detailed Test Results {0}", ((QCOM_GeneralInfo.testFlags & 65536u) != 0u) ? "checked" : "un-checked");
		for (uint unitNumber = 0u; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber += 1u)
		{
			if (unitNumber <= 20u)
			{
				if (QCOM_UnitInfoArray[(int)unitNumber] != null)
				{
					UnitInfo unit = QCOM_UnitInfoArray[(int)unitNumber];
					if ((unit.flags & 1u) == 1u)
					{
						// Only units whose testFlags bit 256 is set have their boxes switched.
						// Other units keep whichever box was showing.
						if ((unit != null) && ((unit.testFlags & 256u) != 0u))
						{
							if ((unit.testFlags & 4096u) != 0u)
							{
								// The box being shown is made visible after the other is hidden,
								// so both boxes are never visible together.
								testingSummaryResultsBoxArray[(int)unitNumber].Visible = false;
								testingDetailedResultsBoxArray[(int)unitNumber].Visible = true;
							}
							else
							{
								testingDetailedResultsBoxArray[(int)unitNumber].Visible = false;
								testingSummaryResultsBoxArray[(int)unitNumber].Visible = true;
							}
						}
					}
				}
			}
		}
	}
	private void QCOM_TestAllDetailedResultsCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Check to display detailed test results for all units; uncheck to display the results summary");
	}
	private void QCOM_TestAllDisplayResultsChecked(object sender, EventArgs evt)
	{
		QCOM_ToggleGeneralTestFlagThenSetUnitFlags(4096u, 256u);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "Display All Test Results {0}", ((QCOM_GeneralInfo.testFlags & 4096u) != 0u) ? "checked" : "un-checked");
	}
	private void QCOM_TestAllDisplayResultsCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Displays the test results for all units");
	}
	private void QCOM_TestAllDisplayTransducerTestsChecked(object sender, EventArgs evt)
	{
		// Passes 0 as the unit bit, so this toggle is keyed only on general testFlags bit 16.
		QCOM_ToggleGeneralTestFlagThenSetUnitFlags(16u, 0u);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "Display Transducer Tests {0}", ((QCOM_GeneralInfo.testFlags & 16u) != 0u) ? "checked" : "un-checked");
	}
	private void QCOM_TestAllDisplayTransducerTestsCheckMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Displays the transducer tests for all units");
	}
	/// <summary>
	/// Hover handlers like this one only put a hint on the status line and change no state.
	/// </summary>
	private void QCOM_TestAllLoopAreaMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Check to run the selected tests in a loop; uncheck to run them once");
	}
	private void QCOM_TestAllLoopChecked(object sender, EventArgs evt)
	{
		// Loop uses general bit 1048576 with unit bit 65536. Loop Forever below uses 2097152 with
		// 131072.
		QCOM_ToggleGeneralTestFlagThenSetUnitFlags(1048576u, 65536u);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "Loop Tests {0}", ((QCOM_GeneralInfo.testFlags & 1048576u) != 0u) ? "checked" : "un-checked");
	}
	private void QCOM_TestAllLoopForeverChecked(object sender, EventArgs evt)
	{
		QCOM_ToggleGeneralTestFlagThenSetUnitFlags(2097152u, 131072u);
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "Loop Tests Forever {0}", ((QCOM_GeneralInfo.testFlags & 2097152u) != 0u) ? "checked" : "un-checked");
	}
	private void QCOM_TestAllResetTestsButtonMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Resets the tests on all units");
	}
	private void QCOM_TestAllSaveResultsButtonMouseEntered(object sender, EventArgs evt)
	{
		QCOM_UpdateStatusLine("Saves the test results for all units");
	}
	private void QCOM_TestAllStartStopTestingButtonClicked(object sender, EventArgs evt)
	{
		// The Start or Stop label is taken from testFlags bit 256 before the call. A click while
		// testing therefore logs "Stop".
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled | Module1.QCOM_EventLogVerboseEnabled | Module1.QCOM_EventLogDetailedEnabled | Module1.QCOM_EventLogTestEnabled, "{0} All Tests button clicked", ((QCOM_GeneralInfo.testFlags & 256u) != 0u) ? "Stop" : "Start");
		QCOM_TestStartStopTestingAllUnits();
	}
}
