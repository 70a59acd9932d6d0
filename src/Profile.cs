namespace CyreZo
{
	/// <summary>
	/// A connection profile; GetNetworkProfileType gives the profile type of a bearer.
	/// </summary>
	public class Profile
	{
	}
}
