/*
 * Event handlers for a per-unit form. One handler checks a typed I2C data rate, one logs a click
 * and starts a memory copy, two hide the multiple-coefficient storage window instead of letting it
 * close, and eight slot buttons pass a module or transducer slot to clear, copy, update (load) or
 * verify routines. Each handler reads its unit number from the sender's Tag and checks it against
 * QCOM_MAX_UNIT_NUM and QCOM_UnitInfoArray before it touches a per-unit array, so the Tags
 * assigned when the controls are built must follow the same encoding. The slot buttons pack a slot
 * number above the low eight bits of the Tag. Most handlers wrap their work in QCOM_RecordEvent
 * calls gated on Module1's event-log settings, and a small helper parses an unsigned integer
 * through a caller-supplied pointer.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public partial class QCOM_GUIClass : System.Windows.Forms.Form{

/// <summary>
/// Validating handler for an I2C data-rate text box whose Tag holds the unit number. Setting
/// evt.Cancel to true keeps focus in the box, and that happens on every path except an accepted
/// in-range change or an unchanged value. The text is read from
/// miscGetDataRateBoxArray[unitNumber], not from sender itself.
/// </summary>
private void QCOM_MiscValidateI2CDataRateBox(Object sender,
                                             CancelEventArgs evt){
       uint          unitNumber;
       UnitInfo unitPointer;
       double        boxData;
       String        sourceName;


    sourceName = "QCOM_MiscValidateI2CDataRateBox";
    // sender must be a TextBox for the Tag to be read at all. Convert.ToUInt32 turns a null Tag
    // into 0, so an untagged box acts for unit 0.
    unitNumber = Convert.ToUInt32((sender as TextBox).Tag);

    // The && chain stops at the first false test. The array is indexed only after the bound check,
    // and flags is read only after the null check. The unit counts only when every
    // QCOM_UNIT_EXISTS bit is set in flags.
    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null) &&
       ((QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)){
        unitPointer = QCOM_UnitInfoArray[unitNumber];
	// Null, empty or unparsable text goes to the else branch, which re-posts the rate through
	// QCOM_MiscGetAndPostI2CDataRate and then cancels validation. Double.TryParse uses the current
	// culture's number format, so the decimal separator follows the user's locale.
	if((miscGetDataRateBoxArray[unitNumber].Text != null) &&
	   (miscGetDataRateBoxArray[unitNumber].Text.Length != 0) &&
	   Double.TryParse(miscGetDataRateBoxArray[unitNumber].Text, out boxData)){
	    // This is an exact double comparison. Typing 50 when dataRate already holds 50.0 counts as
	    // unchanged and is accepted with no call made.
	    if(boxData != unitPointer.dataRate){
    	        // The bounds are inclusive: 33.3 and 100.0 pass, while 33.2 or 150 go to the error
    	        // branch. In range, QCOM_MiscSetAndPostI2CDataRate receives only the unit, not
    	        // boxData.
    	        if((boxData >= 33.3) && (boxData <= 100.0)){
        	    QCOM_MiscSetAndPostI2CDataRate(unitPointer);
		    evt.Cancel = false;
		    return;
	        }else{
                    // The {0:F2} and {1:F2} formats show the limits as 33.30 and 100.00. After the
                    // alert, the box is refilled through QCOM_MiscGetAndPostI2CDataRate and
                    // control falls through to evt.Cancel = true.
                    QCOM_ErrorAlert(sourceName, null, 0x0, 0x110,
                        "Valid values are {0:F2} through {1:F2}, inclusive", 33.3, 100.0);
                    QCOM_MiscGetAndPostI2CDataRate(unitPointer);
	        }
	    }else{
		evt.Cancel = false;
		return;
	   }
	}else{
	    QCOM_MiscGetAndPostI2CDataRate(unitPointer);
	}
    }else{
	// An invalid unit is raised as a modal error. It then also reaches the cancel below, so focus
	// stays in the box.
	QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}",
				      sourceName, unitNumber);
    }
    // Reached from the out-of-range, unparsable and invalid-unit paths; the two accepted paths
    // return before this line.
    evt.Cancel = true;
}	/* End of QCOM_MiscValidateI2CDataRateBox() */
/// <summary>
/// Click handler for the write-transducer-coefficients button. It logs the click with the module
/// serial number and then calls QCOM_MiscCopyModuleMemoryToXD. It applies the same unit checks as
/// the data-rate validator, including the QCOM_UNIT_EXISTS test.
/// </summary>
private void QCOM_MiscWriteXDMemoryButtonClicked(Object sender,
                                                 EventArgs evt){
       UnitInfo module;
       uint             unitNumber;
       String           sourceName;


    sourceName = "QCOM_MiscWriteXDMemoryButtonClicked";
    unitNumber = Convert.ToUInt32((sender as Button).Tag);
    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null) &&
       ((QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS)){
        module = QCOM_UnitInfoArray[unitNumber];
	// The first argument is true when any of the four event-log levels in Module1 is enabled, and
	// it is passed together with the format string and its arguments. Every QCOM_RecordEvent call
	// below uses the same gate.
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "Misc Write Transducer Coefficients button clicked for module {0}",
			 module.moduleSerialNumber);
	QCOM_MiscCopyModuleMemoryToXD(module);
    }else{
	QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}",
				      sourceName, unitNumber);
    }
}	/* End of QCOM_MiscWriteXDMemoryButtonClicked() */
/// <summary>
/// Handler for the storage window's close button, whose Tag is a plain unit number with no slot
/// bits. Unlike the two handlers above, it tests only range and non-null, not QCOM_UNIT_EXISTS.
/// </summary>
private void QCOM_MultipleCoefficientCloseWindow(Object sender,
                                                 System.EventArgs evt){
       uint                  unitNumber;
       String                sourceName;


    unitNumber = Convert.ToUInt32((sender as Button).Tag);

    sourceName = "QCOM_MultipleCoefficientCloseWindow";
    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null)){
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0}({1:D}) called",
	    sourceName, unitNumber);
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "    Multiple Coefficient Storage Management window closed for module {0}",
		QCOM_UnitInfoArray[unitNumber].moduleSerialNumber);
	// Hide only makes the window invisible, and nothing here removes it from
	// multipleCoefficientDataWindowArray, so the same form object can be shown again later.
	multipleCoefficientDataWindowArray[unitNumber].Hide();
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0} concluded",
             sourceName);
     }else{
	// Here an invalid unit is only logged, with a "!!! " prefix, rather than raised as a modal
	// error as in the two handlers above.
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "!!! " +
	    "{0} called with invalid unit number {1:D}",
             sourceName, unitNumber);
     }
}	/* End of QCOM_MultipleCoefficientCloseWindow() */
/// <summary>
/// FormClosing handler for the same storage window. Here the form's own Tag carries the unit
/// number.
/// </summary>
private void QCOM_MultipleCoefficientClosingWindow(Object sender,
		       FormClosingEventArgs closeEvent){
	uint              unitNumber;
	String            sourceName;


    unitNumber = Convert.ToUInt32((sender as Form).Tag);
    // Cancel is set before any check, so the close is refused on every path. On the valid path the
    // form is hidden instead and stays reusable. On an invalid unit it stays open and visible,
    // because it is neither closed nor hidden.
    closeEvent.Cancel = true;

    sourceName = "QCOM_MultipleCoefficientClosingWindow";
    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null)){
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0}({1:D}) called",
	    sourceName, unitNumber);
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "    Multiple Coefficient Storage Management window closing for module {0}",
		QCOM_UnitInfoArray[unitNumber].moduleSerialNumber);
	multipleCoefficientDataWindowArray[unitNumber].Hide();
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0} concluded",
             sourceName);
    }else{
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "!!! " +
	    "{0} called with invalid unit number {1:D}",
             sourceName, unitNumber);
     }
}	/* End of QCOM_MultipleCoefficientClosingWindow() */
/// <summary>
/// Clear button for one module-memory slot. The Tag packs two fields: bits 8 and up hold the slot,
/// and the low eight bits hold the unit. The seven slot handlers that follow decode it the same
/// way.
/// </summary>
private void QCOM_MultipleCoefficientModuleClearButtonClicked(Object sender,
                                                              EventArgs evt){
       UnitInfo          unit;
       uint                      unitNumber;
       byte                      slotNumber;
       String                    sourceName;


    unitNumber = Convert.ToUInt32((sender as Button).Tag);
    // Example: a Tag of 0x0305 gives slotNumber 3 and, after the mask below, unitNumber 5. The
    // byte cast keeps only bits 8 to 15, so a Tag of 0x10205 also gives slot 2.
    slotNumber = (byte)(unitNumber >> 8);
    sourceName = "QCOM_MultipleCoefficientModuleClearButtonClicked";
    // The mask must come after the shift, because it drops the slot bits the shift reads. After
    // it, unitNumber is at most 255 before being compared with QCOM_MAX_UNIT_NUM.
    unitNumber &= 0xFF;

    // Only range and non-null are checked, not QCOM_UNIT_EXISTS. slotNumber is passed on with no
    // check here.
    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null)){
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0}({1:D} slot {2:D}) called",
	    sourceName, unitNumber, slotNumber);
	unit = QCOM_UnitInfoArray[unitNumber];
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "    Multiple Coefficient Storage Management module {0} slot {1:D} Clear clicked",
		unit.moduleSerialNumber, slotNumber);
	// The log entries before and after this call mark the start and end of the slot operation in
	// the event log.
	QCOM_MultipleCoefficientModuleClearSlot(unit, slotNumber);
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0} concluded",
             sourceName);
     }else{
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "!!! " +
	    "{0} called with invalid unit number {1:D}",
             sourceName, unitNumber);
     }
}	/* End of QCOM_MultipleCoefficientModuleClearButtonClicked() */
/// <summary>
/// Copy button for a module-memory slot. It decodes the Tag as the Clear handler does and passes
/// the unit and slot to QCOM_MultipleCoefficientModuleCopyToTransducer.
/// </summary>
private void QCOM_MultipleCoefficientModuleCopyButtonClicked(Object sender,
                                                            EventArgs evt){
       UnitInfo          unit;
       uint                      unitNumber;
       byte                      slotNumber;
       String                    sourceName;


    unitNumber = Convert.ToUInt32((sender as Button).Tag);
    slotNumber = (byte)(unitNumber >> 8);
    sourceName = "QCOM_MultipleCoefficientModuleCopyButtonClicked";
    unitNumber &= 0xFF;


    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null)){
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0}({1:D} slot {2:D}) called",
	    sourceName, unitNumber, slotNumber);
	unit = QCOM_UnitInfoArray[unitNumber];
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "    Multiple Coefficient Storage Management module {0} slot {1:D} Copy clicked",
		unit.moduleSerialNumber, slotNumber);
	QCOM_MultipleCoefficientModuleCopyToTransducer(unit, slotNumber);
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0} concluded",
             sourceName);
    }else{
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "!!! " +
	    "{0} called with invalid unit number {1:D}",
             sourceName, unitNumber);
     }
}	/* End of QCOM_MultipleCoefficientModuleCopyButtonClicked() */
/// <summary>
/// Update button for a module-memory slot. The log calls the action Update, but the slot is passed
/// to QCOM_MultipleCoefficientModuleLoadSlot.
/// </summary>
private void QCOM_MultipleCoefficientModuleUpdateButtonClicked(Object sender,
                                                               EventArgs evt){
       UnitInfo          unit;
       uint                      unitNumber;
       byte                      slotNumber;
       String                    sourceName;


    unitNumber = Convert.ToUInt32((sender as Button).Tag);
    slotNumber = (byte)(unitNumber >> 8);
    sourceName = "QCOM_MultipleCoefficientModuleUpdateButtonClicked";
    unitNumber &= 0xFF;


    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null)){
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0}({1:D} slot {2:D}) called",
	    sourceName, unitNumber, slotNumber);
	unit = QCOM_UnitInfoArray[unitNumber];
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "    Multiple Coefficient Storage Management module {0} slot {1:D} Update clicked",
		unit.moduleSerialNumber, slotNumber);
	QCOM_MultipleCoefficientModuleLoadSlot(unit, slotNumber);
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0} concluded",
             sourceName);
    }else{
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "!!! " +
	    "{0} called with invalid unit number {1:D}",
             sourceName, unitNumber);
     }
}	/* End of QCOM_MultipleCoefficientModuleUpdateButtonClicked() */
/// <summary>
/// Verify button for a module-memory slot. It decodes the Tag like the other slot buttons and
/// passes the slot to QCOM_MultipleCoefficientModuleVerifySlot.
/// </summary>
private void QCOM_MultipleCoefficientModuleVerifyButtonClicked(Object sender,
                                                               EventArgs evt){
       UnitInfo          unit;
       uint                      unitNumber;
       byte                      slotNumber;
       String                    sourceName;


    unitNumber = Convert.ToUInt32((sender as Button).Tag);
    slotNumber = (byte)(unitNumber >> 8);
    sourceName = "QCOM_MultipleCoefficientModuleVerifyButtonClicked";
    unitNumber &= 0xFF;


    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null)){
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0}({1:D} slot {2:D}) called",
	    sourceName, unitNumber, slotNumber);
	unit = QCOM_UnitInfoArray[unitNumber];
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "    Multiple Coefficient Storage Management module {0} slot {1:D} Verify clicked",
		unit.moduleSerialNumber, slotNumber);
	QCOM_MultipleCoefficientModuleVerifySlot(unit, slotNumber);
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0} concluded",
             sourceName);
    }else{
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "!!! " +
	    "{0} called with invalid unit number {1:D}",
             sourceName, unitNumber);
     }
}	/* End of QCOM_MultipleCoefficientModuleVerifyButtonClicked() */
/// <summary>
/// Clear button for a transducer slot. The click is logged with transducerSerialNumber rather than
/// moduleSerialNumber, and the slot goes to QCOM_MultipleCoefficientTransducerClearSlot.
/// </summary>
private void QCOM_MultipleCoefficientTransducerClearButtonClicked(Object sender,
                                                                  EventArgs evt){
       UnitInfo          unit;
       uint                      unitNumber;
       byte                      slotNumber;
       String                    sourceName;


    unitNumber = Convert.ToUInt32((sender as Button).Tag);
    slotNumber = (byte)(unitNumber >> 8);
    sourceName = "QCOM_MultipleCoefficientTransducerClearButtonClicked";
    unitNumber &= 0xFF;


    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null)){
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0}({1:D} slot {2:D}) called",
	    sourceName, unitNumber, slotNumber);
	unit = QCOM_UnitInfoArray[unitNumber];
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "    Multiple Coefficient Storage Management transducer {0} slot {1:D} Clear clicked",
		unit.transducerSerialNumber, slotNumber);
	QCOM_MultipleCoefficientTransducerClearSlot(unit, slotNumber);
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0} concluded",
             sourceName);
     }else{
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "!!! " +
	    "{0} called with invalid unit number {1:D}",
             sourceName, unitNumber);
     }
}	/* End of QCOM_MultipleCoefficientTransducerClearButtonClicked() */
/// <summary>
/// Copy button for a transducer slot. It logs both serial numbers and passes the slot to
/// QCOM_MultipleCoefficientTransducerCopyToModule.
/// </summary>
private void QCOM_MultipleCoefficientTransducerCopyButtonClicked(Object sender,
                                                             EventArgs evt){
       UnitInfo          unit;
       uint                      unitNumber;
       byte                      slotNumber;
       String                    sourceName;


    unitNumber = Convert.ToUInt32((sender as Button).Tag);
    slotNumber = (byte)(unitNumber >> 8);
    sourceName = "QCOM_MultipleCoefficientTransducerCopyButtonClicked";
    unitNumber &= 0xFF;


    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null)){
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0}({1:D} slot {2:D}) called",
	    sourceName, unitNumber, slotNumber);
	unit = QCOM_UnitInfoArray[unitNumber];
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "    Multiple Coefficient Storage Management module {0} transducer {1} slot {2:D} Copy clicked",
		unit.moduleSerialNumber, unit.transducerSerialNumber, slotNumber);
	QCOM_MultipleCoefficientTransducerCopyToModule(unit, slotNumber);
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0} concluded",
             sourceName);
    }else{
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "!!! " +
	    "{0} called with invalid unit number {1:D}",
             sourceName, unitNumber);
     }
}	/* End of QCOM_MultipleCoefficientTransducerCopyButtonClicked() */
/// <summary>
/// Update button for a transducer slot. It logs both serial numbers and passes the slot to
/// QCOM_MultipleCoefficientTransducerLoadSlot.
/// </summary>
private void QCOM_MultipleCoefficientTransducerUpdateButtonClicked(Object sender,
                                                               EventArgs evt){
       UnitInfo          unit;
       uint                      unitNumber;
       byte                      slotNumber;
       String                    sourceName;


    unitNumber = Convert.ToUInt32((sender as Button).Tag);
    slotNumber = (byte)(unitNumber >> 8);
    sourceName = "QCOM_MultipleCoefficientTransducerUpdateButtonClicked";
    unitNumber &= 0xFF;


    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null)){
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0}({1:D} slot {2:D}) called",
	    sourceName, unitNumber, slotNumber);
	unit = QCOM_UnitInfoArray[unitNumber];
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "    Multiple Coefficient Storage Management module {0} transducer {1} slot {2:D} Update clicked",
		unit.moduleSerialNumber, unit.transducerSerialNumber, slotNumber);
	QCOM_MultipleCoefficientTransducerLoadSlot(unit, slotNumber);
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0} concluded",
             sourceName);
    }else{
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "!!! " +
	    "{0} called with invalid unit number {1:D}",
             sourceName, unitNumber);
     }
}	/* End of QCOM_MultipleCoefficientTransducerUpdateButtonClicked() */
/// <summary>
/// Verify button for a transducer slot. It logs only the transducer serial number and passes the
/// slot to QCOM_MultipleCoefficientTransducerVerifySlot.
/// </summary>
private void QCOM_MultipleCoefficientTransducerVerifyButtonClicked(Object sender,
                                                               EventArgs evt){
       UnitInfo          unit;
       uint                      unitNumber;
       byte                      slotNumber;
       String                    sourceName;


    unitNumber = Convert.ToUInt32((sender as Button).Tag);
    slotNumber = (byte)(unitNumber >> 8);
    sourceName = "QCOM_MultipleCoefficientTransducerVerifyButtonClicked";
    unitNumber &= 0xFF;


    if((unitNumber <= QCOM_MAX_UNIT_NUM) &&
       (QCOM_UnitInfoArray[unitNumber] != null)){
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0}({1:D} slot {2:D}) called",
	    sourceName, unitNumber, slotNumber);
	unit = QCOM_UnitInfoArray[unitNumber];
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "    Multiple Coefficient Storage Management transducer {0} slot {1:D} Verify clicked",
		unit.transducerSerialNumber, slotNumber);
	QCOM_MultipleCoefficientTransducerVerifySlot(unit, slotNumber);
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "{0} concluded",
             sourceName);
    }else{
	QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled   ||
			 Module1.QCOM_EventLogVerboseEnabled ||
			 Module1.QCOM_EventLogDetailedEnabled ||
			 Module1.QCOM_EventLogTestEnabled,
	    "!!! " +
	    "{0} called with invalid unit number {1:D}",
             sourceName, unitNumber);
     }
}	/* End of QCOM_MultipleCoefficientTransducerVerifyButtonClicked() */
/// <summary>
/// The bool result is marshalled as a single byte for callers that expect a one-byte boolean.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
private unsafe bool QCOM_ParseAndConvertStringToUnsigned(System.String integerString,
				                         uint* unsignedEquivalent){
       bool                integerCharactersParsable;
       uint                temporaryStorage;

    // TryParse fails on null, empty, negative, fractional and over-range text. For example,
    // "4294967296" stores 0 and returns false, while "42" stores 42 and returns true.
    integerCharactersParsable = UInt32.TryParse(integerString, out temporaryStorage);
    *unsignedEquivalent       = integerCharactersParsable ? temporaryStorage
                                                          : 0;
    // A stored 0 cannot by itself tell a failure from a parsed "0", so callers must test this
    // return value.
    return(integerCharactersParsable);
}	/* End of QCOM_ParseAndConvertStringToUnsigned() */
}	/* End of class QCOM_GUIClass */
