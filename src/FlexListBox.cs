/*
 * Owner-draws each list row: the selected row gets DefaultSelColor behind the system highlight
 * text colour, and other rows get DefaultBGColor behind ForeColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CyreZo
{
	/// <summary>
	/// List box that draws its items in the skin's colours.
	/// </summary>
	public class FlexListBox : ListBox
	{
		public Color DefaultBGColor = Color.White;
		public Color DefaultSelColor = SystemColors.Highlight;

		public FlexListBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			bool blnSelected = (e.State & DrawItemState.Selected) != 0;
			using (Brush brBack = new SolidBrush(blnSelected ? DefaultSelColor : DefaultBGColor))
				e.Graphics.FillRectangle(brBack, e.Bounds);
			// The index is -1 when a draw comes with no item, as in an empty list; only the
			// background is filled then, which avoids reading Items[-1].
			if (e.Index >= 0)
				TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), Font, e.Bounds,
					blnSelected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter);
		}
	}
}
