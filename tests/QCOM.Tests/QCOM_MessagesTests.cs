/*
 * Checks the program's outgoing messages and network helpers against local endpoints. Email alerts
 * and scheduled readings go to a one-message SMTP listener on the loopback. The update check reads
 * a version file from a local web server script, and the support log is zipped for email. The
 * program finds these endpoints through the QCOM_MAIL_SERVER and QCOM_WEB_SERVER environment
 * variables, which are set before the program starts and cleared in Dispose. The gui and
 * webStandIn fields hold what each test starts, so Dispose can close the window and kill the
 * server process even when an assertion fails first.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class QCOM_MessagesTests : IDisposable
{
	readonly string configHome = Path.Combine(Path.GetTempPath(), "QCOM-Tests-" + Guid.NewGuid().ToString("N"));
	QCOM_GUIClass gui;
	Process webStandIn;

	/// <summary>
	/// Binding to port 0 lets the operating system pick a free port; the listener is then stopped
	/// so the web server script can bind that port.
	/// </summary>
	static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint) listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	//	takes one SMTP session on the listener and keeps the message's data
	static void ReceiveOneMessage(TcpListener listener, StringBuilder data)
	{
		// Answers just enough SMTP for one message: a 220 greeting, 250 to any command it does not
		// single out, 354 and then 250 around the data, and 221 to QUIT. Commands are upper-cased
		// so they match in any case. AutoFlush sends each reply before the next read, and the CRLF
		// line ends are what SMTP uses.
		using (TcpClient client = listener.AcceptTcpClient())
		using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII))
		using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
		{
			string line;
			writer.WriteLine("220 localhost test listener");
			while ((line = reader.ReadLine()) != null)
			{
				string command = line.ToUpperInvariant();
				if (command.StartsWith("DATA"))
				{
					writer.WriteLine("354 go ahead");
					// The data ends at a line holding a single dot, and that line is not kept.
					while ((line = reader.ReadLine()) != ".")
						data.AppendLine(line);
					writer.WriteLine("250 accepted");
				}
				else if (command.StartsWith("QUIT"))
				{
					writer.WriteLine("221 bye");
					break;
				}
				else
					writer.WriteLine("250 ok");
			}
		}
	}

	[Fact]
	public void AnErrorAlertSendsAnEmailThatTheMailServerReceives()
	{
		TcpListener mailServer = new TcpListener(IPAddress.Loopback, 0);
		mailServer.Start();
		StringBuilder received = new StringBuilder();
		// Stopping the listener makes a pending accept throw SocketException. Catching it lets the
		// thread end quietly when no message came, and the Join below then fails the test.
		Thread receiving = new Thread(() => { try { ReceiveOneMessage(mailServer, received); } catch (SocketException) { } });
		receiving.Start();
		Environment.SetEnvironmentVariable("QCOM_MAIL_SERVER", "127.0.0.1:" + ((IPEndPoint) mailServer.LocalEndpoint).Port);
		gui = QCOM_Access.Started("QM1001", configHome);
		// The alert is mailed only with a recipient address and the enable switch set. The switch
		// is static, so the finally block turns it off again.
		QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").emailMessageToAddress = "operator@lorvarix.example";
		Module1.QCOM_SendEmailErrorMessagesEnabled = true;
		try
		{
			QCOM_Access.Call(gui, "QCOM_ErrorAlert", "Readings", null, 0u, 0u, "Transducer {0} did not answer", new object[] { "T1234" });
		}
		finally
		{
			Module1.QCOM_SendEmailErrorMessagesEnabled = false;
			mailServer.Stop();
		}

		// Waits up to ten seconds for the session to finish.
		Assert.True(receiving.Join(10000));
		Assert.Contains("Subject: QCOM Error Alert", received.ToString());
		Assert.Contains("Transducer T1234 did not answer", received.ToString());
	}

	[Fact]
	public void AUnitSendingItsReadingsEveryMinuteSendsThemWhenTheMinuteIsUp()
	{
		TcpListener mailServer = new TcpListener(IPAddress.Loopback, 0);
		mailServer.Start();
		StringBuilder received = new StringBuilder();
		Thread receiving = new Thread(() => { try { ReceiveOneMessage(mailServer, received); } catch (SocketException) { } });
		receiving.Start();
		Environment.SetEnvironmentVariable("QCOM_MAIL_SERVER", "127.0.0.1:" + ((IPEndPoint) mailServer.LocalEndpoint).Port);
		gui = QCOM_Access.Started("QM1001", configHome);
		QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").emailMessageToAddress = "operator@lorvarix.example";
		// A one-minute period; the timer handler is then called directly instead of waiting for
		// the minute.
		QCOM_Access.Field<TextBox[]>(gui, "expertSendEveryBoxArray")[0].Text = "1";
		QCOM_Access.Call(gui, "QCOM_ExpertSendUnitTransducerReadingsChecked", QCOM_Access.Field<CheckBox[]>(gui, "expertSendTransducerReadingsCheckArray")[0], EventArgs.Empty);
		try
		{
			QCOM_Access.Call(gui, "QCOM_SendEveryTimerElapsed", QCOM_Access.Field<System.Windows.Forms.Timer[]>(gui, "sendEveryTimerArray")[0], EventArgs.Empty);
		}
		finally
		{
			mailServer.Stop();
		}

		Assert.True(receiving.Join(10000));
		string message = received.ToString();
		// The body is base64, so everything after the first "base64" marker is decoded. Newlines
		// are dropped, and Convert.FromBase64String ignores any other whitespace.
		string body = Encoding.UTF8.GetString(Convert.FromBase64String(message.Substring(message.IndexOf("base64") + 6).Replace("\n", "")));
		Assert.Contains("Subject: QCOM Transducer Readings", message);
		Assert.Contains("Transducer XQM1001 on module QM1001", body);
		Assert.Contains(" psi, ", body);
	}

	[Fact]
	public void TheUpdateCheckReadsTheCurrentVersionFromTheWebSite()
	{
		string site = Path.Combine(configHome, "site");
		string repository = AppDomain.CurrentDomain.BaseDirectory;
		// Walks up from the test binaries to the first folder holding stubs/web. Trimming a
		// trailing slash first makes GetDirectoryName go up one level rather than only strip the
		// slash.
		while (!Directory.Exists(Path.Combine(repository, "stubs", "web")))
			repository = Path.GetDirectoryName(repository.TrimEnd('/'));
		Directory.CreateDirectory(Path.Combine(site, "public", "QCOM", "pkg"));
		File.WriteAllText(Path.Combine(site, "index.html"), "<html>Lorvarix</html>");
		// The site serves the same version the program reports as installed, so the check finds it
		// up to date.
		File.WriteAllText(Path.Combine(site, "public", "QCOM", "pkg", "QCOM-CurrentVersion.txt"), "1.0.7.4\n");
		int port = FreePort();
		webStandIn = Process.Start(new ProcessStartInfo("python3", String.Format("\"{0}\" --port {1} --root \"{2}\"",
			Path.Combine(repository, "stubs", "web", "QCOM_WebStandIn.py"), port, site)) { UseShellExecute = false, RedirectStandardOutput = true });
		// Blocks until the script prints its first line, so the program is not started before that
		// line appears.
		webStandIn.StandardOutput.ReadLine();
		Environment.SetEnvironmentVariable("QCOM_WEB_SERVER", "http://127.0.0.1:" + port);
		gui = QCOM_Access.Started("QM1001", configHome);

		QCOM_Access.Call(gui, "QCOM_CheckForCurrentSoftwareVersion", false);

		// This general flag bit is set once the check has run.
		Assert.NotEqual(0u, QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").flags & 0x00010000);
		string eventLog = File.ReadAllText(QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").eventLogPath);
		Assert.Contains("The installed QCOM software version 1.0.7.4 is up-to-date", eventLog);
		Assert.Contains("(the current version is 1.0.7.4)", eventLog);
	}

	[Fact]
	public void TheSupportLogZipHoldsTheSupportLogItselfAndTheEventLog()
	{
		gui = QCOM_Access.Started("QM1001", configHome);

		QCOM_Access.Call(gui, "QCOM_ToolStripSupportLogDropDownClicked", null, EventArgs.Empty);

		Form emailWindow = QCOM_Access.Field<Form>(gui, "emailSupportLogWindow");
		// The support-log handler leaves the zip's path in the email window's Tag.
		string zipPath = (string) emailWindow.Tag;
		emailWindow.Close();
		// Zip archives store entry names as plain text, so reading the bytes as ASCII is enough to
		// find both file names. The support log shares the zip's name with a .log extension.
		string zipped = Encoding.ASCII.GetString(File.ReadAllBytes(zipPath));
		Assert.Contains(Path.GetFileName(Path.ChangeExtension(zipPath, ".log")), zipped);
		Assert.Contains(Path.GetFileName(QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").eventLogPath), zipped);
	}

	[Fact]
	public void TextMessageNumbersAreCleanedUpAndKept()
	{
		gui = QCOM_Access.Started("QM1001", configHome);
		QCOM_Access.Field<TextBox>(gui, "expertTextMessageToNumberBox").Text = "(801) 555-1234";
		QCOM_Access.Field<TextBox>(gui, "expertTextMessageCCNumberBox").Text = "";
		CancelEventArgs validating = new CancelEventArgs();

		// A valid To number is stored with its punctuation and spaces removed, and an empty CC box
		// does not stop validation.
		QCOM_Access.Call(gui, "QCOM_ValidateTextMessageNumbers", null, validating);

		Assert.False(validating.Cancel);
		Assert.Equal("8015551234", QCOM_Access.Field<GeneralInfo>(gui, "QCOM_GeneralInfo").textMessageToNumber);
	}

	[Theory]
	[InlineData("8015551234", true)]
	[InlineData("", true)]
	[InlineData("801555123", false)]
	[InlineData("801555123x", false)]
	public void ATextMessageNumberIsEmptyOrHasTenDigits(string number, bool valid)
	{
		// Empty is allowed; nine digits, or any non-digit, fail.
		Assert.Equal(valid, QCOM_Access.Call(QCOM_Access.Unstarted(), "QCOM_TextMessageNumberIsValid", number));
	}

	[Fact]
	public void AnEmailAddressHasTheFormNameAtDomainDotExt()
	{
		gui = QCOM_Access.Started("QM1001", configHome);
		// A name, an @ and a domain with a dot are all needed; a missing @ or an empty name fails.
		Assert.Equal(true, QCOM_Access.Call(gui, "QCOM_EmailAddressFormatIsValid", "name@domain.ext"));
		Assert.Equal(false, QCOM_Access.Call(gui, "QCOM_EmailAddressFormatIsValid", "name.domain.ext"));
		Assert.Equal(false, QCOM_Access.Call(gui, "QCOM_EmailAddressFormatIsValid", "@domain.ext"));
	}

	public void Dispose()
	{
		if (gui != null)
			gui.Close();
		if (webStandIn != null)
			webStandIn.Kill();
		Environment.SetEnvironmentVariable("QCOM_MAIL_SERVER", null);
		Environment.SetEnvironmentVariable("QCOM_WEB_SERVER", null);
	}
}
