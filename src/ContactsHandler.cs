namespace CyreZo
{
	/// <summary>
	/// Holds the contacts of the client; LoadContactsTree shows them.
	/// </summary>
	public class ContactsHandler
	{
		public Contacts CyreZoContacts = new Contacts();
	}
}
