/*
 * Handles the program's outside messaging and its information windows. It checks an update server
 * for a newer version, builds and mails a zipped support log, sends e-mail and text messages
 * through an SMTP server, and shows program and unit information in tabs. QCOM_GeneralInfo is the
 * shared state: the expert-box validators store recipients there, the Send button stores the
 * sender, and the message senders read them back. E-mail and text messages both go through
 * QCOM_SendMailMessage, which logs failures rather than showing them. The support-log window must
 * be built by QCOM_GenerateSupportLog before its Send button works, because the zip path travels
 * in the window's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;

//	QCOM_GUIClass: e-mail and text messages, support log, update checks, help
public unsafe partial class QCOM_GUIClass : Form
{
	//	text messages go as e-mail to the ten-digit number at this e-mail-to-text gateway
	private const string QCOM_TextMessageGateway = "txt.att.net";

	//	Lorvarix Support, to whom the support log is sent
	private const string QCOM_SupportEmailAddress = "support@lorvarix.example";

	/// <summary>
	/// Compares the first line of a version file on the update server with the running version and
	/// offers the download when the server's is newer; messagesEnabled is handed on to the
	/// up-to-date and no-internet reports.
	/// </summary>
	private void QCOM_CheckForCurrentSoftwareVersion(bool messagesEnabled)
	{
		string functionName = "QCOM_CheckForCurrentSoftwareVersion";
		// Routed through QCOM_WebAddress so the QCOM_WEB_SERVER variable can send the request to
		// another host while keeping the path.
		string versionFileAddress = QCOM_WebAddress("https://updates.example/public/QCOM/pkg/QCOM-CurrentVersion.txt");
		string currentVersionString = null;
		Version currentVersion;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		// QCOM_InternetIsAvailable also refreshes the internet bit of the general flags before the
		// download is tried.
		if (QCOM_InternetIsAvailable())
		{
			try
			{
				using (WebClient content = new WebClient())
				{
					// Only the first line counts; Trim drops a trailing carriage return, so a file
					// saved with CR LF endings still parses.
					currentVersionString = content.DownloadString(versionFileAddress).Split('\n')[0].Trim();
				}
			}
			catch (WebException exception)
			{
				QCOM_RecordAndModalErrorEvent("{0} could not read {1}\nException: {2}", functionName, versionFileAddress, exception.Message);
			}
			// The string is still null only when the download threw, and that failure has already
			// been shown, so nothing more is reported.
			if (currentVersionString != null)
			{
				if (!Version.TryParse(currentVersionString, out currentVersion))
				{
					QCOM_RecordAndModalErrorEvent("{0} : {1} holds no version number ({2})", functionName, versionFileAddress, currentVersionString);
				}
				else if (currentVersion > new Version("1.0.7.4"))
				{
					QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
						"    QCOM software version {0} is available (running version {1})", currentVersionString, "1.0.7.4");
					// The download starts only on Download; choosing Later changes nothing, and
					// the check can be run again.
					if (QCOM_PromptYesNoModal("Software Update Available", "Download", "Later", "QCOM software version {0} is available\n(you are running version {1})\n\nDownload it now?", currentVersionString, "1.0.7.4"))
					{
						QCOM_DownloadLatestSoftwareVersion(true);
					}
				}
				else
				{
					QCOM_RecordAndModalEventByFlags(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled,
						messagesEnabled, functionName, "The installed QCOM software version {0} is up-to-date\n(the current version is {1})", "1.0.7.4", currentVersionString);
				}
			}
		}
		else
		{
			// This report is logged only under the basic event-log flag, unlike the other events
			// here.
			QCOM_RecordAndModalEventByFlags(Module1.QCOM_EventLogBasicEnabled, messagesEnabled, functionName, "The internet is unavailable at the moment");
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	/// <summary>
	/// Send button of the support-log window; the attachment path comes from the window's Tag, so
	/// this handler relies on a window built by QCOM_GenerateSupportLog.
	/// </summary>
	private void QCOM_EmailMessageSendButtonClicked(object sender, EventArgs evt)
	{
		string toAddress = emailToCombo.Text.Trim();
		string fromAddress = emailFromCombo.Text.Trim();

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "Email Support Log Send button clicked");
		// Both addresses must pass before anything is stored or sent; the window stays open so
		// they can be corrected.
		if (!QCOM_EmailAddressFormatIsValid(toAddress) || !QCOM_EmailAddressFormatIsValid(fromAddress))
		{
			emailStatusLabel.Text = "The To and From addresses must have the form name@domain.ext";
			return;
		}
		// Saving the sender here prefills the From box of the next support-log window and becomes
		// the sender of the automatic e-mail and text messages.
		QCOM_GeneralInfo.emailAddress = fromAddress;
		emailStatusLabel.Text = "Sending the support log to " + toAddress + " ...";
		// Update repaints the label at once, because the send below blocks the UI thread until the
		// mail server answers or fails.
		emailStatusLabel.Update();
		if (QCOM_SendMailMessage(fromAddress, toAddress, null, emailSubjectBox.Text, emailMessageBox.Text, (string) emailSupportLogWindow.Tag))
			emailStatusLabel.Text = "The support log was sent to " + toAddress;
		else
			emailStatusLabel.Text = "The support log could not be sent (see the error log)";
	}

	/// <summary>
	/// Collects program and unit information into a timestamped .log, zips it with the
	/// configuration, logs and result files, then opens a non-modal window for mailing the zip.
	/// </summary>
	private void QCOM_GenerateSupportLog()
	{
		string functionName = "QCOM_GenerateSupportLog";
		DateTime now = DateTime.Now;
		// At 09:05:03 the time part is "090503"; year % 100 with D2 keeps every field at two
		// digits, so the names sort in time order.
		string supportLogName = QCOM_GeneralInfo.logDirectory + "/" + String.Format("QCOM-SupportLog-{0:D2}{1:D2}{2:D2}-{3:D2}{4:D2}{5:D2}",
			now.Year % 100, now.Month, now.Day, now.Hour, now.Minute, now.Second);
		StringBuilder supportLog = new StringBuilder();
		List<string> filesToZip = new List<string>();
		Label emailLabel;
		Button emailButton;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		//	the system, hardware and program information, then the files that hold the logs and results
		supportLog.AppendFormat("QCOM support log of {0}\n\n", now);
		supportLog.Append(QCOM_ProgramInformationText());
		// The .log itself is listed first so it is also packed into the zip.
		filesToZip.Add(supportLogName + ".log");
		filesToZip.Add(QCOM_GeneralInfo.configFilePath);
		filesToZip.Add(QCOM_GeneralInfo.errorLogPath);
		filesToZip.Add(QCOM_GeneralInfo.eventLogPath);
		// Only units with the exists bit add a section and their own data log and test results
		// paths; null slots are skipped.
		foreach (UnitInfo unit in QCOM_UnitInfoArray)
		{
			if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
			{
				supportLog.Append("\n" + QCOM_UnitInformationText(unit));
				filesToZip.Add(unit.dataLogFilePath);
				filesToZip.Add(unit.testResultsFilePath);
			}
		}
		// These patterns also pick up earlier logs and results in the log folder, including those
		// of units no longer present.
		filesToZip.AddRange(Directory.GetFiles(QCOM_GeneralInfo.logDirectory, "QCOM-DataLog-*"));
		filesToZip.AddRange(Directory.GetFiles(QCOM_GeneralInfo.logDirectory, "QCOM-SnapshotLog-*"));
		filesToZip.AddRange(Directory.GetFiles(QCOM_GeneralInfo.logDirectory, "QCOM-TestResults-*"));
		supportLog.Append("\nFiles in the support log:\n");
		// This first write creates the .log so the File.Exists check below accepts it; the file is
		// rewritten once the file list has been appended.
		File.WriteAllText(supportLogName + ".log", supportLog.ToString().Replace("\n", Environment.NewLine));
		List<string> filesInLog = new List<string>();
		foreach (string filePath in filesToZip)
		{
			// Paths that do not exist are dropped, and a path whose text exactly repeats an
			// earlier one is listed and zipped once.
			if (File.Exists(filePath) && !filesInLog.Contains(filePath))
			{
				filesInLog.Add(filePath);
				supportLog.AppendFormat("    {0}\n", filePath);
			}
		}
		// The second write adds the file list; the zip is made after it, so the archived .log
		// holds the final text.
		File.WriteAllText(supportLogName + ".log", supportLog.ToString().Replace("\n", Environment.NewLine));
		QCOM_ZipFiles(filesInLog.ToArray(), supportLogName + ".zip");
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    Support log {0}.zip created", supportLogName);

		//	the window that sends the support log to Lorvarix Support
		if (emailSupportLogWindow != null)
			emailSupportLogWindow.Close();
		// Any earlier send window was closed just before, so only one exists and the shared
		// control fields refer to this one.
		emailSupportLogWindow = new Form();
		// QCOM_EmailMessageSendButtonClicked reads the attachment path from this Tag.
		emailSupportLogWindow.Tag = supportLogName + ".zip";
		emailSupportLogWindow.Text = "Email the Support Log to Lorvarix Support";
		emailSupportLogWindow.Icon = QCOM_SoftwareIcon;
		emailSupportLogWindow.BackgroundImage = whiteSandBackground;
		emailSupportLogWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
		emailSupportLogWindow.StartPosition = FormStartPosition.CenterScreen;
		emailSupportLogWindow.MaximizeBox = false;
		emailSupportLogWindow.HelpButton = false;
		emailSupportLogWindow.Size = new Size(520, 430);
		string[] captions = { "To:", "From:", "Subject:", "Message:" };
		for (int line = 0; line < captions.Length; line++)
		{
			emailLabel = new Label();
			emailLabel.Text = captions[line];
			// Rows are 30 pixels apart: labels sit at y 14, 44, 74 and 104, four pixels below the
			// boxes of the same row.
			emailLabel.Location = new Point(10, 14 + 30 * line);
			emailLabel.Size = new Size(60, 16);
			emailLabel.BackColor = Color.Transparent;
			emailSupportLogWindow.Controls.Add(emailLabel);
		}
		emailToCombo = new ComboBox();
		// The Tag is the row index used by the layout loop below: To lands at y 10, From at y 40.
		emailToCombo.Tag = 0;
		emailToCombo.Items.Add(QCOM_SupportEmailAddress);
		emailToCombo.Text = QCOM_SupportEmailAddress;
		emailFromCombo = new ComboBox();
		emailFromCombo.Tag = 1;
		// The From box is prefilled only when a sender was saved by an earlier Send.
		if (!String.IsNullOrEmpty(QCOM_GeneralInfo.emailAddress))
		{
			emailFromCombo.Items.Add(QCOM_GeneralInfo.emailAddress);
			emailFromCombo.Text = QCOM_GeneralInfo.emailAddress;
		}
		foreach (ComboBox emailCombo in new[] { emailToCombo, emailFromCombo })
		{
			emailCombo.Location = new Point(72, 10 + 30 * (int) emailCombo.Tag);
			emailCombo.Size = new Size(420, 20);
			emailCombo.DropDown += new EventHandler(QCOM_EmailMessageClearComboBox);
			emailSupportLogWindow.Controls.Add(emailCombo);
		}
		emailSubjectBox = new TextBox();
		emailSubjectBox.Text = String.Format("QCOM Support Log from {0} on {1}", Environment.UserName, Environment.MachineName);
		emailSubjectBox.Location = new Point(72, 70);
		emailSubjectBox.Size = new Size(420, 20);
		emailSupportLogWindow.Controls.Add(emailSubjectBox);
		emailMessageBox = new TextBox();
		emailMessageBox.Multiline = true;
		emailMessageBox.ScrollBars = ScrollBars.Vertical;
		emailMessageBox.Location = new Point(10, 122);
		emailMessageBox.Size = new Size(482, 180);
		emailSupportLogWindow.Controls.Add(emailMessageBox);
		emailStatusLabel = new Label();
		emailStatusLabel.Text = "Attached: " + Path.GetFileName(supportLogName + ".zip");
		emailStatusLabel.Location = new Point(10, 310);
		emailStatusLabel.Size = new Size(482, 32);
		emailStatusLabel.BackColor = Color.Transparent;
		emailSupportLogWindow.Controls.Add(emailStatusLabel);
		emailButton = new Button();
		emailButton.Text = "Send";
		emailButton.Location = new Point(312, 350);
		emailButton.Click += new EventHandler(QCOM_EmailMessageSendButtonClicked);
		emailButton.MouseEnter += new EventHandler(QCOM_EmailMessageSendButtonMouseEntered);
		emailSupportLogWindow.Controls.Add(emailButton);
		emailButton = new Button();
		emailButton.Text = "Close";
		emailButton.Location = new Point(412, 350);
		emailButton.Click += new EventHandler(QCOM_EmailSupportLogCloseWindow);
		emailButton.MouseEnter += new EventHandler(QCOM_EmailMessageCloseButtonMouseEntered);
		emailSupportLogWindow.Controls.Add(emailButton);
		// Both buttons get the same size, look and mouse-leave handler here; labels and boxes fail
		// the as-cast and are skipped.
		foreach (Control control in emailSupportLogWindow.Controls)
		{
			Button button = control as Button;
			if (button == null)
				continue;
			button.Size = new Size(80, 25);
			button.BackgroundImage = sandBackground;
			button.BackColor = Color.Transparent;
			button.Cursor = Cursors.Hand;
			button.MouseLeave += new EventHandler(QCOM_AnyObjectMouseExited);
		}
		// Show rather than ShowDialog leaves the main window usable while this one is open.
		emailSupportLogWindow.Show();
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	the web page of the maker answers (general flag 0x10000 follows the answer)
	private bool QCOM_InternetIsAvailable()
	{
		string functionName = "QCOM_InternetIsAvailable";
		bool available;

		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} called", functionName);
		// Reachability is judged by one request to the maker's web page through QCOM_WebAddress,
		// so setting QCOM_WEB_SERVER redirects this check as well.
		available = QCOM_URLExists(QCOM_WebAddress("http://www.lorvarix.example/"));
		// The bit is cleared on failure so the "Internet available" line of the program
		// information reports the result of the last check.
		if (available)
			QCOM_GeneralInfo.flags |= 0x00010000;
		else
			QCOM_GeneralInfo.flags &= ~0x00010000u;
		QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "{0} concluded, the internet is {1}available", functionName, available ? "" : "un");
		return available;
	}

	//	the SMTP server that QCOM_MAIL_SERVER names as host:port, else the local mail server
	private string QCOM_MailServer()
	{
		// With the variable unset the result is "localhost:25", which QCOM_SendMailMessage splits
		// at the colon into host and port.
		return Environment.GetEnvironmentVariable("QCOM_MAIL_SERVER") ?? "localhost:25";
	}

	//	the program's and the computer's information, one "name : value" line each
	private string QCOM_ProgramInformationText()
	{
		StringBuilder information = new StringBuilder();

		// The running version is the same literal that QCOM_CheckForCurrentSoftwareVersion
		// compares against.
		information.AppendFormat("QCOM version {0} build {1:D}\n", "1.0.7.4", Module1.QCOM_BuildNumber);
		information.AppendFormat("Operator {0} on computer {1} ({2:D} processors)\n", Environment.UserName, Environment.MachineName, Environment.ProcessorCount);
		information.AppendFormat("Operating system : {0}\n", QCOM_GeneralInfo.windowsVersion);
		information.AppendFormat("Runtime version : {0}\n", Environment.Version);
		information.AppendFormat("Command line : {0}\n", QCOM_GeneralInfo.commandLine);
		information.AppendFormat("Config file : {0}\n", QCOM_GeneralInfo.configFilePath);
		information.AppendFormat("Log folder : {0}\n", QCOM_GeneralInfo.logDirectory);
		information.AppendFormat("Error log : {0}\n", QCOM_GeneralInfo.errorLogPath);
		information.AppendFormat("Event log : {0}\n", QCOM_GeneralInfo.eventLogPath);
		information.AppendFormat("Number of units : {0:D}\n", Module1.QCOM_CurrentNumberOfUnits);
		// X8 pads each value to eight hex digits; general flags 0x80010000 print as "0x80010000"
		// and, on the next two lines, read as expert mode on and internet available.
		information.AppendFormat("General flags : 0x{0:X8}  log flags : 0x{1:X8}  test flags : 0x{2:X8}\n", QCOM_GeneralInfo.flags, QCOM_GeneralInfo.logFlags, QCOM_GeneralInfo.testFlags);
		information.AppendFormat("Expert mode : {0}\n", ((QCOM_GeneralInfo.flags & 0x80000000) != 0) ? "on" : "off");
		// Reports the bit left by the last QCOM_InternetIsAvailable call; no new request is made
		// here.
		information.AppendFormat("Internet available : {0}\n", ((QCOM_GeneralInfo.flags & 0x00010000) != 0) ? "yes" : "no");
		information.AppendFormat("Web site : {0}\n", QCOM_WebAddress("http://www.lorvarix.example/"));
		information.AppendFormat("Mail server : {0}\n", QCOM_MailServer());
		information.AppendFormat("E-mail messages to : {0}  cc : {1}\n", QCOM_GeneralInfo.emailMessageToAddress, QCOM_GeneralInfo.emailMessageCCAddress);
		information.AppendFormat("Text messages to : {0}  cc : {1}\n", QCOM_GeneralInfo.textMessageToNumber, QCOM_GeneralInfo.textMessageCCNumber);
		information.AppendFormat("Sampling interval : {0:D} ms\n", Module1.QCOM_CurrentSamplingInterval);
		return information.ToString();
	}

	/// <summary>
	/// Builds a non-modal window with a Program tab and one tab per existing unit, each filled with
	/// a read-only text box from the two text builders.
	/// </summary>
	private void QCOM_ProgramInformationDisplayWindow()
	{
		string functionName = "QCOM_ProgramInformationDisplayWindow";
		Button closeButton;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		// Closing first keeps a single window, since pInfoTabControl and pInfoTabPageArray are
		// fields reused by every call.
		if (programInfoWindow != null)
			programInfoWindow.Close();
		programInfoWindow = new Form();
		programInfoWindow.Text = "QCOM Program Information";
		programInfoWindow.Icon = QCOM_SoftwareIcon;
		programInfoWindow.BackgroundImage = whiteSandBackground;
		programInfoWindow.FormBorderStyle = FormBorderStyle.Fixed3D;
		programInfoWindow.StartPosition = FormStartPosition.CenterScreen;
		programInfoWindow.MaximizeBox = false;
		programInfoWindow.HelpButton = false;
		programInfoWindow.Size = new Size(680, 470);
		pInfoTabControl = new TabControl();
		pInfoTabControl.Location = new Point(10, 10);
		pInfoTabControl.Size = new Size(648, 380);
		pInfoTabControl.TabPages.Add(new TabPage("Program"));
		QCOM_ProgramInformationAddText(pInfoTabControl.TabPages[0], QCOM_ProgramInformationText());
		//	a tab for each unit
		foreach (UnitInfo unit in QCOM_UnitInfoArray)
		{
			if ((unit != null) && ((unit.flags & QCOM_UNIT_EXISTS) == QCOM_UNIT_EXISTS))
			{
				// Pages are stored by unit number, so pInfoTabPageArray needs a slot for every
				// unit number; each tab is titled with the module serial number.
				pInfoTabPageArray[unit.unitNumber] = new TabPage(unit.moduleSerialNumber);
				QCOM_ProgramInformationAddText(pInfoTabPageArray[unit.unitNumber], QCOM_UnitInformationText(unit));
				pInfoTabControl.TabPages.Add(pInfoTabPageArray[unit.unitNumber]);
			}
		}
		programInfoWindow.Controls.Add(pInfoTabControl);
		closeButton = new Button();
		closeButton.Text = "Close";
		closeButton.Location = new Point(578, 400);
		closeButton.Size = new Size(80, 25);
		closeButton.BackgroundImage = sandBackground;
		closeButton.BackColor = Color.Transparent;
		closeButton.Cursor = Cursors.Hand;
		closeButton.Click += new EventHandler(QCOM_ProgramInformationCloseWindow);
		programInfoWindow.Controls.Add(closeButton);
		// CancelButton lets Escape close the window just as the Close button does.
		programInfoWindow.CancelButton = closeButton;
		programInfoWindow.Show();
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	private void QCOM_ProgramInformationAddText(TabPage tabPage, string informationText)
	{
		TextBox informationBox = new TextBox();

		informationBox.Multiline = true;
		informationBox.ReadOnly = true;
		informationBox.ScrollBars = ScrollBars.Both;
		informationBox.WordWrap = false;
		informationBox.Font = new Font(FontFamily.GenericMonospace, 9);
		informationBox.Dock = DockStyle.Fill;
		// A multiline TextBox breaks lines only at CR LF, so the builders' "\n" endings are
		// converted here; the monospace font and no word wrap keep the "name : value" lines as
		// written.
		informationBox.Text = informationText.Replace("\n", Environment.NewLine);
		tabPage.Controls.Add(informationBox);
	}

	/// <summary>
	/// Sends to the configured e-mail address with its cc, and does nothing when no To address is
	/// set.
	/// </summary>
	private void QCOM_SendEmailMessage(string subjectString, string messageString)
	{
		string functionName = "QCOM_SendEmailMessage";
		string toAddress = QCOM_GeneralInfo.emailMessageToAddress;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		if (!String.IsNullOrEmpty(toAddress))
		{
			// The sender falls back to the To address when the operator has saved none; the result
			// is ignored because QCOM_SendMailMessage already logs failures.
			QCOM_SendMailMessage(String.IsNullOrEmpty(QCOM_GeneralInfo.emailAddress) ? toAddress : QCOM_GeneralInfo.emailAddress,
				toAddress, QCOM_GeneralInfo.emailMessageCCAddress, subjectString, messageString, null);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	sends one message through the mail server; a failure goes to the event and error logs only, since errors send messages
	private bool QCOM_SendMailMessage(string fromAddress, string toAddress, string ccAddress, string subjectString, string messageString, string attachmentPath)
	{
		// "host:port" splits into two parts; a value without a colon gives one part and the port
		// defaults to 25.
		string[] mailServer = QCOM_MailServer().Split(':');

		try
		{
			// Int32.Parse runs inside the try, so a non-numeric port ends in the catch and a false
			// return; leaving the using disposes the message, which also disposes its attachment
			// and releases the zip file.
			using (MailMessage message = new MailMessage(fromAddress, toAddress, subjectString, messageString))
			using (SmtpClient client = new SmtpClient(mailServer[0], (mailServer.Length > 1) ? Int32.Parse(mailServer[1]) : 25))
			{
				// Cc and attachment are optional: a null or empty cc and a null path add nothing.
				if (!String.IsNullOrEmpty(ccAddress))
					message.CC.Add(ccAddress);
				if (attachmentPath != null)
					message.Attachments.Add(new Attachment(attachmentPath));
				client.Send(message);
			}
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    Message '{0}' sent to {1} through {2}", subjectString, toAddress, QCOM_MailServer());
			return true;
		}
		catch (Exception exception)
		{
			// Any exception ends here, such as a malformed address, an unreachable server or an
			// unreadable attachment, and the caller gets false.
			string failure = String.Format("Message '{0}' to {1} through {2} failed\nException: {3}", subjectString, toAddress, QCOM_MailServer(), exception.Message);
			QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "!!! " + failure);
			QCOM_UpdateErrorLog(failure);
			return false;
		}
	}

	/// <summary>
	/// Mails the message to the configured ten-digit numbers through the e-mail-to-text gateway,
	/// and does nothing when no To number is set.
	/// </summary>
	private void QCOM_SendTextMessage(string subjectString, string messageString)
	{
		string functionName = "QCOM_SendTextMessage";
		string toNumber = QCOM_GeneralInfo.textMessageToNumber;
		string ccNumber = QCOM_GeneralInfo.textMessageCCNumber;

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} called", functionName);
		if (!String.IsNullOrEmpty(toNumber))
		{
			// A number becomes an address at the gateway, so 5551234567 becomes 5551234567@
			// followed by the gateway constant; the sender falls back to the To number's gateway
			// address, and an empty cc number sends no cc.
			QCOM_SendMailMessage(String.IsNullOrEmpty(QCOM_GeneralInfo.emailAddress) ? toNumber + "@" + QCOM_TextMessageGateway : QCOM_GeneralInfo.emailAddress,
				toNumber + "@" + QCOM_TextMessageGateway, String.IsNullOrEmpty(ccNumber) ? null : ccNumber + "@" + QCOM_TextMessageGateway, subjectString, messageString, null);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}

	//	a unit's module and transducer information, one "name : value" line each
	private string QCOM_UnitInformationText(UnitInfo unit)
	{
		StringBuilder information = new StringBuilder();

		information.AppendFormat("Unit {0:D} : module {1}\n", unit.unitNumber, unit.moduleSerialNumber);
		information.AppendFormat("Module firmware : {0}\n", unit.firmwareString);
		information.AppendFormat("Transducer : {0}  part number : {1}  type : {2:D}\n", unit.transducerSerialNumber, unit.transducerPartNumber, unit.transducerType);
		information.AppendFormat("Unit flags : 0x{0:X8}  data log flags : 0x{1:X8}  test flags : 0x{2:X8}\n", unit.flags, unit.dataLogFlags, unit.testFlags);
		information.AppendFormat("I2C data rate : {0} kHz\n", unit.dataRate);
		information.AppendFormat("Coefficient file : {0}\n", unit.coefficientFilePath);
		information.AppendFormat("Data log file : {0}\n", unit.dataLogFilePath);
		information.AppendFormat("Test results file : {0}\n", unit.testResultsFilePath);
		// The values come straight from the unit's psi and Celsius fields with four decimals, so
		// 14.7 shows as 14.7000, not in the default units used by QCOM_SendTransducerReadings.
		information.AppendFormat("Last readings : {0:F4} psi  {1:F4} C\n", unit.pressureValuePSI, unit.temperatureValueCelsius);
		return information.ToString();
	}

	/// <summary>
	/// Validating handler for the expert e-mail boxes; an empty field passes and turns that
	/// recipient off, since QCOM_SendEmailMessage skips an empty To address.
	/// </summary>
	private void QCOM_ValidateEmailMessageAddresses(object sender, CancelEventArgs evt)
	{
		string functionName = "QCOM_ValidateEmailMessageAddresses";
		string toAddress = QCOM_CleanUpTextBoxTextString(expertEmailMessageToAddressBox.Text);
		string ccAddress = QCOM_CleanUpTextBoxTextString(expertEmailMessageCCAddressBox.Text);

		if (((toAddress.Length == 0) || QCOM_EmailAddressFormatIsValid(toAddress)) && ((ccAddress.Length == 0) || QCOM_EmailAddressFormatIsValid(ccAddress)))
		{
			// On success the cleaned values go both into QCOM_GeneralInfo and back into the boxes
			// before QCOM_UpdateMessageChecks is called.
			QCOM_GeneralInfo.emailMessageToAddress = toAddress;
			QCOM_GeneralInfo.emailMessageCCAddress = ccAddress;
			expertEmailMessageToAddressBox.Text = toAddress;
			expertEmailMessageCCAddressBox.Text = ccAddress;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : E-mail to '{1}' cc '{2}'", functionName, toAddress, ccAddress);
			QCOM_UpdateMessageChecks();
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "An e-mail address must have the form name@domain.ext");
			// Cancel keeps focus in the box until both addresses are empty or valid; nothing is
			// stored on failure.
			evt.Cancel = true;
		}
	}

	private void QCOM_ValidateTextMessageNumbers(object sender, CancelEventArgs evt)
	{
		string functionName = "QCOM_ValidateTextMessageNumbers";
		// Dashes and dots are stripped before the check, so "555-123-4567" and "555.123.4567" are
		// both stored as "5551234567".
		string toNumber = QCOM_CleanUpTextBoxTextString(expertTextMessageToNumberBox.Text).Replace("-", "").Replace(".", "");
		string ccNumber = QCOM_CleanUpTextBoxTextString(expertTextMessageCCNumberBox.Text).Replace("-", "").Replace(".", "");

		// Both numbers must pass; an empty one is accepted and means no message goes to it.
		if (QCOM_TextMessageNumberIsValid(toNumber) && QCOM_TextMessageNumberIsValid(ccNumber))
		{
			QCOM_GeneralInfo.textMessageToNumber = toNumber;
			QCOM_GeneralInfo.textMessageCCNumber = ccNumber;
			expertTextMessageToNumberBox.Text = toNumber;
			expertTextMessageCCNumberBox.Text = ccNumber;
			QCOM_RecordEvent(Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled, "    {0} : Text to '{1}' cc '{2}'", functionName, toNumber, ccNumber);
			QCOM_UpdateMessageChecks();
			evt.Cancel = false;
		}
		else
		{
			QCOM_ErrorAlert(functionName, null, 0, 0x110, "A text message number must have ten digits");
			// Cancel keeps focus in the box, and neither number is stored until both are valid.
			evt.Cancel = true;
		}
	}

	//	a text message number is empty or has ten digits
	private bool QCOM_TextMessageNumberIsValid(string number)
	{
		// Any length other than zero or ten fails here; an empty string then passes because the
		// loop has nothing to check. Char.IsDigit also accepts the decimal digits of other
		// scripts.
		if ((number.Length != 0) && (number.Length != 10))
			return false;
		foreach (char digit in number)
		{
			if (!Char.IsDigit(digit))
				return false;
		}
		return true;
	}

	//	a web address of the code, its scheme and host replaced by the web server that QCOM_WEB_SERVER names (e.g. http://127.0.0.1:8080)
	private string QCOM_WebAddress(string address)
	{
		string webServer = Environment.GetEnvironmentVariable("QCOM_WEB_SERVER");

		// An unset or empty variable leaves the address unchanged.
		if (String.IsNullOrEmpty(webServer))
			return address;
		// Only scheme, host and port change: a server value ending in "/" loses the slash, and the
		// path, which starts with "/", is appended with its query, so exactly one slash joins
		// them.
		return webServer.TrimEnd('/') + new Uri(address).PathAndQuery;
	}

	//	starts or stops sending a unit's transducer readings every so many minutes, as its expert check says
	private void QCOM_StartStopSendingReadingsUnit(UnitInfo unit)
	{
		uint unitNumber = unit.unitNumber;
		uint minutes;

		// One timer per unit, made on first use; its Tag holds the unit number as a uint, which
		// QCOM_SendEveryTimerElapsed unboxes with a uint cast, so the type must stay uint.
		if (sendEveryTimerArray[unitNumber] == null)
		{
			sendEveryTimerArray[unitNumber] = new Timer();
			// The timer ticks once a minute; the minute countdown itself lives in the
			// remaining-minutes label's Tag.
			sendEveryTimerArray[unitNumber].Interval = 60000;
			sendEveryTimerArray[unitNumber].Tag = unitNumber;
			sendEveryTimerArray[unitNumber].Tick += new EventHandler(QCOM_SendEveryTimerElapsed);
		}
		// Stopping on every call makes a restart begin a fresh full minute, and leaves the timer
		// stopped with an empty label when the check is off.
		sendEveryTimerArray[unitNumber].Stop();
		expertSendEveryMinutesRemainingLabelArray[unitNumber].Text = String.Empty;
		if ((unit.flags & 0x20000000) != 0)
		{
			// Unparsable or zero text falls back to 60 minutes, which is written back into the
			// box.
			if (!QCOM_ParseAndConvertStringToUnsigned(expertSendEveryBoxArray[unitNumber].Text, &minutes) || (minutes == 0))
			{
				minutes = 60;
				expertSendEveryBoxArray[unitNumber].Text = String.Format("{0:D}", minutes);
			}
			// The Tag holds the remaining minutes as a uint, which the tick handler decrements.
			expertSendEveryMinutesRemainingLabelArray[unitNumber].Tag = minutes;
			expertSendEveryMinutesRemainingLabelArray[unitNumber].Text = String.Format("({0:D} minutes remaining)", minutes);
			sendEveryTimerArray[unitNumber].Start();
		}
	}

	private void QCOM_SendEveryTimerElapsed(object sender, EventArgs evt)
	{
		uint unitNumber = (uint) ((Timer) sender).Tag;
		// With 3 in the box the label counts 3, 2, 1; on the third tick the count reaches 0,
		// readings are sent and the count reloads to 3, giving one send every three minutes.
		uint minutes = (uint) expertSendEveryMinutesRemainingLabelArray[unitNumber].Tag - 1;

		if (minutes == 0)
		{
			QCOM_SendTransducerReadings(QCOM_UnitInfoArray[unitNumber]);
			// The box is read again so an edit takes effect on the next cycle; Math.Max turns a
			// zero left in minutes into 1, so the countdown never rests at zero.
			QCOM_ParseAndConvertStringToUnsigned(expertSendEveryBoxArray[unitNumber].Text, &minutes);
			minutes = Math.Max(minutes, 1);
		}
		expertSendEveryMinutesRemainingLabelArray[unitNumber].Tag = minutes;
		expertSendEveryMinutesRemainingLabelArray[unitNumber].Text = String.Format("({0:D} minutes remaining)", minutes);
	}

	//	sends the unit's present pressure and temperature by e-mail and text message
	private void QCOM_SendTransducerReadings(UnitInfo unit)
	{
		string functionName = "QCOM_SendTransducerReadings";

		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0}({1:D}) called", functionName, unit.unitNumber);
		// Readings are sent only when QCOM_RetrieveTransducerReadings returns 0; otherwise nothing
		// goes out.
		if (QCOM_RetrieveTransducerReadings(unit) == 0)
		{
			// Pressure and temperature are converted to the default units and formatted with
			// QCOM_PrecisionFormatString, each followed by its unit name.
			string readings = String.Format("Transducer {0} on module {1} at {2} : {3} {4}, {5} {6}", unit.transducerSerialNumber, unit.moduleSerialNumber, DateTime.Now,
				String.Format(QCOM_PrecisionFormatString, QCOM_GetPressureValue(unit, Module1.QCOM_DefaultPressureUnits)), QCOM_PressureUnitsStringArray[Module1.QCOM_DefaultPressureUnits],
				String.Format(QCOM_PrecisionFormatString, QCOM_GetTemperatureValue(unit, Module1.QCOM_DefaultTemperatureUnits)), QCOM_TemperatureUnitsStringArray[Module1.QCOM_DefaultTemperatureUnits]);
			// Each sender checks its own configured recipient, so e-mail and text messages can be
			// turned off separately.
			QCOM_SendEmailMessage("QCOM Transducer Readings", readings);
			QCOM_SendTextMessage("QCOM Transducer Readings", readings);
		}
		QCOM_RecordEvent(Module1.QCOM_EventLogBasicEnabled || Module1.QCOM_EventLogVerboseEnabled || Module1.QCOM_EventLogDetailedEnabled || Module1.QCOM_EventLogTestEnabled, "{0} concluded", functionName);
	}
}
