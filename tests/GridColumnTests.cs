/*
 * Drives the custom DataGrid column styles on a live FlexDatagrid shown by Gui.ShowGrid. Moving
 * CurrentCell and pumping messages makes the grid begin and end edits. Each test then checks which
 * editor control appears, what is written back to the DataTable, and, through Gui.Snapshot
 * bitmaps, what gets painted. Columns take their values, choices and formatting from the host
 * through events or delegates, and each test closes the grid's form when done.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Xunit;

namespace CyreZo.Tests
{
	public class GridColumnTests
	{
		[Fact]
		public void ComboColumnEditsChosenCellsWithTheComboAndCommitsTheChoice()
		{
			DataTable dtColours = Gui.Table("Colours", new string[] { "Name", "Colour" },
				new object[] { "sky", "Blue" }, new object[] { "grass", "Green" }, new object[] { "soil", DBNull.Value }, new object[] { "plum", "Purple" });
			DataGridComboBoxColumn dgcColour = new DataGridComboBoxColumn(1);
			dgcColour.MappingName = "Colour";
			dgcColour.Width = 120;
			TextBox txtEditor = null;
			// Decides per cell: row 1 gets blnCombo false and is edited with the supplied TextBox
			// instead of the combo. That text box is kept so the test can type into it later.
			dgcColour.ComboSelectControl += delegate(int intRow, int intCol, out bool blnCombo, TextBox txtSelect)
			{
				blnCombo = intRow != 1;
				txtEditor = txtSelect;
			};
			// The handler clears the items first, so a repeated fill does not add the colours
			// twice.
			dgcColour.ComboBoxFill += delegate(FlexComboBox cmbSource)
			{
				cmbSource.Items.Clear();
				foreach (string strColour in new string[] { "Blue", "Green", "Red" })
					cmbSource.Items.Add(new FlexListItem(strColour, strColour, null));
			};
			DataGridTextBoxColumn dgcName = new DataGridTextBoxColumn();
			dgcName.MappingName = "Name";
			FlexDatagrid dgGrid = Gui.ShowGrid(dtColours, dgcName, dgcColour);

			// Entering row 0 shows the combo with the cell's value. Choosing index 2 ("Red") and
			// moving on writes that choice back to the row.
			dgGrid.CurrentCell = new DataGridCell(0, 1);
			Gui.Pump(100);
			Assert.True(dgcColour.CellComboBox.Visible);
			Assert.Equal("Blue", dgcColour.CellComboBox.Text);
			dgcColour.CellComboBox.SelectedIndex = 2;
			dgGrid.CurrentCell = new DataGridCell(1, 1);
			Gui.Pump(100);
			Assert.Equal("Red", dtColours.Rows[0]["Colour"]);

			// Row 1 was given the text box, so free text that is not in the list, "Olive" below,
			// can be committed.
			Assert.False(dgcColour.CellComboBox.Visible);
			Assert.True(txtEditor.Visible);
			Assert.Equal("Green", txtEditor.Text);
			txtEditor.Text = "Olive";
			// Moving to the other column ends the text box edit and commits it.
			dgGrid.CurrentCell = new DataGridCell(0, 0);
			Gui.Pump(100);
			Assert.Equal("Olive", dtColours.Rows[1]["Colour"]);

			// An empty (DBNull) cell paints and is edited with the combo like any other.
			dgGrid.CurrentCell = new DataGridCell(2, 1);
			Gui.Pump(100);
			Assert.True(dgcColour.CellComboBox.Visible);
			Assert.Equal("", dgcColour.CellComboBox.Text);
			dgcColour.CellComboBox.SelectedIndex = 1;
			dgGrid.CurrentCell = new DataGridCell(0, 0);
			Gui.Pump(100);
			Assert.Equal("Green", dtColours.Rows[2]["Colour"]);

			// A value that is not in the list is kept when the cell is left without a choice.
			dgGrid.CurrentCell = new DataGridCell(3, 1);
			Gui.Pump(100);
			Assert.True(dgcColour.CellComboBox.Visible);
			dgGrid.CurrentCell = new DataGridCell(0, 0);
			Gui.Pump(100);
			Assert.Equal("Purple", dtColours.Rows[3]["Colour"]);
			dgGrid.FindForm().Close();
		}

		[Fact]
		public void FlatTextColumnPaintsEachCellAsItsFormatHandlerSays()
		{
			DataTable dtItems = Gui.Table("Items", new string[] { "Item", "Plain" }, new object[] { "group", "" }, new object[] { "line", "" });
			DataGridFlatTextBoxColumn dgcItem = new DataGridFlatTextBoxColumn(0, "Item", "Item", 200, Color.White);
			// A column that no handler formats paints with the grid's own colours.
			DataGridFlatTextBoxColumn dgcPlain = new DataGridFlatTextBoxColumn(1, "Plain", "Plain", 100, Color.White);
			string strCalls = "";
			// Raised for each painted cell with its row and column; the handler changes how it is
			// drawn through the event args. Row 0 gets a bold font, and row 1 gets a fill, a
			// border colour and a prefix space of 2.
			dgcItem.FormatCellEvent += delegate(object sender, DataGridFlatTextBoxEventArgs e)
			{
				strCalls += e.Row + ":" + e.Col + " ";
				if (e.Row == 0)
					e.CellFont = new Font(e.CellFont, FontStyle.Bold);
				else
				{
					e.FillColor = Color.FromArgb(255, 200, 0);
					e.BorderColor = Color.FromArgb(0, 0, 255);
					e.PrefixSpace = 2;
				}
			};
			FlexDatagrid dgGrid = Gui.ShowGrid(dtItems, dgcItem, dgcPlain);
			Bitmap bmpGrid = Gui.Snapshot(dgGrid);
			Rectangle rctLine = dgGrid.GetCellBounds(1, 0);
			Rectangle rctPlain = dgGrid.GetCellBounds(1, 1);

			Assert.Contains("0:0", strCalls);
			Assert.Contains("1:0", strCalls);
			// The indent strip, the cell behind the text and its border take the handler's colours.
			Assert.Equal(Color.FromArgb(255, 200, 0).ToArgb(), bmpGrid.GetPixel(rctLine.X + 4, rctLine.Y + rctLine.Height / 2).ToArgb());
			Assert.Equal(Color.FromArgb(255, 200, 0).ToArgb(), bmpGrid.GetPixel(rctLine.Right - 10, rctLine.Y + rctLine.Height / 2).ToArgb());
			Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), bmpGrid.GetPixel(rctLine.X + 12, rctLine.Y + rctLine.Height / 2).ToArgb());
			// The unformatted column at row 1, the grid's second row, shows the table style's
			// AlternatingBackColor.
			Assert.Equal(dgGrid.TableStyles[0].AlternatingBackColor.ToArgb(), bmpGrid.GetPixel(rctPlain.X + 10, rctPlain.Y + rctPlain.Height / 2).ToArgb());
			dgGrid.FindForm().Close();
		}

		[Fact]
		public void KeyTrapColumnKeepsTabInTheCellAndCommitsTypedText()
		{
			DataTable dtNotes = Gui.Table("Notes", new string[] { "Note" }, new object[] { "old" }, new object[] { "other" });
			DataGridKeyTrapTextBoxColumn dgcNote = new DataGridKeyTrapTextBoxColumn();
			dgcNote.MappingName = "Note";
			FlexDatagrid dgGrid = Gui.ShowGrid(dtNotes, dgcNote);

			dgGrid.CurrentCell = new DataGridCell(0, 0);
			Gui.Pump(100);
			KeyTrapTextBox txtTrap = null;
			// The visible KeyTrapTextBox is the editor of the current cell.
			foreach (Control ctlChild in dgGrid.Controls)
				if (ctlChild is KeyTrapTextBox && ctlChild.Visible)
					txtTrap = (KeyTrapTextBox)ctlChild;
			Assert.Equal("old", txtTrap.Text);
			// Tab returns true, so the text box keeps it instead of letting the grid move focus; a
			// letter returns false and is handled as normal input.
			Message msgTab = Message.Create(txtTrap.Handle, 0x0100, (IntPtr)Keys.Tab, IntPtr.Zero);
			Assert.True(txtTrap.PreProcessMessage(ref msgTab));
			Message msgLetter = Message.Create(txtTrap.Handle, 0x0100, (IntPtr)Keys.A, IntPtr.Zero);
			Assert.False(txtTrap.PreProcessMessage(ref msgLetter));

			// A key press comes before the text change, as real typing would.
			Gui.Raise(txtTrap, "OnKeyPress", new KeyPressEventArgs('n'));
			txtTrap.Text = "new";
			dgGrid.CurrentCell = new DataGridCell(1, 0);
			Gui.Pump(100);
			Assert.Equal("new", dtNotes.Rows[0]["Note"]);
			Assert.Equal("other", dtNotes.Rows[1]["Note"]);

			// Text typed and then cancelled (as Escape does) is not written when the cell is left.
			Gui.Raise(txtTrap, "OnKeyPress", new KeyPressEventArgs('x'));
			txtTrap.Text = "cancelled";
			// EndEdit with true aborts the edit, so the typed text is dropped.
			dgGrid.EndEdit(dgcNote, 1, true);
			dgGrid.CurrentCell = new DataGridCell(0, 0);
			Gui.Pump(100);
			Assert.Equal("other", dtNotes.Rows[1]["Note"]);
			dgGrid.FindForm().Close();
		}

		[Fact]
		public void LinkColumnRaisesLinkClickedWithTheRowColumnAndItem()
		{
			DataTable dtSites = Gui.Table("Sites", new string[] { "Site" }, new object[] { "alpha" }, new object[] { "beta" }, new object[] { "able" });
			// Clicks report this 3 as Col even though the column sits at grid position 0, as the
			// assertions below show.
			DataGridLinkColumn dgcSite = new DataGridLinkColumn(3);
			dgcSite.MappingName = "Site";
			dgcSite.Width = 100;
			GridLinkData objClicked = null;
			dgcSite.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e) { objClicked = (GridLinkData)e.Link.LinkData; };
			FlexDatagrid dgGrid = Gui.ShowGrid(dtSites, dgcSite);

			LinkLabel lnkBeta = null;
			// Each row has its own LinkLabel child; the one for "beta" is found by its text.
			foreach (Control ctlChild in dgGrid.Controls)
				if (ctlChild is LinkLabel && ctlChild.Text == "beta")
					lnkBeta = (LinkLabel)ctlChild;
			Gui.Raise(lnkBeta, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(lnkBeta.Links[0]));

			Assert.Equal(1, objClicked.Row);
			Assert.Equal(3, objClicked.Col);
			Assert.Equal("beta", ((DataRowView)objClicked.Value)["Site"]);

			// After a click on the header sorts the rows, each row's label shows that row's text
			// and carries its item.
			Rectangle rctSite = dgGrid.GetCellBounds(0, 0);
			// Both events land 5 pixels above the first cell, on the column header, so the grid
			// sorts by Site into able, alpha, beta.
			Gui.Raise(dgGrid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, rctSite.X + 10, rctSite.Y - 5, 0));
			Gui.Raise(dgGrid, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, rctSite.X + 10, rctSite.Y - 5, 0));
			Gui.Pump(200);
			LinkLabel lnkFirst = null;
			foreach (Control ctlChild in dgGrid.Controls)
				if (ctlChild is LinkLabel && ctlChild.Bounds == dgGrid.GetCellBounds(0, 0))
					lnkFirst = (LinkLabel)ctlChild;
			Assert.Equal("able", lnkFirst.Text);
			Gui.Raise(lnkFirst, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(lnkFirst.Links[0]));
			Assert.Equal(0, objClicked.Row);
			Assert.Equal("able", ((DataRowView)objClicked.Value)["Site"]);
			dgGrid.FindForm().Close();
		}

		[Fact]
		public void ImageIconAndLabelColumnsPaintWhatTheHostSuppliesAndDoNotEdit()
		{
			DataTable dtFlags = Gui.Table("Flags", new string[] { "Image", "Icon", "Label" }, new object[] { "", "", "fixed" });
			Bitmap bmpRed = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bmpRed))
				g.Clear(Color.Red);
			string strAsked = "";
			// Called for each painted cell with the image and stretch flag by ref; stretching
			// makes the red bitmap fill the whole cell, checked near two opposite corners.
			DataGridImageColumn dgcImage = new DataGridImageColumn(0, delegate(int row, int column, ref Image imgFill, ref bool stretchImage)
			{
				strAsked += "image " + row + ":" + column + " ";
				imgFill = bmpRed;
				stretchImage = true;
			});
			dgcImage.MappingName = "Image";
			DataGridIconColumn dgcIcon = new DataGridIconColumn(1, delegate(int row, int column, ref Icon icnFill, ref bool stretchIcon)
			{
				strAsked += "icon " + row + ":" + column + " ";
				icnFill = SkinResources.GetSkin().IMAGES_ICON;
			});
			dgcIcon.MappingName = "Icon";
			DataGridLabelColumn dgcLabel = new DataGridLabelColumn();
			dgcLabel.MappingName = "Label";
			FlexDatagrid dgGrid = Gui.ShowGrid(dtFlags, dgcImage, dgcIcon, dgcLabel);
			Bitmap bmpGrid = Gui.Snapshot(dgGrid);
			Rectangle rctImage = dgGrid.GetCellBounds(0, 0);

			Assert.Contains("image 0:0", strAsked);
			Assert.Contains("icon 0:1", strAsked);
			Assert.Equal(Color.Red.ToArgb(), bmpGrid.GetPixel(rctImage.X + 3, rctImage.Y + 3).ToArgb());
			Assert.Equal(Color.Red.ToArgb(), bmpGrid.GetPixel(rctImage.Right - 3, rctImage.Bottom - 3).ToArgb());

			// Entering the label column opens no visible TextBox and leaves the value unchanged.
			dgGrid.CurrentCell = new DataGridCell(0, 2);
			Gui.Pump(100);
			foreach (Control ctlChild in dgGrid.Controls)
				Assert.False(ctlChild is TextBox && ctlChild.Visible);
			Assert.Equal("fixed", dtFlags.Rows[0]["Label"]);
			dgGrid.FindForm().Close();
		}

		[Fact]
		public void FlexDatagridScrollsToTheGivenRow()
		{
			DataTable dtRows = Gui.Table("Rows", new string[] { "N" });
			for (int intRow = 0; intRow < 60; intRow++)
				dtRows.Rows.Add(intRow.ToString());
			DataGridTextBoxColumn dgcN = new DataGridTextBoxColumn();
			dgcN.MappingName = "N";
			FlexDatagrid dgGrid = Gui.ShowGrid(dtRows, dgcN);

			Rectangle rctFirst = dgGrid.GetCellBounds(0, 0);
			// Each scroll call makes the given row the first visible one, so a hit test at the
			// first cell's old position returns that row.
			dgGrid.ScrollDownToRow(30);
			Assert.Equal(30, dgGrid.HitTest(rctFirst.X + 2, rctFirst.Y + 2).Row);
			dgGrid.ScrollUpToRow(12);
			Assert.Equal(12, dgGrid.HitTest(rctFirst.X + 2, rctFirst.Y + 2).Row);
			dgGrid.FindForm().Close();

			// A grid that was never shown and has no data takes the call without throwing.
			new FlexDatagrid().ScrollDownToRow(5);
		}
	}
}
