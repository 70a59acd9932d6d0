using CyreZo;

namespace GUIFuncLib.DataHandler
{
	/// <summary>
	/// The user's details and the edition of the client. The user is one per process, so the
	/// user details are static; the edition belongs to the AppDataHandler instance.
	/// </summary>
	public class CriticalDetails
	{
		public static string UserEmail = "";
		public static UserSecurityDetails UserSecurityDetails = new UserSecurityDetails();

		public ZMEdition Edition = ZMEdition.CYREZO_STANDARD;
		public OEMCard OEMFlag = OEMCard.CARD_MELSATIA;
		/// <summary>
		/// Prefix of the help file name, for example "EN".
		/// </summary>
		public string GUILanguage = "";
	}
}
