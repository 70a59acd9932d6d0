using System.Drawing;
using System.Windows.Forms;

namespace CyreZo
{
	/// <summary>
	/// Summary description for DataGridFlatTextBoxColumn.
	/// </summary>
	public class DataGridFlatTextBoxColumn : DataGridTextBoxColumn 
	{
		private int m_intCol;

		public event FormatCellDelegate FormatCellEvent = null;

		public DataGridFlatTextBoxColumn(int intColumn) : base ()
		{
			this.m_intCol = intColumn;
		}

		public DataGridFlatTextBoxColumn(int intColumn, 
										string strMapName, 
										string strHeadText, 
										int intWidth, 
										System.Drawing.Color clrBack) : base ()
		{
			this.m_intCol = intColumn;
			this.MappingName = strMapName;
			this.HeaderText = strHeadText;
			this.Width = intWidth;
			this.TextBox.BackColor = clrBack;
		}
		
		protected override void Paint(System.Drawing.Graphics g, 
									System.Drawing.Rectangle bounds, 
									System.Windows.Forms.CurrencyManager source, 
									int rowNum, 
									System.Drawing.Brush backBrush, 
									System.Drawing.Brush foreBrush, 
									bool alignToRight)
		{			
			// The handler can change the font, fill, border and indent in the args before
			// painting. Without a handler the cell paints plain.
			DataGridFlatTextBoxEventArgs args = new DataGridFlatTextBoxEventArgs(Control.DefaultFont, rowNum, this.m_intCol, 0);
			
			//Trigger event here to format cell at certain row,col
			if (this.FormatCellEvent != null)
				this.FormatCellEvent(this, args);

			//If backBrush has been changed save it
			System.Drawing.Brush drawBrush = backBrush;
			if (args.FillColor != Color.Empty)
			{
				// A new brush is created only when a fill color is set; both paths dispose of it.
				drawBrush = new SolidBrush(args.FillColor);
				//Update the property so its saved when user clicks another cell
				this.TextBox.BackColor = args.FillColor;
			}

			//Determine if we have bold font (used as group level font)
			if (args.CellFont.Bold)
			{
				g.FillRectangle(drawBrush, bounds);

				if (args.PrefixSpace > 0)
					bounds.Offset(args.PrefixSpace * 6, 0);

				// Bold cells draw their text directly instead of calling base.Paint, so a null
				// cell value throws in ToString.
				g.DrawString(this.GetColumnValueAtRow(source,rowNum).ToString(), args.CellFont, foreBrush, bounds.X, bounds.Y);

				if (args.FillColor != Color.Empty)
					drawBrush.Dispose();
			}
			else
			{
				g.FillRectangle(drawBrush, bounds);

				if (args.PrefixSpace > 0)
					bounds.Offset(args.PrefixSpace * 6, 0);

				// base.Paint fills the cell again, so it gets the custom fill, and the border
				// is drawn after it.
				base.Paint(g, bounds, source, rowNum, drawBrush, foreBrush, alignToRight);

				if (args.BorderColor != System.Drawing.Color.Empty)
				{
					Pen p = new Pen(args.BorderColor, 2);
					g.DrawRectangle(p, bounds);
					p.Dispose();
				}

				//If drawBrush has been allocated -> dispose of it
				if (args.FillColor != Color.Empty)
					drawBrush.Dispose();
			}
		}

	}
}
