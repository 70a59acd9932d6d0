using System;
using System.Collections;
using System.IO;

namespace CyreZo
{
	/// <summary>
	/// Gives the texts of the language keys, read from Language.txt beside the program: one
	/// key=text line per key.
	/// </summary>
	public class LanguageHandler
	{
		public const string STR_LANGUAGE_FILE = "Language.txt";

		private static LanguageHandler m_objInstance = new LanguageHandler();
		private Hashtable m_htTexts = new Hashtable();

		public static LanguageHandler Instance
		{
			get { return m_objInstance; }
		}

		private LanguageHandler()
		{
			string strFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, STR_LANGUAGE_FILE);
			if (!File.Exists(strFile))
				return;
			foreach (string strLine in File.ReadAllLines(strFile))
			{
				int intIndex = strLine.IndexOf('=');
				if (intIndex > 0)
					m_htTexts[strLine.Substring(0, intIndex).Trim()] = strLine.Substring(intIndex + 1).Trim();
			}
		}

		/// <summary>
		/// Returns null for a key that the language has no text for.
		/// </summary>
		public string getString(string strKey)
		{
			return (string)m_htTexts[strKey];
		}
	}
}
