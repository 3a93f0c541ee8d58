/*
 * Event handlers for the miscellaneous-controls part of the main form. They open the misc controls
 * and persistent-flags windows, report the number of attached modules, and route per-unit button
 * and box clicks to display and query routines. Each per-unit handler reads a unit number from the
 * sender's Tag and checks it against QCOM_MAX_UNIT_NUM, QCOM_UnitInfoArray and the
 * QCOM_UNIT_EXISTS flag. It acts only if all three checks pass and otherwise raises a modal error.
 * Every handler logs the click through QCOM_RecordEvent first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Media;
using Microsoft.Win32;
using System.Reflection;

using System.Security.Principal;
using System.Linq;

public partial class QCOM_GUIClass : System.Windows.Forms.Form
  {

/////////////////////////////////////////////////////////////////
// Misc window functions.
/////////////////////////////////////////////////////////////////

private void QCOM_MiscControlsButtonClicked(System.Object sender, System.EventArgs evt)
  {
   // The first argument to QCOM_RecordEvent is true when any of the four event-log levels is
   // enabled and false otherwise; the handlers below repeat this test before each call.
   if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
     {
      QCOM_RecordEvent(true, "Misc Controls button clicked");
     }
   else
     {
      QCOM_RecordEvent(false, "Misc Controls button clicked");
     }
    // A minimized window is restored by setting its state to Normal instead of calling Show, while
    // a hidden or background window is shown. In both cases it is then raised above other windows.
    if (miscControlWindow.WindowState == System.Windows.Forms.FormWindowState.Minimized)
      {
      miscControlWindow.WindowState = System.Windows.Forms.FormWindowState.Normal;
      }
    else
      {
      miscControlWindow.Show();
      }
  miscControlWindow.BringToFront();
  // Focus and Select are attempted only when the window reports it can take them, so a disabled or
  // invisible window is left alone rather than failing the call.
  if(miscControlWindow.CanFocus) {miscControlWindow.Focus();}
  if(miscControlWindow.CanSelect) {miscControlWindow.Select();}
  }


private void QCOM_MiscDisplayDLLFunctionsButtonClicked(System.Object sender, System.EventArgs evt)
  {
  // The Tag must hold a boxed UInt32, because unboxing any other type, including a boxed int,
  // throws InvalidCastException before validation is reached.
  UInt32 unitNumber = (UInt32)((Button)sender).Tag;
  string funcName = "QCOM_MiscDisplayDLLFunctionsButtonClicked";

  // The upper bound is inclusive, so valid units run from 0 to QCOM_MAX_UNIT_NUM, and the array is
  // indexed up to that value. The unsigned type rules out negative numbers.
  if (unitNumber <= QCOM_MAX_UNIT_NUM)
    {
    if (QCOM_UnitInfoArray[(int)unitNumber] != null)
      {
      var unitInfo = QCOM_UnitInfoArray[(int)unitNumber];
      // The masked comparison passes only when every bit of QCOM_UNIT_EXISTS is set in flags, so a
      // slot that is allocated but not flagged as existing is still rejected.
      if ((unitInfo.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
        {
        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
          {
          QCOM_RecordEvent(true, "Misc Display DLL Functions button clicked for module {0}", unitInfo.moduleSerialNumber);
          }
        else
          {
          QCOM_RecordEvent(false, "Misc Display DLL Functions button clicked for module {0}", unitInfo.moduleSerialNumber);
          }
        // The return skips the error report. Any failed check falls through to the modal error
        // below.
        QCOM_MiscDisplayDLLFunctions(unitInfo);
        return;
        }
      }
    }
  // This is reached when the unit number is out of range, its slot is null, or its exists flag is
  // clear. All three cases produce the same message.
  QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", funcName, unitNumber);
  }


private void QCOM_MiscDisplayRawModuleCoeffButtonClicked(System.Object sender, System.EventArgs evt)
  {
  UInt32 unitNumber = (UInt32)((Button)sender).Tag;
  string funcName = "QCOM_MiscDisplayRawModuleCoeffButtonClicked";

  if (unitNumber <= QCOM_MAX_UNIT_NUM)
    {
    if (QCOM_UnitInfoArray[(int)unitNumber] != null)
      {
      var unitInfo = QCOM_UnitInfoArray[(int)unitNumber];
      if ((unitInfo.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
        {
        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
          {
          QCOM_RecordEvent(true, "Misc Display Raw Module Coefficient Data button clicked for module {0}", unitInfo.moduleSerialNumber);
          }
        else
          {
          QCOM_RecordEvent(false, "Misc Display Raw Module Coefficient Data button clicked for module {0}", unitInfo.moduleSerialNumber);
          }
        // The second argument 1 selects the module coefficient data, while the transducer handler
        // passes 0 to the same routine.
        QCOM_DisplayRawCoefficientData(unitInfo, (UInt32)1);
        return;
        }
      }
    }
  QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", funcName, unitNumber);
  }


private void QCOM_MiscDisplayRawXDCoeffButtonClicked(System.Object sender, System.EventArgs evt)
  {
  UInt32 unitNumber = (UInt32)((Button)sender).Tag;
  string funcName = "QCOM_MiscDisplayRawXDCoeffButtonClicked";

  if (unitNumber <= QCOM_MAX_UNIT_NUM)
    {
    if (QCOM_UnitInfoArray[(int)unitNumber] != null)
      {
      var unitInfo = QCOM_UnitInfoArray[(int)unitNumber];
      if ((unitInfo.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
        {
        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
          {
          QCOM_RecordEvent(true, "Misc Display Raw Transducer Coefficient Data button clicked for module {0}", unitInfo.moduleSerialNumber);
          }
        else
          {
          QCOM_RecordEvent(false, "Misc Display Raw Transducer Coefficient Data button clicked for module {0}", unitInfo.moduleSerialNumber);
          }
        // Passing 0 selects transducer coefficient data, which is the counterpart of the
        // module-coefficient handler that passes 1.
        QCOM_DisplayRawCoefficientData(unitInfo, (UInt32)0);
        return;
        }
      }
    }
  QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", funcName, unitNumber);
  }


private void QCOM_MiscGetI2CDataRateButtonClicked(System.Object sender, System.EventArgs evt)
  {
  UInt32 unitNumber = (UInt32)((Button)sender).Tag;
  string funcName = "QCOM_MiscGetI2CDataRateButtonClicked";

  if (unitNumber <= QCOM_MAX_UNIT_NUM)
    {
    if (QCOM_UnitInfoArray[(int)unitNumber] != null)
      {
      var unitInfo = QCOM_UnitInfoArray[(int)unitNumber];
      if ((unitInfo.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
        {
        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
          {
          QCOM_RecordEvent(true, "Misc Get I2C Data Rate button clicked for module {0}", unitInfo.moduleSerialNumber);
          }
        else
          {
          QCOM_RecordEvent(false, "Misc Get I2C Data Rate button clicked for module {0}", unitInfo.moduleSerialNumber);
          }
        // The query and the posting of its result are both done by the called routine. This
        // handler only validates the unit and logs the click.
        QCOM_MiscGetAndPostI2CDataRate(unitInfo);
        return;
        }
      }
    }
  QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", funcName, unitNumber);
  }


private void QCOM_MiscGetNumberOfModulesButtonClicked(System.Object sender, System.EventArgs evt)
  {
  if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
    {
    QCOM_RecordEvent(true, "{0} called", "QCOM_MiscGetNumberOfModulesButtonClicked");
    }
  else
    {
    QCOM_RecordEvent(false, "{0} called", "QCOM_MiscGetNumberOfModulesButtonClicked");
    }

  // The module count is queried fresh on every click and is not cached, so it reflects modules
  // currently detected.
  UInt32 numMods = Module1.QD_GetNumberOfModules();

  miscGetNumberOfModulesBox.Text = numMods.ToString();
  string outString;
  // The suffix is empty only for exactly one module, giving "1 QCOM / CalMux module detected".
  // Zero or two modules give "0 ... modules" or "2 ... modules".
  if (numMods == 1)
    {
    outString = "";
    }
  else
    {
    outString = "s";
    }

  if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
    {
    // The logged count is read back from the text box, so the log shows the same text the user
    // sees.
    QCOM_RecordEvent(true, "    {0} QCOM / CalMux module{1} detected", miscGetNumberOfModulesBox.Text, outString);
    }
  else
    {
    QCOM_RecordEvent(false, "    {0} QCOM / CalMux module{1} detected", miscGetNumberOfModulesBox.Text, outString);
    }
  }


private void QCOM_MiscGetSetI2CDataRateBoxClicked(System.Object sender, System.EventArgs evt)
  {
  // The sender here is a TextBox rather than a Button, but it is validated the same way, and its
  // Tag must also hold a boxed UInt32.
  UInt32 unitNumber = (UInt32)((TextBox)sender).Tag;
  string funcName = "QCOM_MiscGetSetI2CDataRateBoxClicked";

  if (unitNumber <= QCOM_MAX_UNIT_NUM)
    {
    if (QCOM_UnitInfoArray[(int)unitNumber] != null)
      {
      var unitInfo = QCOM_UnitInfoArray[(int)unitNumber];
      if ((unitInfo.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)
        {
        if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
          {
          QCOM_RecordEvent(true, "Misc I2C Data Rate box clicked (and cleared) for module {0}", unitInfo.moduleSerialNumber);
          }
        else
          {
          QCOM_RecordEvent(false, "Misc I2C Data Rate box clicked (and cleared) for module {0}", unitInfo.moduleSerialNumber);
          }
        // The box to clear is looked up by the same unit number, so miscGetDataRateBoxArray must
        // have an entry for every unit that passes validation.
        this.miscGetDataRateBoxArray[(int)unitNumber].Clear();
        return;
        }
      }
    }
  QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", funcName, unitNumber);
  }


private void QCOM_MiscPFButtonClicked(System.Object sender, System.EventArgs evt)
  {
  if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
    {
    QCOM_RecordEvent(true, "Misc Persistent Flags button clicked");
    }
  else
    {
    QCOM_RecordEvent(false, "Misc Persistent Flags button clicked");
    }
    // Unlike the misc controls handler, this one does not call BringToFront or Focus after
    // restoring or showing the window. It only selects the window.
    if (miscPFControlWindow.WindowState == System.Windows.Forms.FormWindowState.Minimized)
      {
      miscPFControlWindow.WindowState = System.Windows.Forms.FormWindowState.Normal;
      }
    else
      {
      miscPFControlWindow.Show();
      }
  if(miscPFControlWindow.CanSelect) {miscPFControlWindow.Select();}
  }


private void QCOM_MiscPFCloseWindow(System.Object sender, System.EventArgs evt)
  {
  if (Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled)
    {
    QCOM_RecordEvent(true, "Misc Persistent Flags window closed");
    }
  else
    {
    QCOM_RecordEvent(false, "Misc Persistent Flags window closed");
    }
  // Hiding rather than closing keeps the window object alive, so the persistent-flags button can
  // show it again later.
  miscPFControlWindow.Hide();
  }

}
