namespace CyreZo
{
	/// <summary>
	/// The plugins of one network type, in the order they were added.
	/// </summary>
	public class PluginsRefCollection : System.Collections.CollectionBase
	{
		public PluginRef this[int intIndex]
		{
			get { return (PluginRef)List[intIndex]; }
			set { List[intIndex] = value; }
		}

		public int Add(PluginRef objNew)
		{
			return List.Add(objNew);
		}
	}
}
