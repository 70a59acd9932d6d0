namespace CyreZo
{
	/// <summary>
	/// A contact and the source it came from.
	/// </summary>
	public class Contact
	{
		public string ContactName;
		public ContactType ContactType;

		public Contact(string strName, ContactType enType)
		{
			ContactName = strName;
			ContactType = enType;
		}
	}
}
