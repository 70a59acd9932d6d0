/*
 * Edits grid text cells in a KeyTrapTextBox laid over the standard cell TextBox; the trap box
 * drops Tab key-downs. Edit copies the standard box's place and text to the trap box and shows the
 * trap box instead. The first key press flags the edit and tells the grid that editing began. The
 * text reaches the row in Commit or when focus leaves the box, while Abort clears the flag so
 * nothing is written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyreZo
{
	/// <summary>
	/// Summary description for DataGridKeyTrapTextBoxColumn.
	/// </summary>
	public class DataGridKeyTrapTextBoxColumn : DataGridTextBoxColumn 
	{
        int _rowNum;
        KeyTrapTextBox _keyTrapTextBox = null;
        CurrencyManager _source = null;
        /// <summary>
        /// Set by a key press and cleared by Commit, Abort or leaving the box; only while it is set
        /// is the box's text written to the row.
        /// </summary>
        bool _isEditing = false;

        public DataGridKeyTrapTextBoxColumn() : base()
        {

            _keyTrapTextBox = new KeyTrapTextBox();
            _keyTrapTextBox.BorderStyle = BorderStyle.None;
            _keyTrapTextBox.Leave += new EventHandler(LeaveKeyTrapTextBox);
            _keyTrapTextBox.KeyPress += new KeyPressEventHandler(TextBoxEditStarted);
            
        }

        void TextBoxEditStarted(object sender, KeyPressEventArgs e)
        {
            _isEditing = true;
            this.ColumnStartedEditing(sender as Control);
        }
        void LeaveKeyTrapTextBox(object sender, EventArgs e)
        {
            if (_isEditing)
            {
                this.SetColumnValueAtRow(_source, _rowNum, _keyTrapTextBox.Text);
                _isEditing = false;
                this.Invalidate();
            }
            _keyTrapTextBox.Hide();
        }
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds,
                                      bool readOnly, string instantText, bool cellIsVisible)
        {
            // _RowCount is static, so every instance shares the row count of the most recently
            // edited source.
            DataGridKeyTrapTextBoxColumn._RowCount = source.Count;
            // base.Edit must run first, since it places and fills the standard TextBox whose
            // parent, bounds and text are copied below.
            base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
            _rowNum = rowNum;
            // The row and source are kept for LeaveKeyTrapTextBox, which writes outside of Commit.
            _source = source;
            _keyTrapTextBox.Parent = TextBox.Parent;
            _keyTrapTextBox.Location = TextBox.Location;
            _keyTrapTextBox.Size = TextBox.Size;
            _keyTrapTextBox.Text = TextBox.Text;
            TextBox.Visible = false;
            _keyTrapTextBox.Visible = true;
            _keyTrapTextBox.BringToFront();
            _keyTrapTextBox.Focus();
        }
        protected override void Abort(int rowNum)
        {
            // A cancelled edit is dropped, so leaving the trap box afterwards writes nothing.
            _isEditing = false;
            _keyTrapTextBox.Hide();
            base.Abort(rowNum);
        }
        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            if (_isEditing)
            {
                _isEditing = false;
                this.SetColumnValueAtRow(dataSource, rowNum, _keyTrapTextBox.Text);
            }
            return true;
        }
        public static int _RowCount = 0;

	}
    public class KeyTrapTextBox : TextBox
    {
        // Constants taken from winuser.h
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_CHAR = 0x0102;

        public KeyTrapTextBox()
            : base()
        {

        }
        public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
        {
            // For a key-down message, WParam holds the virtual key code.
            Keys keyCode = (Keys)(int)msg.WParam & Keys.KeyCode;

            // Returning true before base.PreProcessMessage marks the Tab key-down as handled, so
            // it skips the normal Tab processing.
            if (msg.Msg == WM_KEYDOWN && keyCode == Keys.Tab)
                return true;

            return base.PreProcessMessage(ref msg);

        }



    }
}
