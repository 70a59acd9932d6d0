using CyreZo;

namespace AppDataHandler
{
	/// <summary>
	/// The client's data that the program fills: its details, contacts and standard programs.
	/// </summary>
	public class AppDataHandler
	{
		private static AppDataHandler m_objInstance = new AppDataHandler();

		public GUIFuncLib.DataHandler.CriticalDetails CriticalDetails = new GUIFuncLib.DataHandler.CriticalDetails();
		public ContactsHandler ContactsHandler = new ContactsHandler();
		public StandardApplications StandardApplications = new StandardApplications();

		public static AppDataHandler Instance
		{
			get { return m_objInstance; }
		}
	}
}
