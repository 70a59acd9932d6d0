namespace CyreZo
{
	/// <summary>
	/// Profile of the WLAN bearers.
	/// </summary>
	public class WLANProfile : Profile
	{
	}
}
