/*
 * Handles the Testing menu controls of the QCOM form. Mouse-enter handlers write hint text to the
 * status line. Checkbox and button handlers update bitmasks in QCOM_GeneralInfo.testFlags or a
 * UnitInfo.testFlags and record an event. Per-unit handlers take the unit index from the sender's
 * Tag, check it against QCOM_MAX_NUMBER_OF_UNITS, and act only on an installed QCOM_UnitInfoArray
 * entry: click handlers raise a modal error otherwise, and hint handlers fall back to generic
 * wording. All-units actions walk indices from 0 up to Module1.QCOM_CurrentNumberOfUnits minus
 * one.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

public partial class QCOM_GUIClass : Form {
  // TESTING MENU  Section
  private const uint QCOM_MAX_NUMBER_OF_UNITS = 21;

  //UnitInfo flags
  private const uint QCOM_UNIT_FLAG_INSTALLED = 0x00000001;
  /// <summary>
  /// Bit in UnitInfo.flags, read only by the transducer hint to decide whether to name the
  /// transducer serial number.
  /// </summary>
  private const uint QCOM_UNIT_FLAG_TRANSDUCER_PRESENT = 0x00000400;

  //GeneralInfo test flags
  private const uint QCOM_TEST_FLAG_START_STOP = 0x00000100;
  /// <summary>
  /// General bit read by QCOM_TestReflectDataPresence, which enables or disables the all-units
  /// Clear and Save results buttons together.
  /// </summary>
  private const uint QCOM_TEST_FLAG_PRESENT = 0x00000200;
  private const uint QCOM_TEST_FLAG_DETAIL_RESULTS = 0x00010000;
  /// <summary>
  /// General bits toggled by the all-units checkboxes. Wrap and stop-on-error also pass a
  /// unit-level counterpart to the toggle helper, while the comment timestamp passes 0 as the unit
  /// mask.
  /// </summary>
  private const uint QCOM_TEST_FLAG_WRAP_RESULTS = 0x00002000;
  private const uint QCOM_TEST_FLAG_STOP_ON_ERROR = 0x00400000;
  private const uint QCOM_TEST_FLAG_COMMENT_TIMESTAMP = 0x00800000;

  //UnitInfo test flags
  private const uint QCOM_UNIT_TEST_FLAG_START_STOP = 0x00000002;
  private const uint QCOM_UNIT_TEST_FLAG_PRESENT = 0x00000004;
  private const uint QCOM_UNIT_TEST_FLAG_DISPLAY_RESULTS = 0x00000100;
  private const uint QCOM_TEST_FLAG_UNIT_WRAP_RESULTS = 0x00000200;
  private const uint QCOM_UNIT_TEST_FLAG_DETAIL_RESULTS = 0x00001000;
  private const uint QCOM_TEST_FLAG_UNIT_STOP_ON_ERROR = 0x00040000;

  //Module test selections
  private const uint QCOM_TEST_FLAG_NONE = 0x00000000;
  private const uint QCOM_TEST_FLAG_QMEM = 0x00100000;
  private const uint QCOM_TEST_FLAG_I2C = 0x00200000;
  private const uint QCOM_TEST_FLAG_READINGS = 0x00400000;
  private const uint QCOM_TEST_FLAG_FIRMWARE = 0x00800000;


/// <summary>
/// Only reads the flag, never changes it. A clear bit gives "Starts testing on all units"; a set
/// bit gives "Stops testing on all units".
/// </summary>
void QCOM_TestAllStartStopTestingButtonMouseEntered(object sender, EventArgs evt) {
  String func;
  if ((QCOM_GeneralInfo.testFlags & QCOM_TEST_FLAG_START_STOP) == 0) {
    func = "Starts";
  }
  else {
    func = "Stops";
  }
  QCOM_UpdateStatusLine(func + " testing on all units");
}

/// <summary>
/// Toggles the general stop-on-error bit through the helper, passing both the general and the unit
/// masks, then logs the resulting state.
/// </summary>
void QCOM_TestAllStopOnErrorsChecked(object sender, EventArgs evt) {
  //The QCOM testFlag and UnitInfo testFlag variables are the same now, 240205,
  //but they were not used that way originally, hence these two functions
  QCOM_ToggleGeneralTestFlagThenSetUnitFlags(QCOM_TEST_FLAG_STOP_ON_ERROR, QCOM_TEST_FLAG_UNIT_STOP_ON_ERROR);

  string Str;
  // Read after the toggle, so the logged word reflects the new state. The first argument of
  // QCOM_RecordEvent is true when any of the four event-log categories is enabled, the same
  // pattern used throughout this file.
  Str = ((this.QCOM_GeneralInfo.testFlags & QCOM_TEST_FLAG_STOP_ON_ERROR) != 0) ? "checked" : "un-checked";
  QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Stop Tests on Errors {0}", Str);
}
void QCOM_TestAllStopOnErrorsCheckMouseEntered(object sender, EventArgs evt) {
  QCOM_UpdateStatusLine("Stops all testing upon encountering an error on any unit");
}

/// <summary>
/// Same sequence as the stop-on-error handler, but for the wrap-results bits.
/// </summary>
void QCOM_TestAllWrapResultsChecked(object sender, EventArgs evt) {
  //The QCOM testFlag and UnitInfo testFlag variables are the same now, 240205,
  //but they weren't use that way originally, hence these two functions
  QCOM_ToggleGeneralTestFlagThenSetUnitFlags(QCOM_TEST_FLAG_WRAP_RESULTS, QCOM_TEST_FLAG_UNIT_WRAP_RESULTS);

  string Str;
  Str = ((this.QCOM_GeneralInfo.testFlags & QCOM_TEST_FLAG_WRAP_RESULTS) != 0) ? "checked" : "un-checked";
  QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Wrap Test results {0}", Str);
}
void QCOM_TestAllWrapResultsCheckMouseEntered(object sender, EventArgs evt) {
  QCOM_UpdateStatusLine("Check to wrap the test results text lines for all units; uncheck to allow them to scroll off the right out of sight");
}

/// <summary>
/// Logs the click and then empties the comment text box; no flags change.
/// </summary>
void QCOM_TestClearCommentButtonClicked(object sender, EventArgs evt) {
  // An empty argument array is passed because the message has no placeholders.
  QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Clear Test Comment button clicked", new object[0]);
  this.testingInsertCommentBox.Clear();
}
void QCOM_TestClearCommentButtonMouseEntered(object sender, EventArgs evt) {
  QCOM_UpdateStatusLine("Clears (erases) the comment box");
}

/// <summary>
/// A unit mask of 0 means only the general timestamp bit is named for the toggle.
/// </summary>
void QCOM_TestCommentTimeStampChecked(object sender, EventArgs evt) {
  QCOM_ToggleGeneralTestFlagThenSetUnitFlags(QCOM_TEST_FLAG_COMMENT_TIMESTAMP, 0);

  string Str;
  Str = ((this.QCOM_GeneralInfo.testFlags & QCOM_TEST_FLAG_COMMENT_TIMESTAMP) != 0) ? "checked" : "un-checked";
  QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Test Comment Time Stamp {0}", Str);
}
void QCOM_TestCommentTimeStampCheckMouseEntered(object sender, EventArgs evt) {
  QCOM_UpdateStatusLine("Prepends the comment with the current date-and-time stamp");
}

/// <summary>
/// Moves a source file onto a destination path and replaces any file already there. Both paths must
/// be non-null and non-empty, and they are trimmed only after that check. A whitespace-only path
/// therefore passes, becomes empty, and File.Exists returns false for it, so nothing happens.
/// Nothing here catches exceptions from File.Delete or File.Move.
/// </summary>
void QCOM_TestFileMove(string sourcePathString, string destinationPathString) {
  string fileMoveFuncString = "QCOM_TestFileMove";
  QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", fileMoveFuncString);

  if (sourcePathString != null && sourcePathString.Length > 0 && destinationPathString != null && destinationPathString.Length > 0) {
    sourcePathString = sourcePathString.Trim();
    destinationPathString = destinationPathString.Trim();

    if (File.Exists(sourcePathString)) {
      // A zero-length source is deleted rather than moved. For example, a 0-byte source is
      // removed, the checks below find no source, and the destination is left as it was.
      if (new FileInfo(sourcePathString).Length == 0L) {
        File.Delete(sourcePathString);

        Thread.Sleep(100);
      }

      // The destination is deleted only when a source still exists to replace it. File.Move
      // without an overwrite option throws if the destination exists, which is why this delete is
      // needed.
      if (File.Exists(sourcePathString) && File.Exists(destinationPathString)) {
        File.Delete(destinationPathString);

        Thread.Sleep(100);
      }

      // Rechecked because the zero-length branch above may have deleted the source.
      if (File.Exists(sourcePathString)) {
        File.Move(sourcePathString, destinationPathString);

        object[] movedArgs = { sourcePathString, destinationPathString };
        QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    Moved {0} to {1}", movedArgs);
      }
    }
  }

  // Logged on every path, including invalid arguments and the case where nothing moved.
  QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", fileMoveFuncString);

}

void QCOM_TestInsertCommentAreaMouseEntered(object sender, EventArgs evt) {
  QCOM_UpdateStatusLine("Inserts a comment into all the test results logs");
}

/// <summary>
/// Logs the comment text, then calls QCOM_TestInsertComment once for each installed unit with an
/// index below the current unit count.
/// </summary>
void QCOM_TestInsertCommentButtonClicked(object sender, EventArgs evt) {
  // Keeps the text after "::", so the error message names just
  // "QCOM_TestInsertCommentButtonClicked".
  String funcString = ("QCOM_GUIClass::QCOM_TestInsertCommentButtonClicked").Contains("::") ? "QCOM_GUIClass::QCOM_TestInsertCommentButtonClicked".Substring("QCOM_GUIClass::QCOM_TestInsertCommentButtonClicked".IndexOf("::") + 2) : "QCOM_GUIClass::QCOM_TestInsertCommentButtonClicked";
  object[] commentArgs = { testingInsertCommentBox.Text };
  QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Insert Test Comment button clicked to add text\n\'{0}\'", commentArgs);

  uint unitCount = 0;

  // The guard means a unit count of 0 runs no iterations. For a count of 3, the loop visits
  // indices 0, 1 and 2.
  if (0 < Module1.QCOM_CurrentNumberOfUnits) {
    do {
      UnitInfo unit = null;
      // An index of 21 or more leaves unit null, so it is reported as invalid instead of indexing
      // past the array.
      if (unitCount < QCOM_MAX_NUMBER_OF_UNITS) {
        unit = this.QCOM_UnitInfoArray[unitCount];
      }

      if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
        QCOM_TestInsertComment(unit);
      }
      else {
        // Each missing or uninstalled index below the count raises its own modal error, and the
        // loop then goes on to the next index.
        object[] errorArgs = { funcString, unitCount, Module1.QCOM_CurrentNumberOfUnits };
        QCOM_RecordAndModalErrorEvent("{0}\nUnit number {1:D} should be valid,\nbut is not (number of units = {2:D})", errorArgs);
      }

      ++unitCount;
    } while (unitCount < Module1.QCOM_CurrentNumberOfUnits);
  }
}
void QCOM_TestInsertCommentButtonMouseEntered(object sender, EventArgs evt) {
  QCOM_UpdateStatusLine("Inserts the specified comment into all the test results logs");
}

/// <summary>
/// Sets the Clear and Save results buttons from the presence bits. The all-units buttons follow the
/// general bit, and the per-unit buttons follow this unit's bit. When the unit has no results, its
/// state label is also reset to green "Untested".
/// </summary>
void QCOM_TestReflectDataPresence(UnitInfo unit) {
  string funcString = "QCOM_TestReflectDataPresence";
  if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
    //we'll generalize the unit's unitNumber attribute to be
    //the same as the XXXX-InfoArray index, and not just
    //the finite number of units under test
    uint unitNumber = unit.unitNumber;
    // The all-units buttons are updated on every call, whichever unit is passed.
    if ((QCOM_GeneralInfo.testFlags & QCOM_TEST_FLAG_PRESENT) != 0) {
      testingClearAllResultsButton.Enabled = true;
      
      //****240210
      //(Re-) Added in the Test All Units Save Test Results button
      testingSaveAllResultsButton.Enabled = true;
    }
    else {
      testingClearAllResultsButton.Enabled = false;
      testingSaveAllResultsButton.Enabled = false;
    }

    if ((unit.testFlags & QCOM_UNIT_TEST_FLAG_PRESENT) != 0) {
      testingClearResultsButtonArray[unitNumber].Enabled = true;
      
      //****240210
      //(Re-) Added in Single Unit Save Test Results button
      testingSaveResultsButtonArray[unitNumber].Enabled = true;
    }
    else {
      testingClearResultsButtonArray[unitNumber].Enabled = false;
      testingSaveResultsButtonArray[unitNumber].Enabled = false;
      testingStateLabelArray[unitNumber].Text = "Untested";
      testingStateLabelArray[unitNumber].ForeColor = Color.Green;
    }
  }
  else {
    // A null or uninstalled unit only raises a modal error; no control is changed.
    object[] errorArgs = { funcString };
    QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", errorArgs);
  }
}

/// <summary>
/// For each installed unit, calls QCOM_TestUnitStartStopTests when the unit's START_STOP bit
/// matches the general one. Example: general set, unit A set, unit B clear, so only A is called;
/// with general clear, only B would be called.
/// </summary>
void QCOM_TestStartStopTestingAllUnits() {
  string funcString = "QCOM_TestStartStopTestingAllUnits";
  object[] calledArgs = { funcString };
  QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", calledArgs);

  // Captured once before the loop, so every unit is compared against the same general value even
  // if the per-unit calls change flags.
  bool state = ((QCOM_GeneralInfo.testFlags & QCOM_TEST_FLAG_START_STOP) != 0) ? true : false;

  //We'll Start/Stop all installed and enabled units, whether they have some tests *pending*, or not.
  //We'll just skip starting the ones with no pending tests. 
  //Observe the change between the XXXX_XXXX_YYYY_TEST_FLAG_YYYY, XXXX_XXXX_YYYY_INFO_FLAG_YYYY,
  //and the XXXX_XXXX_UNIT_YYYY_TEST_FLAG_YYYY, XXXX_XXXX_UNIT_YYYY_INFO_FLAG_YYYY
  //Recall that UnitInfo class holds a copy of GeneralInfo flags for the ones it shares,
  //which is mostly all the *_TEST_ONLY and *_COMMON flags, along with a few others.

  uint unitCount = 0;
  if (0 < Module1.QCOM_CurrentNumberOfUnits) {
    do {
      UnitInfo unit = null;
      if (unitCount < QCOM_MAX_NUMBER_OF_UNITS) {
        unit = this.QCOM_UnitInfoArray[unitCount];
      }

      if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {

        // General bit set: only units whose own bit is set are passed on.
        if (state) {
          if ((unit.testFlags & QCOM_UNIT_TEST_FLAG_START_STOP) != 0) {
            QCOM_TestUnitStartStopTests(unit);
          }
        }
        else {
          // General bit clear: only units whose own bit is clear are passed on.
          if ((unit.testFlags & QCOM_UNIT_TEST_FLAG_START_STOP) == 0) {
            QCOM_TestUnitStartStopTests(unit);
          }
        }
      }
      else {
        // An index at or above 21, or an uninstalled entry, raises a modal error, and the loop
        // continues.
        object[] errorArgs = { funcString, unitCount, Module1.QCOM_CurrentNumberOfUnits };
        QCOM_RecordAndModalErrorEvent("{0}\nUnit number {1:D} should be valid,\nbut is not (number of units = {2:D})", errorArgs);
      }

      ++unitCount;
    } while (unitCount < Module1.QCOM_CurrentNumberOfUnits);
  }

  object[] concludedArgs = { funcString };
  QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", concludedArgs);
}

void QCOM_TestUnitAllModuleCheckMouseEntered(object sender, EventArgs evt) {
  // An unboxing cast, so the sender's Tag must hold a boxed uint or the cast throws. Every
  // per-unit handler below relies on the same cast.
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this module";

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      funcString = "module " + unit.moduleSerialNumber;
    }
  }

  // Falls back to "this module" when the index is out of range or the unit is not installed.
  QCOM_UpdateStatusLine("Check to select all module (not transducer) tests for " + funcString + "; uncheck to de-select them all");
}

/// <summary>
/// The hint names the transducer serial number only when the unit is both installed and has the
/// transducer-present bit; otherwise it says "this transducer".
/// </summary>
void QCOM_TestUnitAllTransducerCheckMouseEntered(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this transducer";

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      if (unit != null && (unit.flags & QCOM_UNIT_FLAG_TRANSDUCER_PRESENT) != 0) { funcString = "transducer " + unit.transducerSerialNumber; }
    }
  }

  QCOM_UpdateStatusLine("Check to select all transducer tests for " + funcString + "; uncheck to de-select them all");
}

/// <summary>
/// For an installed unit, logs the click with the module serial number and calls
/// QCOM_ClearTestResults. Otherwise it raises a modal error quoting the Tag value.
/// </summary>
void QCOM_TestUnitClearResultsButtonClicked(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((Button)sender).Tag);
  string funcString = "QCOM_TestUnitClearResultsButtonClicked";
  UnitInfo unit = null;

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
  }

  if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
    object[] eventArgs = { unit.moduleSerialNumber };
    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Clear Test Results button clicked for module {0}", eventArgs);
    
    QCOM_ClearTestResults(unit);
  }
  else {
    object[] errorArgs = { funcString, unitNumberFromTag };
    QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", errorArgs);
  }
}
/// <summary>
/// Names the unit by its unitNumber field, not by the Tag index.
/// </summary>
void QCOM_TestUnitClearResultsButtonMouseEntered(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((Button)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this unit";

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      funcString = "unit " + unit.unitNumber;
    }
  }

  QCOM_UpdateStatusLine("Clears (erases) the test results for " + funcString);
}

/// <summary>
/// Toggles the detail bits through the helper with both the general and unit masks, then logs the
/// unit's new state.
/// </summary>
void QCOM_TestUnitDetailedResultsChecked(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  string funcString = "QCOM_TestUnitDetailedResultsChecked";
  UnitInfo unit = null;

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
  }

  if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
    QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, QCOM_TEST_FLAG_DETAIL_RESULTS, QCOM_UNIT_TEST_FLAG_DETAIL_RESULTS);

    string Str;
    Str = ((unit != null) && ((unit.testFlags & QCOM_UNIT_TEST_FLAG_DETAIL_RESULTS) != 0)) ? "checked" : "un-checked";
    object[] eventArgs = { Str, unit.moduleSerialNumber };
    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Detail All Test Results {0} for module {1}", eventArgs);

    // When the unit's display bit is set, exactly one of the two boxes at this Tag index is left
    // visible: detailed if the detail bit is set, summary otherwise. When the display bit is
    // clear, visibility is not touched.
    if (unit != null && (unit.testFlags & QCOM_UNIT_TEST_FLAG_DISPLAY_RESULTS) != 0) {
      if ((unit.testFlags & QCOM_UNIT_TEST_FLAG_DETAIL_RESULTS) != 0) {
        testingSummaryResultsBoxArray[unitNumberFromTag].Visible = false;
        testingDetailedResultsBoxArray[unitNumberFromTag].Visible = true;
      }
      else {
        testingDetailedResultsBoxArray[unitNumberFromTag].Visible = false;
        testingSummaryResultsBoxArray[unitNumberFromTag].Visible = true;
      }
    }
  }
  else {
    object[] errorArgs = { funcString, unitNumberFromTag };
    QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", errorArgs);
  }
}
void QCOM_TestUnitDetailedResultsCheckMouseEntered(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this unit";

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      funcString = "unit " + unit.unitNumber;
    }
  }

  QCOM_UpdateStatusLine("Check to display detailed test results for " + funcString +  "; uncheck to display the results summary");
}

/// <summary>
/// Toggles the unit's firmware selection with a zero general mask, then reads UnitInfo.testFlags to
/// log whether it ended checked or un-checked.
/// </summary>
void QCOM_TestUnitFirmwareChecked(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  string funcString = "QCOM_TestUnitFirmwareChecked";
  UnitInfo unit = null;

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
  }

  if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
    QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, QCOM_TEST_FLAG_NONE, QCOM_TEST_FLAG_FIRMWARE);

    string Str;
    Str = ((unit.testFlags & QCOM_TEST_FLAG_FIRMWARE) != 0) ? "checked" : "un-checked";
    object[] eventArgs = { Str, unit.moduleSerialNumber };
    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Firmware Test {0} for module {1}", eventArgs);
  }
  else {
    object[] errorArgs = { funcString, unitNumberFromTag };
    QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", errorArgs);
  }
}
void QCOM_TestUnitFirmwareCheckMouseEntered(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this module";

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      funcString = "module " + unit.moduleSerialNumber;
    }
  }

  QCOM_UpdateStatusLine("Selects the Firmware Test for " + funcString);
}

/// <summary>
/// Same sequence as the firmware handler, for the I²C selection bit.
/// </summary>
void QCOM_TestUnitI2CChecked(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  string funcString = "QCOM_TestUnitI2CChecked";
  UnitInfo unit = null;

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
  }

  if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
    QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, QCOM_TEST_FLAG_NONE, QCOM_TEST_FLAG_I2C);

    string Str;
    Str = ((unit.testFlags & QCOM_TEST_FLAG_I2C) != 0) ? "checked" : "un-checked";
    object[] eventArgs = { Str, unit.moduleSerialNumber };
    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "I²C Test {0} for module {1}", eventArgs);
  }
  else {
    object[] errorArgs = { funcString, unitNumberFromTag };
    QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", errorArgs);
  }
}
void QCOM_TestUnitI2CCheckMouseEntered(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this module";

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      funcString = "module " + unit.moduleSerialNumber;
    }
  }
  QCOM_UpdateStatusLine("Selects the I²C Test for " + funcString);
}

/// <summary>
/// The hint for the loop-count label names the unit being tested, or "this unit" as a fallback.
/// </summary>
void QCOM_TestUnitPassCountLabelMouseEntered(object sender, EventArgs evt) {
  uint unitNumber = (uint)(((Label)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this unit";

  // Only the low 8 bits of the Tag are used as the index. For example, a Tag of 0x0103 gives index
  // 3.
  unitNumber = unitNumber & 0x00ff;

  if (unitNumber < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumber];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      funcString = "unit " + unit.unitNumber;
    }
  }

  QCOM_UpdateStatusLine(String.Format("The current loop number {0} is testing", funcString));
}

void QCOM_TestUnitProgressBarAreaMouseEntered(object sender, EventArgs evt) {
  QCOM_UpdateStatusLine("The progress percent completion of all selected tests for this unit");
}

/// <summary>
/// Same sequence as the firmware handler, for the memory-test selection bit.
/// </summary>
void QCOM_TestUnitQMEMChecked(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  string funcString = "QCOM_TestUnitQMEMChecked";
  UnitInfo unit = null;

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
  }

  if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
    QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, QCOM_TEST_FLAG_NONE, QCOM_TEST_FLAG_QMEM);

    string Str;
    Str = ((unit.testFlags & QCOM_TEST_FLAG_QMEM) != 0) ? "checked" : "un-checked";
    object[] eventArgs = { Str, unit.moduleSerialNumber };
    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Memory Test {0} for module {1}", eventArgs);
  }
  else {
    object[] errorArgs = { funcString, unitNumberFromTag };
    QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", errorArgs);
  }
}
void QCOM_TestUnitQMEMCheckMouseEntered(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this module";

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      funcString = "module " + unit.moduleSerialNumber;
    }
  }
  QCOM_UpdateStatusLine("Selects the Memory Test for " + funcString);
}

/// <summary>
/// Same sequence as the firmware handler, for the readings-test selection bit.
/// </summary>
void QCOM_TestUnitReadingsChecked(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  string funcString = "QCOM_TestUnitReadingsChecked";
  UnitInfo unit = null;

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
  }

  if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
    QCOM_ToggleUnitTestFlagThenSetGeneralFlag(unit, QCOM_TEST_FLAG_NONE, QCOM_TEST_FLAG_READINGS);

    string Str;
    Str = ((unit.testFlags & QCOM_TEST_FLAG_READINGS) != 0) ? "checked" : "un-checked";
    object[] eventArgs = { Str, unit.moduleSerialNumber };
    QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Readings Test {0} for module {1}", eventArgs);
  }
  else {
    object[] errorArgs = { funcString, unitNumberFromTag };
    QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", errorArgs);
  }
}
void QCOM_TestUnitReadingsCheckMouseEntered(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((CheckBox)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this module";

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      funcString = "module " + unit.moduleSerialNumber;
    }
  }
  QCOM_UpdateStatusLine("Selects the Readings Test for " + funcString);
}

/// <summary>
/// The sender is the results RichTextBox, and its Tag supplies the unit index.
/// </summary>
void QCOM_TestUnitResultsBoxMouseEntered(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((RichTextBox)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this unit";

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      funcString = "unit " + unit.unitNumber;
    }
  }
  QCOM_UpdateStatusLine("The logged test results for " + funcString);
}

/// <summary>
/// The sender is the results-file Label; unlike the pass-count label, its Tag is used without
/// masking.
/// </summary>
void QCOM_TestUnitResultsFileLabelMouseEntered(object sender, EventArgs evt) {
  uint unitNumberFromTag = (uint)(((Label)sender).Tag);
  UnitInfo unit = null;
  string funcString = "this unit";

  if (unitNumberFromTag < QCOM_MAX_NUMBER_OF_UNITS) {
    unit = this.QCOM_UnitInfoArray[unitNumberFromTag];
    if (unit != null && (unit.flags & QCOM_UNIT_FLAG_INSTALLED) == QCOM_UNIT_FLAG_INSTALLED) {
      funcString = "unit " + unit.unitNumber;
    }
  }
  QCOM_UpdateStatusLine("The name of the file in which to store the test results for " + funcString);
}
}
