namespace CyreZo
{
	/// <summary>
	/// A loaded plugin and whether it is the active one of its network.
	/// </summary>
	public class PluginRef
	{
		public bool Active;
		public DevicePlugin RefToPlugin;

		public PluginRef(DevicePlugin objPlugin, bool blnActive)
		{
			RefToPlugin = objPlugin;
			Active = blnActive;
		}
	}
}
