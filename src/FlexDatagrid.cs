/*
 * Adds row scrolling to the WinForms DataGrid by passing a row, as the new scroll value, to its
 * protected GridVScrolled handler, only when a data source is set. The vertical scroll bar is made
 * visible at construction.
 */
using System.Windows.Forms;

namespace CyreZo
{
	public class FlexDatagrid : System.Windows.Forms.DataGrid
	{
		public void ScrollDownToRow(int row)
		{
			if(this.DataSource != null)
			{
				this.GridVScrolled(this, new System.Windows.Forms.ScrollEventArgs(System.Windows.Forms.ScrollEventType.SmallIncrement, row)); 
			}
		}
		
		public void ScrollUpToRow(int row)
		{
			if(this.DataSource != null)
			{
				this.GridVScrolled(this, new System.Windows.Forms.ScrollEventArgs(System.Windows.Forms.ScrollEventType.SmallDecrement, row)); 
			}
		}

		public FlexDatagrid():base()
		{
			this.VertScrollBar.Visible=true;
		}
	}
}
