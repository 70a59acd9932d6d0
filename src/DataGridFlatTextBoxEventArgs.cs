/*
 * Carries one cell's paint settings between DataGridFlatTextBoxColumn and a format handler. Row
 * and Col say which cell is being painted, and the handler can set CellFont, FillColor,
 * BorderColor and PrefixSpace. Both colors start as Color.Empty, which the column reads as no
 * change, and each unit of PrefixSpace shifts the text 6 pixels.
 */
using System;

namespace CyreZo
{
	public class DataGridFlatTextBoxEventArgs : System.EventArgs
	{
		private System.Drawing.Font m_fntCell;
		private int m_intRow;
		private int m_intCol;
		private int m_intSpace;
		private System.Drawing.Color m_clrBorder;
		private System.Drawing.Color m_clrFill;

		public System.Drawing.Color FillColor
		{
			get{return this.m_clrFill;}
			set{this.m_clrFill = value;}
		}

		public System.Drawing.Font CellFont
		{
			get{return this.m_fntCell;}
			set{this.m_fntCell = value;}
		}

		public int Row
		{
			get{return this.m_intRow;}
			set{this.m_intRow = value;}
		}

		public int Col
		{
			get{return this.m_intCol;}
			set{this.m_intCol = value;}
		}

		public int PrefixSpace
		{
			get{return this.m_intSpace;}
			set{this.m_intSpace = value;}
		}

		public System.Drawing.Color BorderColor
		{
			get{return this.m_clrBorder;}
			set{this.m_clrBorder = value;}
		}

		public DataGridFlatTextBoxEventArgs(System.Drawing.Font fntCell, int intRow, int intCol, int intSpace) : base()
		{
			this.m_fntCell = fntCell;
			this.m_intRow = intRow;
			this.m_intCol = intCol;
			this.m_intSpace = intSpace;
			this.m_clrBorder = System.Drawing.Color.Empty;
			this.m_clrFill = System.Drawing.Color.Empty;
		}
	}
}
