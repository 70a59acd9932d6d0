namespace GUIFuncLib.DataHandler
{
	/// <summary>
	/// The login of the user.
	/// </summary>
	public class UserSecurityDetails
	{
		public string UserLoginID = "";
	}
}
