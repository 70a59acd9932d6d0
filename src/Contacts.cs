namespace CyreZo
{
	/// <summary>
	/// The contacts of the client, by key.
	/// </summary>
	public class Contacts : System.Collections.DictionaryBase
	{
		public System.Collections.ICollection Keys
		{
			get { return Dictionary.Keys; }
		}

		public Contact this[string strKey]
		{
			get { return (Contact)Dictionary[strKey]; }
			set { Dictionary[strKey] = value; }
		}

		public void Add(string strKey, Contact objContact)
		{
			Dictionary.Add(strKey, objContact);
		}
	}
}
