namespace CyreZo
{
	/// <summary>
	/// Base class of the device plugins that the program loads and registers with the
	/// PluginsManager.
	/// </summary>
	public class DevicePlugin
	{
	}
}
