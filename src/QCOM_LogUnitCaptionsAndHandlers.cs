/*
 * Handles the per-unit data-log and miscellaneous controls on the main form. Each event handler
 * reads the unit number from the sending control's Tag, resolves it in QCOM_UnitInfoArray and only
 * then acts. The log handlers record entry and exit events around hand-offs to snapshot,
 * start/stop or flag-toggle routines, while the misc handlers toggle boot-loader mode, clear a
 * device error code or clear the I2C reply controls. QCOM_LogUnitUpdateCaptions builds a
 * column-heading line from the unit's dataLogPoints and dataLogFlags twice in parallel, once for
 * the on-screen labels and once, when captions are embedded, for the log file.
 * QCOM_LogUnitUpdateChecks mirrors those same bit fields into checkbox and radio arrays indexed by
 * unit number, and QCOM_LogUnitUpdateFullProgressBars shows how much of the data log is used. Unit
 * state lives in UnitInfo objects shared across the class, so these methods read flags that other
 * handlers change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ArrayList   = System.Collections.ArrayList;
using CheckBox    = System.Windows.Forms.CheckBox;
using CheckState  = System.Windows.Forms.CheckState;
using Control     = System.Windows.Forms.Control;
using GroupBox    = System.Windows.Forms.GroupBox;
using Label       = System.Windows.Forms.Label;
using NumericUpDown   = System.Windows.Forms.NumericUpDown;
using PictureBox  = System.Windows.Forms.PictureBox;
using ProgressBar = System.Windows.Forms.ProgressBar;
using Stopwatch   = System.Diagnostics.Stopwatch;
using StringBuilder   = System.Text.StringBuilder;
using TextBox     = System.Windows.Forms.TextBox;


public partial class QCOM_GUIClass : Form
{
    //-----------------------------------------------------------------------------
    //  DATA LOG METHODS IN ALPHABETICAL ORDER
    //-----------------------------------------------------------------------------

    //-------------------------------------------------------------
    //  QCOM_LogUnitSnapshotDataButtonClicked -
    //-------------------------------------------------------------
    private void QCOM_LogUnitSnapshotDataButtonClicked
          (Object       sender,
           EventArgs    evt)
    {
        Button          button      = (sender as Button);
        object[]        args;
        string          context     = "QCOM_LogUnitSnapshotDataButtonClicked";
        // (uint)button.Tag is an unboxing conversion, so the Tag must hold a boxed uint exactly; a
        // boxed int or any other type throws InvalidCastException before the range check below is
        // reached.
        uint            uNum        = (uint)button.Tag;
        UnitInfo       thisUnit;

        // make sure the specified unit still exists
        if (uNum <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[uNum] != null)
        {
            // Entry event. The first argument to QCOM_RecordEvent is true when any of the basic,
            // verbose, detailed or test event-log levels is on, and {1:D} formats the unit number
            // in decimal.
            args = new object[2];
            args[0] = context;
            args[1] = uNum;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "{0}({1:D}) called", args);

            // The unit is fetched once so its serial number can go into the message; the same
            // object is then passed to the snapshot routine.
            thisUnit = QCOM_UnitInfoArray[uNum];
            args = new object[1];
            args[0] = thisUnit.moduleSerialNumber;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "    Snapshot Data Log button clicked for module {0}", args);
            // The snapshot itself is delegated; this handler only checks the unit number and
            // records events before and after the call.
            QCOM_LogUnitSnapshotData(QCOM_UnitInfoArray[uNum]);

            // The exit event pairs with the entry event, so the log shows the snapshot call
            // between "called" and "concluded".
            args = new object[1];
            args[0] = context;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "{0} concluded", args);
        }
        else
        {
            // An invalid or vacant unit number is only recorded as an event marked with three
            // exclamation marks, with no modal error; the misc handlers further down raise a modal
            // error in the same situation.
            args = new object[2];
            args[0] = context;
            args[1] = uNum;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "!!!"+" "+"{0} called with invalid unit number {1:D}", args);
        }
    }
    //-------------------------------------------------------------
    //  QCOM_LogUnitStartStopButtonClicked -
    //-------------------------------------------------------------
    private void QCOM_LogUnitStartStopButtonClicked
          (Object       sender,
           EventArgs    evt)
    {
        Button          button      = (sender as Button);
        object[]        args;
        string          context     = "QCOM_LogUnitStartStopButtonClicked";
        uint            uNum        = (uint)button.Tag;
        UnitInfo       thisUnit;
        // checks is the single bit 0x00000002 of dataLogFlags, used here to word the message; the
        // caption builder tests the same bit before writing captions into the log boxes and file.
        uint            checks      = 0x00000002;

        // make sure the specified unit still exists
        if (uNum <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[uNum] != null)
        {
            args = new object[2];
            args[0] = context;
            args[1] = uNum;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "{0}({1:D}) called", args);

            thisUnit = QCOM_UnitInfoArray[uNum];
            args = new object[2];
            // The wording is chosen before QCOM_StartStopDataLoggingUnit runs, so a set bit
            // produces "Stop" and a clear bit "Start". For example, flags 0x3 give "Stop" and
            // flags 0x1 give "Start".
            if ((thisUnit.dataLogFlags & checks) != 0)
                args[0] = "Stop";
            else
                args[0] = "Start";
            args[1] = thisUnit.moduleSerialNumber;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "    {0} Data Logging button clicked for module {1}", args);
            // The start/stop call comes first and the global refresh follows it, so the refreshed
            // controls see the state that QCOM_StartStopDataLoggingUnit left behind.
            QCOM_StartStopDataLoggingUnit(thisUnit);
            QCOM_UpdateGlobalObjects(0x007F007F);

            args = new object[1];
            args[0] = context;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "{0} concluded", args);
        }
        else
        {
            args = new object[2];
            args[0] = context;
            args[1] = uNum;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "!!!"+" "+"{0} called with invalid unit number {1:D}", args);
        }
    }
    //-------------------------------------------------------------
    //  QCOM_LogUnitUpdateCaptions -
    //-------------------------------------------------------------
    private void QCOM_LogUnitUpdateCaptions
            (UnitInfo      unit)
    {
        UnitInfo        thisUnit;
        // builder holds the on-screen caption. A capacity of 1024 is only the starting size;
        // StringBuilder grows if the caption is longer.
        StringBuilder   builder     = new StringBuilder(1024);
        // fileBuilder stays null unless embedded captions are enabled. Every file-side step below
        // tests it for null, so leaving it null is how the method skips building the file caption.
        StringBuilder   fileBuilder = null;
        string          newText;
        double          displayTemperature;
        double          displayPressure;
        bool            useHex;

        // only handle units that already exist    
        if (unit != null && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
        {
            // When the unit is null or lacks the exists bit, the method returns without recording
            // anything.
            thisUnit = unit;
            // checks carries behaviour flags (hex counts, milliseconds, captions, logging bit),
            // and points selects the columns. Columns are appended in a fixed order: entry, date,
            // time, default and alternate pressure, default and alternate temperature, pressure
            // and temperature counts, pressure and temperature frequencies, volts, then amps.
            uint            checks      = thisUnit.dataLogFlags;
            uint            points      = thisUnit.dataLogPoints;
            // stats.numberOfSamples decides how much padding goes in front of the Entry heading.
            LoggingStatsInfo    stats   = thisUnit.loggingStats;
            string          appendString;
            string          fileString;
            string          dateString;
            string          timeString;
            uint            timeBit;

            // establish hex setting
            if ((checks & QCOM_DATA_LOG_COUNTS_IN_HEX) != 0)
                useHex = true;
            else
                useHex = false;

            // a file caption is only built when captions are embedded in the file
            if ((checks & QCOM_DATA_LOG_EMBED_CAPTIONS) != 0)
                fileBuilder = new StringBuilder(1024);
            
            builder.Length = 0;
            
            // we Always put this next (may contain no data)
            if ((checks & QCOM_DATA_LOG_PREPEND_NUMBERS) != 0)
            {
                // Padding grows with the sample count. The display gets 3 spaces below 1,000,000
                // and up to 6 at 100,000,000 or more. The file gets 0 spaces below 10,000 and up
                // to 5. For example, 2,500,000 samples gives 4 display spaces and 3 file spaces.
                const string entry = "Entry";
                
                // Always build the leading blank spaces for the check box entry
                if (stats.numberOfSamples < 1000000)
                    builder.Append(' ', 3);
                else
                if (stats.numberOfSamples < 10000000)
                    builder.Append(' ', 4);
                else
                if (stats.numberOfSamples < 100000000)
                    builder.Append(' ', 5);
                else
                    builder.Append(' ', 6);
                // Four trailing spaces separate Entry from the next heading in both the display
                // and the file versions.
                builder.Append(entry);
                builder.Append(' ', 4);

                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    // Always build the leading blank spaces for the check box entry
                    if (stats.numberOfSamples < 10000)
                        fileBuilder.Append(' ', 0);
                    else
                    if (stats.numberOfSamples < 100000)
                        fileBuilder.Append(' ', 1);
                    else
                    if (stats.numberOfSamples < 1000000)
                        fileBuilder.Append(' ', 2);
                    else
                    if (stats.numberOfSamples < 10000000)
                        fileBuilder.Append(' ', 3);
                    else
                    if (stats.numberOfSamples < 100000000)
                        fileBuilder.Append(' ', 4);
                    else
                        fileBuilder.Append(' ', 5);
                    fileBuilder.Append(entry);
                    fileBuilder.Append(' ', 4);
                }
            }
            // The date heading is 6+4+9 = 19 characters on screen and 3+4+4 = 11 characters in the
            // file.
            if ((points & QCOM_LOG_DATE) != 0)
            {
                dateString = "Date";
                builder.Append(' ', 6);
                builder.Append(dateString);
                builder.Append(' ', 9);
                
                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    fileBuilder.Append(' ', 3);
                    fileBuilder.Append(dateString);
                    fileBuilder.Append(' ', 4);
                }
            }
            if ((points & QCOM_LOG_TIME) != 0)
            {
                // The time heading's width depends on the milliseconds flag, which is read once
                // into timeBit and reused for the file version.
                timeString = "Time";

                // prepare for milliseconds in display when checked
                timeBit = checks & QCOM_DATA_LOG_MILLISECONDS;
                // With milliseconds set, the display heading is 9+4+10 = 23 characters, otherwise
                // 6+4+6 = 16. The file version is 6+4+4 = 14 or 4+4+2 = 10.
                if (timeBit != 0)
                {
                    builder.Append(' ', 9);
                    builder.Append(timeString);
                    builder.Append(' ', 10);
                }
                else
                {
                    builder.Append(' ', 6);
                    builder.Append(timeString);
                    builder.Append(' ', 6);
                }
                
                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    // prepare for milliseconds in file when checked
                    if (timeBit != 0)
                    {
                        fileBuilder.Append(' ', 6);
                        fileBuilder.Append(timeString);
                        fileBuilder.Append(' ', 4);
                    }
                    else
                    {
                        fileBuilder.Append(' ', 4);
                        fileBuilder.Append(timeString);
                        fileBuilder.Append(' ', 2);
                    }
                }
            }
            if ((points & QCOM_LOG_PRESSURE_DEFAULT) != 0)
            {
                // The heading text is the name of the default pressure units. The display helper
                // also gets the unit's current reading in those units, QCOM_CurrentPrecision, and
                // two per-column integers, 1 and 2 here.
                newText = QCOM_PressureUnitsStringArray[Module1.QCOM_DefaultPressureUnits];
                QCOM_BuildDoubleDisplayCaptionString(newText,
                                                     QCOM_GetPressureValue(thisUnit,
                                                                           Module1.QCOM_DefaultPressureUnits),
                                                     (int)Module1.QCOM_CurrentPrecision,
                                                     1, 2, builder);
                
                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    // The file side calls QCOM_GetPressureValue again instead of reusing the
                    // display argument, then formats the result with the shared Module1
                    // file-caption helper at the same precision.
                    displayPressure = QCOM_GetPressureValue(thisUnit, Module1.QCOM_DefaultPressureUnits);
                    Module1.QCOM_FormatFileCaptionText(newText, displayPressure,
                                                       (int)Module1.QCOM_CurrentPrecision,
                                                       fileBuilder);
                }
            }
            if ((points & QCOM_LOG_PRESSURE_ALTERNATE) != 0) {
                // Same as the default pressure column, but with the alternate units and per-column
                // integers 2 and 2.
                newText = QCOM_PressureUnitsStringArray[Module1.QCOM_AlternatePressureUnits];
                QCOM_BuildDoubleDisplayCaptionString(newText,
                                                     QCOM_GetPressureValue(thisUnit,
                                                                           Module1.QCOM_AlternatePressureUnits),
                                                     (int)Module1.QCOM_CurrentPrecision,
                                                     2, 2, builder);
                
                // do this if we are or were creating a file
                if (fileBuilder != null) {
                    displayPressure = QCOM_GetPressureValue(thisUnit, Module1.QCOM_AlternatePressureUnits);
                    Module1.QCOM_FormatFileCaptionText(newText, displayPressure,
                                                       (int)Module1.QCOM_CurrentPrecision,
                                                       fileBuilder);
                }
            }
            if ((points & QCOM_LOG_TEMPERATURE_DEFAULT) != 0)
            {
                // Default temperature passes per-column integers 1 and 3 to the display helper;
                // the alternate temperature column below passes 1 and 2.
                newText = QCOM_TemperatureUnitsStringArray[Module1.QCOM_DefaultTemperatureUnits];
                QCOM_BuildDoubleDisplayCaptionString(newText,
                                                     QCOM_GetTemperatureValue(thisUnit,
                                                                              Module1.QCOM_DefaultTemperatureUnits),
                                                     (int)Module1.QCOM_CurrentPrecision,
                                                     1, 3, builder);
                
                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    displayTemperature = QCOM_GetTemperatureValue(thisUnit, Module1.QCOM_DefaultTemperatureUnits);
                    Module1.QCOM_FormatFileCaptionText(newText, displayTemperature,
                                                       (int)Module1.QCOM_CurrentPrecision, fileBuilder);
                }
            }
            if ((points & QCOM_LOG_TEMPERATURE_ALTERNATE) != 0)
            {
                // The alternate temperature heading uses QCOM_AlternateTemperatureUnits for both
                // the text and the reading, and the file side repeats the lookup.
                newText = QCOM_TemperatureUnitsStringArray[Module1.QCOM_AlternateTemperatureUnits];
                QCOM_BuildDoubleDisplayCaptionString(newText,
                                                     QCOM_GetTemperatureValue(thisUnit,
                                                                              Module1.QCOM_AlternateTemperatureUnits),
                                                     (int)Module1.QCOM_CurrentPrecision,
                                                     1, 2, builder);

                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    displayTemperature = QCOM_GetTemperatureValue(thisUnit, Module1.QCOM_AlternateTemperatureUnits);
                    Module1.QCOM_FormatFileCaptionText(newText, displayTemperature,
                                                       (int)Module1.QCOM_CurrentPrecision, fileBuilder);
                }
            }
            if ((points & QCOM_LOG_PRESSURE_COUNT) != 0)
            {
                // A count is shown with width 4 when hex is selected and 2 otherwise. The raw
                // count goes to the integer helper, not a converted value.
                int         width = useHex ? 4 : 2;

                newText = "P-Count";
                QCOM_BuildIntegerDisplayCaptionString(newText, thisUnit.pressureCount,
                                                      useHex, width, 2, builder);

                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    // In the file, a count heading is just two spaces and the name. No reading or
                    // precision is involved, unlike the double-valued columns.
                    fileBuilder.Append(' ', 2);
                    fileBuilder.Append(newText);
                }
            }
            if ((points & QCOM_LOG_TEMPERATURE_COUNT) != 0)
            {
                int         width = useHex ? 4 : 2;

                newText = "T-Count";
                QCOM_BuildIntegerDisplayCaptionString(newText, thisUnit.temperatureCount,
                                                      useHex, width, 2, builder);

                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    fileBuilder.Append(' ', 2);
                    fileBuilder.Append(newText);
                }
            }
            if ((points & QCOM_LOG_PRESSURE_TO_FREQUENCY) != 0)
            {
                // The frequency heading passes count × QCOM_TIMEBASE_PERIOD_FOR_CALC with a fixed
                // precision of 3, ignoring QCOM_CurrentPrecision, and per-column integers 1 and 1.
                newText = "P-Freq";
                QCOM_BuildDoubleDisplayCaptionString(newText,
                                                     thisUnit.pressureCount * QCOM_TIMEBASE_PERIOD_FOR_CALC,
                                                     3, 1, 1, builder);
                
                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    // The file version uses the same product and the same fixed precision of 3.
                    Module1.QCOM_FormatFileCaptionText(newText, (thisUnit.pressureCount * QCOM_TIMEBASE_PERIOD_FOR_CALC),
                                                       3, fileBuilder);
                }
            }
            if ((points & QCOM_LOG_TEMPERATURE_TO_FREQUENCY) != 0)
            {
                newText = "T-Freq";
                QCOM_BuildDoubleDisplayCaptionString(newText,
                                                     thisUnit.temperatureCount * QCOM_TIMEBASE_PERIOD_FOR_CALC,
                                                     3, 1, 1, builder);
                
                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    Module1.QCOM_FormatFileCaptionText(newText, (thisUnit.temperatureCount * QCOM_TIMEBASE_PERIOD_FOR_CALC),
                                                       3, fileBuilder);
                }
            }
            if ((points & QCOM_LOG_VOLTAGE) != 0)
            {
                // Voltage is shown at a fixed precision of 2 with per-column integers 3 and 1,
                // whatever the user precision is.
                newText = "Volts";
                QCOM_BuildDoubleDisplayCaptionString(newText,
                                                     thisUnit.transducerVoltage,
                                                     2, 3, 1, builder);
                
                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    Module1.QCOM_FormatFileCaptionText(newText, thisUnit.transducerVoltage,
                                                       2, fileBuilder);
                }
            }
            if ((points & QCOM_LOG_AMPERAGE) != 0)
            {
                // The amperage heading always takes the first entry of
                // QCOM_AmperageUnitsStringArray; no amperage-unit setting is read. The precision
                // is fixed at 2.
                newText = QCOM_AmperageUnitsStringArray[0];
                QCOM_BuildDoubleDisplayCaptionString(newText,
                                                     thisUnit.transducerAmperage,
                                                     2, 2, 2, builder);
                
                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    Module1.QCOM_FormatFileCaptionText(newText, thisUnit.transducerAmperage,
                                                       2, fileBuilder);
                }
            }
            
            // prepare information for insertion into the captions
            appendString = builder.ToString();
            // Both the per-unit and the all-units caption labels are refreshed every time the
            // method runs for an existing unit, whether or not logging is active.
            logUnitCaptionLabelArray[thisUnit.unitNumber].Text = appendString;
            logAllCaptionLabelArray[thisUnit.unitNumber].Text = appendString;

            // captions go into the log only while data logging is running
            if ((checks & 0x00000002) != 0)
            {
                // show the caption in the log boxes when requested
                if ((checks & QCOM_DATA_LOG_DISPLAY_CAPTIONS) != 0)
                {
                    // Each log box gets the caption on its own line, but only when the logging bit
                    // 0x00000002 and the display-captions flag are both set.
                    logUnitBoxArray[thisUnit.unitNumber].AppendText(appendString+Environment.NewLine);
                    logAllBoxArray[thisUnit.unitNumber].AppendText(appendString+Environment.NewLine);
                }

                // do this if we are or were creating a file
                if (fileBuilder != null)
                {
                    // signal the end of a data point display
                    fileString = fileBuilder.ToString();
                    // dataLogLine is replaced only when the file caption is non-empty and the unit
                    // has a dataLogLine; otherwise its previous contents stay as they were.
                    if (fileString != null && fileString.Length > 0 && thisUnit.dataLogLine != null)
                    {
                        // Clear followed by Insert at 0 replaces the contents rather than
                        // appending. dataLogLine therefore holds exactly the file caption when
                        // QCOM_LogUnitUpdateDataLog is called next.
                        thisUnit.dataLogLine.Clear();
                        thisUnit.dataLogLine.Insert(0, fileString);
                    }

                    // now write the entry to the data log
                    QCOM_LogUnitUpdateDataLog(unit, 0x00000201);
                }
            }
        }
    }
    //-------------------------------------------------------------
    //  QCOM_LogUnitUpdateChecks -
    //-------------------------------------------------------------
    private void QCOM_LogUnitUpdateChecks
            (UnitInfo      unit)
    {
        UnitInfo        thisUnit;
        uint            index;

        // only handle units that already exist    
        if (unit != null && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
        {
            thisUnit = unit;
            // index is the unit number and selects this unit's control in every per-unit array
            // below.
            index = thisUnit.unitNumber;
            // Data logging options for each unit
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_PREPEND_NUMBERS) != 0)
                logUnitPrependEntryNumbersCheckArray[index].Checked = true;
            else
                logUnitPrependEntryNumbersCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_DATE) != 0)
                logUnitDateStampCheckArray[index].Checked = true;
            else
                logUnitDateStampCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_TIME) != 0)
                logUnitTimeStampLogCheckArray[index].Checked = true;
            else
                logUnitTimeStampLogCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_MILLISECONDS) != 0)
                logUnitMillisecondsCheckArray[index].Checked = true;
            else
                logUnitMillisecondsCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_PRESSURE_DEFAULT) != 0)
                logUnitDefPressureCheckArray[index].Checked = true;
            else
                logUnitDefPressureCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_PRESSURE_ALTERNATE) != 0)
                logUnitAltPressureCheckArray[index].Checked = true;
            else
                logUnitAltPressureCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_TEMPERATURE_DEFAULT) != 0)
                logUnitDefTemperatureCheckArray[index].Checked = true;
            else
                logUnitDefTemperatureCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_TEMPERATURE_ALTERNATE) != 0)
                logUnitAltTemperatureCheckArray[index].Checked = true;
            else
                logUnitAltTemperatureCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_PRESSURE_COUNT) != 0)
                logUnitPressureCountCheckArray[index].Checked = true;
            else
                logUnitPressureCountCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_TEMPERATURE_COUNT) != 0)
                logUnitTemperatureCountCheckArray[index].Checked = true;
            else
                logUnitTemperatureCountCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_PRESSURE_TO_FREQUENCY) != 0)
                logUnitPressureFrequencyCheckArray[index].Checked = true;
            else
                logUnitPressureFrequencyCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_TEMPERATURE_TO_FREQUENCY) != 0)
                logUnitTemperatureFrequencyCheckArray[index].Checked = true;
            else
                logUnitTemperatureFrequencyCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_VOLTAGE) != 0)
                logUnitTransducerVoltageCheckArray[index].Checked = true;
            else
                logUnitTransducerVoltageCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogPoints & QCOM_LOG_AMPERAGE) != 0)
                logUnitTransducerAmperageCheckArray[index].Checked = true;
            else
                logUnitTransducerAmperageCheckArray[index].Checked = false;

            // All is checked only when every bit of QCOM_LOG_ALL_POINTS is set. In that case
            // Defaults is forced off, even though the default set is part of the full set.
            if ((thisUnit.dataLogPoints & QCOM_LOG_ALL_POINTS) == QCOM_LOG_ALL_POINTS)
            {
                logUnitAllCheckArray[index].Checked = true;
                logUnitDefaultsCheckArray[index].Checked = false;
            }
            else
            {
                logUnitAllCheckArray[index].Checked = false;
                // Defaults is checked only when the points, masked to QCOM_LOG_ALL_POINTS, equal
                // QCOM_LOG_DEFAULT_POINTS exactly and milliseconds is off. Any extra or missing
                // point clears it.
                if ((thisUnit.dataLogPoints & QCOM_LOG_ALL_POINTS) == QCOM_LOG_DEFAULT_POINTS)
                {
                    // need to make sure not to check this in milliseconds mode
                    if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_MILLISECONDS) != 0)
                        logUnitDefaultsCheckArray[index].Checked = false;
                    else
                        logUnitDefaultsCheckArray[index].Checked = true;
                }
                else
                    logUnitDefaultsCheckArray[index].Checked = false;
            }

            // Display behavior for each unit
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_COUNTS_IN_HEX) != 0)
                logUnitCountsInHexCheckArray[index].Checked = true;
            else
                logUnitCountsInHexCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_DISPLAY_SUMMARY) != 0)
                logUnitDisplaySummaryCheckArray[index].Checked = true;
            else
                logUnitDisplaySummaryCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_DISPLAY_WRAP) != 0)
                logUnitDisplayWrapCheckArray[index].Checked = true;
            else
                logUnitDisplayWrapCheckArray[index].Checked = false;
            
            // File behavior for each unit
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_SAVE_BOTH_FORMATS) != 0)
            {
                // The save-both-formats bit also drives the checkbox in
                // graphingBothFileFormatsCheckArray, so both places show the same state.
                logUnitBothFileFormatsCheckArray[index].Checked = true;
                graphingBothFileFormatsCheckArray[index].Checked = true;
            }
            else
            {
                logUnitBothFileFormatsCheckArray[index].Checked = false;
                graphingBothFileFormatsCheckArray[index].Checked = false;
            }
            
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_SAVE_IMMEDIATELY) != 0)
                logUnitSaveLoggedDataImmediatelyCheckArray[index].Checked = true;
            else
                logUnitSaveLoggedDataImmediatelyCheckArray[index].Checked = false;
            
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_DISPLAY_CAPTIONS) != 0)
            {
                // The display-caption and embed-caption bits each drive a per-unit checkbox and an
                // all-units checkbox for the same index.
                logUnitDisplayCaptionAllCheckArray[index].Checked = true;
                logAllDisplayCaptionCheckArray[index].Checked = true;
            }
            else
            {
                logUnitDisplayCaptionAllCheckArray[index].Checked = false;
                logAllDisplayCaptionCheckArray[index].Checked = false;
            }
            
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_EMBED_CAPTIONS) != 0)
            {
                logAllEmbedCaptionCheckArray[index].Checked = true;
                logUnitEmbedCaptionCheckArray[index].Checked = true;
            }
            else
            {
                logAllEmbedCaptionCheckArray[index].Checked = false;
                logUnitEmbedCaptionCheckArray[index].Checked = false;
            }
            
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_APPEND_FILES) != 0)
            {
                // Append and overwrite are a radio pair. Both sides are set explicitly in the
                // per-unit and all-units groups, so exactly one of each pair ends up checked.
                logAllAppendRadioArray[index].Checked = true;
                logUnitAppendRadioArray[index].Checked = true;
                logAllOverwriteRadioArray[index].Checked = false;
                logUnitOverwriteRadioArray[index].Checked = false;
            }
            else
            {
                logAllAppendRadioArray[index].Checked = false;
                logUnitAppendRadioArray[index].Checked = false;
                logAllOverwriteRadioArray[index].Checked = true;
                logUnitOverwriteRadioArray[index].Checked = true;
            }

            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_AUTO_SAVE) != 0)
            {
                // Auto-save and prompt are handled the same way: a set bit checks auto-save and
                // clears prompt in both groups, and a clear bit does the reverse.
                logAllAutoSaveAllRadioArray[index].Checked = true;
                logUnitAutoSaveRadioArray[index].Checked = true;
                logAllPromptRadioArray[index].Checked = false;
                logUnitPromptRadioArray[index].Checked = false;
            }
            else
            {
                logAllAutoSaveAllRadioArray[index].Checked = false;
                logUnitAutoSaveRadioArray[index].Checked = false;
                logAllPromptRadioArray[index].Checked = true;
                logUnitPromptRadioArray[index].Checked = true;
            }

            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP) != 0)
                logUnitInsertCommentTimeStampCheckArray[index].Checked = true;
            else
                logUnitInsertCommentTimeStampCheckArray[index].Checked = false;
        }
        else
        {
            // An invalid unit raises a modal error here rather than a silent event. The all-units
            // timestamp checkbox below is still refreshed from QCOM_GeneralInfo.logFlags in either
            // case.
            object[]    args;
            string      context = "QCOM_LogUnitUpdateChecks";
            
            args = new object[1];
            args[0] = context;
            QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", args);
        }

        // Data logging options for the ALL unit
        if ((QCOM_GeneralInfo.logFlags & QCOM_DATA_LOG_INSERT_COMMENT_TIMESTAMP) != 0)
            logAllInsertCommentTimeStampCheck.Checked = true;
        else
            logAllInsertCommentTimeStampCheck.Checked = false;
    }
    //-------------------------------------------------------------
    //  QCOM_LogUnitUpdateFullProgressBars -
    //-------------------------------------------------------------
    private void QCOM_LogUnitUpdateFullProgressBars
            (UnitInfo      unit)
    {
        // percent starts at 0, so a log of size zero shows "0% Full" without calling the
        // percentage helper.
        int             percent=0;
        object[]        args;
        uint            filled;
        string          context     = "QCOM_LogUnitUpdateFullProgressBars";

        if (unit != null && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
        {
            // calcualte the percentage of the log that's filled (may be zero)
            filled = unit.dataLogSize - unit.dataLogRemaining;
            // The size test keeps a zero size from being passed to QCOM_CalculatePercentage.
            if (unit.dataLogSize != 0)
                percent = Module1.QCOM_CalculatePercentage(filled, unit.dataLogSize);
            // Both fields are unsigned. If dataLogRemaining exceeds dataLogSize, the subtraction
            // wraps to a large value in the default unchecked context and fails filled <= size.
            // For example, size 100 and remaining 40 give filled 60.
            if (percent <= 100 && filled <= unit.dataLogSize) {
                logUnitPercentFullLabelArray[unit.unitNumber].Text = String.Format("{0:D}% Full", percent);
                // The per-unit and all-units labels and bars all receive the same percent, which
                // the test above has limited to at most 100.
                logUnitPercentFullProgressArray[unit.unitNumber].Value = percent;
                logAllPercentFullLabelArray[unit.unitNumber].Text = String.Format("{0:D}% Full", percent);
                logAllPercentFullProgressArray[unit.unitNumber].Value = percent;
            }
            else
            {
                // When the values are out of range, QCOM_ErrorAlert receives filled, size,
                // remaining and percent together so the inconsistent state can be read from the
                // message.
                args = new object[4];
                args[0] = filled;
                args[1] = unit.dataLogSize;
                args[2] = unit.dataLogRemaining;
                args[3] = percent;
                QCOM_ErrorAlert(context, null, 0, 256,
                                "Data log full progress percentage out of range:\nFilled = {0:D} / Size = {1:D} (Remain = {2:D} Percent = {3:D})",
                                args);
            }
        }
        else
        {
            // A null or non-existent unit is only recorded as a marked event, with no modal error.
            args = new object[1];
            args[0] = context;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "!!!"+" "+"{0} called with an invalid unit pointer", args);
        }
    }
    //-------------------------------------------------------------
    //  QCOM_LogUnitWrapDisplayChecked -
    //-------------------------------------------------------------
    private void QCOM_LogUnitWrapDisplayChecked
          (Object       sender,
           EventArgs    evt)
    {
        CheckBox        check       = (sender as CheckBox);
        object[]        args;
        string          context     = "QCOM_LogUnitWrapDisplayChecked";
        // As in the other handlers, the Tag must hold a boxed uint unit number for the unboxing to
        // succeed.
        uint            uNum        = (uint)check.Tag;
        UnitInfo       thisUnit;

        // make sure the specified unit still exists
        if (uNum <= QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[uNum] != null)
        {
            args = new object[2];
            args[0] = context;
            args[1] = uNum;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "{0}({1:D}) called", args);

            thisUnit = QCOM_UnitInfoArray[uNum];
            // Both flag arguments are the wrap bit. The unit's bit is read back after the call, so
            // the message reports whatever state the helper left.
            QCOM_ToggleUnitLogFlagThenSetGeneralFlag(thisUnit, QCOM_DATA_LOG_DISPLAY_WRAP, QCOM_DATA_LOG_DISPLAY_WRAP);
            args = new object[2];
            if ((thisUnit.dataLogFlags & QCOM_DATA_LOG_DISPLAY_WRAP) != 0)
                args[0] = "checked";
            else
                args[0] = "un-checked";
            // The message names the module by serial number, and checked or un-checked reflects
            // dataLogFlags after the toggle, not the checkbox itself.
            args[1] = thisUnit.moduleSerialNumber;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "    Wrap Display {0} for module {1}", args);
            
            args = new object[1];
            args[0] = context;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "{0} concluded", args);
        }
        else
        {
            args = new object[2];
            args[0] = context;
            args[1] = uNum;
            QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                             Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                             "!!!"+" "+"{0} called with invalid unit number {1:D}", args);
        }
    }
    //-----------------------------------------------------------------------------
    //  MISC INTERFACE SUPPORT METHODS IN ALPHABETICAL ORDER
    //-----------------------------------------------------------------------------

    //-------------------------------------------------------------
    //  QCOM_MiscBootLoaderButtonClicked -
    //-------------------------------------------------------------
    private void QCOM_MiscBootLoaderButtonClicked
          (Object       sender,
           EventArgs    evt)
    {
        Button          button      = (sender as Button);
        object[]        args;
        string          context     = "QCOM_MiscBootLoaderButtonClicked";
        uint            uNum        = (uint)button.Tag;
        UnitInfo       thisUnit;

        // make sure the specified unit still exists and is connected
        if (uNum <= QCOM_MAX_UNIT_NUM)
        {
            // Three nested tests must all pass: the number is in range, the slot is non-null and
            // the exists bit is set. Any failure falls through to the modal error at the end.
            if (QCOM_UnitInfoArray[uNum] != null)
            {
                thisUnit = QCOM_UnitInfoArray[uNum];

                // make sure the unit exisits and is connected
                if ((thisUnit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
                {
                    args = new object[1];
                    args[0] = thisUnit.moduleSerialNumber;
                    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                                     Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                                     "Misc BootLoader button clicked for module {0}", args);
                    
                    // The toggle is delegated to QCOM_ToggleBootLoaderMode, and the return right
                    // after it is the only way to skip the error report.
                    QCOM_ToggleBootLoaderMode(thisUnit);
                    return;
                }
            }
        }
        // This point is reached for an out-of-range number, an empty slot, or a unit without the
        // exists flag; all three give the same modal message.
        args = new object[2];
        args[0] = context;
        args[1] = uNum;
        QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", args);
    }
    //---------------------------------------------------------------
    //  QCOM_MiscClearErrorCodeButtonClicked -
    //---------------------------------------------------------------
    unsafe private void QCOM_MiscClearErrorCodeButtonClicked
          (Object       sender,
           EventArgs    evt)
    {
        Button          button      = (sender as Button);
        object[]        args;
        string          context     = "QCOM_MiscClearErrorCodeButtonClicked";
        uint            uNum        = (uint)button.Tag;
        UnitInfo       thisUnit;

        // make sure the specified unit still exists and is connected
        if (uNum <= QCOM_MAX_UNIT_NUM)
        {
            if (QCOM_UnitInfoArray[uNum] != null)
            {
                thisUnit = QCOM_UnitInfoArray[uNum];

                // make sure the unit exisits and is connected
                if ((thisUnit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
                {
                    args = new object[1];
                    args[0] = thisUnit.moduleSerialNumber;
                    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled ||
                                     Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
                                     "Misc Clear Error Code button clicked for module {0}", args);

                    // The device-level clear uses the unit's handle. The unit's error-code box is
                    // emptied afterwards so the old code is no longer displayed.
                    Module1.QD_ClearInternalError(thisUnit.unitHandle);
                    
                    // The unit number is cast to int to index the text-box array.
                    miscGetErrorCodeBoxArray[(int)uNum].Clear();
                    return;
                }
            }
        }
        // The same modal error covers an out-of-range number, an empty slot and a unit without the
        // exists flag.
        args = new object[2];
        args[0] = context;
        args[1] = uNum;
        QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", args);
    }
    //-------------------------------------------------------------
    //  QCOM_MiscClearI2CCommandBox -
    //-------------------------------------------------------------
    private void QCOM_MiscClearI2CCommandBox
          (Object       sender,
           EventArgs    evt)
    {
        // Here the sender is a ComboBox rather than a Button, and its Tag must likewise hold a
        // boxed uint.
        ComboBox        box         = (sender as ComboBox);
        object[]        args;
        string          context     = "QCOM_MiscClearI2CCommandBox";
        uint            uNum        = (uint)box.Tag;
        // unitArray is a local reference to the shared unit array, so both tests below read the
        // same array.
        UnitInfo[]     unitArray   = QCOM_UnitInfoArray;

        // make sure the specified unit still exists and is connected
        if (uNum <= QCOM_MAX_UNIT_NUM)
        {
            // The null test and the exists-bit test share one condition; && stops before reading
            // flags from a null slot.
            if (unitArray[uNum] != null
                && (unitArray[uNum].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS) {

                // Clear/Hide the Reply column
                miscI2CReplyInterpLabelArray[uNum].Visible = false;
                // Only the reply interpretation label is hidden and the response box emptied; the
                // combo box's own text is not touched.
                miscI2CResponseBoxArray[uNum].Clear();
                return;
            }
        }

        // Any failed test reaches this modal error, which includes the unit number as received.
        args = new object[2];
        args[0] = context;
        args[1] = uNum;
        QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", args);
    }
}
