namespace CyreZo
{
	/// <summary>
	/// Marker interfaces of the device plugins; GetActivePlugin(Type) picks the network of the
	/// plugin by them.
	/// </summary>
	public interface IBandSelection
	{
	}

	public interface ISIM
	{
	}

	public interface ISMS
	{
	}

	public interface IPhonebook
	{
	}

	public interface IProfiles
	{
	}
}
