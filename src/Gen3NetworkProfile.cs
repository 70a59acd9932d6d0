namespace CyreZo
{
	/// <summary>
	/// Profile of the SMARTPHONE and IMODE bearers.
	/// </summary>
	public class Gen3NetworkProfile : Profile
	{
	}
}
