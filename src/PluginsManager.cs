namespace CyreZo
{
	/// <summary>
	/// Holds the device plugins that the program has loaded, by network type.
	/// </summary>
	public class PluginsManager
	{
		private static PluginsManager m_objInstance = new PluginsManager();
		private NetworkPluginsCollection m_objNetworkPlugins = new NetworkPluginsCollection();

		public static PluginsManager Instance
		{
			get { return m_objInstance; }
		}

		/// <summary>
		/// The plugins of each network type; a network without plugins gives null.
		/// </summary>
		public NetworkPluginsCollection NetworkPlugins
		{
			get { return m_objNetworkPlugins; }
		}
	}
}
