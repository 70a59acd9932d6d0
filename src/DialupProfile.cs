namespace CyreZo
{
	/// <summary>
	/// Profile of the MODEM bearers.
	/// </summary>
	public class DialupProfile : Profile
	{
	}
}
