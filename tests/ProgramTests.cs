/*
 * Checks how GUIFuncLib starts programs, opens mail, repairs the network and looks for registry
 * keys. Each test puts its own folder of small shell scripts first on PATH, ahead of the tools
 * folder. Each script sleeps and then appends its name and arguments as one line to the record
 * file named by CYREZO_TOOLS_LOG, so tests check which programs ran, and in what order, by reading
 * that file. The constructor changes PATH and that variable for the whole process, and Dispose
 * restores PATH and deletes the folder. Logged messages are checked only in the text that
 * Gui.LogText gained after a saved snapshot.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace CyreZo.Tests
{
	/// <summary>
	/// Starts programs as the library does. Each test gets a folder of small recording scripts
	/// first on PATH, and the stand-ins of the Windows network tools from stubs/tools.
	/// </summary>
	public class ProgramTests : IDisposable
	{
		private string m_strFolder = Path.Combine(Path.GetTempPath(), "cyrezo-programs-" + Guid.NewGuid().ToString("N"));
		private string m_strRecord;
		/// <summary>
		/// PATH is saved when the instance is built so Dispose can restore it.
		/// </summary>
		private string m_strPath = Environment.GetEnvironmentVariable("PATH");

		public ProgramTests()
		{
			Directory.CreateDirectory(m_strFolder);
			m_strRecord = Path.Combine(m_strFolder, "record.log");
			// Four levels up from the build output folder. The order is scripts, then tools, then
			// the old PATH, so a script here hides any program of the same name elsewhere.
			string strTools = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/tools"));
			Environment.SetEnvironmentVariable("PATH", m_strFolder + ":" + strTools + ":" + m_strPath);
			Environment.SetEnvironmentVariable("CYREZO_TOOLS_LOG", m_strRecord);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("PATH", m_strPath);
			Environment.SetEnvironmentVariable("CYREZO_TOOLS_LOG", null);
			Directory.Delete(m_strFolder, true);
		}

		/// <summary>
		/// A program that records its name and arguments, after the given delay.
		/// </summary>
		private string Program(string strName, double dblDelay)
		{
			// The program is put in place by another process, so no descriptor of this one that
			// is open for writing can make its start fail as busy.
			string strFile = Path.Combine(m_strFolder, strName), strSource = Path.GetTempFileName();
			// Program("tool", 0.5) gives a script that waits half a second and, when run with "-x
			// 1", appends "tool -x 1".
			File.WriteAllText(strSource, "#!/bin/sh\nsleep " + dblDelay + "\necho \"$(basename \"$0\") $*\" >> " + m_strRecord + "\n");
			// install copies the file and sets mode 755 in one step, so the copy can be run.
			System.Diagnostics.Process.Start("install", "-m 755 \"" + strSource + "\" \"" + strFile + "\"").WaitForExit();
			File.Delete(strSource);
			return strFile;
		}

		private string Recorded(int intLines)
		{
			// Waits up to 100 × 50 ms, about five seconds, for at least intLines lines, because
			// programs that are not waited for write later. Returns what is there, or "" if the
			// file never appeared.
			for (int intTry = 0; intTry < 100 && (!File.Exists(m_strRecord) || File.ReadAllLines(m_strRecord).Length < intLines); intTry++)
				Thread.Sleep(50);
			return File.Exists(m_strRecord) ? File.ReadAllText(m_strRecord) : "";
		}

		[Fact]
		public void StartProcessExeWaitsForTheProgramWhenAsked()
		{
			string strProgram = Program("tool", 0.5);
			// Waiting is requested here, so the record is read at once without Recorded, despite
			// the half-second delay.
			GUIFuncLib.StartProcessExe(strProgram, true, false, "-x 1");
			Assert.Equal("tool -x 1\n", File.ReadAllText(m_strRecord));

			string strBefore = Gui.LogText();
			// A missing program is not thrown to the caller; the Win32Exception shows up only in
			// the log.
			GUIFuncLib.StartProcessExe(Path.Combine(m_strFolder, "absent"), false, false, "");
			Assert.Contains("Win32Exception", Gui.LogText().Substring(strBefore.Length));
		}

		[Fact]
		public void OpenAppSplitsProgramAndArguments()
		{
			Program("viewer", 0);
			// The path is given with backslashes and must still resolve. openApp returns 1 on
			// success and 0 on failure.
			Assert.Equal(1, GUIFuncLib.openApp(m_strFolder.Replace('/', '\\') + "\\viewer -a -b", ExternalApplications.EXPLORER));
			Assert.Equal("viewer -a -b\n", Recorded(1));

			// The program name contains a space, so openApp must take "tail end" as the program
			// and "-n" as its argument.
			Program("tail end", 0);
			Assert.Equal(1, GUIFuncLib.openApp("tail end -n", ExternalApplications.EXPLORER));
			Assert.Equal("viewer -a -b\ntail end -n\n", Recorded(2));

			string strBefore = Gui.LogText();
			Assert.Equal(0, GUIFuncLib.openApp("", ExternalApplications.EXPLORER));
			Assert.Equal(0, GUIFuncLib.openApp("absent-program now", ExternalApplications.OUTLOOK));
			string strLogged = Gui.LogText().Substring(strBefore.Length);
			Assert.Contains(LanguageHandler.Instance.getString(Common.EmptyAppPath), strLogged);
			Assert.Contains(LanguageHandler.Instance.getString(Common.InvalidAppPath), strLogged);
		}

		[Fact]
		public void OpenEmailStartsTheUsersMailProgram()
		{
			Program("mailer", 0);
			StandardApplications colApps = AppDataHandler.AppDataHandler.Instance.StandardApplications;
			// Adds the email application under the key that openEmail is expected to read. The
			// finally empties the shared collection so it does not carry over into other tests.
			colApps.Add("KeyStdAppEmail", new StandardApplication(m_strFolder.Replace('/', '\\') + "\\mailer --compose"));
			try
			{
				GUIFuncLib.openEmail("ann@user.example", "", "", "Hi", "", "");
			}
			finally
			{
				colApps.Clear();
			}
			Assert.Equal("mailer --compose\n", Recorded(1));
		}

		[Fact]
		public void OpenEmailHandsTheMailtoTextToTheSystem()
		{
			// Mono starts a mailto: text as a program found on PATH; a recorder under that name
			// shows the text that openEmail built, its subject and body encoded.
			Program("mailto:ann@user.example?bcc=boss@user.example&subject=Logs%20%26%20notes&body=See%20the%20logs%3F%0Athanks", 0);
			// A mail program that is already running gets the message too.
			string strClient = Path.Combine(m_strFolder, "OUTLOOK");
			// Copies /bin/sleep under the name OUTLOOK and runs it for 30 seconds, so a process
			// with that name is running during openEmail. The finally kills it whatever happens.
			System.Diagnostics.Process.Start("install", "-m 755 /bin/sleep \"" + strClient + "\"").WaitForExit();
			System.Diagnostics.Process procClient = System.Diagnostics.Process.Start(strClient, "30");
			try
			{
				GUIFuncLib.openEmail("ann@user.example", "", "boss@user.example", "Logs & notes", "See the logs?\nthanks", "");
			}
			finally
			{
				procClient.Kill();
				procClient.WaitForExit();
			}
			// "Logs & notes" becomes Logs%20%26%20notes, and the newline in the body becomes %0A.
			// StartsWith allows for the space the script writes after its name when it gets no
			// arguments.
			Assert.StartsWith("mailto:ann@user.example?bcc=boss@user.example&subject=Logs%20%26%20notes&body=See%20the%20logs%3F%0Athanks", Recorded(1));

			string strBefore = Gui.LogText();
			// No script exists for this mailto text, so starting it fails and InvalidAppPath is
			// logged.
			GUIFuncLib.openEmail("bob@user.example", "cc@user.example", "", "", "", "");
			Assert.Contains(LanguageHandler.Instance.getString(Common.InvalidAppPath), Gui.LogText().Substring(strBefore.Length));
		}

		[Fact]
		public void RepairNetworkConnectionRunsEachToolInOrder()
		{
			string strBefore = Gui.LogText();
			GUIFuncLib.RepairNetworkConnection();
			// Recorded(6) waits for all six tool lines. The expected last line has no ".exe".
			Assert.Equal("ipconfig.exe /renew\narp.exe -d *\nnbtstat.exe -R\nnbtstat.exe -RR\nipconfig.exe /flushdns\nipconfig /registerdns\n", Recorded(6));
			string strLogged = Gui.LogText().Substring(strBefore.Length);
			Assert.Contains("Renewing IP Address...", strLogged);
			Assert.Contains("Flushing ARP...", strLogged);
			Assert.Contains("Flushing DNS...", strLogged);
			Assert.True(strLogged.IndexOf("Flushing ARP") < strLogged.IndexOf("Flushing DNS"));
		}

		[Fact]
		public void OutlookExistsReadsTheOutlookKeys()
		{
			// Passing false means no error if the key is missing. Removing the key first keeps the
			// result independent of earlier state, and the finally removes it again.
			Registry.ClassesRoot.DeleteSubKeyTree("Outlook.Application.9", false);
			Assert.False(GUIFuncLib.OutlookExists());
			Registry.ClassesRoot.CreateSubKey("Outlook.Application.9").Close();
			try
			{
				Assert.True(GUIFuncLib.OutlookExists());
			}
			finally
			{
				Registry.ClassesRoot.DeleteSubKeyTree("Outlook.Application.9", false);
			}
		}
	}
}
