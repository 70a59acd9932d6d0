using System;
using System.IO;
using System.Windows.Forms;

namespace CyreZo
{
	/// <summary>
	/// Writes the errors and events of the library as dated lines to the log file of the day,
	/// in the Logs folder beside the program.
	/// </summary>
	public class BugsHandler
	{
		private static BugsHandler m_objInstance = new BugsHandler();
		private static object m_objLock = new object();

		public static BugsHandler Instance
		{
			get { return m_objInstance; }
		}

		public void Log(Exception exp, string strModule)
		{
			WriteLine("ERROR", strModule, exp.GetType().FullName + ": " + exp.Message);
		}

		/// <summary>
		/// With blnShowUser set the error is shown to the user as well.
		/// </summary>
		public void Log(Exception exp, bool blnShowUser)
		{
			WriteLine("ERROR", "", exp.GetType().FullName + ": " + exp.Message);
			if (blnShowUser)
				MessageBox.Show(exp.Message);
		}

		public void Log(LogInfoLevel enLevel, string strMessage, string strModule)
		{
			WriteLine(enLevel.ToString(), strModule, strMessage);
		}

		/// <summary>
		/// A log that cannot be written is skipped, so logging never throws to the caller.
		/// </summary>
		private void WriteLine(string strLevel, string strModule, string strMessage)
		{
			try
			{
				lock (m_objLock)
				{
					string strFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
					Directory.CreateDirectory(strFolder);
					File.AppendAllText(Path.Combine(strFolder, GUIFuncLib.getLogFileName(PrefFrequency.DAILY, DateTime.Now)),
						DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + strLevel + "\t" + strModule + "\t" +
						strMessage.Replace(Environment.NewLine, " ") + Environment.NewLine);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
