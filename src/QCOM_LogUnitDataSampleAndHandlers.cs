/*
 * Turns each sample from a unit into one log line and one display line, and handles the per-unit
 * log buttons and check boxes. QCOM_LogUnitDataSample fills the unit's two string builders,
 * dataLogLine and dataLogDisplay, in a fixed field order chosen by bits of dataLogPoints and
 * dataLogFlags, then passes them to QCOM_LogUnitUpdateDataLog. QCOM_LogUnitInsertComment reuses
 * dataLogLine for typed comment text. The event handlers read a unit number from the sender's Tag
 * and look the unit up in QCOM_UnitInfoArray. They then toggle a dataLogFlags bit, show the unit's
 * log window or call a helper, recording an event before and after.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.Resources;
using System.Windows;
using System.Windows.Forms;

    public partial class QCOM_GUIClass : Form {
        /// <summary>
        /// Builds the text for one sample only when unit is non-null, bit 0x1 of unit.flags is set
        /// and bit 0x2 of dataLogFlags is set. With bit 0x2 clear it returns silently, while a null
        /// or unflagged unit records an error event. Fields go in a fixed order: sample number,
        /// date, time, default and alternate pressure, default and alternate temperature, pressure
        /// and temperature counts, both count-times-timebase values, then voltage and amperage.
        /// </summary>
        private void QCOM_LogUnitDataSample(UnitInfo unit) {
            // Set after each field is written, so the next field knows to add a separator first;
            // the separators it controls are spaces, not commas.
            bool displayNeedsComma = false;
            UInt32 dataLogFlags, dataLogPoints;
            LoggingStatsInfo loggingStats;
            // Read once so that date, time and milliseconds all come from the same instant,
            // however long the formatting below takes.
            DateTime now = DateTime.Now;

            if (unit != null && (unit.flags & 0x00000001) == 0x00000001) {
                dataLogFlags = unit.dataLogFlags;
                dataLogPoints = unit.dataLogPoints;
                if ((dataLogFlags & 0x00000002) != 0) {
                    loggingStats = unit.loggingStats;
                    // The default-unit pressure and temperature are formatted here, before the
                    // checks, even when neither is logged; the alternate-unit values are formatted
                    // only inside their own branches.
                    string pressureWithDefaultUnit = String.Format(QCOM_PrecisionFormatString,
                        QCOM_GetPressureValue(unit, Module1.QCOM_DefaultPressureUnits));
                    string temperatureWithDefaultUnit = String.Format(QCOM_PrecisionFormatString,
                        QCOM_GetTemperatureValue(unit, Module1.QCOM_DefaultTemperatureUnits));

                    // Both builders are reused from sample to sample and are emptied first, so
                    // text from the previous sample or from an inserted comment is not carried
                    // into this one.
                    unit.dataLogLine.Clear();
                    unit.dataLogDisplay.Clear();

                    if ((dataLogFlags & QCOM_DATA_LOG_PREPEND_NUMBERS) != 0) {
                        // No number is written while the sample count is zero. D6 pads to at least
                        // six digits: 42 becomes 000042, while 1234567 stays 1234567 and is not
                        // cut. The display copy gets four trailing spaces as its column gap.
                        if (loggingStats != null && loggingStats.numberOfSamples != 0) {
                            string samples = String.Format("{0:D6}", loggingStats.numberOfSamples);
                            unit.dataLogLine.Append(samples);
                            unit.dataLogDisplay.Append(samples).Append(' ', 4);
                            displayNeedsComma = true;
                        }
                        // Captions are refreshed only when the count lands exactly on 10000,
                        // 100000, 1000000, 10000000 or 100000000; counts in between never trigger
                        // this call.
                        if (loggingStats.numberOfSamples == 10000 || loggingStats.numberOfSamples == 100000
                            || loggingStats.numberOfSamples == 1000000
                            || loggingStats.numberOfSamples == 10000000
                            || loggingStats.numberOfSamples == 100000000) {
                            QCOM_LogUnitUpdateCaptions(unit);
                        }
                    }
                    // Separators differ between the outputs. The log line gets two spaces before
                    // date and time but one space before every later field. The display adds one
                    // space before date and time and elsewhere relies on the four trailing spaces
                    // of the previous field.
                    if ((dataLogPoints & QCOM_LOG_DATE) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append("  ");
                            unit.dataLogDisplay.Append(' ');
                        }
                        // Day is padded to two digits, so day 5 gives 05. Month, which is 1
                        // through 12, indexes QCOM_MonthStringArray directly, so index 0 is never
                        // read here; the year follows in full.
                        string date = String.Format("{0:D2} {1} {2:D}", now.Day,
                            QCOM_MonthStringArray[now.Month], now.Year);
                        unit.dataLogLine.Append(date);
                        unit.dataLogDisplay.Append(date).Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    if ((dataLogPoints & QCOM_LOG_TIME) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append("  ");
                            unit.dataLogDisplay.Append(' ');
                        }
                        // Hour, minute and second are each padded to two digits, and Hour runs 0
                        // to 23, so 9:07:03 in the morning prints as 09:07:03.
                        string milliseconds, time = String.Format("{0:D2}:{1:D2}:{2:D2}",
                            now.Hour, now.Minute, now.Second);
                        unit.dataLogLine.Append(time);
                        unit.dataLogDisplay.Append(time);
                        // Milliseconds are padded to three digits after a dot, so 45 ms gives
                        // 09:07:03.045. The display's four-space gap is appended only after this
                        // block, so it follows the whole time.
                        if ((dataLogFlags & QCOM_DATA_LOG_MILLISECONDS) != 0) {
                            milliseconds = String.Format("{0:D3}", now.Millisecond);
                            unit.dataLogLine.Append(".").Append(milliseconds);
                            unit.dataLogDisplay.Append(".").Append(milliseconds);
                        }
                        unit.dataLogDisplay.Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    // From here on the log line uses a single space as separator and the display
                    // adds no leading space at all.
                    if ((dataLogPoints & QCOM_LOG_PRESSURE_DEFAULT) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append(" ");
                        }
                        unit.dataLogLine.Append(pressureWithDefaultUnit);
                        unit.dataLogDisplay.Append(pressureWithDefaultUnit).Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    // QCOM_GetPressureValue is called with the alternate units only when this
                    // field is selected, unlike the default-unit value computed earlier.
                    if ((dataLogPoints & QCOM_LOG_PRESSURE_ALTERNATE) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append(" ");
                        }
                        string pressureWithAlternateUnit = String.Format(QCOM_PrecisionFormatString,
                            QCOM_GetPressureValue(unit, Module1.QCOM_AlternatePressureUnits));
                        unit.dataLogLine.Append(pressureWithAlternateUnit);
                        unit.dataLogDisplay.Append(pressureWithAlternateUnit).Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    if ((dataLogPoints & QCOM_LOG_TEMPERATURE_DEFAULT) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append(" ");
                        }
                        unit.dataLogLine.Append(temperatureWithDefaultUnit);
                        unit.dataLogDisplay.Append(temperatureWithDefaultUnit).Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    if ((dataLogPoints & QCOM_LOG_TEMPERATURE_ALTERNATE) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append(" ");
                        }
                        string temperatureWithAlternateUnit = String.Format(QCOM_PrecisionFormatString,
                            QCOM_GetTemperatureValue(unit, Module1.QCOM_AlternateTemperatureUnits));
                        unit.dataLogLine.Append(temperatureWithAlternateUnit);
                        unit.dataLogDisplay.Append(temperatureWithAlternateUnit).Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    if ((dataLogPoints & QCOM_LOG_PRESSURE_COUNT) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append(" ");
                        }
                        string rawPressureCount;
                        // Counts are written either as eight hex digits with a 0x prefix or as
                        // plain decimal, so a count of 255 prints as 0x000000FF or as 255.
                        if ((unit.dataLogFlags & QCOM_DATA_LOG_COUNTS_IN_HEX) != 0) {
                            rawPressureCount = String.Format("0x{0:X8}", unit.pressureCount);
                        } else {
                            rawPressureCount = String.Format("{0:D}", unit.pressureCount);
                        }
                        unit.dataLogLine.Append(rawPressureCount);
                        unit.dataLogDisplay.Append(rawPressureCount).Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    if ((dataLogPoints & QCOM_LOG_TEMPERATURE_COUNT) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append(" ");
                        }
                        string rawTemperatureCount;
                        if ((unit.dataLogFlags & QCOM_DATA_LOG_COUNTS_IN_HEX) != 0) {
                            rawTemperatureCount = String.Format("0x{0:X8}", unit.temperatureCount);
                        } else {
                            rawTemperatureCount = String.Format("{0:D}", unit.temperatureCount);
                        }
                        unit.dataLogLine.Append(rawTemperatureCount);
                        unit.dataLogDisplay.Append(rawTemperatureCount).Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    if ((dataLogPoints & QCOM_LOG_PRESSURE_TO_FREQUENCY) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append(" ");
                        }
                        // The raw count is multiplied by QCOM_TIMEBASE_PERIOD_FOR_CALC and printed
                        // with three decimals, so a zero count prints 0.000.
                        string rawPressureVoltage = String.Format("{0:F3}",
                            unit.pressureCount * QCOM_TIMEBASE_PERIOD_FOR_CALC);
                        unit.dataLogLine.Append(rawPressureVoltage);
                        unit.dataLogDisplay.Append(rawPressureVoltage).Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    if ((dataLogPoints & QCOM_LOG_TEMPERATURE_TO_FREQUENCY) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append(" ");
                        }
                        string rawTemperatureVoltage = String.Format("{0:F3}",
                            unit.temperatureCount * QCOM_TIMEBASE_PERIOD_FOR_CALC);
                        unit.dataLogLine.Append(rawTemperatureVoltage);
                        unit.dataLogDisplay.Append(rawTemperatureVoltage).Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    if ((dataLogPoints & QCOM_LOG_VOLTAGE) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append(" ");
                        }
                        // Voltage and amperage use two decimals, and F2 rounds, so 4.996 prints as
                        // 5.00.
                        string transducerVoltage = String.Format("{0:F2}", unit.transducerVoltage);
                        unit.dataLogLine.Append(transducerVoltage);
                        unit.dataLogDisplay.Append(transducerVoltage).Append(' ', 4);
                        displayNeedsComma = true;
                    }
                    // Amperage is the last field, so it gets no trailing display gap and does not
                    // set displayNeedsComma.
                    if ((dataLogPoints & QCOM_LOG_AMPERAGE) != 0) {
                        if (displayNeedsComma) {
                            unit.dataLogLine.Append(" ");
                        }
                        string transducerAmperage = String.Format("{0:F2}", unit.transducerAmperage);
                        unit.dataLogLine.Append(transducerAmperage);
                        unit.dataLogDisplay.Append(transducerAmperage).Append(' ', 4);
                    }
                    // Hands both builders on with flag value 0x1. This runs for every sample that
                    // reached this branch, even when no data point bit was set and both builders
                    // are empty.
                    QCOM_LogUnitUpdateDataLog(unit, 0x00000001);
                }
            } else {
                // Only the method name is recorded, because unit may be null and has nothing else
                // to report.
                String funcNameString = "QCOM_LogUnitDataSample";
                // The condition ORs all four event-log levels, so the entry is recorded when any
                // level is enabled; the same condition guards every event in this file.
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "!!! " + "{0} called with an invalid unit pointer", funcNameString);
            }
        }

        /// <summary>
        /// Shows and raises the log window of the unit whose number is held in the clicked button's
        /// Tag.
        /// </summary>
        private void QCOM_LogUnitDisplayButtonClicked(object sender, EventArgs evt) {
            // Tag must hold a boxed uint; the unboxing cast throws InvalidCastException for any
            // other type, even a boxed int. Because the number is unsigned, the single check
            // against 20 limits it to 0 through 20.
            uint unitNumber = (uint)((Button)sender).Tag;
            String funcNameString = "QCOM_LogUnitDisplayButtonClicked";

            // Unlike the check-box handlers, this one also requires bit 0x1 of the unit's flags,
            // so an unflagged unit gets an error event and no window.
            if (unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null
            && (QCOM_UnitInfoArray[unitNumber].flags & 0x00000001) == 0x00000001) {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0}({1:D}) called", funcNameString, unitNumber);

                UnitInfo unit = QCOM_UnitInfoArray[unitNumber];

                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "    Log Data button clicked for module {0}", unit.moduleSerialNumber);

                // A minimized window is brought back by setting WindowState to Normal, without
                // calling Show; any other window is shown.
                if (logUnitWindowArray[unitNumber].WindowState == FormWindowState.Minimized) {
                    logUnitWindowArray[unitNumber].WindowState = FormWindowState.Normal;
                } else {
                    logUnitWindowArray[unitNumber].Show();
                }
                // Focus and Select are tried only when the window reports it can take them, so a
                // hidden or disabled window is passed over rather than asked to take focus.
                logUnitWindowArray[unitNumber].BringToFront();
                if (logUnitWindowArray[unitNumber].CanFocus) {
                    logUnitWindowArray[unitNumber].Focus();
                }
                if (logUnitWindowArray[unitNumber].CanSelect) {
                    logUnitWindowArray[unitNumber].Select();
                }
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0} concluded", funcNameString);
            } else {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "!!! " + "{0} called with invalid unit number {1:D}", funcNameString, unitNumber);
            }
        }

        /// <summary>
        /// Toggles the display-summary bit of the unit's dataLogFlags each time its check box
        /// fires. The box's Checked value is never read, so flag and box agree only if each change
        /// fires this handler exactly once.
        /// </summary>
        private void QCOM_LogUnitDisplaySummaryChecked(object sender, EventArgs evt) {
            uint unitNumber = (uint)((CheckBox)sender).Tag;
            String funcNameString = "QCOM_LogUnitDisplaySummaryChecked";

            // Only the unit's presence is checked here, not bit 0x1 of its flags.
            if (unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null) {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0}({1:D}) called", funcNameString, unitNumber);
                UnitInfo unit = QCOM_UnitInfoArray[unitNumber];

                // The toggle runs before the next event so the checked or un-checked word reports
                // the new state of the bit.
                QCOM_ToggleUnitLogFlagThenSetGeneralFlag(unit, QCOM_DATA_LOG_DISPLAY_SUMMARY, QCOM_DATA_LOG_DISPLAY_SUMMARY);
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "    Display Summary {0} for module {1}",
                    ((unit.dataLogFlags & QCOM_DATA_LOG_DISPLAY_SUMMARY) != 0) ? "checked" : "un-checked", unit.moduleSerialNumber);
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0} concluded", funcNameString);
            } else {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "!!! " + "{0} called with invalid unit number {1:D}", funcNameString, unitNumber);
            }
        }

        /// <summary>
        /// Sends the text of the unit's comment box to the data log through
        /// QCOM_LogUnitUpdateDataLog. If the box holds text and dataLogLine exists, the builder is
        /// replaced by that text. Otherwise dataLogLine keeps whatever it held before, and the
        /// update call still runs. dataLogDisplay is not touched here.
        /// </summary>
        private void QCOM_LogUnitInsertComment(UnitInfo unit) {
            String funcNameString = "QCOM_LogUnitInsertComment";

            if (unit != null && (unit.flags & 0x00000001) == 0x00000001) {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0}({1:D}) called", funcNameString, unit.unitNumber);

                // The box is picked by unit.unitNumber, so that number must be a valid index into
                // logUnitInsertCommentBoxArray.
                if (logUnitInsertCommentBoxArray[unit.unitNumber].Text != null
                && logUnitInsertCommentBoxArray[unit.unitNumber].Text.Length != 0 && unit.dataLogLine != null) {
                    // Clear followed by Insert at position 0 leaves the builder holding exactly
                    // the comment text.
                    unit.dataLogLine.Clear();
                    unit.dataLogLine.Insert(0, logUnitInsertCommentBoxArray[unit.unitNumber].Text);
                }
                // 0x80000029 is 0x80000009 with bit 0x20 added. The comment-timestamp flag
                // therefore changes only that one bit passed to QCOM_LogUnitUpdateDataLog.
                uint updateFlags = 0x80000009;
                if ((unit.dataLogFlags & QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP) != 0) {
                    updateFlags = 0x80000029;
                }
                QCOM_LogUnitUpdateDataLog(unit, updateFlags);
                // The text is read from the box again for the event, so the event shows the box
                // contents even when they were empty and nothing was inserted.
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0} concluded by adding\n'{1}'", funcNameString,
                    logUnitInsertCommentBoxArray[unit.unitNumber].Text);
            } else {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "!!! " + "{0} called with an invalid unit pointer", funcNameString);
            }
        }

        /// <summary>
        /// Validates the Tag and unit, then calls QCOM_LogUnitInsertComment, which repeats the unit
        /// checks and also requires bit 0x1 of the flags, a bit this handler does not test.
        /// </summary>
        private void QCOM_LogUnitInsertCommentButtonClicked(object sender, EventArgs evt) {
            uint unitNumber = (uint)((Button)sender).Tag;
            String funcNameString = "QCOM_LogUnitInsertCommentButtonClicked";

            if (unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null) {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0}({1:D}) called", funcNameString, unitNumber);

                UnitInfo unit = QCOM_UnitInfoArray[unitNumber];

                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "    Log Insert Comment button clicked for module {0}", unit.moduleSerialNumber);
                QCOM_LogUnitInsertComment(unit);
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0} concluded", funcNameString);
            } else {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "!!! " + "{0} called with invalid unit number {1:D}", funcNameString, unitNumber);
            }
        }

        /// <summary>
        /// Toggles the prepend-numbers bit. It then calls QCOM_LogUnitUpdateCaptions so the
        /// captions are refreshed as soon as the sample-number field used by QCOM_LogUnitDataSample
        /// is switched on or off.
        /// </summary>
        private void QCOM_LogUnitPrependEntryNumbersChecked(object sender, EventArgs evt) {
            uint unitNumber = (uint)((CheckBox)sender).Tag;
            String funcNameString = "QCOM_LogUnitPrependEntryNumbersChecked";

            if (unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null) {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0}({1:D}) called", funcNameString, unitNumber);

                UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
                QCOM_ToggleUnitLogFlagThenSetGeneralFlag(unit, QCOM_DATA_LOG_PREPEND_NUMBERS, QCOM_DATA_LOG_PREPEND_NUMBERS);
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "    Prepend Entry Numbers {0} for module {1}",
                    ((unit.dataLogFlags & QCOM_DATA_LOG_PREPEND_NUMBERS) != 0) ? "checked" : "un-checked",
                    unit.moduleSerialNumber);
                QCOM_LogUnitUpdateCaptions(unit);
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0} concluded", funcNameString);
            } else {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "!!! " + "{0} called with invalid unit number {1:D}", funcNameString, unitNumber);
            }
        }

        /// <summary>
        /// Enables or disables the clear and snapshot buttons. The all-units buttons follow bit
        /// 0x200 of this unit's flags together with bit 0x4 of QCOM_GeneralInfo.logFlags, so each
        /// call sets them from this one unit alone and the last call wins. The per-unit buttons
        /// follow bit 0x200 and bit 0x4 of the unit's own dataLogFlags.
        /// </summary>
        private void QCOM_LogUnitReflectDataPresence(UnitInfo unit) {
            uint unitNumber;
            String funcNameString = "QCOM_LogUnitReflectDataPresence";

            if (unit != null && (unit.flags & 0x00000001) == 0x00000001) {
                unitNumber = unit.unitNumber;
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0}({1:D}) called", funcNameString, unitNumber);

                if ((unit.flags & 0x00000200) != 0
                && (QCOM_GeneralInfo.logFlags & 0x00000004) != 0) {
                    logAllClearButton.Enabled = true;
                    logAllSnapshotDataButton.Enabled = true;
                    readoutClearAllLogsButton.Enabled = true;
                } else {
                    logAllClearButton.Enabled = false;
                    logAllSnapshotDataButton.Enabled = false;
                    readoutClearAllLogsButton.Enabled = false;
                }

                // All six buttons at index unitNumber change together, so they are always either
                // all enabled or all disabled for this unit.
                if ((unit.flags & 0x00000200) != 0
                && (unit.dataLogFlags & 0x00000004) != 0) {
                    logUnitClearButtonArray[unitNumber].Enabled = true;
                    logUnitSnapshotDataButtonArray[unitNumber].Enabled = true;
                    logAllClearButtonArray[unitNumber].Enabled = true;
                    logAllSnapshotDataButtonArray[unitNumber].Enabled = true;
                    readoutClearLogButtonArray[unitNumber].Enabled = true;
                    graphingClearLogButtonArray[unitNumber].Enabled = true;
                } else {
                    logUnitClearButtonArray[unitNumber].Enabled = false;
                    logUnitSnapshotDataButtonArray[unitNumber].Enabled = false;
                    logAllClearButtonArray[unitNumber].Enabled = false;
                    logAllSnapshotDataButtonArray[unitNumber].Enabled = false;
                    readoutClearLogButtonArray[unitNumber].Enabled = false;
                    graphingClearLogButtonArray[unitNumber].Enabled = false;
                }
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0} concluded", funcNameString);
            } else {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "!!! " + "{0} called with an invalid unit pointer", funcNameString);
            }
        }

        /// <summary>
        /// Toggles the save-immediately bit of dataLogFlags for the unit in the Tag; only the flag
        /// and the event record change here, and nothing is written out.
        /// </summary>
        private void QCOM_LogUnitSaveLoggedDataImmediatelyChecked(object sender, EventArgs evt) {
            uint unitNumber = (uint)((CheckBox)sender).Tag;
            String funcNameString = "QCOM_LogUnitSaveLoggedDataImmediatelyChecked";

            if (unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null) {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0}({1:D}) called", funcNameString, unitNumber);

                UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
                // The toggle comes before the event so the event reports the flag's new state.
                QCOM_ToggleUnitLogFlagThenSetGeneralFlag(unit, QCOM_DATA_LOG_SAVE_IMMEDIATELY, QCOM_DATA_LOG_SAVE_IMMEDIATELY);
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "    Save Logged Data Immediately {0} for module {1}",
                    ((unit.dataLogFlags & QCOM_DATA_LOG_SAVE_IMMEDIATELY) != 0) ? "checked" : "un-checked",
                    unit.moduleSerialNumber);
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0} concluded", funcNameString);
            } else {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "!!! " + "{0} called with invalid unit number {1:D}", funcNameString, unitNumber);
            }
        }

        /// <summary>
        /// Validates the Tag and unit, then passes the unit to QCOM_SelectDataLogFile. Like the
        /// check-box handlers, and unlike the display-button handler, it does not require bit 0x1
        /// of unit.flags.
        /// </summary>
        private void QCOM_LogUnitSelectDataLogFileButtonClicked(object sender, EventArgs evt) {
            uint unitNumber = (uint)((Button)sender).Tag;
            String funcNameString = "QCOM_LogUnitSelectDataLogFileButtonClicked";

            if (unitNumber <= 20 && QCOM_UnitInfoArray[unitNumber] != null) {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0}({1:D}) called", funcNameString, unitNumber);

                UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "    Select Data Log File button clicked for module {0}", unit.moduleSerialNumber);
                QCOM_SelectDataLogFile(unit);
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "{0} concluded", funcNameString);
            } else {
                QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled
                    || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled
                    || Module1.QCOM_EventLogTestEnabled,
                    "!!! " + "{0} called with invalid unit number {1:D}", funcNameString, unitNumber);
            }
        }
    }
