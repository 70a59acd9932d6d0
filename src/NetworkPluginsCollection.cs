namespace CyreZo
{
	/// <summary>
	/// The plugin collections of the PluginsManager, keyed by network type.
	/// </summary>
	public class NetworkPluginsCollection : System.Collections.DictionaryBase
	{
		/// <summary>
		/// Returns null for a network type that has no collection.
		/// </summary>
		public PluginsRefCollection this[NetworkType enType]
		{
			get { return (PluginsRefCollection)Dictionary[enType]; }
			set { Dictionary[enType] = value; }
		}
	}
}
