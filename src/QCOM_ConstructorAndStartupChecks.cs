using System;
using System.Drawing;
using System.IO.Ports;
using System.Media;
using System.Text;
using System.Windows.Forms;
 
public partial class QCOM_GUIClass : System.Windows.Forms.Form
{
	/// <summary>
	/// Adding a handler to AppDomain.UnhandledException needs ControlAppDomain permission, so the
	/// demand is checked before the constructor body runs.
	/// </summary>
	[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, ControlAppDomain=true)]
	public QCOM_GUIClass ()
	{
		bool success = false;  // Different from false when successfully generated
		// If QCOM_Start throws, the finally block disposes the half-built form and the exception
		// still propagates to the caller.
		try
		{
			// The handlers are attached before QCOM_Start so that an exception, a shutdown or a
			// suspend during a long initialization is still handled.
			System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(QCOM_DefaultExceptionHandler);
			Microsoft.Win32.SystemEvents.SessionEnded += new Microsoft.Win32.SessionEndedEventHandler(QCOM_ComputerShuttingDown);
			Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(QCOM_ComputerGoingToHibernation);
			QCOM_Start();
			success = true;
		}
		finally
		{
			if ( !success )  base.Dispose(true);
		}
	}

	// ===========================================================================
	//       QCOM_Start
	// ===========================================================================

	void QCOM_Start ()
	{
		const string QCOM_MethodName="QCOM_Start";
		uint initializeQCOMReturnValue;
		bool recordingEvents;

		// Zero means success; any other value is passed unchanged to Environment.Exit below as the
		// process exit code.
		initializeQCOMReturnValue=QCOM_InitializeQCOM();
		if( initializeQCOMReturnValue==0 )
		{  // Initialization of QCOM succeeded
			// In command-line mode the process exits here, so the constructor never returns and
			// the form is never shown.
			if( Module1.QCOM_CommandLineOnly )
			{  // Only perform command-line tasks, without opening the GUI
				QCOM_PerformCommandLineTasks();
				QCOM_Finalize(QCOM_MethodName+" concluded");
				Environment.Exit(0);
			}
			else
			{  // Perform normal tasks, including opening the GUI
				recordingEvents=Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||
						Module1.QCOM_EventLogDetailedEnabled||Module1.QCOM_EventLogTestEnabled;
				QCOM_RecordEvent(recordingEvents,"Begin GUI initialization");
				QCOM_ConstructAndPresentUserInterface();
				// The log flags are read again, so any change to them made while the interface was
				// built applies to the closing entry.
				recordingEvents=Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||
						Module1.QCOM_EventLogDetailedEnabled||Module1.QCOM_EventLogTestEnabled;
				QCOM_RecordEvent(recordingEvents,"End GUI initialization");
			}
		}
		else
		{  // Initialization of QCOM failed hard--terminate QCOM.exe with an error code
			Environment.Exit((int)initializeQCOMReturnValue);
		}
	}

	// ===========================================================================
	//       QCOM_AboutHelp
	// ===========================================================================

	void QCOM_AboutHelp ()
	{
		const string QCOM_MethodName="QCOM_AboutHelp";
		const uint helpWindowVertP=10,helpWindowVertL=36,helpWindowVertLnk=62,helpWindowVertL2=114,helpWindowVertL3=140;
		const uint helpWindowHorzP=300,helpWindowHorzL=280,helpWindowHorzL2=304,helpWindowHorzL3=254;
		const uint helpWindowHorz=150,helpWindowHorzDH=12,helpWindowVert=18;
		const uint helpWindowButtonWidth=60,helpWindowButtonHeight=25;
		const uint helpWindowButtonExtra=80,helpWindowLogoExtra=110;
		const ushort helpWindowWidth=440,helpWindowHeight=210;
		Button helpCloseButton;
		Label softwareLogoLabel;
		Image softwareLogo;
		string helpString;
		bool recordingEvents;

		recordingEvents=Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||
				Module1.QCOM_EventLogDetailedEnabled||Module1.QCOM_EventLogTestEnabled;
		QCOM_RecordEvent(recordingEvents,QCOM_MethodName+" called",QCOM_MethodName);
		aboutHelpWindow=new Form();
		aboutHelpWindow.Icon=QCOM_SoftwareIcon;
		aboutHelpWindow.BackgroundImage=whiteSandBackground;
		aboutHelpWindow.Text="About QCOM";
		aboutHelpWindow.FormBorderStyle=FormBorderStyle.Fixed3D;
		aboutHelpWindow.StartPosition=FormStartPosition.CenterScreen;
		aboutHelpWindow.MaximizeBox=false;
		aboutHelpWindow.HelpButton=false;
		// Build and display the body of the help message
		helpString=String.Format("QCOM, Version {0} - {1:D}","1.0.7.4",
				Module1.QCOM_BuildNumber);
		QCOM_DisplayHelpTextLine(aboutHelpWindow,helpString,helpWindowVertP,helpWindowHorzP);
		helpString="Copyright © 2014 Lorvarix, Inc.";
		QCOM_DisplayHelpTextLine(aboutHelpWindow,helpString,helpWindowVertL,helpWindowHorzL);
		helpString="Visit us at www.lorvarix.example";
		QCOM_DisplayHelpLink(aboutHelpWindow,helpString,helpWindowVertLnk,helpWindowHorz,
				helpWindowHorzDH,helpWindowVert);
		helpString="Transducer information communication";
		QCOM_DisplayHelpTextLine(aboutHelpWindow,helpString,helpWindowVertL2,helpWindowHorzL2);
		helpString="software for QCOM modules";
		QCOM_DisplayHelpTextLine(aboutHelpWindow,helpString,helpWindowVertL3,helpWindowHorzL3);
		// Set the overall size of the help window
		aboutHelpWindow.Size=new Size(helpWindowWidth,helpWindowHeight);
		// Create, position, and color the separate OK button
		helpCloseButton=new Button();
		helpCloseButton.Text="OK";
		// This uses aboutHelpWindow.Width, so the form size must be set first. With a width of 440
		// the button lands at x = 440 - 80 = 360, and the logo below at x = 440 - 110 = 330.
		helpCloseButton.Location=new Point(aboutHelpWindow.Width-(int)helpWindowButtonExtra,140);
		helpCloseButton.Size=new Size((int)helpWindowButtonWidth,(int)helpWindowButtonHeight);
		if ( helpCloseButton!=null )
		{
			helpCloseButton.BackgroundImage=sandBackground;
			helpCloseButton.BackColor=Color.Transparent;
			helpCloseButton.Cursor=Cursors.Hand;
		}
		helpCloseButton.Click+=new EventHandler(QCOM_HelpCloseWindow);
		aboutHelpWindow.Controls.Add(helpCloseButton);
		// Using the same button as both AcceptButton and CancelButton lets either Enter or Esc
		// close the window.
		aboutHelpWindow.AcceptButton=helpCloseButton;
		aboutHelpWindow.CancelButton=helpCloseButton;
		// Create, position, size, and color the software logo, setting it to be a link to the home page
		softwareLogoLabel=new Label();
		// Image.FromFile throws if QCOM.png is missing from the startup folder. It keeps the file
		// open until the image is disposed after the dialog.
		softwareLogo=Image.FromFile(Application.StartupPath+"/QCOM.png");
		softwareLogoLabel.Image=softwareLogo;
		softwareLogoLabel.Location=new Point(aboutHelpWindow.Width-(int)helpWindowLogoExtra,10);
		softwareLogoLabel.Size=new Size(softwareLogo.Width,softwareLogo.Height);
		if ( softwareLogoLabel!=null )
		{
			softwareLogoLabel.BackColor=Color.Transparent;
			softwareLogoLabel.Cursor=Cursors.Hand;
		}
		softwareLogoLabel.Click+=new EventHandler(QCOM_ToolStripOnlineHelpDropDownClicked);
		softwareLogoLabel.MouseEnter+=new EventHandler(QCOM_HelpAboutSoftwareLogoMouseEntered);
		softwareLogoLabel.MouseLeave+=new EventHandler(QCOM_AnyObjectMouseExited);
		aboutHelpWindow.Controls.Add(softwareLogoLabel);
		// Display the window (returns when the window closes)
		aboutHelpWindow.ShowDialog();
		softwareLogo.Dispose();
		// A form shown with ShowDialog is hidden, not disposed, when it closes, so it is disposed
		// explicitly here.
		aboutHelpWindow.Dispose();
		recordingEvents=Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||
				Module1.QCOM_EventLogDetailedEnabled||Module1.QCOM_EventLogTestEnabled;
		QCOM_RecordEvent(recordingEvents,QCOM_MethodName+" concluded",QCOM_MethodName);
	}

	// ===========================================================================
	//       QCOM_AffirmStartupConditions
	// ===========================================================================

	void QCOM_AffirmStartupConditions ()
	{
		const string QCOM_MethodName="QCOM_AffirmStartupConditions";
		uint i;
		string moduleSerialNumber,messageString;
		UnitInfo unit;
		bool messagesEnabled;

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled,
				QCOM_MethodName+" called",QCOM_MethodName);
		messagesEnabled=Module1.QCOM_BasicMessagesEnabled||Module1.QCOM_VerboseMessagesEnabled||
				Module1.QCOM_DetailedMessagesEnabled;
		// The software version is checked once, before any unit is examined.
		QCOM_CheckForCurrentSoftwareVersion(messagesEnabled);
		for( i=0;i<Module1.QCOM_CurrentNumberOfUnits;i++ )
		{  // There are units to examine
			if( i<=QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[i]!=null && (QCOM_UnitInfoArray[i].flags&QCOM_UNIT_EXISTS)==QCOM_UNIT_EXISTS )
			{  // The unit number is valid
				unit=QCOM_UnitInfoArray[i];
				moduleSerialNumber=unit.moduleSerialNumber;
				// This runs for every existing unit before the transducer checks and may start a
				// firmware update from inside this loop.
				QCOM_CheckForCurrentFirmwareVersion(unit);
				if( unit!=null && (unit.flags&0x00000200)!=0 )
				{  // The QCOM module has been found
					QCOM_CheckForTransducerCoefficientData(unit);
					// All four bits of 0x80008009 must be set to skip the warning; if any one is
					// missing, the limited-access message is shown.
					if( (unit.flags&0x80008009)==0x80008009 )
					{  // Nothing to report for this unit
						continue;
					}
					if( (unit.flags&0x00000400)!=0 )
					{
						if( unit.transducerType==0 )
						{
							messageString=String.Format("The software has limited access to the transducer attached\n"+
									"to module {0}, rendering some services and utilities unavailable",
									moduleSerialNumber);
						}
						else
						{
							messageString=String.Format("The software has limited access to transducer {0},\n"+
									"rendering some services and utilities unavailable to module {1}",
									unit.transducerSerialNumber,moduleSerialNumber);
						}
					}
					else
					{
						messageString=String.Format("The software has limited access to the transducer attached to\n"+
								"module {0}, rendering some services and utilities unavailable",
								moduleSerialNumber);
					}
					QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||
							Module1.QCOM_EventLogDetailedEnabled||Module1.QCOM_EventLogTestEnabled,
							"!!! "+messageString);
					if( (QCOM_GeneralInfo.flags&0x00001000)!=0 )
					{  // An error sound is set to play
						errorSound.Play();
					}
					else
					{  // An error sound is not set to play
						// Stop halts any error sound this player is still playing from an earlier
						// warning.
						errorSound.Stop();
					}
					// The answer is ignored, and the prompt only pauses startup until the user
					// responds.
					QCOM_PromptYesNoModal("Warning",null,null,messageString);
					continue;
				}
				if( (QCOM_GeneralInfo.flags&0x00000200)!=0 )
				{
					continue;
				}
				if( unit!=null && (unit.flags&0x00000004)!=0 )
				{  // Specify the module by serial number
					messageString=String.Format("Unit {0:D} : No transducer is attached to module {1}",
							unit.unitNumber,moduleSerialNumber);
				}
				else
				{  // Do not specify the module by serial number
					messageString=String.Format("Unit {0:D} : No transducer is attached to the QCOM module",
							unit.unitNumber);
				}
				QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||
						Module1.QCOM_EventLogDetailedEnabled||Module1.QCOM_EventLogTestEnabled,
						"!!! "+messageString);
				if( (QCOM_GeneralInfo.flags&0x00001000)!=0 )
				{  // An error sound is set to play
					errorSound.Play();
				}
				else
				{  // An error sound is not set to play
					errorSound.Stop();
				}
				QCOM_PromptYesNoModal("Warning",null,null,messageString);
				continue;  // Evaluate the next unit--no more tests for this one now
			}
			// Every branch inside the test above ends in continue, so this line runs only when
			// index i fails the validity test.
			QCOM_RecordAndModalErrorEvent("{0}\nUnit number {1:D} should be valid,\nbut is not (number of units = {2:D})",
					QCOM_MethodName,i,Module1.QCOM_CurrentNumberOfUnits);
		}  // End check each possible unit
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled,
				QCOM_MethodName+" concluded",QCOM_MethodName);
	}

	// ===========================================================================
	//       QCOM_AnimateBlinker
	// ===========================================================================

	void QCOM_AnimateBlinker (object sender, System.EventArgs evt)
	{
		if( blinkerCurrentlyAnimating )
		{  // Blinking
			// This is called on each tick, and when no animation is running it does nothing.
			// Invalidate queues a repaint, which draws the frame that UpdateFrames selects.
			this.Invalidate();
			ImageAnimator.UpdateFrames();
		}
	}

	// ===========================================================================
	//       QCOM_AnyObjectMouseExited
	// ===========================================================================

	void QCOM_AnyObjectMouseExited (object sender, System.EventArgs evt)
	{
		QCOM_UpdateStatusLine("QCOM Ready");
	}

	// ===========================================================================
	//       QCOM_BuildDoubleDisplayCaptionString
	// ===========================================================================

	void QCOM_BuildDoubleDisplayCaptionString (string captionToAdd, double value, int precision, int prependSpaces,
			int appendSpaces, StringBuilder captionBuilder)
	{
		int captionWidth;
		string spacesString;
		// The value is formatted with a fixed number of decimals; for example, precision 3 and
		// value 2.5 give "2.500".
		string valueString=String.Format("{0:F"+precision+"}",value);

		// Calculate the string of spaces to append so the column is wide enough to handle the largest arrangement of this number
		if( precision==0 )
		{  // No decimal places are displayed
			// With zero precision, the padding passed by the caller is replaced by exactly one
			// space on each side.
			appendSpaces=1;
			prependSpaces=1;
		}
		captionWidth=(int)QCOM_StringWidth(valueString);
		if( captionWidth>(int)QCOM_StringWidth(captionToAdd) )
		{  // The value string has more width than the caption
			// Each pass adds one space on each side of the caption. The loop ends only if
			// QCOM_StringWidth grows as spaces are added.
			do
			{
				spacesString=" ";
				captionToAdd=spacesString+captionToAdd+spacesString;
			} while( captionWidth>(int)QCOM_StringWidth(captionToAdd) );
		}
		captionBuilder.Append(' ',prependSpaces);
		captionBuilder.Append(captionToAdd);
		captionBuilder.Append(' ',appendSpaces);
	}

	// ===========================================================================
	//       QCOM_BuildIntegerDisplayCaptionString
	// ===========================================================================

	void QCOM_BuildIntegerDisplayCaptionString (string captionToAdd, int value, bool displayInHex, int prependSpaces,
			int appendSpaces, StringBuilder captionBuilder)
	{
		int captionWidth;
		string spacesString;
		string valueString;

		// Calculate the string of spaces to append so the column is wide enough to handle the largest arrangement of this number
		if( displayInHex )
		{
			// A negative value prints in two's complement, for example -1 gives "0xFFFFFFFF"; 255
			// gives "0xFF".
			valueString=String.Format("0x{0:X}",value);
		}
		else
		{
			valueString=String.Format("{0:D}",value);
		}
		captionWidth=(int)QCOM_StringWidth(captionToAdd);
		if( (int)QCOM_StringWidth(valueString)>captionWidth )
		{  // The value string has more width than the caption
			do
			{
				spacesString=" ";
				captionToAdd=spacesString+captionToAdd+spacesString;
			} while( (int)QCOM_StringWidth(valueString)>(int)QCOM_StringWidth(captionToAdd) );
		}
		// Unlike the double version, the caller's padding is always kept here.
		captionBuilder.Append(' ',prependSpaces);
		captionBuilder.Append(captionToAdd);
		captionBuilder.Append(' ',appendSpaces);
	}

	// ===========================================================================
	//       QCOM_CheckAllTransducerCoefficientData
	// ===========================================================================

	void QCOM_CheckAllTransducerCoefficientData ()
	{
		foreach( UnitInfo unit in QCOM_UnitInfoArray )
		{  // Check each transducer on each unit
			// Null entries and unit numbers at or above QCOM_MAX_UNIT_NUM are skipped. The exists
			// flag is not tested here.
			if( unit!=null && unit.unitNumber<QCOM_MAX_UNIT_NUM )
			{  // The unit structure is valid--check it
				QCOM_CheckForTransducerCoefficientData(unit);
			}
		}
	}

	// ===========================================================================
	//       QCOM_CheckForCurrentFirmwareVersion
	// ===========================================================================

	void QCOM_CheckForCurrentFirmwareVersion (UnitInfo unit)
	{
		const string QCOM_MethodName="QCOM_CheckForCurrentFirmwareVersion";
		string moduleSerialNumber;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
				Module1.QCOM_EventLogTestEnabled,QCOM_MethodName+" called",QCOM_MethodName);
		if( unit!=null && (unit.flags&QCOM_UNIT_EXISTS)==QCOM_UNIT_EXISTS )
		{  // The unit structure is valid
			moduleSerialNumber=unit.moduleSerialNumber;
			// Only modules with flag 0x40 are version-checked; all others skip the check silently.
			if( (unit.flags&0x00000040)!=0 )
			{  // The module type is STM32F4
				// Major and minor bytes combine as 256*major + minor. Version 1.1 gives 257 and is
				// prompted; 1.2 gives 258 and 2.0 gives 512, and both pass.
				if( 256*unit.firmwareID[2]+unit.firmwareID[3]<(256+2) )
				{  // The firmware is before version 1.2 (256+2)
					// A true return means the user chose "Now"; choosing "Later" leaves the old
					// firmware in place with no further prompt here.
					if( QCOM_PromptYesNoModal("Upgrade Module Firmware","Now","Later","Module {0} reports its firmware version is {1:D}.{2:D}\n"+
							"and should be upgraded to at least version {3:D}.{4:D}.\nIf you choose to upgrade later, some QCOM services\n"+
							"might not work correctly.  Upgrade now or later?",moduleSerialNumber,unit.firmwareID[2],unit.firmwareID[3],1,2) )
					{  // The user has chosen to upgrade now
						QCOM_UpdateModuleFirmware(unit);
					}
				}
				else
				{  // The installed firmware is up-to-date and does not need to be upgraded
					QCOM_RecordAndModalEventByFlags(Module1.QCOM_EventLogVerboseEnabled,Module1.QCOM_VerboseMessagesEnabled,
							QCOM_MethodName,"The installed firmware version in module {0}\n"+
							"is up-to-date (version {1:D}.{2:D})",moduleSerialNumber,
							unit.firmwareID[2],unit.firmwareID[3]);
				}
			}
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer",QCOM_MethodName);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
				Module1.QCOM_EventLogTestEnabled,QCOM_MethodName+" concluded",QCOM_MethodName);
	}

	// ===========================================================================
	//       QCOM_CleanUpTextBoxTextString
	// ===========================================================================

	string QCOM_CleanUpTextBoxTextString (string textBoxText)
	{
		// Environment.NewLine comes before "\n", so a CR-LF pair is removed whole instead of
		// leaving a stray carriage return.
		string[] removeStrings={Environment.NewLine," ","'","\n",",","=","|","~",
			"/","\\",";",":","!","#","$","%","^","&","*","\"","\t","(",")",
			"[","]","{","}","<",">","+","?","`"};

		// A null or empty string is returned unchanged and nothing is logged.
		if( textBoxText!=null && textBoxText.Length>0 )
		{  // Some text string exists in the given text field
			foreach( string entry in removeStrings )
			{  // Remove each undesired character
				// The Contains test only avoids a needless Replace; the result is the same without
				// it.
				if( textBoxText.Contains(entry) )
				{  // Text contains undesired character--remove character
					textBoxText=textBoxText.Replace(entry,"");  // Eliminate newlines and other characters which truncate the string
				}
			}
			// Spaces are already gone at this point, so Trim only strips other leading or trailing
			// whitespace.
			textBoxText=textBoxText.Trim();  // Eliminate leading and trailing whitespace
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled,
					"    Cleaned up text box text string: {0}",textBoxText);
		}  // A portion of the text string exists
		return textBoxText;
	}

	// ===========================================================================
	//       QCOM_ClearAllDataLogsButtonClicked
	// ===========================================================================

	void QCOM_ClearAllDataLogsButtonClicked (object sender, System.EventArgs evt)
	{
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
				Module1.QCOM_EventLogTestEnabled,"Clear All Data Logs button clicked");
		QCOM_ClearAllDataLogs();
	}

	// ===========================================================================
	//       QCOM_ClearDataLog
	// ===========================================================================

	void QCOM_ClearDataLog (UnitInfo unit)
	{
		const string QCOM_MethodName="QCOM_ClearDataLog";
		bool clearLog=true;

		if( unit!=null && (unit.flags&QCOM_UNIT_EXISTS)==QCOM_UNIT_EXISTS )
		{  // These parameters must be valid to operate on properly
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
					Module1.QCOM_EventLogTestEnabled,"{0}({1:D}) called",QCOM_MethodName,unit.unitNumber);
			// When general flag 0x80000000 is set, the log is cleared without asking to stop
			// logging or to save.
			if( (QCOM_GeneralInfo.flags&0x80000000)==0 )
			{  // Display a warning or message box if appropriate--ask for permission to clear the logs
				// A true return means the user chose to keep logging, which cancels the clear.
				if( (unit.dataLogFlags&0x00000002)!=0 && QCOM_QueryStopLogging(unit,
						"Data for transducer {0} is being logged",unit.transducerSerialNumber) )
				{  // Unit data log has started but not finished and the user has declined to stop logging
					clearLog=false;  // Destructively continuing would be unwise
				}
				else if( (unit.dataLogFlags&0x00000004)!=0 )
				{  // The unit's data log contains some data points
					QCOM_QuerySaveDataLog(unit);  // Save the unit's log data if the user wants it saved
				}
			}
			if( clearLog )
			{
				// Clear the specified unit's data log
				QCOM_LogUnitUpdateDataLog(unit,6);
				// If logging is still active after the clear, the log gets a new start stamp, so
				// entries that follow have a start marker.
				if( (unit.dataLogFlags&0x00000002)!=0 )
				{  // The unit's log had started
					QCOM_StampDataLogStarted(unit);
				}
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
					Module1.QCOM_EventLogTestEnabled,"{0} concluded",QCOM_MethodName);
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
					Module1.QCOM_EventLogTestEnabled,"!!! {0} called with an invalid unit pointer",QCOM_MethodName);
		}
	}

	// ===========================================================================
	//       QCOM_ClearTestResults
	// ===========================================================================

	void QCOM_ClearTestResults (UnitInfo unit)
	{
		const string QCOM_MethodName="QCOM_ClearTestResults";
		uint i;

		if( unit!=null && (unit.flags&QCOM_UNIT_EXISTS)==QCOM_UNIT_EXISTS )
		{  // The module is responding
			// The unit number indexes every testing control array below, so each array needs an
			// entry for it.
			i=unit.unitNumber;
			if( (QCOM_GeneralInfo.flags&0x80000000)==0 )
			{  // Display a warning or message box if appropriate--ask for permission to clear the test results and stop testing
				if( (unit.testFlags&0x00000002)!=0 && QCOM_QueryStopTesting("Module {0} is currently running tests",
						unit.moduleSerialNumber) )
				{  // Unit is in test state and the user has declined to stop testing
					// An early return leaves the results, the display and the log untouched.
					return;  // Destructively continuing would be unwise
				}
				if( (unit.testFlags&0x00000004)!=0 )
				{  // The unit has test results worth saving into a permanent file
					QCOM_QuerySaveTestResultsFile(unit);  // Save the unit's test results if the user wants them saved
				}
			}
			// Clear the current display of test results
			if( (unit.testFlags&0x00010000)!=0 )
			{
				testingPassCountLabelArray[i].Tag=i|0x00000100;  // Use this field as a tag field
				// With flag 0x20000 the loop label shows no total; otherwise it shows "Loop 1 / N"
				// using QCOM_TestLoopCount.
				if( (unit.testFlags&0x00020000)!=0 )
				{
					testingPassCountLabelArray[i].Text="Loop 1";
				}
				else
				{
					testingPassCountLabelArray[i].Text=String.Format("Loop 1 / {0:D}",Module1.QCOM_TestLoopCount);
				}
			}
			// Log the event in the test results log
			QCOM_TestUnitUpdateResultsLog(unit,0x00004006);
			// The test results have been successfully saved or were not important in the first place
			testingAllModuleCheckArray[i].ForeColor=Color.Black;
			testingAllTransducerCheckArray[i].ForeColor=Color.Black;
			testingQMEMCheckArray[i].ForeColor=Color.Black;
			testingI2CCheckArray[i].ForeColor=Color.Black;
			testingReadingsCheckArray[i].ForeColor=Color.Black;
			testingFirmwareCheckArray[i].ForeColor=Color.Black;
			testingX2CheckArray[i].ForeColor=Color.Black;
			testingX3CheckArray[i].ForeColor=Color.Black;
			testingX4CheckArray[i].ForeColor=Color.Black;
			testingXDCommCheckArray[i].ForeColor=Color.Black;
			testingXDIntegrityCheckArray[i].ForeColor=Color.Black;
			testingXDMemoryCheckArray[i].ForeColor=Color.Black;
			testingStateLabelArray[i].Text="Untested";
			testingStateLabelArray[i].ForeColor=Color.Green;
			testingPercentCompleteLabelArray[i].Text="0% Complete";
			testingPercentCompleteProgressArray[i].Value=0;
			// If a test is still running after the reset, a new loop start is stamped so the
			// results log keeps a loop header.
			if( (unit.testFlags&0x00000002)!=0 )
			{  // A test was in progress at the time this function was called
				QCOM_StampTestResultsLogBeginLoop(unit,0,0);
			}
		}
		else
		{
			QCOM_RecordAndModalErrorEvent("{0} called with an invalid unit pointer",QCOM_MethodName);
		}
	}

	// ===========================================================================
	//       QCOM_CloseCFWindow
	// ===========================================================================

	void QCOM_CloseCFWindow (object sender, System.EventArgs evt)
	{
		const string QCOM_MethodName="QCOM_CloseCFWindow";
		// The Tag must hold a boxed uint; unboxing an int or any other type throws
		// InvalidCastException. A sender that is not a Button throws NullReferenceException.
		uint index=(uint)((sender as Button).Tag);
		UnitInfo unit;

		if( index<=QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[index]!=null && (QCOM_UnitInfoArray[index].flags&QCOM_UNIT_EXISTS)==QCOM_UNIT_EXISTS )
		{  // Unit number is valid
			unit=QCOM_UnitInfoArray[index];
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
					Module1.QCOM_EventLogTestEnabled,"Display Coefficient Data window closed for module {0}",unit.moduleSerialNumber);
			displayCFDataWindowArray[index].Close();  // This control disposes the window also
		}
		else
		{
			// An out-of-range or missing unit is only logged, and the window stays open.
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
					Module1.QCOM_EventLogTestEnabled,"!!! {0} called with invalid unit number {1:D}",QCOM_MethodName,index);
		}
	}

	// ===========================================================================
	//       QCOM_CloseRawCFWindow
	// ===========================================================================

	void QCOM_CloseRawCFWindow (object sender, System.EventArgs evt)
	{
		const string QCOM_MethodName="QCOM_CloseRawCFWindow";
		uint index=(uint)((sender as Button).Tag);
		UnitInfo unit;

		if( index<=QCOM_MAX_UNIT_NUM && QCOM_UnitInfoArray[index]!=null && (QCOM_UnitInfoArray[index].flags&QCOM_UNIT_EXISTS)==QCOM_UNIT_EXISTS )
		{  // Unit number is valid
			unit=QCOM_UnitInfoArray[index];
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
					Module1.QCOM_EventLogTestEnabled,"Display Raw Coefficient Data window closed for module {0}",unit.moduleSerialNumber);
			displayRawCFDataWindowArray[index].Close();  // This control disposes the window also
		}
		else
		{
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
					Module1.QCOM_EventLogTestEnabled,"!!! {0} called with invalid unit number {1:D}",QCOM_MethodName,index);
		}
	}

	// ===========================================================================
	//       QCOM_ComboBoxAcceptEnterKey
	// ===========================================================================

	void QCOM_ComboBoxAcceptEnterKey (object sender, PreviewKeyDownEventArgs evt)
	{
		if( evt.KeyCode==Keys.Return )
		{  // Enter key is pressed
			// Marking Enter as an input key sends it to this combo box's key events instead of
			// letting the form treat it as a dialog key.
			evt.IsInputKey=true;
		}
	}

	// ===========================================================================
	//       QCOM_ComputerGoingToHibernation
	// ===========================================================================

	void QCOM_ComputerGoingToHibernation (object sender, Microsoft.Win32.PowerModeChangedEventArgs evt)
	{
		// Only Suspend is handled. The process exits instead of waiting for resume, and other
		// power mode changes are ignored.
		if( evt.Mode==Microsoft.Win32.PowerModes.Suspend )
		{  // Computer has been sent into sleep or hibernation
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
					Module1.QCOM_EventLogTestEnabled,"Computer {0} is going into hibernation",Environment.MachineName);
			QCOM_ShutDownSoftware();  // Do normal cleanup before leaving
			Environment.Exit(0);
		}
	}

	// ===========================================================================
	//       QCOM_ComputerShuttingDown
	// ===========================================================================

	void QCOM_ComputerShuttingDown (object sender, Microsoft.Win32.SessionEndedEventArgs evt)
	{
		// Only a system shutdown triggers cleanup and exit; a user logoff ends the session without
		// passing through this path.
		if( evt.Reason==Microsoft.Win32.SessionEndReasons.SystemShutdown )
		{  // The computer is being shut down
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled||Module1.QCOM_EventLogVerboseEnabled||Module1.QCOM_EventLogDetailedEnabled||
					Module1.QCOM_EventLogTestEnabled,"Computer {0} is shutting down",Environment.MachineName);
			QCOM_ShutDownSoftware();  // Do normal cleanup before leaving
			Environment.Exit(0);
		}
	}

	// ===========================================================================
	//       QCOM_ConcludeGeneralLogs
	// ===========================================================================

	void QCOM_ConcludeGeneralLogs (string finalEventEntry)
	{
		// The error log is closed first and gets no final entry; only the event log receives
		// finalEventEntry.
		QCOM_ConcludeErrorLog(String.Empty);
		QCOM_ConcludeEventLog(finalEventEntry);
	}
}
