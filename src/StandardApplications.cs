namespace CyreZo
{
	/// <summary>
	/// The programs that the user has set for standard jobs, by key (openEmail reads
	/// "KeyStdAppEmail").
	/// </summary>
	public class StandardApplications : System.Collections.DictionaryBase
	{
		/// <summary>
		/// Returns null for a key that has no program.
		/// </summary>
		public StandardApplication GetItem(string strKey)
		{
			return (StandardApplication)Dictionary[strKey];
		}

		public void Add(string strKey, StandardApplication objApp)
		{
			Dictionary[strKey] = objApp;
		}
	}
}
