using System.Drawing;
using System.Windows.Forms;

namespace CyreZo
{
	/// <summary>
	/// Combo box that draws its items in the skin's colours: the drop-down rows alternate
	/// between two colours and the selected row has its own.
	/// </summary>
	public class FlexComboBox : ComboBox
	{
		public Color BackGroundColorDropDown = Color.White;
		public Color BackGroundColorDropDownTwo = Color.White;
		public Color DefaultBGColor = Color.White;
		public Color DefaultSelColor = SystemColors.Highlight;
		public Color ForeSelColor = SystemColors.HighlightText;

		public FlexComboBox()
		{
			DrawMode = DrawMode.OwnerDrawFixed;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			Color clrBack, clrFore = ForeColor;
			if ((e.State & DrawItemState.Selected) != 0)
			{
				clrBack = DefaultSelColor;
				clrFore = ForeSelColor;
			}
			else if ((e.State & DrawItemState.ComboBoxEdit) != 0 || e.Index < 0)
				clrBack = DefaultBGColor;
			else
				clrBack = (e.Index % 2 == 0) ? BackGroundColorDropDown : BackGroundColorDropDownTwo;

			using (Brush brBack = new SolidBrush(clrBack))
				e.Graphics.FillRectangle(brBack, e.Bounds);
			if (e.Index >= 0)
				TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), Font, e.Bounds, clrFore, TextFormatFlags.VerticalCenter);
		}
	}
}
