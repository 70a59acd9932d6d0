namespace CyreZo
{
	/// <summary>
	/// A network found by a locater (IGUILocater.LocaterNetworks).
	/// </summary>
	public class Network
	{
	}
}
