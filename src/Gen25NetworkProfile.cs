namespace CyreZo
{
	/// <summary>
	/// Profile of the GSM and UMTS bearers.
	/// </summary>
	public class Gen25NetworkProfile : Profile
	{
	}
}
