namespace CyreZo
{
	/// <summary>
	/// An item of a FlexComboBox or FlexListBox: the text shown and the value behind it.
	/// </summary>
	public class FlexListItem
	{
		public string ItemText;
		public string ItemValue;

		/// <summary>
		/// The third argument is extra data of the caller's; the list does not use it.
		/// </summary>
		public FlexListItem(string strText, string strValue, object objTag)
		{
			ItemText = strText;
			ItemValue = strValue;
		}

		/// <summary>
		/// The list shows, and selects by, the item text.
		/// </summary>
		public override string ToString()
		{
			return ItemText;
		}
	}
}
