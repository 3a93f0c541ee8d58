using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: coefficient data
public unsafe partial class QCOM_GUIClass : Form
{
	private unsafe string QCOM_BuildCoefficientDataLine(sbyte *conversionStrings, uint lineNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_CheckForTransducerCoefficientData(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ConvertNativeCoefficientFileSet()
	{
		throw new NotImplementedException();
	}

	private void QCOM_DisplayRawCoefficientData(UnitInfo unit, uint fromModule)
	{
		throw new NotImplementedException();
	}

	private void QCOM_DisplayTCCheck(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_EraseCoefficientDataFromDevice(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_ExportCoefficientDataToFile(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientModuleClearSlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientModuleCopyToTransducer(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientModuleLoadSlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientModuleVerifySlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientTransducerClearSlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientTransducerCopyToModule(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientTransducerLoadSlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_MultipleCoefficientTransducerVerifySlot(UnitInfo unit, byte slotNumber)
	{
		throw new NotImplementedException();
	}

	private void QCOM_PromptForDownloadCoefficientFiles()
	{
		throw new NotImplementedException();
	}

	private void QCOM_PromptForImportCoefficientDataFromFile(UnitInfo unit)
	{
		throw new NotImplementedException();
	}

	private void QCOM_PromptForRetrieveCoefficientFileParameters()
	{
		throw new NotImplementedException();
	}

	private uint QCOM_RetrieveCoefficientFileParameters(string coefficientFilePath, string[] parameterArray)
	{
		throw new NotImplementedException();
	}

	private float QCOM_ReverseFloatValue(float value)
	{
		throw new NotImplementedException();
	}

	private uint QCOM_ReverseIntegerValue(uint value)
	{
		throw new NotImplementedException();
	}

	private void QCOM_SetUpUnitMultipleCoefficientWindow(UnitInfo unit)
	{
		uint		unitNumber;
		uint		slotNumber;
		uint		numberOfSlots = 8;		// coefficient data slots shown for the module and for the transducer
		int			side;
		int			buttonIndex;
		Form		multipleWindow;
		GroupBox	slotGroupBox;
		GroupBox	moduleGroupBox = null;
		Label		slotLabel;
		Label		serialNumberLabel;
		Label		headerLabel;
		Button		slotButton;
		Button		closeWindowButton;
		ToolTip		multipleToolTip;
		string		deviceString;
		string		functionName = "QCOM_SetUpUnitMultipleCoefficientWindow";
		string[]	buttonTexts = { "Update", "Verify", "Clear", "Copy" };
		string[]	buttonTitles = { "Update Slot", "Verify Slot", "Clear Slot", "Copy Slot" };
		EventHandler[][]	buttonHandlers =
		{
			new EventHandler[] { QCOM_MultipleCoefficientModuleUpdateButtonClicked, QCOM_MultipleCoefficientModuleVerifyButtonClicked,
				QCOM_MultipleCoefficientModuleClearButtonClicked, QCOM_MultipleCoefficientModuleCopyButtonClicked },
			new EventHandler[] { QCOM_MultipleCoefficientTransducerUpdateButtonClicked, QCOM_MultipleCoefficientTransducerVerifyButtonClicked,
				QCOM_MultipleCoefficientTransducerClearButtonClicked, QCOM_MultipleCoefficientTransducerCopyButtonClicked }
		};

		if (unit != null)
		{
			unitNumber = unit.unitNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0}({1:D}) called", functionName, unitNumber);

			if (multipleModuleCopyButtonArray == null)
				multipleModuleCopyButtonArray = new Button[(int)QCOM_DLL.QCOM_XDiagramCount][];
			multipleModuleCopyButtonArray[unitNumber] = new Button[numberOfSlots];
			multipleSerialNumberModuleLabelArray[unitNumber] = new Label[numberOfSlots];
			multipleSerialNumberTransducerLabelArray[unitNumber] = new Label[numberOfSlots];

			multipleWindow = new Form();
			multipleWindow.SuspendLayout();
			multipleWindow.Tag = unitNumber;
			multipleWindow.Text = "Multiple Coefficient Storage Management for Module " + unit.moduleSerialNumber;
			multipleWindow.MaximizeBox = false;
			multipleWindow.HelpButton = false;
			multipleWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
			multipleWindow.Icon = QCOM_SoftwareIcon;
			multipleWindow.BackgroundImage = whiteSandBackground;
			multipleWindow.Size = new Size(900, 148 + (int)numberOfSlots * 29);
			multipleCoefficientDataWindowArray[unitNumber] = multipleWindow;

			//	one group of slots for the module (side 0), one for its transducer (side 1)
			for (side = 0; side < 2; side++)
			{
				deviceString = (side == 0) ? "module " + unit.moduleSerialNumber : "the transducer on module " + unit.moduleSerialNumber;
				slotGroupBox = new GroupBox();
				slotGroupBox.Text = (side == 0) ? "Module Coefficient Data Slots" : "Transducer Coefficient Data Slots";
				slotGroupBox.Location = (side == 0) ? new Point(10, 10) : new Point(moduleGroupBox.Right + 10, moduleGroupBox.Top);
				slotGroupBox.Size = new Size(430, 40 + (int)numberOfSlots * 29);
				slotGroupBox.ForeColor = Color.Black;
				slotGroupBox.BackColor = Color.Transparent;
				multipleWindow.Controls.Add(slotGroupBox);
				if (side == 0)
					moduleGroupBox = slotGroupBox;

				headerLabel = new Label();
				headerLabel.Text = "Slot";
				headerLabel.Location = new Point(10, 18);
				headerLabel.Size = new Size(36, 14);
				headerLabel.BackColor = Color.Transparent;
				headerLabel.TextAlign = ContentAlignment.MiddleCenter;
				slotGroupBox.Controls.Add(headerLabel);

				headerLabel = new Label();
				headerLabel.Text = "Transducer S/N";
				headerLabel.Location = new Point(50, 18);
				headerLabel.Size = new Size(100, 14);
				headerLabel.BackColor = Color.Transparent;
				headerLabel.TextAlign = ContentAlignment.MiddleCenter;
				slotGroupBox.Controls.Add(headerLabel);

				for (slotNumber = 0; slotNumber < numberOfSlots; slotNumber++)
				{
					slotLabel = new Label();
					slotLabel.Text = slotNumber.ToString();
					slotLabel.Location = new Point(10, 36 + (int)slotNumber * 29);
					slotLabel.Size = new Size(36, 25);
					slotLabel.BackColor = Color.Transparent;
					slotLabel.TextAlign = ContentAlignment.MiddleCenter;
					slotGroupBox.Controls.Add(slotLabel);

					//	shows the serial number of the transducer whose coefficient data the slot holds
					serialNumberLabel = new Label();
					serialNumberLabel.Location = new Point(slotLabel.Right + 4, slotLabel.Top);
					serialNumberLabel.Size = new Size(100, 25);
					serialNumberLabel.BackColor = Color.Transparent;
					serialNumberLabel.TextAlign = ContentAlignment.MiddleCenter;
					slotGroupBox.Controls.Add(serialNumberLabel);
					if (side == 0)
						multipleSerialNumberModuleLabelArray[unitNumber][slotNumber] = serialNumberLabel;
					else
						multipleSerialNumberTransducerLabelArray[unitNumber][slotNumber] = serialNumberLabel;

					multipleToolTip = new ToolTip();
					multipleToolTip.ShowAlways = true;
					multipleToolTip.AutoPopDelay = 10000;
					multipleToolTip.ToolTipTitle = "Coefficient Data Slot " + slotNumber;
					multipleToolTip.SetToolTip(serialNumberLabel, "Displays the serial number of the transducer whose" + Environment.NewLine
						+ "coefficient data is stored in slot " + slotNumber + " of " + deviceString);

					for (buttonIndex = 0; buttonIndex < 4; buttonIndex++)
					{
						slotButton = new Button();
						slotButton.Text = buttonTexts[buttonIndex];
						slotButton.Location = new Point(serialNumberLabel.Right + 6 + buttonIndex * 66, slotLabel.Top);
						slotButton.Size = new Size(62, 25);
						if (slotButton != null)
						{
							slotButton.Tag = unitNumber | (slotNumber << 8);
							slotButton.BackgroundImage = sandBackground;
							slotButton.BackColor = Color.Transparent;
							slotButton.Cursor = Cursors.Hand;
						}
						slotButton.Click += buttonHandlers[side][buttonIndex];
						slotGroupBox.Controls.Add(slotButton);
						if ((side == 0) && (buttonIndex == 3))
							multipleModuleCopyButtonArray[unitNumber][slotNumber] = slotButton;

						multipleToolTip = new ToolTip();
						multipleToolTip.ShowAlways = true;
						multipleToolTip.AutoPopDelay = 10000;
						multipleToolTip.ToolTipTitle = buttonTitles[buttonIndex] + " " + slotNumber;
						switch (buttonIndex)
						{
							case 0:
								multipleToolTip.SetToolTip(slotButton, "Loads coefficient data into" + Environment.NewLine
									+ "slot " + slotNumber + " of " + deviceString);
								break;
							case 1:
								multipleToolTip.SetToolTip(slotButton, "Verifies the coefficient data stored in" + Environment.NewLine
									+ "slot " + slotNumber + " of " + deviceString);
								break;
							case 2:
								multipleToolTip.SetToolTip(slotButton, "Clears the coefficient data stored in" + Environment.NewLine
									+ "slot " + slotNumber + " of " + deviceString);
								break;
							default:
								multipleToolTip.SetToolTip(slotButton, "Copies the coefficient data stored in slot " + slotNumber + " of" + Environment.NewLine
									+ deviceString + ((side == 0) ? " to its transducer" : " to the module"));
								break;
						}
					}
				}
			}

			closeWindowButton = new Button();
			closeWindowButton.Text = "Close";
			closeWindowButton.Location = new Point(multipleWindow.Right - 100, multipleWindow.Bottom - 70);
			closeWindowButton.Size = new Size(75, 25);
			closeWindowButton.DialogResult = DialogResult.OK;
			if (closeWindowButton != null)
			{
				closeWindowButton.Tag = unitNumber;
				closeWindowButton.BackgroundImage = sandBackground;
				closeWindowButton.BackColor = Color.Transparent;
				closeWindowButton.Cursor = Cursors.Hand;
			}
			closeWindowButton.Click += new EventHandler(QCOM_MultipleCoefficientCloseWindow);
			multipleWindow.Controls.Add(closeWindowButton);

			multipleToolTip = new ToolTip();
			multipleToolTip.ShowAlways = true;
			multipleToolTip.AutoPopDelay = 10000;
			multipleToolTip.ToolTipTitle = "Close Window";
			multipleToolTip.SetToolTip(closeWindowButton, "Closes the multiple coefficient storage" + Environment.NewLine
				+ "management window for module " + unit.moduleSerialNumber);

			multipleWindow.FormClosing += new FormClosingEventHandler(QCOM_MultipleCoefficientClosingWindow);
			multipleWindow.AcceptButton = closeWindowButton;
			multipleWindow.CancelButton = closeWindowButton;
			multipleWindow.ResumeLayout();

			//	keep the window hidden until the Expert tab's Manage button presents it
			multipleWindow.Hide();
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded", functionName);
	}

	private void QCOM_UpdateMultipleCoefficientWindow(UnitInfo unit)
	{
		throw new NotImplementedException();
	}
}
