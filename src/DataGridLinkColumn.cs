/*
 * Shows each cell of a read-only grid column as a LinkLabel placed over the cell as a child
 * control of the grid. The first paint of a row creates its label, and later paints reuse and
 * update it, so labels follow the data. Scrolling hides every label until the cells are painted
 * again. A click on a link is relayed through LinkClicked with a GridLinkData holding the row, the
 * column index and the row's bound item.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace CyreZo
{
	/// <summary>
	/// Row is the grid row, Col is the index given to the column's constructor, and Value is the
	/// row's item from the bound list.
	/// </summary>
	public class GridLinkData
	{
		public int Row;
		public int Col;
		public object Value;
		public GridLinkData(int intR, int intC, object objV)
		{
			Row = intR;
			Col = intC;
			Value = objV;
		}
	}

	/// <summary>
	/// Summary description for DataGridLinkColumn.
	/// </summary>
	public class DataGridLinkColumn : System.Windows.Forms.DataGridColumnStyle 
	{
		/// <summary>
		/// This maps each row number to the LinkLabel created for it. Labels are reused and moved
		/// on repaint and are never removed; each repaint gives a row's label the row's current
		/// text and item.
		/// </summary>
		private Hashtable m_htLinks;
		private System.IFormatProvider m_objFormatProvider = null;
		/// <summary>
		/// The column index reported in each GridLinkData; it is 0 when the parameterless
		/// constructor is used.
		/// </summary>
		private int m_intCol;

		public const int INT_HEIGHT_MARGIN = 2;
		
		public override bool ReadOnly
		{
			get
			{
				// The column is always read-only, since its cells are links rather than editable
				// text.
				return true;
			}
		}
		
		public System.IFormatProvider FormatInfo
		{
			get
			{
				return this.m_objFormatProvider;
			}
			set
			{
				m_objFormatProvider = value;
			}
		}

		public event LinkLabelLinkClickedEventHandler LinkClicked = null;

		public DataGridLinkColumn():base()
		{
			this.m_htLinks = new Hashtable();

			this.m_intCol = 0;
		}

		public DataGridLinkColumn(int intCol) : base()
		{
			this.m_htLinks = new Hashtable();

			this.m_intCol = intCol;
		}

		private void AddLinkControl(Rectangle rctBounds, int intRow, object objData, string strText)
		{
			LinkLabel objLink = new LinkLabel();
			objLink.Text = strText;
			objLink.Parent = this.DataGridTableStyle.DataGrid;
			// Rows 0, 2, 4 and so on take the table's BackColor, and odd rows take
			// AlternatingBackColor.
			objLink.BackColor = ((intRow % 2) == 0) ? 
								this.DataGridTableStyle.BackColor : 
								this.DataGridTableStyle.AlternatingBackColor;

			// The single link spans the whole text, from position 0 for strText.Length characters,
			// and carries the GridLinkData that handlers receive.
			objLink.Links.Add(0, strText.Length, objData); 
			objLink.Bounds = rctBounds;

			// Every label's click goes to OnLinkClicked, which relays it through this column's
			// LinkClicked event.
			objLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);

			this.m_htLinks[intRow] = objLink;

			this.DataGridTableStyle.DataGrid.Controls.Add(objLink);
		}

		protected override void Abort(int rowNum)
		{
			//This method is not implemented
		}

		protected override bool Commit(System.Windows.Forms.CurrencyManager dataSource, int rowNum)
		{
			return false;
		}

		protected override void Edit(System.Windows.Forms.CurrencyManager source, 
									int rowNum, 
									System.Drawing.Rectangle bounds, 
									bool readOnly, 
									string instantText, 
									bool cellIsVisible)
		{
			//Not Applicable, ReadOnly==True
		}
		
		protected override void Edit(System.Windows.Forms.CurrencyManager source, 
									int rowNum, 
									System.Drawing.Rectangle bounds, 
									bool readOnly, 
									string instantText)
		{
			base.Edit(source, rowNum, bounds, readOnly, instantText);
		}

		protected override void Edit(System.Windows.Forms.CurrencyManager source, 
									int rowNum, 
									System.Drawing.Rectangle bounds, 
									bool readOnly)
		{
			base.Edit(source, rowNum, bounds, readOnly);
		}

		protected override int GetMinimumHeight()
		{
			// Example: a 13-pixel font gives 13 + INT_HEIGHT_MARGIN = 15 pixels.
			return base.FontHeight + DataGridLinkColumn.INT_HEIGHT_MARGIN;
		}

		protected override int GetPreferredHeight(System.Drawing.Graphics g, object value)
		{
			return this.GetMinimumHeight();
		}

		protected override System.Drawing.Size GetPreferredSize(System.Drawing.Graphics g, 
															object value)
		{
			// The preferred width is fixed at 50 pixels whatever the value.
			return new Size(50, this.GetMinimumHeight());
		}
		
		protected override void Paint(System.Drawing.Graphics g, 
									System.Drawing.Rectangle bounds, 
									System.Windows.Forms.CurrencyManager source, 
									int rowNum, 
									bool alignToRight)
		{
			// The full Paint draws through the label rather than with these brushes.
			this.Paint(g, bounds, source, rowNum, Brushes.White, Brushes.Green, alignToRight);
		}
		
		protected override void Paint(System.Drawing.Graphics g, 
									System.Drawing.Rectangle bounds, 
									System.Windows.Forms.CurrencyManager source, 
									int rowNum)
		{
			this.Paint(g, bounds, source, rowNum, false);
		}
		
		////This is the method that does all the actual work
		protected override void Paint(System.Drawing.Graphics g, 
									System.Drawing.Rectangle bounds, 
									System.Windows.Forms.CurrencyManager source, 
									int rowNum, 
									System.Drawing.Brush backBrush, 
									System.Drawing.Brush foreBrush, 
									bool alignToRight)
		{
			object objValue = this.GetColumnValueAtRow(source, rowNum);
			// strText is the row's current value, for a new label and for one that is reused.
			string strText = ((objValue == null) || (objValue == System.DBNull.Value)) ? this.NullText : objValue.ToString();

			// A row painted before reuses its label: bounds and text change only when they differ,
			// while the link data is rebuilt on every paint.
			if (this.m_htLinks.Contains(rowNum))
			{
				LinkLabel objLink = (LinkLabel)this.m_htLinks[rowNum];
				if (objLink.Bounds != bounds)
				{
					//Bounds has changed, update it
					objLink.Bounds = bounds;
				}
				if (objLink.Text != strText)
				{
					objLink.Text = strText;
					// The link length follows the text so the whole new text stays clickable; text
					// changing from "ab" to "abcd" moves the length from 2 to 4.
					objLink.Links[0].Length = strText.Length;
				}
				// source.List[rowNum] is the row's current item, so a click reports the data shown
				// now.
				objLink.Links[0].LinkData = new GridLinkData(rowNum, this.m_intCol, source.List[rowNum]);
				// Visible must be set again because scrolling hides every label.
				objLink.Visible = true;
			}
			else
				this.AddLinkControl(bounds, rowNum, new GridLinkData(rowNum, this.m_intCol, source.List[rowNum]), strText);
		}

		protected override void SetDataGrid(System.Windows.Forms.DataGrid value)
		{
			base.SetDataGrid(value);
			// Both SetDataGrid overrides subscribe to Scroll; each removes the handler first, so it
			// is attached once however often they run.
			value.Scroll -= new EventHandler(DataGrid_Scroll);
			value.Scroll += new EventHandler(DataGrid_Scroll);
		}

		protected override void SetDataGridInColumn(System.Windows.Forms.DataGrid value)
		{
			base.SetDataGridInColumn(value);
			value.Scroll -= new EventHandler(DataGrid_Scroll);
			value.Scroll += new EventHandler(DataGrid_Scroll);
		}

		private void DataGrid_Scroll(object sender, EventArgs e)
		{
			foreach (LinkLabel objLink in this.m_htLinks.Values)
			{
				// Without this, labels would stay where their cells used to be; later paints show
				// labels again at the bounds of the cells they paint.
				objLink.Visible = false;
			}
		}

		private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// A click with no subscriber does nothing.
			if (this.LinkClicked != null)
			{
				this.LinkClicked(sender, e);
			}
		}
	}
}
