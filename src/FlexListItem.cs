namespace CyreZo
{
	/// <summary>
	/// An item of a FlexComboBox or FlexListBox: the text shown and the value behind it.
	/// </summary>
	public class FlexListItem
	{
		public string ItemText;
		public string ItemValue;
		public object ItemTag;

		public FlexListItem(string strText, string strValue, object objTag)
		{
			ItemText = strText;
			ItemValue = strValue;
			ItemTag = objTag;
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
