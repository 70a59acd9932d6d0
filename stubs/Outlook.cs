// Stand-in for the Outlook COM object model (Outlook.Application, NameSpace, MailItem), which
// does not exist off Windows. It does not send mail: Display and Send write the mail item, as
// the code set it, into one text file in the outbox folder named by the environment variable
// CYREZO_OUTLOOK_OUTBOX. Without that setting it behaves as a machine without Outlook: creating
// the Application fails with a COMException.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Outlook
{
	public enum OlItemType
	{
		olMailItem = 0
	}

	public class Application
	{
		public const string STR_OUTBOX_SETTING = "CYREZO_OUTLOOK_OUTBOX";

		public Application()
		{
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(STR_OUTBOX_SETTING)))
				throw new COMException("Outlook is not installed: no COM server for Outlook.Application");
		}

		public NameSpace GetNamespace(string strType)
		{
			return new NameSpace();
		}

		public object CreateItem(OlItemType enType)
		{
			return new MailItem(Environment.GetEnvironmentVariable(STR_OUTBOX_SETTING));
		}
	}

	public class NameSpace
	{
		public void Logon(object objProfile, object objPassword, object objShowDialog, object objNewSession)
		{
		}
	}

	public class Attachments
	{
		internal ArrayList m_alFiles = new ArrayList();

		public object Add(object objSource, object objType, object objPosition, object objDisplayName)
		{
			if (!File.Exists((string)objSource))
				throw new COMException("Cannot find the attachment " + objSource);
			m_alFiles.Add(objDisplayName + " (" + objSource + ")");
			return objSource;
		}
	}

	public class MailItem
	{
		private string m_strOutbox;

		public string To = "";
		public string Subject = "";
		public string Body = "";
		public Attachments Attachments = new Attachments();

		internal MailItem(string strOutbox)
		{
			m_strOutbox = strOutbox;
		}

		public void Display(object objModal)
		{
			Write("Display (modal: " + objModal + ")");
		}

		public void Send()
		{
			Write("Send");
		}

		private void Write(string strAction)
		{
			StringBuilder sbItem = new StringBuilder();
			sbItem.AppendLine("Action: " + strAction);
			sbItem.AppendLine("To: " + To);
			sbItem.AppendLine("Subject: " + Subject);
			foreach (string strFile in Attachments.m_alFiles)
				sbItem.AppendLine("Attachment: " + strFile);
			sbItem.AppendLine("Body:");
			sbItem.Append(Body);
			Directory.CreateDirectory(m_strOutbox);
			File.WriteAllText(Path.Combine(m_strOutbox, DateTime.Now.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N") + ".txt"), sbItem.ToString());
		}
	}
}
