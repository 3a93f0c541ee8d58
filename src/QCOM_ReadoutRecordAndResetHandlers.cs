/*
 * Handles the readout panel's hover hints, per-unit sampling clicks, event and error recording,
 * module and transducer resets, sampling-interval unit selection and raw binary file saving for
 * the QCOM GUI form. Most handlers read a unit's slot index from the clicked button's Tag, look up
 * the UnitInfo in QCOM_UnitInfoArray, and act only when the slot is filled and, in most cases, the
 * low bit of the unit's flags is set. Logging calls pass an allow flag, built from the Module1
 * event-log switches, to QCOM_RecordEvent, which formats the text into the event log. Errors go
 * through QCOM_RecordAndModalErrorEvent, which logs, appends to the error log and shows a modal
 * message. The module, all-transducer and software reset routines each need QCOM_QueryStopSampling
 * to return false and a yes/no confirmation before they do anything.
 */
using System;
using System.IO;
using System.Windows.Forms;


	using QDLLType = System.UInt32;		// Natively 32-bits as defined by tstypes.h etc.
	using QDErrorValue = System.UInt32;	// Natively 32-bits as defined by tstypes.h etc.



	public unsafe partial class QCOM_GUIClass : Form
	{
		/// <summary>
		/// Hover hint for a unit's logging start/stop button. Tag must hold a boxed UInt32, because
		/// unboxing to UInt32 throws if another type is stored. Bit value 2 of dataLogFlags picks
		/// "Stops" over "Starts", flag 1024 names the unit by transducer serial instead of module
		/// serial, and flag 2048 drops the sampling qualifier. Example: dataLogFlags 2 and flags
		/// 1|1024 give "Stops data logging and sampling on transducer &lt;serial&gt; if it was
		/// included in sampling".
		/// </summary>
		private void QCOM_ReadoutLogUnitStartStopButtonMouseEntered( object sender, EventArgs evt )
		{
			UInt32 QCOM_ArrayIndex = (UInt32)((Button)sender).Tag;
			// Indices above 20, empty slots and units without the low flag bit leave the status
			// line unchanged.
			if ( QCOM_ArrayIndex <= 20u )
			{
				if ( QCOM_UnitInfoArray[(int)QCOM_ArrayIndex] != null )
				{
					UnitInfo QCOM_UnitPointer = QCOM_UnitInfoArray[(int)QCOM_ArrayIndex];
					if ( (QCOM_UnitPointer.flags & 1u) == 1u )
					{
						string startStopText, unitText, samplingText;
						if ( (QCOM_UnitPointer.dataLogFlags & 2u) != 0 ) startStopText = "Stops";
						else startStopText = "Starts";
						if ( (QCOM_UnitPointer != null) && ((QCOM_UnitPointer.flags & 1024u) != 0) )
						{
							unitText = "transducer " + QCOM_UnitPointer.transducerSerialNumber;
						}
						else
						{
							unitText = "unit " + QCOM_UnitPointer.moduleSerialNumber;
						}
						if ( (QCOM_UnitPointer.flags & 2048u) != 0 ) samplingText = string.Empty;
						else samplingText = " if it was included in sampling";
						QCOM_DisplayStatusLine("{0} data logging and sampling on {1}{2}", new object[]{startStopText, unitText, samplingText});
					}
				}
			}
		}


		private void QCOM_ReadoutPrecisionNumericMouseEntered( object sender, EventArgs evt )
		{
			QCOM_UpdateStatusLine("Selects the number of decimal points (0 through 7) to display for the pressure and temperature");
		}


		private void QCOM_ReadoutPressureAreaMouseEntered( object sender, EventArgs evt )
		{
			QCOM_UpdateStatusLine("Pressure measurement of this transducer");
		}


		private void QCOM_ReadoutPressureFrequencyMouseEntered( object sender, EventArgs evt )
		{
			QCOM_UpdateStatusLine("Pressure frequency measurement of this transducer");
		}


		/// <summary>
		/// Maps Module1.QCOM_CurrentIntervalUnitsOffset, which the four sampling radio handlers
		/// below set, to a unit word: 0 milliseconds, 1 seconds, 2 minutes, 3 hours. Any other
		/// value falls back to the generic "time increments".
		/// </summary>
		private void QCOM_ReadoutSamplingIntervalMouseEntered( object sender, EventArgs evt )
		{
			string intervalUnits;
			switch ( Module1.QCOM_CurrentIntervalUnitsOffset )
			{
			case 0:
				intervalUnits = "milliseconds";
				break;
			case 1:
				intervalUnits = "seconds";
				break;
			case 2:
				intervalUnits = "minutes";
				break;
			case 3:
				intervalUnits = "hours";
				break;
			default:
				intervalUnits = "time increments";
				break;
			}
			QCOM_UpdateStatusLine("Specifies the number of " + intervalUnits + " between transducer samples");
		}


		/// <summary>
		/// Hint wording follows bit value 2 of QCOM_GeneralInfo.logFlags: set gives "Stops logging
		/// and sampling ...", clear gives "Starts logging and sampling ...".
		/// </summary>
		private void QCOM_ReadoutStartStopLoggingAllButtonMouseEntered( object sender, EventArgs evt )
		{
			string statusText;
			if ( (QCOM_GeneralInfo.logFlags & 2u) != 0 ) statusText = "Stops";
			else statusText = "Starts";
			statusText += " logging and sampling of all units included in sampling";
			QCOM_UpdateStatusLine(statusText);
		}


		/// <summary>
		/// Bit value 64 of QCOM_GeneralInfo.flags chooses between the stop-both wording and the
		/// start-sampling-only wording.
		/// </summary>
		private void QCOM_ReadoutStartStopSamplingButtonMouseEntered( object sender, EventArgs evt )
		{
			string statusText;
			if ( (QCOM_GeneralInfo.flags & 64u) != 0 ) statusText = "Stops both sampling and logging";
			else statusText = "Starts only sampling";
			statusText += " of all units included in sampling";
			QCOM_UpdateStatusLine(statusText);
		}


		private void QCOM_ReadoutTemperatureAreaMouseEntered( object sender, EventArgs evt )
		{
			QCOM_UpdateStatusLine("Temperature measurement of this transducer");
		}


		private void QCOM_ReadoutTemperatureFrequencyMouseEntered( object sender, EventArgs evt )
		{
			QCOM_UpdateStatusLine("Temperature frequency measurement of this transducer");
		}


		private void QCOM_ReadoutTransducerAmperageAreaMouseEntered( object sender, EventArgs evt )
		{
			QCOM_UpdateStatusLine("The transducer current draw");
		}


		private void QCOM_ReadoutTransducerVoltageAreaMouseEntered( object sender, EventArgs evt )
		{
			QCOM_UpdateStatusLine("The transducer voltage drop");
		}




		/// <summary>
		/// Per-unit sampling button click: logs entry, records whether this was a Stop or a Start
		/// click, lets QCOM_StartStopSamplingUnit do the work, and then refreshes through
		/// QCOM_UpdateGlobalObjects with the same mask the interval radio handlers use. Unlike the
		/// hover handler, it does not test the low flag bit. A bad index or empty slot produces
		/// only a "!!!"-prefixed log entry and no modal message.
		/// </summary>
		private void QCOM_ReadoutUnitStartStopSamplingButtonClicked( object sender, EventArgs evt )
		{
			UInt32 QCOM_ArrayIndex = (UInt32)((Button)sender).Tag;
			string QCOM_CurrentSourceFunction = "QCOM_ReadoutUnitStartStopSamplingButtonClicked";
			if ( (QCOM_ArrayIndex <= 20u) && (QCOM_UnitInfoArray[(int)QCOM_ArrayIndex] != null) )
			{
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0}({1:D}) called", QCOM_CurrentSourceFunction, QCOM_ArrayIndex);
				UnitInfo QCOM_UnitPointer = QCOM_UnitInfoArray[(int)QCOM_ArrayIndex];
				string startStopText;
				// The Stop/Start word is chosen before QCOM_StartStopSamplingUnit runs, so the log
				// shows the state at click time, not the state afterwards.
				if ( (QCOM_UnitPointer.flags & 268435456u) != 0 )
					startStopText = "Stop";
				else
					startStopText = "Start";
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "    {0} Sampling button clicked for module {1}", startStopText, QCOM_UnitPointer.moduleSerialNumber);
				QCOM_StartStopSamplingUnit(QCOM_UnitPointer);
				QCOM_UpdateGlobalObjects(8323199u);
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} concluded", QCOM_CurrentSourceFunction);
			}
			else
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "!!! " + "{0} called with invalid unit number {1:D}", QCOM_CurrentSourceFunction, QCOM_ArrayIndex);
		}
		/// <summary>
		/// Hover hint for the per-unit sampling button, built like the logging hint above. Flag
		/// 268435456 selects "Stops both sampling and logging"; otherwise the hint reads "Starts
		/// only sampling". Example: flags 1|2048 with that bit clear give "Starts only sampling on
		/// unit &lt;module serial&gt;".
		/// </summary>
		private void QCOM_ReadoutUnitStartStopSamplingButtonMouseEntered( object sender, EventArgs evt )
		{
			UInt32 QCOM_ArrayIndex = (UInt32)((Button)sender).Tag;
			if ( QCOM_ArrayIndex <= 20u )
			{
				if ( QCOM_UnitInfoArray[(int)QCOM_ArrayIndex] != null )
				{
					UnitInfo QCOM_UnitPointer = QCOM_UnitInfoArray[(int)QCOM_ArrayIndex];
					if ( (QCOM_UnitPointer.flags & 1u) == 1u )
					{
						string startStopText, unitText, samplingText;
						if ( (QCOM_UnitPointer.flags & 268435456u) != 0 ) startStopText = "Stops both sampling and logging";
						else startStopText = "Starts only sampling";
						if ( (QCOM_UnitPointer != null) && ((QCOM_UnitPointer.flags & 1024u) != 0) )
						{
							unitText = "transducer " + QCOM_UnitPointer.transducerSerialNumber;
						}
						else
						{
							unitText = "unit " + QCOM_UnitPointer.moduleSerialNumber;
						}
						if ( (QCOM_UnitPointer.flags & 2048u) != 0 ) samplingText = string.Empty;
						else samplingText = " if it was included in sampling";
						QCOM_DisplayStatusLine("{0} on {1}{2}", new object[]{startStopText, unitText, samplingText});
					}
				}
			}
		}


		/// <summary>
		/// Central error path. Nothing happens for a null or empty format. The text is formatted
		/// once, written to the event log with a "!!! " prefix whenever any log level is on, and
		/// added to the error log without the prefix. It is then shown modally, gated by
		/// QCOM_ErrorMessagesEnabled, and a stack trace follows when QCOM_StackTracesEnabled is
		/// set.
		/// </summary>
		private void QCOM_RecordAndModalErrorEvent( string formatString, params object[] parameters )
		{
			if ( (formatString != null) && (formatString != string.Empty) )
			{
				string compiledString = string.Format(formatString, parameters);
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "!!! " + compiledString);
				QCOM_UpdateErrorLog(compiledString);
				string functionName = "QCOM_GUIClass::QCOM_RecordAndModalErrorEvent";
				string sourceFunction;
				// Strips everything up to and including "::": IndexOf returns 13 for
				// "QCOM_GUIClass::...", so Substring(15) leaves "QCOM_RecordAndModalErrorEvent" as
				// the caption source.
				if ( functionName.Contains("::") )
					sourceFunction = functionName.Substring(functionName.IndexOf("::")+2);
				else
					sourceFunction = functionName;
				QCOM_DisplayModalMessage(Module1.QCOM_ErrorMessagesEnabled, 3u, sourceFunction, compiledString, new object[]{});
				if ( Module1.QCOM_StackTracesEnabled ) QCOM_DisplayStackTrace(compiledString);
			}
		}


		/// <summary>
		/// Logs and/or prompts depending on two independent flags. It returns at once when both
		/// flags are false or the format is empty. The log entry reads "source :\nmessage" and is
		/// written only when eventFlag is set, so with only messageFlag true the user sees the
		/// yes/no prompt and nothing is logged. The prompt's answer is discarded.
		/// </summary>
		private void QCOM_RecordAndModalEventByFlags( bool eventFlag, bool messageFlag, string sourceFunction, string formatString, params object[] parameters )
		{
			if ( (eventFlag || messageFlag) && (formatString != null) && (formatString != string.Empty) )
			{
				string compiledString = string.Format(formatString, parameters);
				QCOM_RecordEvent(eventFlag, string.Format("{0} :\n{1}", sourceFunction, compiledString), new object[]{});
				if ( messageFlag )
				{
					QCOM_PromptYesNoModal(sourceFunction, null, null, compiledString, new object[]{});
				}
			}
		}


		/// <summary>
		/// Gate that every event-log write in this file passes through. When allow is false or the
		/// format is null or empty, string.Format is skipped and the event log is untouched.
		/// </summary>
		private void QCOM_RecordEvent( bool allow, string formatString, params object[] parameters )
		{
			if ( allow && (formatString != null) && (formatString != string.Empty) )
			{
				string compiledString = string.Format(formatString, parameters);
				QCOM_UpdateEventLog(compiledString);
			}
		}


		/// <summary>
		/// For a present unit with the low flag bit set, this writes three event-log entries:
		/// entry, a redraw note naming the module serial, and conclusion. Null or inactive units
		/// produce no log at all.
		/// </summary>
		private void QCOM_ReDrawGraphingWindow( UnitInfo unit )
		{
			string QCOM_CurrentSourceFunction = "QCOM_ReDrawGraphingWindow";
			if ( (unit != null) && ((unit.flags & 1u) == 1u) )
			{
				UInt32 unitNumber = unit.unitNumber;
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0}({1:D}) called", QCOM_CurrentSourceFunction, unitNumber);
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "    Redrawing objects in the graphing window for module {0}", unit.moduleSerialNumber);
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} concluded", QCOM_CurrentSourceFunction);
			}
		}


		/// <summary>
		/// After confirmation, shows the wait cursor and steps the home progress bar from 0 to 99
		/// with 10 ms sleeps, about one second on the calling thread. It then clears the bar with
		/// (0, 0). The closing log entry is gated on verbose or detailed only, so at basic level
		/// only the "called" line appears.
		/// </summary>
		private void QCOM_ReScanSystem()
		{
			string QCOM_CurrentSourceFunction = "QCOM_ReScanSystem";
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} called", QCOM_CurrentSourceFunction);
			if ( QCOM_PromptYesNoModal("Rescan QCOM", string.Empty, string.Empty, "Rescan the system for QCOM devices ?", new object[]{}) )
			{
				this.Cursor = Cursors.WaitCursor;
				QCOM_HomeUpdateStatusLine("Scanning the system for QCOM modules and transducers");
				for ( int i = 0; i < 100; i++ )
				{
					QCOM_HomeUpdateProgressBar((uint)i, 100);
					System.Threading.Thread.Sleep(10);
				}
				QCOM_HomeUpdateProgressBar(0, 0);
				QCOM_HomeUpdateStatusLine("Re-scan completed");
				this.Cursor = Cursors.Default;
			}
			QCOM_RecordEvent((Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled), "{0} concluded", QCOM_CurrentSourceFunction);
		}


		private void QCOM_ResetAllButtonClicked( object sender, System.EventArgs evt )
		{
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Reset All button clicked", new object[]{});
			QCOM_ResetAll();
		}


		/// <summary>
		/// Proceeds only when QCOM_QueryStopSampling returns false and the user confirms. Slots 0
		/// through 19 are scanned, and each filled slot whose low flag bit is set gets
		/// QCOM_ResetTransducer. The same one-second progress-bar sequence as the rescan runs
		/// afterwards.
		/// </summary>
		private void QCOM_ResetAllTransducers()
		{
			if (QCOM_QueryStopSampling("The transducer cannot be reset while being sampled."
			                           
			                           ) == false)
			{
				if ( QCOM_PromptYesNoModal("Reset Transducer", string.Empty, string.Empty, "Reset all transducers ?", new object[]{}) )
				{
					this.Cursor = Cursors.WaitCursor;
					QCOM_HomeUpdateStatusLine("Resetting all the transducers");
					for ( UInt32 i = 0; i < 20u; i++ )
					{
						if ( QCOM_UnitInfoArray[(int)i] != null )
						{
							UnitInfo unit = QCOM_UnitInfoArray[(int)i];
							if ( (unit.flags & 1u) == 1u )
								QCOM_ResetTransducer(unit);
						}
					}
					for ( int i = 0; i < 100; i++ )
					{
						QCOM_HomeUpdateProgressBar((uint)i, 100);
						System.Threading.Thread.Sleep(10);
					}
					QCOM_HomeUpdateProgressBar(0, 0);
					QCOM_HomeUpdateStatusLine("All transducers reset");
					this.Cursor = Cursors.Default;
				}
			}
		}


		/// <summary>
		/// Resets every filled, active slot from 0 to 19 without a sampling check or confirmation
		/// prompt. Success is reported through QCOM_RecordAndModalEventByFlags, with a verbose log
		/// and a detailed message. Failure goes through the modal error path. Both messages
		/// identify the unit by slot index i, not by serial.
		/// </summary>
		private void QCOM_ResetSystem()
		{
			string QCOM_CurrentSourceFunction = "QCOM_ResetSystem";
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} called", QCOM_CurrentSourceFunction);
			UInt32 resetStatus;
			for ( UInt32 i = 0; i < 20u; i++ )
			{
				if ( QCOM_UnitInfoArray[(int)i] != null )
				{
					UnitInfo unit = QCOM_UnitInfoArray[(int)i];
					if ( (unit.flags & 1u) == 1u )
					{
						// Both device calls always run, and |= keeps a non-zero status from
						// either. For example, 0 from QD_ResetUnit and 5 from QD_SetFirmwareMode
						// give 5, which is reported as a failure.
						resetStatus = Module1.QD_ResetUnit(unit.unitHandle);
						resetStatus |= Module1.QD_SetFirmwareMode(unit.unitHandle, 0);
						if ( resetStatus == (UInt32)0 )
							QCOM_RecordAndModalEventByFlags(Module1.QCOM_EventLogVerboseEnabled, Module1.QCOM_DetailedMessagesEnabled, QCOM_CurrentSourceFunction,  "QCOM unit {0:D} was reset successfully", new object[]{i});
						else
							QCOM_RecordAndModalErrorEvent("QCOM unit {0:D} failed to reset", new object[]{i});
					}
				}
			}
			// Timeouts are set once after the loop, whatever the per-unit results and even when no
			// unit was present.
			Module1.QD_SetTimeouts(500, 500);
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} concluded", QCOM_CurrentSourceFunction);
		}


		/// <summary>
		/// Resets one module after a sampling check and confirmation. A null unit, or one without
		/// the low flag bit, goes straight to the modal error path.
		/// </summary>
		private void QCOM_ResetUnit( UnitInfo unit )
		{
			string QCOM_CurrentSourceFunction = "QCOM_ResetUnit";
			if ( (unit != null) && ((unit.flags & 1u) == 1u) )
			{
				if (QCOM_QueryStopSampling("QCOM cannot be reset during transducer sampling."
				                           ) == false)
				{
					if ( QCOM_PromptYesNoModal("Reset Module", string.Empty, string.Empty, string.Format("Reset QCOM module {0} ?", unit.moduleSerialNumber), new object[]{}) )
					{
						this.Cursor = Cursors.WaitCursor;
						QCOM_HomeUpdateStatusLine(string.Format("Resetting module {0}", unit.moduleSerialNumber));
						// Bitwise | rather than || makes both QD calls execute; any non-zero
						// combined status raises a modal error but does not stop the steps below.
						if ( (Module1.QD_ResetUnit(unit.unitHandle) | Module1.QD_SetFirmwareMode(unit.unitHandle, 0)) != (UInt32)0 )
							QCOM_RecordAndModalErrorEvent("QCOM module {0} failed to reset", new object[]{unit.moduleSerialNumber});
						// Flag 0x00200000 is cleared and the boot-loader button relabelled even
						// when the reset failed, so the button text and the flag stay in step. The
						// button array is indexed by unit.unitNumber, not by the slot index.
						unit.flags &= ~0x00200000u;
						miscBootLoaderButtonArray[unit.unitNumber].Text = "Enter Boot Loader Mode";
						for ( int i = 0; i < 100; i++ )
						{
							QCOM_HomeUpdateProgressBar((uint)i, 100);
							System.Threading.Thread.Sleep(10);
						}
						QCOM_HomeUpdateProgressBar(0, 0);
						QCOM_HomeUpdateStatusLine(string.Format("Module {0} reset", unit.moduleSerialNumber));
						this.Cursor = Cursors.Default;
					}
				}
			}
			else
				QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", new object[]{QCOM_CurrentSourceFunction});
		}


		/// <summary>
		/// Needs a valid active unit, a false return from QCOM_QueryStopSampling and confirmation.
		/// The progress loop steps by 10, giving 10 updates of 10 ms, about 100 ms. The "concluded"
		/// entry is written whether or not the user confirmed, but only at verbose or detailed
		/// level.
		/// </summary>
		private void QCOM_ResetUnitSoftware( UnitInfo unit )
		{
			string QCOM_CurrentSourceFunction = "QCOM_ResetUnitSoftware";
			if ( (unit != null) && ((unit.flags & 1u) == 1u) )
			{
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} called", QCOM_CurrentSourceFunction);
				if (QCOM_QueryStopSampling("The QCOM software cannot be reset during transducer sampling."
				                           ) == false)
				{
					if ( QCOM_PromptYesNoModal("Reset Software", string.Empty, string.Empty, string.Format("Reset QCOM software for unit {0:D} ?", unit.unitNumber), new object[]{}) )
					{
						this.Cursor = Cursors.WaitCursor;
						QCOM_HomeUpdateStatusLine(string.Format("Resetting the software for unit {0:D}", unit.unitNumber));
						for ( int i = 0; i < 100; i += 10 )
						{
							QCOM_HomeUpdateProgressBar((uint)i, 100);
							System.Threading.Thread.Sleep(10);
						}
						QCOM_HomeUpdateProgressBar(0, 0);
						QCOM_HomeUpdateStatusLine(string.Format("Unit {0:D} software reset", unit.unitNumber));
						this.Cursor = Cursors.Default;
					}
				}
				QCOM_RecordEvent((Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled), "{0} concluded", QCOM_CurrentSourceFunction);
			}
			else
				QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", new object[]{QCOM_CurrentSourceFunction});
		}
		/// <summary>
		/// Accepts the click only when the Tag index is at most 20, the slot is filled and the low
		/// flag bit is set. Any failure raises a modal error that names the index.
		/// </summary>
		private void QCOM_ResetUnitSoftwareButtonClicked( object sender, System.EventArgs evt )
		{
			UInt32 QCOM_ArrayIndex = (UInt32)((Button)sender).Tag;
			string QCOM_CurrentSourceFunction = "QCOM_ResetUnitSoftwareButtonClicked";
			if ( (QCOM_ArrayIndex <= 20u) && (QCOM_UnitInfoArray[(int)QCOM_ArrayIndex] != null) && ((QCOM_UnitInfoArray[(int)QCOM_ArrayIndex].flags & 1u) == 1u) )
			{
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0}({1:D}) called", QCOM_CurrentSourceFunction, QCOM_ArrayIndex);
				UnitInfo QCOM_UnitPointer = QCOM_UnitInfoArray[(int)QCOM_ArrayIndex];
				QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Software Reset button clicked for module {0}", QCOM_UnitPointer.moduleSerialNumber);
				QCOM_ResetUnitSoftware(QCOM_UnitPointer);
			}
			else
				QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", QCOM_CurrentSourceFunction, QCOM_ArrayIndex);
		}




		/// <summary>
		/// Selects hours (offset 3), which the sampling-interval hover hint reads. Every filled
		/// slot's graph is then cleared, without checking the low flag bit, before the global
		/// refresh with mask 8323199u. The other three radio handlers differ only in the offset
		/// they store and the text they log.
		/// </summary>
		private void QCOM_SamplingHoursRadioSelected( object sender, EventArgs evt )
		{
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Hours interval units radio button selected", new object[]{});
			Module1.QCOM_CurrentIntervalUnitsOffset = 3u;
			for ( UInt32 i = 0; i < 20u; i++ )
				if ( QCOM_UnitInfoArray[(int)i] != null )
					QCOM_GraphingClearGraph(QCOM_UnitInfoArray[(int)i]);
			QCOM_UpdateGlobalObjects(8323199u);
		}


		/// <summary>
		/// Offset 0, shown as milliseconds in the interval hint.
		/// </summary>
		private void QCOM_SamplingMillisecondsRadioSelected( object sender, EventArgs evt )
		{
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Milliseconds interval units radio button selected", new object[]{});
			Module1.QCOM_CurrentIntervalUnitsOffset = 0u;
			for ( UInt32 i = 0; i < 20u; i++ )
				if ( QCOM_UnitInfoArray[(int)i] != null )
					QCOM_GraphingClearGraph(QCOM_UnitInfoArray[(int)i]);
			QCOM_UpdateGlobalObjects(8323199u);
		}


		/// <summary>
		/// Offset 2, shown as minutes in the interval hint.
		/// </summary>
		private void QCOM_SamplingMinutesRadioSelected( object sender, EventArgs evt )
		{
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Minutes interval units radio button selected", new object[]{});
			Module1.QCOM_CurrentIntervalUnitsOffset = 2u;
			for ( UInt32 i = 0; i < 20u; i++ )
				if ( QCOM_UnitInfoArray[(int)i] != null )
					QCOM_GraphingClearGraph(QCOM_UnitInfoArray[(int)i]);
			QCOM_UpdateGlobalObjects(8323199u);
		}


		/// <summary>
		/// Offset 1, shown as seconds in the interval hint.
		/// </summary>
		private void QCOM_SamplingSecondsRadioSelected( object sender, EventArgs evt )
		{
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Seconds interval units radio button selected", new object[]{});
			Module1.QCOM_CurrentIntervalUnitsOffset = 1u;
			for ( UInt32 i = 0; i < 20u; i++ )
				if ( QCOM_UnitInfoArray[(int)i] != null )
					QCOM_GraphingClearGraph(QCOM_UnitInfoArray[(int)i]);
			QCOM_UpdateGlobalObjects(8323199u);
		}


		/// <summary>
		/// Logs the click and shows a fixed modal message. The caption source becomes
		/// "QCOM_SaveAsFileButtonClicked" through the same "::" stripping used in the error path.
		/// </summary>
		private void QCOM_SaveAsFileButtonClicked( object sender, EventArgs evt )
		{
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "Save As function clicked", new object[]{});
			string functionName = "QCOM_GUIClass::QCOM_SaveAsFileButtonClicked";
			string sourceFunction;
			if ( functionName.Contains("::") )
				sourceFunction = functionName.Substring(functionName.IndexOf("::")+2);
			else
				sourceFunction = functionName;
			QCOM_DisplayModalMessage(Module1.QCOM_ErrorMessagesEnabled, 3u, sourceFunction, "Function under development", new object[]{});
		}




		/// <summary>
		/// Writes the byte array as the whole file contents. Null or empty data, and a null or
		/// empty file name, skip the write silently, but the called/concluded entries are still
		/// logged. Exceptions from File.Delete, File.Open or Write reach the caller.
		/// </summary>
		private void QCOM_SaveBinaryData( byte[] binaryData, string binaryFileName )
		{
			string QCOM_CurrentSourceFunction = "QCOM_SaveBinaryData";
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} called", QCOM_CurrentSourceFunction);
			if ( (binaryData != null) && (binaryData.Length != 0) && (binaryFileName != null) && (binaryFileName != string.Empty) )
			{
				// An existing file is removed first, and FileMode.Create then starts from an empty
				// file either way.
				if ( File.Exists(binaryFileName) )
					File.Delete(binaryFileName);
				BinaryWriter binaryWriter = new BinaryWriter(File.Open(binaryFileName, FileMode.Create));
				if ( binaryWriter != null )
				{
					binaryWriter.Write(binaryData); // write bytes
					// Close flushes the writer and closes the FileStream it wraps; Dispose
					// afterwards releases the writer reference.
					binaryWriter.Close(); // close the file
					binaryWriter.Dispose(); // dispose of the reference
				}
			}
			QCOM_RecordEvent((Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled), "{0} concluded", QCOM_CurrentSourceFunction);
		}


	} //QCOM_GUIClass
