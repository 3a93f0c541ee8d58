/*
 * Builds each unit's tab on the Expert page and answers the expert and misc controls that act on
 * one QCOM module or transducer, or on all of them. Per-unit controls carry their unit number in
 * Tag, so a handler finds the UnitInfo in QCOM_UnitInfoArray and the matching box in an array
 * indexed by that same number. Device state is mirrored in unit.flags bits: 0x20000000 for sending
 * readings, 0x80000000 for transducer power and 0x00200000 for boot loader mode. Intel hex files
 * are parsed into a sorted address-to-byte map that serves both verification and the firmware
 * write, which runs between a switch to boot loader mode and a switch back. Persistent flag words
 * in QCOM_GeneralInfo are toggled here and are ORed back in by the software reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: misc (expert) controls, persistent flags, firmware, resets, transducer power
public unsafe partial class QCOM_GUIClass : Form
{
	//	the unit's tab on the Expert page: its coefficient data, transducer power and the sending of its readings
	private void QCOM_ConstructUnitExpertGroupBox(UnitInfo unit)
	{
		string functionName = "QCOM_ConstructUnitExpertGroupBox";
		// The local function below captures this number, so every control it builds carries it in
		// Tag as a boxed uint, which QCOM_ExpertSendUnitTransducerReadingsChecked unboxes with a
		// direct cast.
		uint unitNumber = unit.unitNumber;

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unitNumber);
		// Builds one control inside this unit's group box, so expertGroupBoxArray[unitNumber] must
		// exist before the first call; it returns the control typed as Control, and callers cast
		// it back to keep it in the per-unit arrays.
		Control NewExpertControl(Control control, string text, int left, int top, int width, EventHandler clickHandler, EventHandler mouseEnterHandler)
		{
			control.Text = text;
			control.Tag = unitNumber;
			control.Location = new Point(left, top);
			// Buttons are 25 pixels high and every other control 16: the power button is 210 by
			// 25, the "every" label 36 by 16.
			control.Size = new Size(width, (control is Button) ? 25 : 16);
			// A TextBox is left out because Windows Forms text boxes throw on a transparent
			// BackColor.
			if (!(control is TextBox))
				control.BackColor = Color.Transparent;
			if ((control is Button) || (control is CheckBox))
				control.Cursor = Cursors.Hand;
			if (control is Button)
				control.BackgroundImage = sandBackground;
			// Labels and the text box pass null and get no Click handler, but every control still
			// gets the hover handlers below.
			if (clickHandler != null)
				control.Click += clickHandler;
			control.MouseEnter += mouseEnterHandler;
			control.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
			expertGroupBoxArray[unitNumber].Controls.Add(control);
			return control;
		}
		// The tab is titled with the module serial number and ordered by unit number.
		expertUnitTabPageArray[unitNumber] = new TabPage(unit.moduleSerialNumber);
		expertUnitTabPageArray[unitNumber].TabIndex = (int) unitNumber;
		expertUnitTabPageArray[unitNumber].BackgroundImage = whiteMarbleBackground;
		// The group box is created before any NewExpertControl call, since each call adds its
		// control into it.
		expertGroupBoxArray[unitNumber] = new GroupBox();
		expertGroupBoxArray[unitNumber].Text = unit.unitDescriptionString;
		expertGroupBoxArray[unitNumber].Location = new Point(25, 6);
		expertGroupBoxArray[unitNumber].Size = new Size(850, 170);
		expertGroupBoxArray[unitNumber].BackColor = Color.Transparent;
		expertUnitTabPageArray[unitNumber].Controls.Add(expertGroupBoxArray[unitNumber]);

		NewExpertControl(new Button(), "Display Coefficient Data", 15, 25, 210, QCOM_DisplayLoadedCoefficientDataButtonClicked, QCOM_ExpertDisplayCoefficientDataButtonMouseEntered);
		NewExpertControl(new Button(), "Erase Coefficient Data", 15, 60, 210, QCOM_ExpertEraseCoefficientDataButtonClicked, QCOM_ExpertEraseCoefficientDataButtonMouseEntered);
		expertManageMultipleCFButtonArray[unitNumber] = (Button) NewExpertControl(new Button(), "Manage Multiple Coefficient Data", 15, 95, 210,
			QCOM_ExpertManageMultipleCoefficientDataButtonClicked, QCOM_ExpertManageMultipleCoefficientDataButtonMouseEntered);
		// The power button starts with empty text; QCOM_GetTransducerPowerState below fills its
		// text and background, and it can only do so once this array entry exists.
		expertTransducerPowerButtonArray[unitNumber] = (Button) NewExpertControl(new Button(), "", 250, 25, 210, QCOM_ExpertTransducerPowerButtonClicked, QCOM_ExpertTransducerPowerButtonMouseEntered);
		expertSendTransducerReadingsCheckArray[unitNumber] = (CheckBox) NewExpertControl(new CheckBox(), "Send transducer readings", 250, 65, 170,
			QCOM_ExpertSendUnitTransducerReadingsChecked, QCOM_ExpertSendUnitTransducerReadingsAreaMouseEntered);
		// The check starts from the unit's sending bit 0x20000000; setting Checked raises no
		// Click, so the flag is not toggled by this line.
		expertSendTransducerReadingsCheckArray[unitNumber].Checked = ((unit.flags & 0x20000000) != 0);
		expertSendEveryLabelArray[unitNumber] = (Label) NewExpertControl(new Label(), "every", 420, 65, 36, null, QCOM_ExpertSendUnitTransducerReadingsAreaMouseEntered);
		expertSendEveryBoxArray[unitNumber] = (TextBox) NewExpertControl(new TextBox(), "", 456, 62, 40, null, QCOM_ExpertSendUnitTransducerReadingsAreaMouseEntered);
		expertSendEveryMinutesLabelArray[unitNumber] = (Label) NewExpertControl(new Label(), "minutes", 500, 65, 50, null, QCOM_ExpertSendUnitTransducerReadingsAreaMouseEntered);
		expertSendEveryMinutesRemainingLabelArray[unitNumber] = (Label) NewExpertControl(new Label(), "", 555, 65, 200, null, QCOM_ExpertSendUnitTransducerReadingsAreaMouseEntered);
		// Reads the module's power state after the power button exists, so the button shows the
		// action that is available.
		QCOM_GetTransducerPowerState(unit);
		// The page joins the tab control last, once all its controls are in place.
		expertTabControl.TabPages.Add(expertUnitTabPageArray[unitNumber]);
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	//	sends the readings of every transducer, or of none when some were being sent
	private void QCOM_ExpertSendAllTransducerReadingsChecked(object sender, EventArgs evt)
	{
		// Set when any unit is sending, which turns this check into "stop all"; when none is
		// sending, it starts all.
		bool sending = false;

		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			// A unit counts as sending only when both bits 0x20000000 and 0x00000001 of its flags
			// are set.
			if ((QCOM_UnitInfoArray[unitNumber] != null) && ((QCOM_UnitInfoArray[unitNumber].flags & 0x20000001) == 0x20000001))
				sending = true;
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Send All Transducer Readings {0}", sending ? "un-checked" : "checked");
		// Every existing unit is given the same new state: with two units and one sending, both
		// stop; with neither sending, both start.
		for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
			{
				// The sending bit is set or cleared rather than toggled, so a unit already in the
				// target state stays in it.
				unit.flags = sending ? (unit.flags & ~0x20000000u) : (unit.flags | 0x20000000);
				// Setting Checked raises no Click, so the per-unit handler does not flip the flag
				// a second time.
				expertSendTransducerReadingsCheckArray[unitNumber].Checked = !sending;
				// Called after the flag has its new value.
				QCOM_StartStopSendingReadingsUnit(unit);
			}
		}
		// The global objects are updated once, after every unit has changed.
		QCOM_UpdateGlobalObjects(0x007F007F);
	}

	/// <summary>
	/// Click handler of each unit's send check: the check's own state flips with the click while
	/// the XOR below flips the flag, and the two stay in step because the check was built from that
	/// flag.
	/// </summary>
	private void QCOM_ExpertSendUnitTransducerReadingsChecked(object sender, EventArgs evt)
	{
		// Tag is the boxed uint set in NewExpertControl, so a direct unboxing cast works here.
		uint unitNumber = (uint) (sender as CheckBox).Tag;
		string functionName = "QCOM_ExpertSendUnitTransducerReadingsChecked";

		// The unit number must be in range and name a present unit whose flags hold all the
		// QCOM_UNIT_EXISTS bits; otherwise only an event is logged, with no alert.
		if ((unitNumber <= QCOM_MAX_UNIT_NUM) && (QCOM_UnitInfoArray[unitNumber] != null) && ((QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			UnitInfo unit = QCOM_UnitInfoArray[unitNumber];
			// XOR flips the single bit: set becomes clear and clear becomes set.
			unit.flags ^= 0x20000000;
			QCOM_StartStopSendingReadingsUnit(unit);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"Send Transducer Readings {0} for module {1}", ((unit.flags & 0x20000000) != 0) ? "checked" : "un-checked", unit.moduleSerialNumber);
			QCOM_UpdateGlobalObjects(0x007F007F);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"!!! {0} called with invalid unit number {1:D}", functionName, unitNumber);
		}
	}

	/// <summary>
	/// Reads the module's transducer power state into bit 0x80000000 of unit.flags and shows it on
	/// the unit's power button; when the library call fails, an alert is raised and the flag and
	/// button stay as they were.
	/// </summary>
	private void QCOM_GetTransducerPowerState(UnitInfo unit)
	{
		string functionName = "QCOM_GetTransducerPowerState";
		uint powerState;

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			uint status = Module1.QD_GetTransducerPowerState(unit.unitHandle, out powerState);
			if (status == 0)
			{
				// Any nonzero power state counts as on.
				unit.flags = (powerState != 0) ? (unit.flags | 0x80000000) : (unit.flags & ~0x80000000u);
				// The button may not exist yet; the flag is updated either way.
				if (expertTransducerPowerButtonArray[unit.unitNumber] != null)
				{
					// The button names the action that applies: a powered transducer offers
					// "Disable", an unpowered one "Enable" on a pink background.
					expertTransducerPowerButtonArray[unit.unitNumber].Text = (powerState != 0) ? "Disable Transducer Power" : "Enable Transducer Power";
					expertTransducerPowerButtonArray[unit.unitNumber].BackgroundImage = (powerState != 0) ? sandBackground : pinkTextureBackground;
				}
			}
			else
			{
				QCOM_ErrorAlert(functionName, unit, status, 0x107, "QD_GetTransducerPowerState failed");
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	copies the first four 256-byte pages of the module's memory to the transducer's, or back
	private uint QCOM_MiscCopyMemoryPages(UnitInfo unit, bool toTransducer)
	{
		// One 256-byte buffer serves all four pages; each page is written out before the next page
		// is read over it.
		byte[] page = new byte[256];
		uint status = 0;

		// Stops at the first failing read or write and returns that status; pages already copied
		// stay copied, and 0 means all four went through.
		for (uint pageNumber = 0; (pageNumber < 4) && (status == 0); pageNumber++)
		{
			// The same bool selects the transducer's memory in both calls, so reading with its
			// negation and writing with it moves each page across: false reads the transducer and
			// writes the module.
			status = Module1.QD_ReadMemoryPage(unit.unitHandle, !toTransducer, pageNumber, page);
			if (status == 0)
				status = Module1.QD_WriteMemoryPage(unit.unitHandle, toTransducer, pageNumber, page);
		}
		return status;
	}

	private void QCOM_MiscCopyModuleMemoryToXD(UnitInfo unit)
	{
		string functionName = "QCOM_MiscCopyModuleMemoryToXD";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// The copy runs only when this returns true; otherwise nothing is copied and no result
			// message is shown.
			if (QCOM_QueryEnableTransducerPower(unit))
			{
				uint status = QCOM_MiscCopyMemoryPages(unit, true);
				// Success is reported through the flags-gated modal event, failure through an
				// error alert carrying the library status.
				if (status == 0)
					QCOM_RecordAndModalEventByFlags(Module1.QCOM_EventLogBasicEnabled, Module1.QCOM_BasicMessagesEnabled, functionName,
						"The first four pages of module {0} memory were copied to transducer {1}", unit.moduleSerialNumber, unit.transducerSerialNumber);
				else
					QCOM_ErrorAlert(functionName, unit, status, 0x107, "Copying module memory to the transducer");
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	a window with the answers of the device library's functions, the general ones and those of the unit
	private void QCOM_MiscDisplayDLLFunctions(UnitInfo unit)
	{
		string functionName = "QCOM_MiscDisplayDLLFunctions";
		StringBuilder results = new StringBuilder();
		uint readTimeout, writeTimeout, powerState, transducerType, errorCode, cadenceTimer, memoryType;
		string serialNumber, transducerSerialNumber, transducerPartNumber;
		byte statusRegister, controlRegister;
		double dataRate;
		int[] firmwareID = new int[4], chipID = new int[4];

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// Adds one table row: the library name padded to 28 columns, the status as 8 hex
			// digits, and the answer only when the status is 0, so a failing call's out values are
			// never shown.
			void Result(string libraryFunction, uint status, string answer)
			{
				results.AppendFormat("{0,-28} 0x{1:X8}  {2}\r\n", libraryFunction, status, (status == 0) ? answer : "");
			}
			// The header lines up with the rows: "Status" padded to 10 matches "0x" plus 8 hex
			// digits.
			results.AppendFormat("{0,-28} {1,-10}  {2}\r\n", "Function", "Status", "Answer");
			// These two library calls return their value directly, with no status, so 0 is passed
			// and their answers are always shown.
			Result("QD_GetDLLVersion", 0, QCOM_MiscDLLVersionString());
			Result("QD_GetNumberOfModules", 0, String.Format("{0:D}", Module1.QD_GetNumberOfModules()));
			// Each out value is formatted before Result sees the status, and the text is dropped
			// when the status is nonzero.
			Result("QD_GetTimeouts", Module1.QD_GetTimeouts(out readTimeout, out writeTimeout), String.Format("read {0:D} ms, write {1:D} ms", readTimeout, writeTimeout));
			Result("QD_GetModuleSerialNumber", Module1.QD_GetModuleSerialNumber(unit.unitHandle, out serialNumber), serialNumber);
			Result("QD_GetFirmwareID", Module1.QD_GetFirmwareID(unit.unitHandle, firmwareID), QCOM_MiscHexByteString(firmwareID));
			Result("QD_GetI2CDataRate", Module1.QD_GetI2CDataRate(unit.unitHandle, out dataRate), String.Format("{0:F1} kHz", dataRate));
			Result("QD_GetStatusRegister", Module1.QD_GetStatusRegister(unit.unitHandle, out statusRegister), String.Format("0x{0:X2}", statusRegister));
			Result("QD_GetControlRegister", Module1.QD_GetControlRegister(unit.unitHandle, out controlRegister), String.Format("0x{0:X2}", controlRegister));
			Result("QD_GetCadenceTimer", Module1.QD_GetCadenceTimer(unit.unitHandle, out cadenceTimer), String.Format("{0:D} ms", cadenceTimer));
			Result("QD_GetInternalError", Module1.QD_GetInternalError(unit.unitHandle, out errorCode), String.Format("0x{0:X4}", errorCode));
			Result("QD_GetMemoryType", Module1.QD_GetMemoryType(unit.unitHandle, out memoryType), String.Format("0x{0:X2}", memoryType));
			// Any nonzero power state reads "on".
			Result("QD_GetTransducerPowerState", Module1.QD_GetTransducerPowerState(unit.unitHandle, out powerState), (powerState != 0) ? "on" : "off");
			Result("QD_GetTransducerIdentity", Module1.QD_GetTransducerIdentity(unit.unitHandle, out transducerSerialNumber, out transducerPartNumber, out transducerType),
				String.Format("{0} {1} type {2:D}", transducerSerialNumber, transducerPartNumber, transducerType));
			Result("QD_GetTransducerChipID", Module1.QD_GetTransducerChipID(unit.unitHandle, chipID), QCOM_MiscHexByteString(chipID));

			// The window is modeless, and the figures it shows are taken once, when it opens.
			Form window = new Form();
			window.Text = "DLL Functions for Module " + unit.moduleSerialNumber;
			window.Icon = QCOM_SoftwareIcon;
			window.BackgroundImage = whiteSandBackground;
			window.FormBorderStyle = FormBorderStyle.Fixed3D;
			window.MaximizeBox = false;
			window.Size = new Size(600, 400);
			TextBox resultsBox = new TextBox();
			resultsBox.Multiline = true;
			resultsBox.ReadOnly = true;
			// Monospaced text keeps the padded columns aligned.
			resultsBox.Font = new Font(FontFamily.GenericMonospace, 9.0f, FontStyle.Regular);
			resultsBox.Location = new Point(10, 10);
			// With the 600 by 400 window the box is 560 by 300, and the Close button below sits at
			// 500, 320.
			resultsBox.Size = new Size(window.Width - 40, window.Height - 100);
			resultsBox.Text = results.ToString();
			Button closeButton = new Button();
			closeButton.Text = "Close";
			// Tag holds the unit number, the same index under which the window is stored below.
			closeButton.Tag = unit.unitNumber;
			closeButton.Location = new Point(window.Width - 100, window.Height - 80);
			closeButton.Size = new Size(75, 25);
			closeButton.BackgroundImage = sandBackground;
			closeButton.Cursor = Cursors.Hand;
			closeButton.Click += new EventHandler(QCOM_MiscCloseDisplayDLLFunctionsWindow);
			window.Controls.AddRange(new Control[] { resultsBox, closeButton });
			// Escape presses Close, and Close has the focus at first instead of the text box.
			window.CancelButton = closeButton;
			window.ActiveControl = closeButton;
			// One slot per unit: a second call stores its new window over the earlier one, which
			// stays open.
			miscDisplayDLLFunctionsWindowArray[unit.unitNumber] = window;
			window.Show();
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	/// <summary>
	/// Reads the module's I2C data rate into unit.dataRate and into its box with one decimal place,
	/// so 100 shows as "100.0"; when the call fails, an alert is raised and both stay unchanged.
	/// </summary>
	private void QCOM_MiscGetAndPostI2CDataRate(UnitInfo unit)
	{
		string functionName = "QCOM_MiscGetAndPostI2CDataRate";
		double dataRate;

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			uint status = Module1.QD_GetI2CDataRate(unit.unitHandle, out dataRate);
			if (status == 0)
			{
				unit.dataRate = dataRate;
				miscGetDataRateBoxArray[unit.unitNumber].Text = String.Format("{0:F1}", dataRate);
			}
			else
			{
				QCOM_ErrorAlert(functionName, unit, status, 0x103, "QD_GetI2CDataRate failed");
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	/// <summary>
	/// The Get and Read handlers share one path: QCOM_MiscUnitOfControl finds the unit from the
	/// sender's Tag, the library status goes to QCOM_MiscPostAnswer, and the box is filled only on
	/// success; this one shows the register byte as "0x" and two hex digits, such as "0x3C".
	/// </summary>
	private void QCOM_MiscGetControlRegisterButtonClicked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, "QCOM_MiscGetControlRegisterButtonClicked", "Get Control Register");
		byte control;

		// Arguments are evaluated left to right, so the library call fills control before
		// String.Format reads it; this order of arguments has to stay.
		if (unit != null)
			QCOM_MiscPostAnswer(unit, Module1.QD_GetControlRegister(unit.unitHandle, out control), miscGetControlRegisterBoxArray[unit.unitNumber],
				String.Format("0x{0:X2}", control), "QCOM_MiscGetControlRegisterButtonClicked", "QD_GetControlRegister");
	}

	/// <summary>
	/// QCOM_MiscReadFirmwareID also keeps the firmware string in the unit, which the firmware
	/// update reads back as well.
	/// </summary>
	private void QCOM_MiscGetFirmwareIDButtonClicked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, "QCOM_MiscGetFirmwareIDButtonClicked", "Get Firmware ID");

		if (unit != null)
			QCOM_MiscReadFirmwareID(unit);
	}

	/// <summary>
	/// The memory type shows as "0x" and two hex digits.
	/// </summary>
	private void QCOM_MiscGetMemoryTypeButtonClicked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, "QCOM_MiscGetMemoryTypeButtonClicked", "Get Memory Type");
		uint memoryType;

		if (unit != null)
			QCOM_MiscPostAnswer(unit, Module1.QD_GetMemoryType(unit.unitHandle, out memoryType), miscGetMemoryTypeBoxArray[unit.unitNumber],
				String.Format("0x{0:X2}", memoryType), "QCOM_MiscGetMemoryTypeButtonClicked", "QD_GetMemoryType");
	}

	//	the device library's version, major.minor
	private string QCOM_MiscDLLVersionString()
	{
		// The high bits give the major number and the low byte the minor number with two digits:
		// 0x0105 gives "1.05" and 0x010A gives "1.10".
		uint version = Module1.QD_GetDLLVersion();

		return String.Format("{0:D}.{1:D2}", version >> 8, version & 0xFF);
	}

	/// <summary>
	/// The library version concerns no unit, so no Tag is read and one shared box is filled.
	/// </summary>
	private void QCOM_MiscGetQCOMDLLVersionButtonClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Misc Get DLL Version button clicked");
		miscGetQCOMDLLVersionBox.Text = QCOM_MiscDLLVersionString();
	}

	//	an ID's bytes as pairs of hex digits
	private string QCOM_MiscHexByteString(int[] bytes)
	{
		// Each value becomes at least two uppercase hex digits, joined by single spaces: {10, 255,
		// 0, 3} gives "0A FF 00 03", and an empty array gives "".
		string[] hexBytes = new string[bytes.Length];
		for (int byteIndex = 0; byteIndex < bytes.Length; byteIndex++)
			hexBytes[byteIndex] = bytes[byteIndex].ToString("X2");
		return String.Join(" ", hexBytes);
	}

	/// <summary>
	/// The status register shows as "0x" and two hex digits, as the control register does.
	/// </summary>
	private void QCOM_MiscGetStatusRegisterButtonClicked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, "QCOM_MiscGetStatusRegisterButtonClicked", "Get Status Register");
		byte statusRegister;

		if (unit != null)
			QCOM_MiscPostAnswer(unit, Module1.QD_GetStatusRegister(unit.unitHandle, out statusRegister), miscGetStatusRegisterBoxArray[unit.unitNumber],
				String.Format("0x{0:X2}", statusRegister), "QCOM_MiscGetStatusRegisterButtonClicked", "QD_GetStatusRegister");
	}

	/// <summary>
	/// The timeouts are library-wide, so no unit is looked up and the shared read and write boxes
	/// are filled.
	/// </summary>
	private void QCOM_MiscGetTimeoutsButtonClicked(object sender, EventArgs evt)
	{
		uint readTimeout, writeTimeout;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Misc Get Timeouts button clicked");
		Module1.QD_GetTimeouts(out readTimeout, out writeTimeout);
		miscReadTimeoutBox.Text = String.Format("{0:D}", readTimeout);
		miscWriteTimeoutBox.Text = String.Format("{0:D}", writeTimeout);
	}

	/// <summary>
	/// The chip ID is read into the unit's own transducerChipID array, so it stays in UnitInfo, and
	/// only after QCOM_QueryEnableTransducerPower returns true.
	/// </summary>
	private void QCOM_MiscGetTransducerChipIDButtonClicked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, "QCOM_MiscGetTransducerChipIDButtonClicked", "Get Transducer Chip ID");

		if ((unit != null) && QCOM_QueryEnableTransducerPower(unit))
			QCOM_MiscPostAnswer(unit, Module1.QD_GetTransducerChipID(unit.unitHandle, unit.transducerChipID), miscGetTransducerChipIDBoxArray[unit.unitNumber],
				QCOM_MiscHexByteString(unit.transducerChipID), "QCOM_MiscGetTransducerChipIDButtonClicked", "QD_GetTransducerChipID");
	}

	/// <summary>
	/// Only the type from the transducer's identity is shown, as "0x" and two hex digits; the
	/// serial and part numbers are read and dropped.
	/// </summary>
	private void QCOM_MiscGetTransducerTypeButtonClicked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, "QCOM_MiscGetTransducerTypeButtonClicked", "Get Transducer Type");
		string serialNumber, partNumber;
		uint transducerType;

		if (unit != null)
			QCOM_MiscPostAnswer(unit, Module1.QD_GetTransducerIdentity(unit.unitHandle, out serialNumber, out partNumber, out transducerType), miscGetTransducerTypeBoxArray[unit.unitNumber],
				String.Format("0x{0:X2}", transducerType), "QCOM_MiscGetTransducerTypeButtonClicked", "QD_GetTransducerIdentity");
	}

	//	an I2C command is S, then transfers of whole bytes in pairs of hex digits, separated by R, then P
	private bool QCOM_MiscI2CCommandIsValid(string command)
	{
		// One list is reused for each transfer's parse, since only its count matters.
		List<byte> bytes = new List<byte>();

		// The shortest command is four characters, S, one byte and P, such as "S90P".
		if ((command.Length < 4) || !command.StartsWith("S") || !command.EndsWith("P"))
			return false;
		// Strips S and P and splits on R, so "S90R0AP" gives "90" and "0A"; an empty transfer, as
		// in "S90RP" or "SR90P", has no bytes and fails, and a stray S or P is not a hex digit and
		// fails the parse.
		foreach (string transfer in command.Substring(1, command.Length - 2).Split('R'))
		{
			if (!QCOM_ParseHexBytes(transfer, bytes) || (bytes.Count == 0))
				return false;
		}
		return true;
	}

	//	each persistent flags check turns its flag on or off in one of the persistent flag words that the config file keeps
	private void QCOM_MiscPFToggle(ref uint persistentFlags, uint flag, string flagName)
	{
		// The check's own state flips with the click and XOR flips the flag with it, so the two
		// stay in step as long as each click reaches this method once.
		persistentFlags ^= flag;
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
			"Persistent {0} {1}", flagName, ((persistentFlags & flag) != 0) ? "checked" : "un-checked");
	}

	/// <summary>
	/// Each handler below names the persistent word and the bit it flips; the log handlers use the
	/// shared QCOM_DATA_LOG_ constants, the others literal bits.
	/// </summary>
	private void QCOM_MiscPFGeneralLogBothFileFormatsChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentLogFlags, QCOM_DATA_LOG_SAVE_BOTH_FORMATS, "Log Both File Formats");
	}

	private void QCOM_MiscPFGeneralLogDataSaveImmediatelyChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentLogFlags, QCOM_DATA_LOG_SAVE_IMMEDIATELY, "Log Data Save Immediately");
	}

	private void QCOM_MiscPFGeneralLogDisplayAllSummariesChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentLogFlags, QCOM_DATA_LOG_DISPLAY_SUMMARY, "Log Display All Summaries");
	}

	private void QCOM_MiscPFGeneralLogDisplayAllWrappedChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentLogFlags, QCOM_DATA_LOG_DISPLAY_WRAP, "Log Display All Wrapped");
	}

	private void QCOM_MiscPFGeneralLogPrependEntryNumbersChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentLogFlags, QCOM_DATA_LOG_PREPEND_NUMBERS, "Log Prepend Entry Numbers");
	}

	private void QCOM_MiscPFGeneralSoundsEnabledChecked(object sender, EventArgs evt)
	{
		// Bit 0x00001000 of persistentFlags is the same bit that QCOM_ResetAllSoftware sets in the
		// general flags before ORing in this word.
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentFlags, 0x00001000, "Sounds Enabled");
	}

	private void QCOM_MiscPFGeneralTestDisplayXDTestsChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentTestFlags, 0x00000010, "Test Display Transducer Tests");
	}

	//	the program starts with no persistent flags
	private void QCOM_MiscPFSetAllDefaultsButtonClicked(object sender, EventArgs evt)
	{
		// General first, then unit; each clears its own words, logs its own event and refreshes
		// the checks, so the checks are refreshed twice.
		QCOM_MiscPFSetGeneralDefaultsButtonClicked(sender, evt);
		QCOM_MiscPFSetUnitDefaultsButtonClicked(sender, evt);
	}

	private void QCOM_MiscPFSetGeneralDefaultsButtonClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Set General Flags To Defaults button clicked");
		// Zero clears every persistent general, log and test flag.
		QCOM_GeneralInfo.persistentFlags = 0;
		QCOM_GeneralInfo.persistentLogFlags = 0;
		QCOM_GeneralInfo.persistentTestFlags = 0;
		QCOM_MiscUpdatePersistentChecks();
	}

	private void QCOM_MiscPFSetUnitDefaultsButtonClicked(object sender, EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Set Unit Flags To Defaults button clicked");
		// Zeroes every persistent unit word, the data-point count included.
		QCOM_GeneralInfo.persistentUnitFlags = 0;
		QCOM_GeneralInfo.persistentUnitLogFlags = 0;
		QCOM_GeneralInfo.persistentUnitLogDataPoints = 0;
		QCOM_GeneralInfo.persistentUnitTestFlags = 0;
		QCOM_GeneralInfo.persistentUnitGraphingFlags = 0;
		QCOM_MiscUpdatePersistentChecks();
	}

	private void QCOM_MiscPFUnitDisplayHexCountsChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentUnitFlags, 0x00020000, "Unit Display Hex Counts");
	}

	private void QCOM_MiscPFUnitEmailXDReadingsChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentUnitFlags, 0x02000000, "Unit Email Transducer Readings");
	}

	private void QCOM_MiscPFUnitLogDataSaveImmediatelyChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentUnitLogFlags, QCOM_DATA_LOG_SAVE_IMMEDIATELY, "Unit Log Data Save Immediately");
	}

	private void QCOM_MiscPFUnitSendXDReadingsChecked(object sender, EventArgs evt)
	{
		// 0x20000000 is the same bit that marks a unit as sending readings in unit.flags.
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentUnitFlags, 0x20000000, "Unit Send Transducer Readings");
	}

	private void QCOM_MiscPFUnitTestResultsDisplayChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentUnitTestFlags, 0x00000100, "Unit Test Results Display");
	}

	private void QCOM_MiscPFUnitTextXDReadingsChecked(object sender, EventArgs evt)
	{
		QCOM_MiscPFToggle(ref QCOM_GeneralInfo.persistentUnitFlags, 0x01000000, "Unit Text Transducer Readings");
	}

	//	shows a device answer in its box, or alerts on the status that the device library returned
	private void QCOM_MiscPostAnswer(UnitInfo unit, uint status, TextBox box, string answer, string functionName, string libraryFunction)
	{
		// A failed call leaves the box's text as it was; the alert comes from
		// QCOM_MiscAlertOnFailure.
		if (status == 0)
			box.Text = answer;
		QCOM_MiscAlertOnFailure(unit, status, functionName, libraryFunction);
	}

	/// <summary>
	/// Alerts with the status and the library function's name; a status of 0 does nothing.
	/// </summary>
	private void QCOM_MiscAlertOnFailure(UnitInfo unit, uint status, string functionName, string libraryFunction)
	{
		if (status != 0)
			QCOM_ErrorAlert(functionName, unit, status, 0x103, "{0} failed", libraryFunction);
	}

	/// <summary>
	/// KeyDown handler of the command box: the box itself is passed as sender, so its Tag must hold
	/// the unit number for QCOM_MiscUnitOfControl to find the unit.
	/// </summary>
	private void QCOM_MiscProcessI2CCommandBoxEnterKey(object sender, KeyEventArgs evt)
	{
		if (evt.KeyCode == Keys.Enter)
		{
			// Handled and SuppressKeyPress stop the Enter key press from going on to the box.
			evt.Handled = true;
			evt.SuppressKeyPress = true;
			QCOM_MiscSendI2CCommandButtonClicked(sender, evt);
		}
	}

	//	asks for a hex file, returning its path, or null when none is chosen
	private string QCOM_MiscPromptForHexFile(string promptString)
	{
		OpenFileDialog fileDialog = new OpenFileDialog();
		string hexFilePath = null;

		fileDialog.Title = promptString;
		// The "*.hex" filter is offered first, with all files as the second choice.
		fileDialog.Filter = "Hex files (*.hex)|*.hex|All files (*.*)|*.*";
		// Elapsed time is paused while the modal dialog is open and resumed whatever the answer.
		QCOM_PauseElapsedTime();
		if (fileDialog.ShowDialog() == DialogResult.OK)
			hexFilePath = fileDialog.FileName;
		QCOM_ResumeElapsedTime();
		// The dialog is disposed after its file name has been copied out.
		fileDialog.Dispose();
		return hexFilePath;
	}

	/// <summary>
	/// The cadence timer shows in whole milliseconds.
	/// </summary>
	private void QCOM_MiscReadCadenceTimerButtonClicked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, "QCOM_MiscReadCadenceTimerButtonClicked", "Read Cadence Timer");
		uint milliseconds;

		if (unit != null)
			QCOM_MiscPostAnswer(unit, Module1.QD_GetCadenceTimer(unit.unitHandle, out milliseconds), miscGetCadenceTimerBoxArray[unit.unitNumber],
				String.Format("{0:D}", milliseconds), "QCOM_MiscReadCadenceTimerButtonClicked", "QD_GetCadenceTimer");
	}

	private void QCOM_MiscReadErrorCodeButtonClicked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, "QCOM_MiscReadErrorCodeButtonClicked", "Read Error Code");
		uint errorCode;

		if (unit != null)
			QCOM_MiscPostAnswer(unit, Module1.QD_GetInternalError(unit.unitHandle, out errorCode), miscGetErrorCodeBoxArray[unit.unitNumber],
				String.Format("{0:X4}", errorCode), "QCOM_MiscReadErrorCodeButtonClicked", "QD_GetInternalError");
	}

	//	reads the module's firmware ID into the unit and shows it
	private void QCOM_MiscReadFirmwareID(UnitInfo unit)
	{
		// Fills unit.firmwareID in place; on failure the unit's firmware string keeps its earlier
		// value.
		uint status = Module1.QD_GetFirmwareID(unit.unitHandle, unit.firmwareID);

		if (status == 0)
			unit.firmwareString = String.Format("{0}{1} {2:D}.{3:D2}", (char) unit.firmwareID[0], (char) unit.firmwareID[1], unit.firmwareID[2], unit.firmwareID[3]);
		QCOM_MiscPostAnswer(unit, status, miscGetFirmwareIDBoxArray[unit.unitNumber], QCOM_MiscHexByteString(unit.firmwareID),
			"QCOM_MiscReadFirmwareID", "QD_GetFirmwareID");
	}

	//	a module in boot loader mode shows a ~ after its serial number
	private void QCOM_MiscReadModuleSerialNumberButtonClicked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, "QCOM_MiscReadModuleSerialNumberButtonClicked", "Read Module Serial Number");
		string serialNumber;

		if (unit != null)
			QCOM_MiscPostAnswer(unit, Module1.QD_GetModuleSerialNumber(unit.unitHandle, out serialNumber), miscGetModuleSerialNumberBoxArray[unit.unitNumber],
				serialNumber + (((unit.flags & 0x00200000) != 0) ? "~" : ""), "QCOM_MiscReadModuleSerialNumberButtonClicked", "QD_GetModuleSerialNumber");
	}

	//	copies the first four 256-byte pages of the transducer's memory to the module's
	private void QCOM_MiscReadXDMemoryButtonClicked(object sender, EventArgs evt)
	{
		string functionName = "QCOM_MiscReadXDMemoryButtonClicked";
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, functionName, "Copy Transducer Memory To Module");

		// Ends without a message of its own when the unit lookup fails, which has already alerted,
		// or when the power query returns false.
		if ((unit != null) && QCOM_QueryEnableTransducerPower(unit))
		{
			// false copies from the transducer to the module.
			uint status = QCOM_MiscCopyMemoryPages(unit, false);
			if (status == 0)
				QCOM_RecordAndModalEventByFlags(Module1.QCOM_EventLogBasicEnabled, Module1.QCOM_BasicMessagesEnabled, functionName,
					"The first four pages of transducer {0} memory were copied to module {1}", unit.transducerSerialNumber, unit.moduleSerialNumber);
			else
				QCOM_ErrorAlert(functionName, unit, status, 0x107, "Copying transducer memory to the module");
		}
	}

	//	sends the command in the box (up to its first space) and shows the reply; a read of four bytes and their checksum
	//	from the transducer (addresses 0x90 to 0x9F) has its checksum verified
	private void QCOM_MiscSendI2CCommandButtonClicked(object sender, EventArgs evt)
	{
		string functionName = "QCOM_MiscSendI2CCommandButtonClicked";
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, functionName, "Send I2C Command");

		if ((unit != null) && QCOM_QueryEnableTransducerPower(unit))
		{
			uint unitNumber = unit.unitNumber;
			// Only the text before the first space is sent, trimmed and uppercased, so " s90r0ap
			// read id" becomes "S90R0AP"; empty text gives "", which fails validation.
			string command = miscI2CCommandComboArray[unitNumber].Text.Trim().Split(' ')[0].ToUpper();
			if (QCOM_MiscI2CCommandIsValid(command))
			{
				// A 256-byte unmanaged reply buffer, freed below whether the call succeeds or
				// fails, so any new exit between here and free has to free it too.
				sbyte *reply = (sbyte *) Module1.malloc(256);
				uint status = Module1.QD_SendI2CCommand(unit.unitHandle, command, reply);
				if (status == 0)
				{
					// The String(sbyte*) constructor reads up to the first zero byte, converting
					// with the system ANSI code page.
					string replyString = new string(reply);
					QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    I2C command {0} answered '{1}'", command, replyString);
					miscI2CResponseBoxArray[unitNumber].Text = (replyString.Length != 0) ? replyString : "(no data returned)";
					// A checksummed reply is two hex digits per byte for I2C_REPLY_COUNT bytes
					// plus the checksum byte, so a count of 4 needs 10 characters; the last
					// transfer, after the last S or R, must start with 9, and in "S90R91P" that is
					// "91P".
					bool checksummed = (replyString.Length == 2 * ((int) DeviceQueryReplyBytes.I2C_REPLY_COUNT + 1)) &&
						command.Substring(command.LastIndexOfAny(new char[] { 'S', 'R' }) + 1).StartsWith("9");
					if (checksummed)
						miscI2CReplyInterpLabelArray[unitNumber].Text = QCOM_I2CChecksumVerified(reply) ? "Checksum verified" : "Checksum error";
					// Hidden for any other reply, so an earlier verdict is not left showing.
					miscI2CReplyInterpLabelArray[unitNumber].Visible = checksummed;
				}
				else
				{
					QCOM_ErrorAlert(functionName, unit, status, 0x103, "QD_SendI2CCommand({0}) failed", command);
				}
				Module1.free(reply);
			}
			else
			{
				// Bad input is reported with no unit and a zero status.
				QCOM_ErrorAlert(functionName, null, 0, 0x110, "'{0}' is not an I2C command: S, then bytes as pairs of hex digits (R starting a new transfer), then P", command);
			}
		}
	}

	private void QCOM_MiscSetAndPostI2CDataRate(UnitInfo unit)
	{
		string functionName = "QCOM_MiscSetAndPostI2CDataRate";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// Sets the rate typed in the box, then reads the rate back.
			double dataRate = Convert.ToDouble(miscGetDataRateBoxArray[unit.unitNumber].Text);
			uint status = Module1.QD_SetI2CDataRate(unit.unitHandle, dataRate);
			if (status != 0)
			{
				QCOM_ErrorAlert(functionName, unit, status, 0x103, "QD_SetI2CDataRate failed");
			}
			// The rate is read back even after a failure, so the box and unit.dataRate show what
			// the module reports rather than the text typed.
			QCOM_MiscGetAndPostI2CDataRate(unit);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	private void QCOM_MiscSetCadenceTimerButtonClicked(object sender, EventArgs evt)
	{
		string functionName = "QCOM_MiscSetCadenceTimerButtonClicked";
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, functionName, "Set Cadence Timer");
		uint milliseconds;

		if (unit != null)
		{
			// Accepts 250 through 2000 ms inclusive; 100 or 2500 is refused without a library
			// call.
			if (QCOM_ParseAndConvertStringToUnsigned(miscGetCadenceTimerBoxArray[unit.unitNumber].Text, &milliseconds) && (milliseconds >= 250) && (milliseconds <= 2000))
				QCOM_MiscAlertOnFailure(unit, Module1.QD_SetCadenceTimer(unit.unitHandle, milliseconds), functionName, "QD_SetCadenceTimer");
			else
				QCOM_ErrorAlert(functionName, null, 0, 0x110, "Valid values are {0:D} through {1:D}, inclusive", 250, 2000);
			// Always reads back, so an entry that was refused is replaced by the module's current
			// value.
			QCOM_MiscReadCadenceTimerButtonClicked(sender, evt);
		}
	}

	private void QCOM_MiscSetControlRegisterButtonClicked(object sender, EventArgs evt)
	{
		string functionName = "QCOM_MiscSetControlRegisterButtonClicked";
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, functionName, "Set Control Register");
		List<byte> control = new List<byte>();

		if (unit != null)
		{
			string text = miscGetControlRegisterBoxArray[unit.unitNumber].Text.Trim();
			// An optional "0x" prefix in any case is dropped, then exactly one byte must parse:
			// "0x3c" and "3C" give 0x3C, while "3C00" (two bytes) and "F" (odd length) fail.
			if (QCOM_ParseHexBytes(text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? text.Substring(2) : text, control) && (control.Count == 1))
				QCOM_MiscAlertOnFailure(unit, Module1.QD_SetControlRegister(unit.unitHandle, control[0]), functionName, "QD_SetControlRegister");
			else
				QCOM_ErrorAlert(functionName, null, 0, 0x110, "The control register value must be one byte in hex digits, 00 through FF");
			// Reads the register back whatever happened, so the box shows the module's value.
			QCOM_MiscGetControlRegisterButtonClicked(sender, evt);
		}
	}

	private void QCOM_MiscSetI2CDataRateButtonClicked(object sender, EventArgs evt)
	{
		UnitInfo unit = QCOM_MiscUnitOfControl(sender, "QCOM_MiscSetI2CDataRateButtonClicked", "Set I2C Data Rate");

		if (unit != null)
			QCOM_MiscValidateI2CDataRateBox(miscGetDataRateBoxArray[unit.unitNumber], new CancelEventArgs());
	}

	private void QCOM_MiscSetTimeoutsButtonClicked(object sender, EventArgs evt)
	{
		string functionName = "QCOM_MiscSetTimeoutsButtonClicked";
		uint readTimeout, writeTimeout;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Misc Set Timeouts button clicked");
		// Both boxes must parse; if either fails, the library call is skipped.
		if (QCOM_ParseAndConvertStringToUnsigned(miscReadTimeoutBox.Text, &readTimeout) && QCOM_ParseAndConvertStringToUnsigned(miscWriteTimeoutBox.Text, &writeTimeout))
		{
			uint status = Module1.QD_SetTimeouts(readTimeout, writeTimeout);
			if (status != 0)
				QCOM_ErrorAlert(functionName, null, status, 0x101, "QD_SetTimeouts failed");
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "The timeouts must be whole numbers of milliseconds");
		}
		// Reads the timeouts back either way, so the boxes show the library's values.
		QCOM_MiscGetTimeoutsButtonClicked(sender, evt);
	}

	//	a digital transducer is then treated as a frequency one, and the other way back, to the transducer's own digital
	//	type, or type 2 when that type is unknown
	private void QCOM_MiscToggleTransducerType(UnitInfo unit)
	{
		string functionName = "QCOM_MiscToggleTransducerType";
		string serialNumber, partNumber;
		uint transducerType;

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// Type 1 takes the type from the transducer's identity: reported 3 stays 3, while a
			// failed call or a reported 0 or 1 gives 2.
			if (unit.transducerType == 1)
			{
				if ((Module1.QD_GetTransducerIdentity(unit.unitHandle, out serialNumber, out partNumber, out transducerType) != 0) || (transducerType <= 1))
					transducerType = 2;
				unit.transducerType = transducerType;
			}
			else
			{
				// Any type other than 1 becomes 1.
				unit.transducerType = 1;
			}
			// The button text follows the resulting type.
			miscToggleTransducerTypeButtonArray[unit.unitNumber].Text = (unit.transducerType == 1) ? "Digital Transducer" : "Frequency Transducer";
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"    Transducer {0} is now treated as type {1:D}", unit.transducerSerialNumber, unit.transducerType);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	the unit whose control was used (the control's Tag holds the unit number), when that unit is present
	private UnitInfo QCOM_MiscUnitOfControl(object sender, string functionName, string controlName)
	{
		// Convert.ToUInt32 accepts the Tag whatever numeric type it was stored as, unlike the
		// direct unboxing cast used by the send check.
		uint unitNumber = Convert.ToUInt32((sender as Control).Tag);

		// The same test as the send check: in range, present and holding all the QCOM_UNIT_EXISTS
		// bits; the click is then logged with the module serial number.
		if ((unitNumber <= QCOM_MAX_UNIT_NUM) && (QCOM_UnitInfoArray[unitNumber] != null) && ((QCOM_UnitInfoArray[unitNumber].flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"Misc {0} button clicked for module {1}", controlName, QCOM_UnitInfoArray[unitNumber].moduleSerialNumber);
			return QCOM_UnitInfoArray[unitNumber];
		}
		// Otherwise a modal error is shown, and callers treat null as nothing more to do.
		QCOM_RecordAndModalErrorEvent("{0} called with invalid unit number {1:D}", functionName, unitNumber);
		return null;
	}

	//	firmware mode 1 is the boot loader, 0 the application; the unit flag 0x00200000 marks boot loader mode
	private void QCOM_MiscSetFirmwareMode(UnitInfo unit, uint mode, string functionName)
	{
		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// The flag changes only when the status is 0, so on failure the mode bit, and the "~"
			// after the serial number, stay as before.
			uint status = Module1.QD_SetFirmwareMode(unit.unitHandle, mode);
			if (status == 0)
			{
				// Any nonzero mode sets the bit.
				unit.flags = (mode != 0) ? (unit.flags | 0x00200000) : (unit.flags & ~0x00200000u);
				QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    Module {0} is in {1} mode", unit.moduleSerialNumber, (mode != 0) ? "boot loader" : "application");
			}
			else
			{
				QCOM_ErrorAlert(functionName, unit, status, 0x103, "QD_SetFirmwareMode({0:D}) failed", mode);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	converts pairs of hex digits into bytes; false when a character is not a hex digit or a digit lacks its pair
	private bool QCOM_ParseHexBytes(string hexDigits, List<byte> bytes)
	{
		byte value;

		// The list is cleared first so it holds only this string's bytes; on failure it may still
		// hold the bytes parsed before the bad pair.
		bytes.Clear();
		// Odd length fails; an empty string succeeds with no bytes, so callers that need data
		// check Count.
		if (hexDigits.Length % 2 != 0)
			return false;
		for (int i = 0; i < hexDigits.Length; i += 2)
		{
			// AllowHexSpecifier takes only hex digits, in either case, with no "0x", sign or
			// spaces: "0a" gives 10, while " A" fails.
			if (!Byte.TryParse(hexDigits.Substring(i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
				return false;
			bytes.Add(value);
		}
		return true;
	}

	/// <summary>
	/// Verifies a chosen hex file and offers a corrected copy only when checksums are wrong; a line
	/// that is not a record gets just an alert.
	/// </summary>
	private void QCOM_PromptAndVerifyHexFile()
	{
		string functionName = "QCOM_PromptAndVerifyHexFile";
		// Sorted, so the first and last keys are the lowest and highest addresses.
		SortedDictionary<uint, byte> image = new SortedDictionary<uint, byte>();
		StringBuilder correctedHex = new StringBuilder();
		StringBuilder correctedFilePath = new StringBuilder();
		uint checksumErrors;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		string hexFilePath = QCOM_MiscPromptForHexFile("Select the hex file to verify");
		if (hexFilePath != null)
		{
			uint wrongLine = QCOM_ReadHexFile(hexFilePath, image, correctedHex, out checksumErrors);
			if (wrongLine != 0)
			{
				QCOM_ErrorAlert(functionName, null, 0, 0x110, "Hex file {0}\nis not valid: line {1:D} is not an Intel hex record", hexFilePath, wrongLine);
			}
			else if (checksumErrors != 0)
			{
				// Both answers are needed, yes to saving and then a path from the save dialog,
				// which suggests "-corrected.hex" beside the original: "fw/app.hex" gives
				// "fw/app-corrected.hex".
				if (QCOM_PromptYesNoModal("Hex File Checksums", "Save", "Cancel", "Hex file {0}\nhas {1:D} line{2} with a wrong checksum.\nSave a corrected copy of the file?",
						hexFilePath, checksumErrors, (checksumErrors == 1) ? "" : "s") &&
					QCOM_PromptForSaveFile("Save the corrected hex file", correctedFilePath,
						Path.GetDirectoryName(hexFilePath) + "/" + Path.GetFileNameWithoutExtension(hexFilePath) + "-corrected.hex", 0))
				{
					// The corrected text is ASCII, one trimmed record per line, with blank lines
					// dropped.
					QCOM_SaveBinaryData(Encoding.ASCII.GetBytes(correctedHex.ToString()), correctedFilePath.ToString());
				}
			}
			else
			{
				// The count is data bytes, not the span, so gaps are not counted: 16 bytes at
				// 0x100 and 16 at 0x200 show 32 bytes from 0x00000100 to 0x0000020F; a file with
				// only its end record shows 0 bytes from 0 to 0.
				uint[] addresses = new uint[image.Count];
				image.Keys.CopyTo(addresses, 0);
				QCOM_PromptYesNoModal("Hex File Verified", null, null, "Hex file {0}\nis valid: {1:D} data bytes from address 0x{2:X8} to 0x{3:X8}",
					hexFilePath, image.Count, (image.Count != 0) ? addresses[0] : 0, (image.Count != 0) ? addresses[image.Count - 1] : 0);
			}
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	reads an Intel hex file into the bytes its data records place at their addresses; returns the number of the first
	//	line that is not a record (or the line after the last when the end-of-file record is missing), 0 when all are,
	//	and counts the records whose checksum is wrong, writing the file's text with their checksums corrected
	private uint QCOM_ReadHexFile(string hexFilePath, SortedDictionary<uint, byte> image, StringBuilder correctedHex, out uint checksumErrors)
	{
		List<byte> bytes = new List<byte>();
		uint lineNumber = 0, upperAddress = 0;
		bool endOfFile = false;

		checksumErrors = 0;
		image.Clear();
		correctedHex.Clear();
		// The whole file is read at once, and lineNumber counts blank lines too, so a reported
		// number matches the file's own line.
		foreach (string fileLine in File.ReadAllLines(hexFilePath))
		{
			string line = fileLine.Trim();
			lineNumber++;
			if (line.Length == 0)
				continue;
			// A record is ":" then the count, two address bytes, the type, count data bytes and
			// the checksum, count+5 bytes in all, so ":00000001FF" is 5 bytes with a count of 0;
			// any line after the end-of-file record fails too.
			if (endOfFile || !line.StartsWith(":") || !QCOM_ParseHexBytes(line.Substring(1), bytes) || (bytes.Count < 5) || (bytes.Count != bytes[0] + 5))
				return lineNumber;
			// Byte arithmetic wraps modulo 256.
			byte sum = 0;
			for (int i = 0; i < bytes.Count - 1; i++)
				sum += bytes[i];
			// A record is valid when all its bytes, checksum included, sum to 0 modulo 256: in
			// ":00000001FF" the first four sum to 1, and 1 + 0xFF wraps to 0.
			if ((byte) (sum + bytes[bytes.Count - 1]) != 0)
			{
				checksumErrors++;
				// The last two characters are replaced by the two's complement of the sum, so
				// ":00000001FE" gets "FF"; the record is still used below.
				line = line.Substring(0, line.Length - 2) + String.Format("{0:X2}", (byte) -sum);
			}
			// Each record goes into the corrected text, trimmed, whether or not its checksum was
			// replaced.
			correctedHex.AppendLine(line);
			// The upper part comes from the last type 2 or 4 record, plus the record's 16-bit
			// offset.
			uint address = upperAddress + (uint) ((bytes[1] << 8) | bytes[2]);
			switch (bytes[3])
			{
				case 0:
					// A later record writing the same address overwrites the earlier byte.
					for (int i = 0; i < bytes[0]; i++)
						image[address + (uint) i] = bytes[4 + i];
					break;
				case 1:
					endOfFile = true;
					break;
				case 2:
				case 4:
					// An extended address record must carry exactly two data bytes.
					if (bytes[0] != 2)
						return lineNumber;
					// Type 2 is a segment base shifted 4 bits, type 4 a linear upper half shifted
					// 16: data 12 34 gives 0x12340 for type 2 and 0x12340000 for type 4.
					upperAddress = (uint) ((bytes[4] << 8) | bytes[5]) << ((bytes[3] == 2) ? 4 : 16);
					break;
				// Start address records add nothing to the image and are passed over.
				case 3:
				case 5:
					break;
				// Any other record type fails its line.
				default:
					return lineNumber;
			}
		}
		// Without an end-of-file record the line after the last one is reported: a 10-line file
		// gives 11 and an empty file gives 1.
		return endOfFile ? 0 : lineNumber + 1;
	}

	//	asks first for each of the three
	private void QCOM_ResetAll()
	{
		string functionName = "QCOM_ResetAll";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		// Modules, then transducers, then software; declining one does not stop the next.
		QCOM_ResetAllModules();
		QCOM_ResetAllTransducers();
		QCOM_ResetAllSoftware();
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	a reset module is back in application mode
	private void QCOM_ResetAllModules()
	{
		string functionName = "QCOM_ResetAllModules";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		// The reset runs only when QCOM_QueryStopSampling returns false and the user answers yes.
		if ((QCOM_QueryStopSampling("The QCOM modules cannot be reset while transducers are being sampled.") == false) &&
			QCOM_PromptYesNoModal("Reset Modules", String.Empty, String.Empty, "Reset all QCOM modules ?"))
		{
			// The wait cursor stays up until every unit below is marked as out of boot loader
			// mode.
			Cursor = Cursors.WaitCursor;
			QCOM_HomeUpdateStatusLine("Resetting all the QCOM modules");
			QCOM_ResetSystem();
			for (uint unitNumber = 0; unitNumber < Module1.QCOM_CurrentNumberOfUnits; unitNumber++)
			{
				if (QCOM_UnitInfoArray[unitNumber] != null)
				{
					// Only the boot loader bit and the button text change for each known unit.
					QCOM_UnitInfoArray[unitNumber].flags &= ~0x00200000u;
					miscBootLoaderButtonArray[unitNumber].Text = "Enter Boot Loader Mode";
				}
			}
			QCOM_HomeUpdateStatusLine("All QCOM modules reset");
			Cursor = Cursors.Default;
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	the settings go back to those the program starts with (the modal messages and experiments off, the sounds on,
	//	the config file saved on exit), the persistent flags staying set
	private void QCOM_ResetAllSoftware()
	{
		string functionName = "QCOM_ResetAllSoftware";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		if ((QCOM_QueryStopSampling("The QCOM software cannot be reset while transducers are being sampled.") == false) &&
			QCOM_PromptYesNoModal("Reset Software", String.Empty, String.Empty, "Reset all QCOM software ?"))
		{
			// The form itself is passed as sender.
			QCOM_ExpertResetAllMessagesButtonClicked(this, EventArgs.Empty);
			Module1.QCOM_ExperimentsEnabled = Module1.QCOM_HaltOperationsOnErrors = false;
			Module1.QCOM_SendEmailErrorMessagesEnabled = Module1.QCOM_SendTextErrorMessagesEnabled = false;
			// Clears bits 0x0C001000, sets 0x00001000, then ORs in the persistent word, which can
			// set any of them again: flags 0x0C001234 with persistent flags 0 become 0x00001234.
			QCOM_GeneralInfo.flags = (QCOM_GeneralInfo.flags & ~0x0C001000u) | 0x00001000 | QCOM_GeneralInfo.persistentFlags;
			// The test flags keep only the QCOM_STATE_TEST_FLAGS bits, then gain the persistent
			// test flags.
			QCOM_GeneralInfo.testFlags = (QCOM_GeneralInfo.testFlags & QCOM_STATE_TEST_FLAGS) | QCOM_GeneralInfo.persistentTestFlags;
			// The global objects and the checks are refreshed to match the new flags.
			QCOM_UpdateGlobalObjectsPerFlags();
			QCOM_MiscUpdateChecks();
			QCOM_HomeUpdateStatusLine("All QCOM software reset");
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	the transducer starts again: its memory locked and its settings back to their starting values
	private void QCOM_ResetTransducer(UnitInfo unit)
	{
		string functionName = "QCOM_ResetTransducer";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// The reset is sent only when the power query returns true; success shows only on the
			// status line.
			if (QCOM_QueryEnableTransducerPower(unit))
			{
				uint status = Module1.QD_ResetTransducer(unit.unitHandle);
				if (status == 0)
					QCOM_HomeUpdateStatusLine(String.Format("Transducer {0} reset", unit.transducerSerialNumber));
				else
					QCOM_ErrorAlert(functionName, unit, status, 0x107, "QD_ResetTransducer failed");
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	/// <summary>
	/// Mode 0 returns the module to its application firmware.
	/// </summary>
	private void QCOM_SwitchFromBootLoaderMode(UnitInfo unit)
	{
		QCOM_MiscSetFirmwareMode(unit, 0, "QCOM_SwitchFromBootLoaderMode");
	}

	/// <summary>
	/// Mode 1 puts the module in its boot loader.
	/// </summary>
	private void QCOM_SwitchToBootLoaderMode(UnitInfo unit)
	{
		QCOM_MiscSetFirmwareMode(unit, 1, "QCOM_SwitchToBootLoaderMode");
	}

	/// <summary>
	/// Asks for the opposite of the cached power bit 0x80000000, then reads the state back, so the
	/// bit and the button follow the module even when the set fails.
	/// </summary>
	private void QCOM_ToggleTransducerPowerState(UnitInfo unit)
	{
		string functionName = "QCOM_ToggleTransducerPowerState";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			uint status = Module1.QD_SetTransducerPowerState(unit.unitHandle, ((unit.flags & 0x80000000) != 0) ? 0u : 1u);
			if (status != 0)
				QCOM_ErrorAlert(functionName, unit, status, 0x107, "QD_SetTransducerPowerState failed");
			QCOM_GetTransducerPowerState(unit);
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    Power to transducer {0} is {1}", unit.transducerSerialNumber, ((unit.flags & 0x80000000) != 0) ? "on" : "off");
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	asks for the firmware hex file, then updates the module from it
	private void QCOM_UpdateModuleFirmware(UnitInfo unit)
	{
		string functionName = "QCOM_UpdateModuleFirmware";

		if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
			// An update needs the sampling query to return false and a chosen file; cancelling the
			// dialog ends without a message.
			if (QCOM_QueryStopSampling("The module firmware cannot be updated while transducers are being sampled.") == false)
			{
				string hexFilePath = QCOM_MiscPromptForHexFile(String.Format("Select the firmware hex file for module {0}", unit.moduleSerialNumber));
				if (hexFilePath != null)
					QCOM_UpdateModuleFirmwareFromHexFile(unit, hexFilePath);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer", functionName);
		}
	}

	//	writes the image of a hex file, from its lowest address to its highest (gaps 0xFF), into the module in boot loader
	//	mode, then shows the firmware the module reports
	private uint QCOM_UpdateModuleFirmwareFromHexFile(UnitInfo unit, string hexFilePath)
	{
		string functionName = "QCOM_UpdateModuleFirmwareFromHexFile";
		SortedDictionary<uint, byte> image = new SortedDictionary<uint, byte>();
		// status starts at 1, so a refused file returns nonzero without any library call.
		uint checksumErrors, status = 1;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
		// The corrected text is not needed here and goes into a builder that is then dropped.
		uint wrongLine = QCOM_ReadHexFile(hexFilePath, image, new StringBuilder(), out checksumErrors);
		// Any wrong line, any wrong checksum or no data bytes refuses the file; the empty test
		// also keeps addresses[0] below from reading an empty array.
		if ((wrongLine != 0) || (checksumErrors != 0) || (image.Count == 0))
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "Hex file {0}\nis not valid ({1:D} wrong line, {2:D} wrong checksums, {3:D} data bytes)", hexFilePath, wrongLine, checksumErrors, image.Count);
		}
		else
		{
			uint[] addresses = new uint[image.Count];
			image.Keys.CopyTo(addresses, 0);
			uint firstAddress = addresses[0];
			// The image spans the lowest to the highest address inclusive: bytes at 0x100 to 0x1FF
			// and at 0x300 give 0x201 bytes.
			byte[] firmware = new byte[addresses[image.Count - 1] - firstAddress + 1];
			for (int firmwareIndex = 0; firmwareIndex < firmware.Length; firmwareIndex++)
				firmware[firmwareIndex] = 0xFF;
			foreach (KeyValuePair<uint, byte> entry in image)
				firmware[entry.Key - firstAddress] = entry.Value;
			QCOM_HomeUpdateStatusLine(String.Format("Updating the firmware of module {0}", unit.moduleSerialNumber));
			// Switches to the boot loader before the write and back after it, whatever the write's
			// status; each switch raises its own alert on failure.
			QCOM_SwitchToBootLoaderMode(unit);
			status = Module1.QD_WriteFirmwareImage(unit.unitHandle, firmware);
			QCOM_SwitchFromBootLoaderMode(unit);
			if (status != 0)
				QCOM_ErrorAlert(functionName, unit, status, 0x103, "QD_WriteFirmwareImage failed");
			// The firmware ID is read back, so the displays and the result text show what the
			// module now reports.
			QCOM_MiscReadFirmwareID(unit);
			QCOM_UpdateFirmwareDisplays(unit);
			string result = String.Format("Module {0} firmware {1}", unit.moduleSerialNumber, (status == 0) ? "updated to " + unit.firmwareString : "not updated");
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "    {0}", result);
			QCOM_HomeUpdateStatusLine(result);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded, returning 0x{1:X8}", functionName, status);
		return status;
	}

	/// <summary>
	/// Validating handler of the experiment number box: any whole number is taken as the current
	/// experiment number.
	/// </summary>
	private void QCOM_ValidateExperimentNumberValue(object sender, CancelEventArgs evt)
	{
		string functionName = "QCOM_ValidateExperimentNumberValue";
		uint experimentNumber;

		if (QCOM_ParseAndConvertStringToUnsigned(expertExperimentNumberBox.Text, &experimentNumber))
		{
			Module1.QCOM_CurrentExperimentNumber = experimentNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : Experiment number set to {1:D}", functionName, experimentNumber);
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "The experiment number must be a whole number");
			// Bad text is replaced by the current number, and Cancel keeps the focus in the box.
			expertExperimentNumberBox.Text = String.Format("{0:D}", Module1.QCOM_CurrentExperimentNumber);
			evt.Cancel = true;
		}
	}

	/// <summary>
	/// Validating handler of the program interval box, which sets the poller timer's interval.
	/// </summary>
	private void QCOM_ValidateProgramIntervalValue(object sender, CancelEventArgs evt)
	{
		string functionName = "QCOM_ValidateProgramIntervalValue";
		uint programInterval;

		// Accepts 500 through 10000 ms inclusive, a range that fits the int cast.
		if (QCOM_ParseAndConvertStringToUnsigned(expertProgramIntervalBox.Text, &programInterval) && (programInterval >= 500) && (programInterval <= 10000))
		{
			programTimer.Interval = (int) programInterval;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : Program interval set to {1:D} ms", functionName, programInterval);
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "Valid values are {0:D} through {1:D}, inclusive", 500, 10000);
			// Bad text is replaced by the timer's current interval, and Cancel keeps the focus in
			// the box.
			expertProgramIntervalBox.Text = String.Format("{0:D}", programTimer.Interval);
			evt.Cancel = true;
		}
	}

	//	the program poller: detects a change in the modules attached, at the program interval
	private void QCOM_ProgramTimerElapsed(object sender, EventArgs evt)
	{
		// The attached count is capped at QCOM_MAX_UNIT_NUM before it is compared with the known
		// count.
		uint numberOfModules = Math.Min(Module1.QD_GetNumberOfModules(), QCOM_MAX_UNIT_NUM);

		// Only reports the change and rescans nothing; it logs and updates the status line on
		// every tick while the counts differ, so 3 attached with 2 known logs "3 modules attached,
		// 2 known".
		if (numberOfModules != Module1.QCOM_CurrentNumberOfUnits)
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
				"Program poller : {0:D} module{1} attached, {2:D} known", numberOfModules, (numberOfModules == 1) ? "" : "s", Module1.QCOM_CurrentNumberOfUnits);
			QCOM_UpdateStatusLine(String.Format("The number of QCOM modules attached changed to {0:D}; rescan the QCOM devices", numberOfModules));
		}
	}
}
