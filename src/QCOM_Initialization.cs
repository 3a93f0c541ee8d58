/*
 * Runs the startup sequence of a Windows Forms front end and then builds parts of its interface.
 * QCOM_InitializeQCOM prepares components and the command line, records a start tick, and calls
 * QCOM_InitializeSoftwareBase. That method opens the error and event logs, processes command-line
 * parameters, widens the message flags and checks the environment. A zero status lets startup go
 * on to timeouts, device scanning, coefficient checks and configuration retrieval; any other
 * status skips those steps. The Install methods bracket their work with "called"/"concluded"
 * events and build the data-logging windows, per-unit graphing and coefficient windows, and the
 * home window's controls. State is shared through static Module1 flags and fields of this form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;
using Timer = System.Windows.Forms.Timer ;
using Button = System.Windows.Forms.Button ;

public partial class QCOM_GUIClass : System.Windows.Forms.Form
{
	#region Instance Methods

	/// <summary>
	/// Returns the status from QCOM_InitializeSoftwareBase, where zero means success. A nonzero
	/// status skips the device and configuration steps, but the closing diagnostic message still
	/// runs and the status still goes back to the caller.
	/// </summary>
	private UInt32 
	QCOM_InitializeQCOM() 
	{

		String FUNCTION_NAME =
			"QCOM_InitializeQCOM" ;

		UInt32 status ;

		#region Implementation

		QCOM_InitializeProgramComponents() ;

		QCOM_CaptureCommandLine() ;

		// The start time is taken after the command line is captured and before any logging or
		// device work, so later elapsed-time readings count from this point.
		Module1.QCOM_StartTime = Module1.GetTickCount() ;

		QCOM_SetBuildNumber();

		// Each diagnostic call passes the detailed-messages flag first, then this method's name
		// and a format string whose {0}-style placeholders are filled from the object array.
		QCOM_DisplayModalMessage (
			Module1.QCOM_DetailedMessagesEnabled,
			1,
			FUNCTION_NAME,
			"Loc 2 : Before QCOM_InitializeSoftwareBase",
			new Object[]{}) ;

		// Logs, parameter parsing and the environment check all happen inside this call, so its
		// status decides whether any device work below is attempted.
		status =
			QCOM_InitializeSoftwareBase();

		// X8 formats the status as eight upper-case hex digits, e.g. status 5 appears as
		// 0x00000005.
		QCOM_DisplayModalMessage (
			Module1.QCOM_DetailedMessagesEnabled,
			1,
			FUNCTION_NAME,
			"Loc 3 : QCOM_InitializeSoftwareBase returned status 0x{0:X8}",
			new Object[]{status}) ;

		// Only a zero status continues; any nonzero value falls through to the final message and
		// is returned unchanged.
		if ( status==0)
		{
			Module1.QD_SetTimeouts( 500,500);

			QCOM_DisplayModalMessage (
				Module1.QCOM_DetailedMessagesEnabled,
				1,
				FUNCTION_NAME,
				"Loc 4 : Between QD_SetTimeouts and QCOM_ScanForDevices",
				new Object[]{}) ;

			// Devices are scanned before transducer coefficient data is checked, so the check runs
			// over whatever the scan found.
			QCOM_ScanForDevices();

			QCOM_CheckAllTransducerCoefficientData();

			QCOM_DisplayModalMessage (
				Module1.QCOM_DetailedMessagesEnabled,
				1,
				FUNCTION_NAME,
				"Loc 5 : Between QCOM_ScanForDevices and QCOM_RetrieveConfigData",
				new Object[]{}) ;

			QCOM_RetrieveConfigData();

			// Command-line parameters are processed a second time here, after
			// QCOM_RetrieveConfigData, so any setting this call makes is applied after the
			// retrieved configuration. Its return value is ignored; only the first call, inside
			// QCOM_InitializeSoftwareBase, affects the status.
			QCOM_ProcessCommandLineParameters() ;

			QCOM_DisplayModalMessage (
				Module1.QCOM_DetailedMessagesEnabled,
				1,
				FUNCTION_NAME,
				"Loc 6 : After QCOM_RetrieveConfigData",
				new Object[]{}) ;


			// The first argument is true when any one of the four event-log levels is enabled. The
			// same test is repeated for every event recorded in these methods.
			QCOM_RecordEvent(
				Module1.QCOM_EventLogBasicEnabled ||
					Module1.QCOM_EventLogVerboseEnabled ||
					Module1.QCOM_EventLogDetailedEnabled ||
					Module1.QCOM_EventLogTestEnabled,
				"Pre-GUI initialization completed successfully",
				new Object[]{}) ;
		}
		// Runs whether or not the steps above ran, so the final status is always reported.
		QCOM_DisplayModalMessage (
			Module1.QCOM_DetailedMessagesEnabled,
			1,
			FUNCTION_NAME,
			"Loc 8 : End of {0}, and status = 0x{1:X8}",
			new Object[]{FUNCTION_NAME, status}) ;


		#endregion Implementation

		return status ;
	}

	/// <summary>
	/// Returns zero only when command-line processing and the environment check both return zero.
	/// Otherwise it returns the first nonzero status, and the environment check is skipped if
	/// parameter processing fails.
	/// </summary>
	private UInt32 
	QCOM_InitializeSoftwareBase() 
	{
		String FUNCTION_NAME = 
			"QCOM_InitializeSoftwareBase";
		UInt32 status ;
		
		#region Implementation

		QCOM_DisplayModalMessage (
			Module1.QCOM_DetailedMessagesEnabled,
			1,
			FUNCTION_NAME,
			"Loc 2.3 : Before QCOM_EstablishErrorLog",
			new Object[]{}) ;
		
		// The error log is set up before the event log, and both come before command-line
		// processing, so any problems found during parsing have somewhere to be recorded.
		QCOM_EstablishErrorLog();
		
		QCOM_DisplayModalMessage (
			Module1.QCOM_DetailedMessagesEnabled,
			1,
			FUNCTION_NAME,
			"Loc 2.4 : Between QCOM_EstablishErrorLog and QCOM_EstablishEventLog",
			new Object[]{}) ;
		
		// The event log gets an opening message built from the method name, giving
		// "QCOM_InitializeSoftwareBase called".
		QCOM_EstablishEventLog ( (FUNCTION_NAME + " called" )) ;
		
		QCOM_DisplayModalMessage (
			Module1.QCOM_DetailedMessagesEnabled,
			1,
			FUNCTION_NAME,
			"Loc 2.5 : Between QCOM_EstablishEventLog and QCOM_ProcessCommandLineParameters",
			new Object[]{}) ;

		status = 
			QCOM_ProcessCommandLineParameters() ;

		QCOM_DisplayModalMessage (
			Module1.QCOM_DetailedMessagesEnabled,
			1,
			FUNCTION_NAME,
			"Loc 2.6 : QCOM_ProcessCommandLineParameters returned status 0x{0:X8}",
			new Object[]{status}) ;

		// The flag widening runs only after the command line has been parsed, so it acts on flags
		// the parameters may have turned on.
		if ( status==0)
		{
			#region Verbose Detail setsups

			// Message levels cascade downward. Detailed turns on verbose, basic and error. Verbose
			// on its own turns on basic and error. For example, with only verbose set, basic and
			// error become true and detailed stays false. Flags are only raised here, never
			// cleared.
			if ( Module1.QCOM_DetailedMessagesEnabled )
			{
				Module1.QCOM_VerboseMessagesEnabled = true ;
				Module1.QCOM_BasicMessagesEnabled = true ;
				Module1.QCOM_ErrorMessagesEnabled = true ;
			}
			else if ( Module1.QCOM_VerboseMessagesEnabled )
			{
				Module1.QCOM_BasicMessagesEnabled = true ;
				Module1.QCOM_ErrorMessagesEnabled = true ;
			}

			// Stack traces need error messages, so error messages are forced on even when no other
			// level is set.
			if ( Module1.QCOM_StackTracesEnabled )
			{
				Module1.QCOM_ErrorMessagesEnabled = true ;
			}

			#endregion Verbose Detail setsups

			// The environment check's result replaces the parsing status, and that result is what
			// the method returns.
			status = 
				QCOM_EnsureMinimumEnvironment(); 

			QCOM_DisplayModalMessage (
				Module1.QCOM_DetailedMessagesEnabled,
				1,
				FUNCTION_NAME,
				"Loc 2.7 : QCOM_EnsureMinimumEnvironment returned status 0x{0:X8}",
				new Object[]{status}) ;
			if ( status == 0 )
			{
				QCOM_DisplayModalMessage (
					Module1.QCOM_DetailedMessagesEnabled,
					1,
					FUNCTION_NAME,
					"Loc 2.8 : After QCOM_EnsureMinimumEnvironment proved successful",
					new Object[]{}) ;
				status = 
					0 ;
			}
		}

		QCOM_DisplayModalMessage (
			Module1.QCOM_DetailedMessagesEnabled,
			1,
			FUNCTION_NAME,
			"Loc 2.9 : End of {0}, and status = 0x{1:X8}",
			new Object[]{FUNCTION_NAME, status}) ;

		// Recorded on both success and failure, with the method name and the status in hex.
		QCOM_RecordEvent(
			Module1.QCOM_EventLogBasicEnabled ||
				Module1.QCOM_EventLogVerboseEnabled ||
				Module1.QCOM_EventLogDetailedEnabled ||
				Module1.QCOM_EventLogTestEnabled,
			"{0} concluded, returning 0x{1:X8}",
			new Object[]{FUNCTION_NAME, status}) ;

		#endregion Implementation

		return status ;
	}
	
	/// <summary>
	/// Wraps the setup of all data-logging windows between "called" and "concluded" events. It has
	/// no status, so callers cannot tell whether the setup succeeded.
	/// </summary>
	private void 
	QCOM_InstallDataLogging() 
	{
		String FUNCTION_NAME = 
			"QCOM_InstallDataLogging" ;
		
		#region Implementation

		QCOM_RecordEvent(
			Module1.QCOM_EventLogBasicEnabled ||
				Module1.QCOM_EventLogVerboseEnabled ||
				Module1.QCOM_EventLogDetailedEnabled ||
				Module1.QCOM_EventLogTestEnabled,
			"{0} called",
			new Object[]{FUNCTION_NAME}) ;

		QCOM_SetUpAllDataLoggingWindows();

		QCOM_RecordEvent(
			Module1.QCOM_EventLogBasicEnabled ||
				Module1.QCOM_EventLogVerboseEnabled ||
				Module1.QCOM_EventLogDetailedEnabled ||
				Module1.QCOM_EventLogTestEnabled,
			"{0} concluded",
			new Object[]{FUNCTION_NAME}) ;

		#endregion Implementation

		return ;
	}

	/// <summary>
	/// Builds one graphing window for every index from 0 to QCOM_MAX_UNIT_NUM - 1.
	/// QCOM_UnitInfoArray must hold at least that many entries, or the indexing throws.
	/// </summary>
	private void 
	QCOM_InstallGraphingWindows()
	{
		String FUNCTION_NAME =
			"QCOM_InstallGraphingWindows";

		UInt32 UnitIndex ;

		UnitInfo unit ;

		#region Implementation

		QCOM_RecordEvent(
			Module1.QCOM_EventLogBasicEnabled ||
				Module1.QCOM_EventLogVerboseEnabled ||
				Module1.QCOM_EventLogDetailedEnabled ||
				Module1.QCOM_EventLogTestEnabled,
			"{0} called",
			new Object[]{FUNCTION_NAME}) ;
	
		for (UnitIndex = 0;
			 UnitIndex < QCOM_MAX_UNIT_NUM;
			 UnitIndex++)
		{
			unit = QCOM_UnitInfoArray [ UnitIndex ] ;

			// Order matters for each unit. Default boundary values are set before the window is
			// built, copied into it only after it exists, and then the graph is cleared.
			QCOM_GraphingSetDefaultBoundaryValues(unit);
			QCOM_SetUpUnitGraphingWindow (
				unit);

			QCOM_GraphingReflectBoundaryValues(
				 unit
				);
			QCOM_GraphingClearGraph(unit);
		}

		QCOM_RecordEvent(
			Module1.QCOM_EventLogBasicEnabled ||
				Module1.QCOM_EventLogVerboseEnabled ||
				Module1.QCOM_EventLogDetailedEnabled ||
				Module1.QCOM_EventLogTestEnabled,
			"{0} concluded",
			new Object[]{FUNCTION_NAME}) ;

		#endregion Implementation

		return;
	}

	/// <summary>
	/// Builds the home window. It adds the tool and status strips and a banner label, then an exit
	/// button, then four button-and-label pairs for sampling, logging, testing and sending, stacked
	/// in a column beneath the exit button.
	/// </summary>
	private void 
	QCOM_InstallHomeWindowGraphics()
	{
		String FUNCTION_NAME=
			"QCOM_InstallHomeWindowGraphics";

		#region Implementation

		QCOM_RecordEvent(
			Module1.QCOM_EventLogBasicEnabled ||
				Module1.QCOM_EventLogVerboseEnabled ||
				Module1.QCOM_EventLogDetailedEnabled ||
				Module1.QCOM_EventLogTestEnabled,
			"{0} called",
			new Object[]{FUNCTION_NAME}) ;

		// Paired with ResumeLayout near the end, so the form lays out once after all controls are
		// added rather than after each one.
		this.SuspendLayout();

		QCOM_InstallToolStrip();

		QCOM_InstallStatusStrip();


		openingBannerLabel = new Label() ;
		openingBannerLabel.Location = new Point (10,20) ;
		openingBannerLabel.Size = new System.Drawing.Size (920,40);
		openingBannerLabel.Font = new System.Drawing.Font(
			FontFamily.GenericSansSerif,
			20F,
			FontStyle.Bold) ;
		openingBannerLabel.ForeColor = Color.OliveDrab ;
		openingBannerLabel.BackColor = Color.Transparent ;
		openingBannerLabel.TextAlign = ContentAlignment.BottomLeft ;
		openingBannerLabel.MouseEnter +=
			new EventHandler (
				QCOM_HomeOpeningBannerMouseEntered);
		openingBannerLabel.MouseLeave +=
			new EventHandler (
				QCOM_AnyObjectMouseExited);
		this.Controls.Add(openingBannerLabel);

		// Image.FromFile throws FileNotFoundException if this PNG is not in the application's
		// startup folder, and that stops the rest of this method.
		System.Drawing.Image graphicExitButton =
			System.Drawing.Image.FromFile(
				Application.StartupPath + "/QCOM-Exit-Button.png");
		Button buttonExitProgram = new Button();
		buttonExitProgram.Location = new Point(
			955, 50);
		buttonExitProgram.Size = new System.Drawing.Size(75,75);
		buttonExitProgram.BackgroundImage = graphicExitButton;
		buttonExitProgram.BackgroundImageLayout = ImageLayout.Center;
		buttonExitProgram.TabIndex = 0;
		if (buttonExitProgram != null)
		{
			buttonExitProgram.BackColor = Color.Transparent;
			buttonExitProgram.Cursor = Cursors.Hand;
		}
		buttonExitProgram.Click += 
			new EventHandler(QCOM_ExitProgram);
		buttonExitProgram.MouseEnter +=
			new EventHandler(
				QCOM_HomeExitButtonMouseEntered);
		buttonExitProgram.MouseLeave +=
			new EventHandler(
				QCOM_AnyObjectMouseExited);

		// With the exit button as both AcceptButton and CancelButton, Enter and Escape on the form
		// both activate it and reach QCOM_ExitProgram.
		this.AcceptButton = buttonExitProgram;
		this.CancelButton = buttonExitProgram;
		
		// Worked placement: the exit button spans y 50 to 125, so this 30x30 button sits at (977,
		// 145) with its bottom at 175. The label below it is placed at x 977 - 35 = 942 and y 179.
		// Its 100-pixel width centres it on the button, since 942 + 50 = 992 and 977 + 15 = 992.
		homeSamplingStatusButton = new Button () ;
		homeSamplingStatusButton.Location = new Point(
			977,            
			buttonExitProgram.Bottom + 20);
		homeSamplingStatusButton.Size = new System.Drawing.Size
			(30,30);
		homeSamplingStatusButton.BackgroundImageLayout = 
			ImageLayout.Center ;
		if (homeSamplingStatusButton != null)
		{
			homeSamplingStatusButton.BackColor = Color.Transparent ;
			homeSamplingStatusButton.Cursor = Cursors.Hand;
		}
		homeSamplingStatusButton.Click +=
			new EventHandler (
				QCOM_StartStopSamplingButtonClicked);
		homeSamplingStatusButton.MouseEnter +=
			new EventHandler (
				QCOM_ReadoutStartStopSamplingButtonMouseEntered);
		homeSamplingStatusButton.MouseLeave +=
			new EventHandler (
				QCOM_AnyObjectMouseExited);
		
		homeSamplingStatusLabel = new Label ();
		homeSamplingStatusLabel.Size =
			new System.Drawing.Size (100,18) ;
		homeSamplingStatusLabel.Location =
			new Point (homeSamplingStatusButton.Left - 35 ,
				       homeSamplingStatusButton.Bottom + 4) ;
		homeSamplingStatusLabel.Font = new System.Drawing.Font(
			FontFamily.GenericSansSerif,
			10F,
			FontStyle.Bold) ;
		homeSamplingStatusLabel.TextAlign = 
			ContentAlignment.MiddleCenter;
		if (homeSamplingStatusLabel != null)
		{
			homeSamplingStatusLabel.BackColor = Color.Transparent;
			homeSamplingStatusLabel.Cursor = Cursors.Hand;
		}
		// Each label shares its button's click and hover handlers, so the button and label act as
		// one target.
		homeSamplingStatusLabel.Click +=
			new EventHandler (
				QCOM_StartStopSamplingButtonClicked);  // allow clicking label to start sampling spot
		homeSamplingStatusLabel.MouseEnter +=
			new EventHandler (
				QCOM_ReadoutStartStopSamplingButtonMouseEntered);  // display sampling nemonic
		homeSamplingStatusLabel.MouseLeave +=
			new EventHandler (
				QCOM_AnyObjectMouseExited);

		// Each later pair repeats the same pattern: the button sits 20 pixels below the previous
		// label, and its label sits 4 pixels below the button, reusing the earlier sizes. For
		// example, the sampling label ends at 197, so this button spans 217 to 247, its label
		// starts at 251 and ends at 269, and the testing button starts at 289.
		homeLoggingStatusButton = new Button () ;
		homeLoggingStatusButton.Location = 
			new Point (homeSamplingStatusButton.Left,
			           homeSamplingStatusLabel.Bottom + 20);
		homeLoggingStatusButton.Size = 
			homeSamplingStatusButton.Size ;
		homeLoggingStatusButton.BackgroundImageLayout = 
			ImageLayout.Center ;
		if (homeLoggingStatusButton != null)
		{
			homeLoggingStatusButton.BackColor = Color.Transparent ;
			homeLoggingStatusButton.Cursor = Cursors.Hand;
		}
		homeLoggingStatusButton.Click +=
			new EventHandler (
				QCOM_LogAllStartStopButtonClicked);
		homeLoggingStatusButton.MouseEnter +=
			new EventHandler (
				QCOM_ReadoutStartStopLoggingAllButtonMouseEntered);
		homeLoggingStatusButton.MouseLeave +=
			new EventHandler (
				QCOM_AnyObjectMouseExited);
		
		homeLoggingStatusLabel = new Label ();
		homeLoggingStatusLabel.Size =
			homeSamplingStatusLabel.Size ;
		homeLoggingStatusLabel.Location = 
			new Point (homeSamplingStatusLabel.Left,
			           homeLoggingStatusButton.Bottom + 4);
		homeLoggingStatusLabel.Font = new System.Drawing.Font(
			FontFamily.GenericSansSerif,
			10F,
			FontStyle.Bold) ;
		homeLoggingStatusLabel.TextAlign =
			ContentAlignment.MiddleCenter;
		if (homeLoggingStatusLabel != null)
		{
			homeLoggingStatusLabel.BackColor = Color.Transparent;
			homeLoggingStatusLabel.Cursor = Cursors.Hand;
		}
		homeLoggingStatusLabel.Click +=
			new EventHandler (
				QCOM_LogAllStartStopButtonClicked);
		homeLoggingStatusLabel.MouseEnter +=
			new EventHandler (
				QCOM_ReadoutStartStopLoggingAllButtonMouseEntered);
		homeLoggingStatusLabel.MouseLeave +=
			new EventHandler (
				QCOM_AnyObjectMouseExited);
		
		homeTestingStatusButton = new Button () ;
		homeTestingStatusButton.Location = 
			new Point (homeLoggingStatusButton.Left,
			           homeLoggingStatusLabel.Bottom + 20);
		homeTestingStatusButton.Size =
			homeLoggingStatusButton.Size ;
		homeTestingStatusButton.BackgroundImageLayout = 
			ImageLayout.Center ;
		if (homeTestingStatusButton != null)
		{
			homeTestingStatusButton.BackColor = Color.Transparent ;
			homeTestingStatusButton.Cursor = Cursors.Hand;
		}
		homeTestingStatusButton.Click +=
			new EventHandler (
				QCOM_TestAllStartStopTestingButtonClicked);
		homeTestingStatusButton.MouseEnter +=
			new EventHandler (
				QCOM_TestAllStartStopTestingButtonMouseEntered);
		homeTestingStatusButton.MouseLeave +=
			new EventHandler (
				QCOM_AnyObjectMouseExited);

		homeTestingStatusLabel = new Label ();
		homeTestingStatusLabel.Size =
			homeLoggingStatusLabel.Size ;
		homeTestingStatusLabel.Location = 
			 new Point (homeLoggingStatusLabel.Left,
				        homeTestingStatusButton.Bottom + 4);
		homeTestingStatusLabel.Font = new System.Drawing.Font(
			FontFamily.GenericSansSerif,
			10F,
			FontStyle.Bold) ;
		homeTestingStatusLabel.TextAlign =
			ContentAlignment.MiddleCenter ;
		if (homeTestingStatusLabel != null)
		{
			homeTestingStatusLabel.BackColor = Color.Transparent;
			homeTestingStatusLabel.Cursor = Cursors.Hand;
		}
		homeTestingStatusLabel.Click +=
			new EventHandler (
				QCOM_TestAllStartStopTestingButtonClicked);
		homeTestingStatusLabel.MouseEnter +=
			new EventHandler (
				QCOM_TestAllStartStopTestingButtonMouseEntered);
		homeTestingStatusLabel.MouseLeave +=
			new EventHandler (
				QCOM_AnyObjectMouseExited);
 
		homeSendingStatusButton = new Button () ;
		homeSendingStatusButton.Location = 
			new Point (homeTestingStatusButton.Left,
			           homeTestingStatusLabel.Bottom + 20);
		homeSendingStatusButton.Size =
			homeTestingStatusButton.Size ;
		homeSendingStatusButton.BackgroundImageLayout = 
			ImageLayout.Center ;
		if (homeSendingStatusButton != null)
		{
			homeSendingStatusButton.BackColor = Color.Transparent ;
			homeSendingStatusButton.Cursor = Cursors.Hand;
		}
		homeSendingStatusButton.Click +=
			new EventHandler (
				QCOM_ExpertSendAllTransducerReadingsChecked);
		homeSendingStatusButton.MouseEnter +=
			new EventHandler (
				QCOM_ExpertSendAllTransducerReadingsAreaMouseEntered);
		homeSendingStatusButton.MouseLeave +=
			new EventHandler (
				QCOM_AnyObjectMouseExited);

		homeSendingStatusLabel = new Label ();
		homeSendingStatusLabel.Size =
			homeTestingStatusLabel.Size ;
		homeSendingStatusLabel.Location = 
			 new Point (homeTestingStatusLabel.Left,
				        homeSendingStatusButton.Bottom + 4);
		homeSendingStatusLabel.Font = new System.Drawing.Font(
			FontFamily.GenericSansSerif,
			10F,
			FontStyle.Bold) ;
		homeSendingStatusLabel.TextAlign =
			ContentAlignment.MiddleCenter ;
		if (homeSendingStatusLabel != null)
		{
			homeSendingStatusLabel.BackColor = Color.Transparent;
			homeSendingStatusLabel.Cursor = Cursors.Hand;
		}
		homeSendingStatusLabel.Click +=
			new EventHandler (
				QCOM_ExpertSendAllTransducerReadingsChecked);
		homeSendingStatusLabel.MouseEnter +=
			new EventHandler (
				QCOM_ExpertSendAllTransducerReadingsAreaMouseEntered);
		homeSendingStatusLabel.MouseLeave +=
			new EventHandler (
				QCOM_AnyObjectMouseExited);

		// The top bit of QCOM_GeneralInfo.flags decides whether the sending pair is shown. When
		// the bit is clear, the pair is hidden but still created and added to the form, so the
		// fields are never null.
		if (( QCOM_GeneralInfo.flags &0x80000000) !=0)
		{
			homeSendingStatusButton.Visible = true ;
			homeSendingStatusLabel.Visible = true ;
		}
		else
		{
			homeSendingStatusButton.Visible = false ;
			homeSendingStatusLabel.Visible = false ;
		}
		

		// The controls are added only after every position has been computed, because each
		// position depends on the previous control's Bottom.
		this.Controls.AddRange(
			new Control[] {
			buttonExitProgram,
			homeSamplingStatusButton,
			homeLoggingStatusButton,
			homeTestingStatusButton,
			homeSendingStatusButton});

		this.Controls.AddRange(
			new Control[] {
			homeSamplingStatusLabel,
			homeLoggingStatusLabel,
			homeTestingStatusLabel,
			homeSendingStatusLabel});

		this.ResumeLayout();

		QCOM_RecordEvent(
			Module1.QCOM_EventLogBasicEnabled ||
				Module1.QCOM_EventLogVerboseEnabled ||
				Module1.QCOM_EventLogDetailedEnabled ||
				Module1.QCOM_EventLogTestEnabled,
			"{0} concluded",
			new Object[]{FUNCTION_NAME}) ;

		#endregion Implementation

		return;
	}

	/// <summary>
	/// Sets up one multiple-coefficient window per unit for indexes 0 to QCOM_MAX_UNIT_NUM - 1,
	/// passing each QCOM_UnitInfoArray entry directly, and records "called" and "concluded" events
	/// around the loop.
	/// </summary>
	private void 
	QCOM_InstallMultipleCoefficientWindows()
	{
		String FUNCTION_NAME =
			"QCOM_InstallMultipleCoefficientWindows";

		UInt32 UnitIndex ;

		#region Implementation

		QCOM_RecordEvent(
			Module1.QCOM_EventLogBasicEnabled ||
				Module1.QCOM_EventLogVerboseEnabled ||
				Module1.QCOM_EventLogDetailedEnabled ||
				Module1.QCOM_EventLogTestEnabled,
			"{0} called",
			new Object[]{FUNCTION_NAME}) ;
	
		for (UnitIndex = 0;
			 UnitIndex < QCOM_MAX_UNIT_NUM;
			 UnitIndex++)
		{
			QCOM_SetUpUnitMultipleCoefficientWindow (
				QCOM_UnitInfoArray [ UnitIndex ]) ;
		}

		QCOM_RecordEvent(
			Module1.QCOM_EventLogBasicEnabled ||
				Module1.QCOM_EventLogVerboseEnabled ||
				Module1.QCOM_EventLogDetailedEnabled ||
				Module1.QCOM_EventLogTestEnabled,
			"{0} concluded",
			new Object[]{FUNCTION_NAME}) ;


		#endregion Implementation

		return;
	}
	#endregion Instance Methods
}
