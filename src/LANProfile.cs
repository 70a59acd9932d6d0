namespace CyreZo
{
	/// <summary>
	/// Profile of the LAN bearers.
	/// </summary>
	public class LANProfile : Profile
	{
	}
}
