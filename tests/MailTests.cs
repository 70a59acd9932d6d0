/*
 * Checks how AsyncEmail sends mail: straight to an SMTP listener on port 25, or as an item written
 * to the folder named by the outbox environment variable. One SmtpServer is shared by every test
 * in the class as an xUnit class fixture. Each test gets a new MailTests instance, whose
 * constructor sets the static preferences and user details, writes a small log file and sets the
 * outbox variable, and whose Dispose clears them. Tests read results from the maildir's new folder
 * or from the single file in the outbox folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using GUIFuncLib.DataHandler;
using GUIFuncLib.DataHandler.ZMPreferences;
using Xunit;

namespace CyreZo.Tests
{
	/// <summary>
	/// An SMTP server on this machine (Debian's aiosmtpd) that stores each message it gets in a
	/// maildir.
	/// </summary>
	public class SmtpServer : IDisposable
	{
		/// <summary>
		/// A GUID keeps each fixture's maildir apart; it is passed as the Mailbox handler's
		/// argument, so delivered messages are stored under it.
		/// </summary>
		public readonly string Maildir = Path.Combine(Path.GetTempPath(), "cyrezo-mail-" + Guid.NewGuid().ToString("N"));
		private Process m_prcServer;

		public SmtpServer()
		{
			m_prcServer = Process.Start(new ProcessStartInfo("/usr/bin/python3",
				"-m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox " + Maildir) { UseShellExecute = false });
			// Tries up to 100 times, 100 ms apart, which is about ten seconds, until a TCP connect
			// to port 25 succeeds. If it never succeeds, the constructor still returns and the
			// tests fail on their assertions.
			for (int intTry = 0; intTry < 100; intTry++)
			{
				try
				{
					new TcpClient("127.0.0.1", 25).Close();
					return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
		}

		public string[] Messages()
		{
			string strNew = Path.Combine(Maildir, "new");
			// Before the first delivery the new folder may not exist, so an empty array is
			// returned instead of throwing.
			string[] arrFiles = Directory.Exists(strNew) ? Directory.GetFiles(strNew) : new string[0];
			return Array.ConvertAll(arrFiles, File.ReadAllText);
		}

		public void Dispose()
		{
			// Waiting for the exit after Kill lets the server let go of the maildir before the
			// folder is deleted.
			m_prcServer.Kill();
			m_prcServer.WaitForExit();
			Directory.Delete(Maildir, true);
		}
	}

	public class MailTests : IClassFixture<SmtpServer>, IDisposable
	{
		private SmtpServer m_objServer;
		private string m_strOutbox = Path.Combine(Path.GetTempPath(), "cyrezo-outbox-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// A fixed name, because the tests look for this exact file name in the attachment and the
		/// subject checks.
		/// </summary>
		private string m_strLogFile = Path.Combine(Path.GetTempPath(), "D1_2_2026.txt");

		public MailTests(SmtpServer objServer)
		{
			m_objServer = objServer;
			// These are static settings seen by the whole process, so Dispose sets them back to
			// empty strings.
			MelsatiaPreferences.SMTPServer = "127.0.0.1";
			MelsatiaPreferences.EmailAddress = "logs@cyrezo.example";
			MelsatiaPreferences.SupportLogsEmailAddress = "feedback@cyrezo.example";
			CriticalDetails.UserEmail = "ann@user.example";
			CriticalDetails.UserSecurityDetails.UserLoginID = "ann42";
			File.WriteAllText(m_strLogFile, "connected to LAN");
			// Each instance gets its own outbox folder; clearing this variable is what makes the
			// desktop-mail calls throw.
			Environment.SetEnvironmentVariable(Outlook.Application.STR_OUTBOX_SETTING, m_strOutbox);
		}

		public void Dispose()
		{
			MelsatiaPreferences.EmailAddress = MelsatiaPreferences.SupportLogsEmailAddress = MelsatiaPreferences.SMTPServer = "";
			Environment.SetEnvironmentVariable(Outlook.Application.STR_OUTBOX_SETTING, null);
			if (Directory.Exists(m_strOutbox))
				Directory.Delete(m_strOutbox, true);
		}

		private string OutboxItem()
		{
			// Assert.Single fails unless exactly one item was written, and returns that item's
			// path.
			return File.ReadAllText(Assert.Single(Directory.GetFiles(m_strOutbox)));
		}

		[Fact]
		public void SendEmailMailsTheLogFileToTheLogsAddress()
		{
			Assert.True(new AsyncEmail().SendEmail(m_strLogFile));
			// Filtering on the subject text keeps the test independent of messages that other
			// tests delivered to the shared server.
			string strMessage = Assert.Single(Array.FindAll(m_objServer.Messages(), m => m.Contains("Support Logs")));
			Assert.Contains("To: logs@cyrezo.example", strMessage);
			Assert.Contains("Subject: Support Logs from ann@user.example<<ann42>>", strMessage);
			Assert.Contains("D1_2_2026.txt", strMessage);
			// The attachment is expected in base64, so the test compares against the encoding of
			// the file's ASCII text.
			Assert.Contains(Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("connected to LAN")), strMessage);
		}

		[Fact]
		public void SendSupportEmailMailsTheFeedbackToTheSupportAddress()
		{
			Assert.True(new AsyncEmail().SendSupportEmail("The WLAN list is empty."));
			string strMessage = Assert.Single(Array.FindAll(m_objServer.Messages(), m => m.Contains("Customer Feedback")));
			Assert.Contains("To: feedback@cyrezo.example", strMessage);
			Assert.Contains("Subject: Customer Feedback ann@user.example<<ann42>>", strMessage);
			Assert.Contains("The WLAN list is empty.", strMessage);
		}

		[Fact]
		public void MailWithoutAnAddressOrFileFailsAndIsLogged()
		{
			// Counting before and after, and searching only the log text added after strLogBefore,
			// ignores what earlier tests produced.
			int intBefore = m_objServer.Messages().Length;
			string strLogBefore = Gui.LogText();
			// A blank address is enough to make SendSupportEmail return false; Dispose resets it.
			MelsatiaPreferences.SupportLogsEmailAddress = " ";
			Assert.False(new AsyncEmail().SendSupportEmail("lost"));
			// The path lies inside the outbox folder, which nothing has created yet, so the file
			// cannot exist.
			Assert.False(new AsyncEmail().SendEmail(Path.Combine(m_strOutbox, "missing.txt")));
			Assert.Equal(intBefore, m_objServer.Messages().Length);
			Assert.Contains("\tERROR\tCyreZo\t", Gui.LogText().Substring(strLogBefore.Length));
		}

		[Fact]
		public void SendMailViaOutlookShowsTheLogMailWithTheFileAttached()
		{
			Assert.True(new AsyncEmail().sendMailViaOutlook(m_strLogFile));
			string strItem = OutboxItem();
			Assert.StartsWith("Action: Display (modal: False)", strItem);
			Assert.Contains("To: logs@cyrezo.example", strItem);
			Assert.Contains("Subject: Support Logs from ann@user.example<<ann42>>", strItem);
			Assert.Contains("Attachment: D1_2_2026.txt (" + m_strLogFile + ")", strItem);
			Assert.EndsWith("Body:" + Environment.NewLine + "Log files from CyreZo Client", strItem);
		}

		[Fact]
		public void SendMailViaOutlookShowsAGivenMailModally()
		{
			Assert.True(new AsyncEmail().sendMailViaOutlook("bob@user.example", "Profiles", "Two profiles attached."));
			string strItem = OutboxItem();
			Assert.StartsWith("Action: Display (modal: True)", strItem);
			Assert.Contains("To: bob@user.example", strItem);
			Assert.Contains("Subject: Profiles", strItem);
			Assert.EndsWith("Two profiles attached.", strItem);
		}

		[Fact]
		public void SendSupportMailViaOutlookSendsTheFeedback()
		{
			Assert.True(new AsyncEmail().sendSupportMailViaOutlook("Roaming fails."));
			string strItem = OutboxItem();
			Assert.StartsWith("Action: Send", strItem);
			Assert.Contains("To: feedback@cyrezo.example", strItem);
			Assert.Contains("Subject: Customer Feedback ann@user.example<<ann42>>", strItem);
			Assert.EndsWith("Roaming fails.", strItem);
		}

		[Fact]
		public void OutlookMailFailsWhenOutlookIsMissingOrTheFileIs()
		{
			// With the variable still set, this call fails only because the file is missing, and
			// it must not create the outbox folder, as the last assertion checks.
			Assert.False(new AsyncEmail().sendMailViaOutlook(Path.Combine(m_strOutbox, "missing.txt")));
			Environment.SetEnvironmentVariable(Outlook.Application.STR_OUTBOX_SETTING, null);
			Assert.Equal("Please install Outlook", Assert.Throws<ApplicationException>(() => new AsyncEmail().sendSupportMailViaOutlook("x")).Message);
			Assert.Equal("Please install Outlook", Assert.Throws<ApplicationException>(() => new AsyncEmail().sendMailViaOutlook("a@b.example", "s", "b")).Message);
			Assert.False(Directory.Exists(m_strOutbox));
		}
	}
}
