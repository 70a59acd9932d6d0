namespace GUIFuncLib.DataHandler.ZMPreferences
{
	/// <summary>
	/// The user's preferences: the mail addresses and SMTP account that the logs and the
	/// feedback are sent with, and whether dialogs stay on top.
	/// </summary>
	public class MelsatiaPreferences
	{
		public static string EmailAddress = "";
		public static string SupportLogsEmailAddress = "";
		public static string UserName = "";
		public static string Password = "";
		public static string SMTPServer = "";
		public static bool AlwaysOnTop = false;
	}
}
