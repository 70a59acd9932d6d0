namespace CyreZo
{
	/// <summary>
	/// A standard program: its path, with arguments after it if it has any.
	/// </summary>
	public class StandardApplication
	{
		public string strLocation;

		public StandardApplication(string strPath)
		{
			strLocation = strPath;
		}
	}
}
