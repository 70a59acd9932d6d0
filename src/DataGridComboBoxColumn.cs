using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CyreZo
{
    #region DataGridComboBoxColumn
    /// <summary>
    /// Provides a column which supports placing a combo box
    /// in place of the old text box.  On the drop-down being
    /// filled or an existing value being edited, the ComboFillDelegate
    /// is fired, passing the combo.  This delegate fills the combo
    /// box prior to it being displayed.  A separate delegate lets
    /// the containing form choose whether or not a particular cell
    /// will be edited as a combo or as a text box.  By implication,
    /// there is the possibility that some cells will allow a combo,
    /// while others won't.
    /// </summary>
    public class DataGridComboBoxColumn : DataGridColumnStyle
    {
        #region "Constants"
        /// <summary>
        /// Borderless - full row. This should suffice for this form
        /// since the editing/combo controls aren't visible unless the
        /// row is the selected one.
        /// </summary>
        private const int INT_FULL_MARGIN = 2;

        /// <summary>
        /// Host - leaving room for a border.
        /// </summary>
        private const int INT_SEMI_MARGIN = 1;
        #endregion

        #region "Private members and event definitions"
        /// <summary>
        /// Internal ref for cell-specific combo.
        /// </summary>
        private FlexComboBox m_cmbCtrl;

        /// <summary>
        /// Are we currently editing a cell?
        /// </summary>
        private bool m_blnEditing;

        /// <summary>
        /// Should the current cell be edited with a combo?
        /// </summary>
        private bool m_blnCombo;

        /// <summary>
        /// Cached copy of original contents of cell being edited.
        /// </summary>
        private string m_strOrigVal;

        /// <summary>
        /// Reference to cell keystroke tracking control.
        /// </summary>
        private DGKeyTrapTextBox m_txtCtrl;

        /// <summary>
        /// DG Column this combo sits in.
        /// </summary>
        private int m_intCol;

        /// <summary>
        /// Pass the combo to the host to let it be filled.
        /// </summary>
        private ComboFillDelegate m_cdComboBoxFill;
        public event ComboFillDelegate ComboBoxFill
        {
            add { m_cdComboBoxFill += value; }
            remove { m_cdComboBoxFill -= value; }
        }

        /// <summary>
        /// Pass the row/column being clicked to the host, and ask
        /// it if that cell should be edited as a combo.
        /// </summary>
        private ComboControlSelectDelegate m_cdComboControlSelect;
        public event ComboControlSelectDelegate ComboSelectControl
        {
            add { m_cdComboControlSelect += value; }
            remove { m_cdComboControlSelect -= value; }
        }

        /// <summary>
        /// This is the single combo shared by all cells of the column.
        /// </summary>
        public FlexComboBox CellComboBox
        {
            get { return m_cmbCtrl; }
        }
        #endregion

        /// <summary>
        /// Call the host to fill the combo.
        /// </summary>
        private void OnComboFill()
        {
            // Redraw is held off while the host adds items. The host gets this same combo on every
            // Edit of a combo cell.
            if (m_cdComboBoxFill != null)
            {
                m_cmbCtrl.BeginUpdate();
                m_cdComboBoxFill(m_cmbCtrl);
                m_cmbCtrl.EndUpdate();
            }
        }

        /// <summary>
        /// Create a new combo box column.
        /// </summary>
        /// <param name="intCol"></param>
        public DataGridComboBoxColumn(int intCol)
        {
            // One text box and one combo serve every row of this column. They stay hidden until
            // Edit places them over a cell.
            m_txtCtrl = new DGKeyTrapTextBox();
            m_txtCtrl.BorderStyle = BorderStyle.None;
            m_txtCtrl.Visible = false;

            m_cmbCtrl = new FlexComboBox();
            // DropDownList lets the user pick only listed items, never type free text.
            m_cmbCtrl.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cmbCtrl.Visible = false;
            GUIFuncLib.initCombo(m_cmbCtrl);

            m_strOrigVal = "";
            // Until a host handler says otherwise, cells are edited as text.
            m_blnCombo = m_blnEditing = false;
            m_intCol = intCol;
        }

        /// <summary>
        /// As the combo changes, flag the cell as changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_cmbCtrl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_blnEditing = true;
            this.ColumnStartedEditing(m_cmbCtrl);            
        }

        /// <summary>
        /// As the text changes, flag the cell as changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_txtCtrl_TextChanged(object sender, System.EventArgs e)
        {
            m_blnEditing = true;
            this.ColumnStartedEditing(m_txtCtrl);            
		}

        /// <summary>
        /// Unset the editing control flag.
        /// </summary>
        protected override void Abort(int rowNum)
        {
            if (m_blnCombo)
            {
                // Focus moves back to the grid before the editor is hidden, so keyboard focus
                // never stays on an invisible control.
                if (m_cmbCtrl.Focused)
                    this.DataGridTableStyle.DataGrid.Focus();

                // Removing a handler that isn't attached does nothing, so Abort can run whether or
                // not Edit attached it. It goes before the original value is put back, so that
                // is not taken as an edit.
                m_cmbCtrl.SelectedIndexChanged -= new EventHandler(m_cmbCtrl_SelectedIndexChanged);
                m_cmbCtrl.Text = m_strOrigVal;
                m_cmbCtrl.Visible = false;
            }
            else
            {
                if (m_txtCtrl.Focused)
                    this.DataGridTableStyle.DataGrid.Focus();

                m_txtCtrl.TextChanged -= new EventHandler(m_txtCtrl_TextChanged);
                m_txtCtrl.Text = m_strOrigVal;
                m_txtCtrl.Visible = false;
            }

            /* unflag editor which *is* visible */
            m_blnEditing = false;

            this.Invalidate();
        }

        /// <summary>
        /// Commit the current cell edit.
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="rowNum"></param>
        /// <returns></returns>
        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            bool blnSuccess = true;
            string strNewVal = "";

            if (m_blnCombo)
            {
                // Collapsing the bounds takes the editor out of view without toggling Visible. The
                // handler is detached before the text is read, so later changes made in code
                // aren't taken as edits.
                m_cmbCtrl.Bounds = Rectangle.Empty;
                m_cmbCtrl.SelectedIndexChanged -=
                    new EventHandler(m_cmbCtrl_SelectedIndexChanged);
                strNewVal = m_cmbCtrl.Text;
            }
            else
            {
                m_txtCtrl.Bounds = Rectangle.Empty;
                m_txtCtrl.TextChanged -= new EventHandler(m_txtCtrl_TextChanged);
                strNewVal = m_txtCtrl.Text;
            }

            // Only an edit in progress is written back. The flag is cleared first, so a second
            // Commit for the same edit writes nothing.
            if (m_blnEditing)
            {
                m_blnEditing = false;

                try
                {
                    SetColumnValueAtRow(dataSource, rowNum, strNewVal);
                }
                catch (System.Exception)
                {
                    // A failed write hides the editor through Abort and reports failure to the
                    // grid.
                    Abort(rowNum);
                    blnSuccess = false;
                }
            }

            this.Invalidate();

            return blnSuccess;
        }

        /// <summary>
        /// Hide the edit control when focus goes - this replicates the
        /// default behaviour, but for a combo.
        /// </summary>
        protected override void ConcedeFocus()
        {
            // Only the editor chosen for the current cell is hidden, so the mode flag must not
            // change between Edit and this call.
            if (m_blnCombo)
                m_cmbCtrl.Visible = false;
            else
                m_txtCtrl.Visible = false;
        }

        /// <summary>
        /// Start editing if the click is on a certain & qualified cell.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="bounds"></param>
        /// <param name="readOnly"></param>
        /// <param name="instantText"></param>
        /// <param name="cellIsVisible"></param>
        protected override void Edit(CurrencyManager source,
            int rowNum, Rectangle bounds, bool readOnly,
            string instantText, bool cellIsVisible)
        {
            try
            {
                // A null cell value makes ToString throw, and the catch below swallows it, so no
                // editor is shown and editing never starts for that cell. DBNull gives an empty
                // string instead.
                string strSource = GetColumnValueAtRow(source, rowNum).ToString();
                m_strOrigVal = strSource;

                /* let the host decide if the cell currently
                 * referenced should be a combo
                 */
                if (m_cdComboControlSelect != null)
                {
                    bool blnTemp;
                    // The host's answer sets the mode for this cell only until the next Edit. With
                    // no handler attached, the previous cell's mode is kept, and that starts as
                    // text box.
                    m_cdComboControlSelect(rowNum, m_intCol, out blnTemp,
                        m_txtCtrl);
                    m_blnCombo = blnTemp;
                }

                if (m_blnCombo)
                {
                    OnComboFill();

                    if (cellIsVisible)
                    {
                        // The editor is inset by one pixel on each side to leave the cell border
                        // visible. A 100x20 cell at (10,40) gets an editor at (11,41) sized 98x18.
                        m_cmbCtrl.Bounds = new Rectangle(bounds.X + INT_SEMI_MARGIN,
                            bounds.Y + INT_SEMI_MARGIN,
                            bounds.Width - INT_FULL_MARGIN, bounds.Height - INT_FULL_MARGIN);
                        m_cmbCtrl.Text = strSource;
                        m_cmbCtrl.Visible = true;
                        // The handler is attached only after the cell text is loaded, so loading
                        // the cell does not by itself look like a user change.
                        m_cmbCtrl.SelectedIndexChanged -= new EventHandler(m_cmbCtrl_SelectedIndexChanged);
                        m_cmbCtrl.SelectedIndexChanged += new EventHandler(m_cmbCtrl_SelectedIndexChanged);
                        m_cmbCtrl.Focus();
                    }
                    else
                    {
                        m_cmbCtrl.Text = strSource;
                        m_cmbCtrl.Visible = false;
                    }

                    if (m_cmbCtrl.Visible)
                        this.DataGridTableStyle.DataGrid.Invalidate(bounds);

                    m_cmbCtrl.SelectedValue = strSource;
                    if (instantText != null)
                        m_cmbCtrl.SelectedValue = instantText;
                    // Without typed text the whole value is selected, so typing replaces it. With
                    // typed text the caret goes to the end, so further keys append.
                    if (instantText == null)
                        m_cmbCtrl.SelectAll();
                    else
                        m_cmbCtrl.Select(m_cmbCtrl.Text.Length, 0);

                    if (m_cmbCtrl.Visible)
                        this.DataGridTableStyle.DataGrid.Invalidate(bounds);

                    // Only typed text or a choice made in the combo flags editing, so a value that
                    // is not in the list stays in the row when the cell is left unchanged.
                    m_blnEditing = instantText != null;
                }
                else
                {
                    if (cellIsVisible)
                    {
                        m_txtCtrl.Bounds = new Rectangle(bounds.X + INT_SEMI_MARGIN,
                            bounds.Y + INT_SEMI_MARGIN,
                            bounds.Width - INT_FULL_MARGIN, bounds.Height - INT_FULL_MARGIN);
                        m_txtCtrl.Text = strSource;
                        m_txtCtrl.Visible = true;
                        m_txtCtrl.Focus();
                        // The handler is attached before instantText is applied, so a typed first
                        // character counts as a change.
                        m_txtCtrl.TextChanged -= new EventHandler(m_txtCtrl_TextChanged);
                        m_txtCtrl.TextChanged += new EventHandler(m_txtCtrl_TextChanged);
                    }
                    else
                    {
                        m_txtCtrl.Text = strSource;
                        m_txtCtrl.Visible = false;
                    }

                    if (instantText != null)
                        m_txtCtrl.Text = instantText;
                    if (instantText == null)
                        m_txtCtrl.SelectAll();
                    else
                        m_txtCtrl.Select(m_txtCtrl.Text.Length, 0);

                    if (m_txtCtrl.Visible)
                        this.DataGridTableStyle.DataGrid.Invalidate(bounds);

                    m_blnEditing = true;
                }
            }
            catch (System.Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Ascertain the height of the combo.
        /// </summary>
        protected override Size GetPreferredSize(Graphics g, object value)
        {
            // The extra 2 pixels match the one-pixel inset used in Edit, so the combo fits at its
            // preferred height. A PreferredHeight of 21 gives rows of 23.
            return new Size(Width, m_cmbCtrl.PreferredHeight + INT_FULL_MARGIN);
        }

        /// <summary>
        /// Ascertain the height of the combo.
        /// </summary>
        protected override int GetMinimumHeight()
        {
            return m_cmbCtrl.PreferredHeight + INT_FULL_MARGIN;
        }

        /// <summary>
        /// Ascertain the height of the combo.
        /// </summary>
        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return m_cmbCtrl.PreferredHeight + INT_FULL_MARGIN;
        }

        /// <summary>
        /// Land on the full Paint overload.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle bounds,
            CurrencyManager source, int rowNum)
        {
            Paint(g, bounds, source, rowNum, false);
        }

        /// <summary>
        /// Land on the full Paint overload.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle bounds,
            CurrencyManager source, int rowNum, bool alignToRight)
        {
            // The table style's colours are used whenever the grid calls the shorter overloads.
            using (Brush brBack = new SolidBrush(this.DataGridTableStyle.BackColor), brFore = new SolidBrush(this.DataGridTableStyle.ForeColor))
                Paint(g, bounds, source, rowNum, brBack, brFore, alignToRight);
        }

        /// <summary>
        /// Replicate DataGridTextColumn.Paint in this column.
        /// </summary>
        protected override void Paint(Graphics g, Rectangle bounds,
            CurrencyManager source, int rowNum,
            Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // DBNull, as in a new row, and null are painted as an empty text.
            string strSource = Convert.ToString(GetColumnValueAtRow(source, rowNum));
            Rectangle rt = bounds;

            g.FillRectangle(backBrush, rt);
            // The text sits one pixel below the cell top, matching the editor's inset.
            rt.Offset(0, 1);
            rt.Height -= 1;
            g.DrawString(strSource, this.DataGridTableStyle.DataGrid.Font,
                foreBrush, rt);
        }

        /// <summary>
        /// Hook up events
        /// </summary>
        protected override void SetDataGridInColumn(System.Windows.Forms.DataGrid value)
        {
            // A control can have only one parent, so both editors are taken from any previous grid
            // before being added to the new one. A null grid just detaches them.
            base.SetDataGridInColumn(value);

            if (m_cmbCtrl.Parent != null)
            {
                m_cmbCtrl.Parent.Controls.Remove(m_cmbCtrl);
            }

            if (value != null)
            {
                value.Controls.Add(m_cmbCtrl);
            }

            if (m_txtCtrl.Parent != null)
            {
                m_txtCtrl.Parent.Controls.Remove(m_txtCtrl);
            }

            if (value != null)
            {
                value.Controls.Add(m_txtCtrl);
            }
        }

        /// <summary>
        /// Replicate the default functionality, passing through
        /// to the currently-active control.
        /// </summary>
        protected override void UpdateUI(CurrencyManager source,
            int rowNum, string instantText)
        {
            if (m_blnCombo)
            {
                // DBNull gives an empty text, as in Paint. Typed text then overrides the row value.
                m_cmbCtrl.Text =
                    Convert.ToString(GetColumnValueAtRow(source, rowNum));
                if (instantText != null)
                    m_cmbCtrl.Text = instantText;
            }
            else
            {
                m_txtCtrl.Text =
                    Convert.ToString(GetColumnValueAtRow(source, rowNum));
                if (instantText != null)
                    m_txtCtrl.Text = instantText;
            }                
        }
    }
    #endregion

    #region DGKeyTrapTextBox
    /// <summary>
    /// Text box used as the cell editor of the combo box column when
    /// a cell is edited as plain text.
    /// </summary>
    public class DGKeyTrapTextBox : TextBox
    {
        #region "Constants"
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;
        private const int WM_CHAR = 0x102;
        #endregion

        /// <summary>
        /// Pass the messages through to the default handling.
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool PreProcessMessage(ref Message msg)
        {
            // Keeps the default key handling for the text box.
            return base.PreProcessMessage(ref msg);
        }
    }
    #endregion

    #region DataGridImageColumn
    /// <summary>
    /// Read-only column which paints an image supplied by the host
    /// for each cell.
    /// </summary>
    public class DataGridImageColumn : DataGridTextBoxColumn
    {
        private CellImageDelegate cellImgDlg = null;
        private int column;

        /// <summary>
        /// The column index is passed to the host with each row, so one handler can serve several
        /// columns.
        /// </summary>
        public DataGridImageColumn(int colValue, CellImageDelegate objDelegate)
        {
            cellImgDlg = objDelegate;
            column = colValue;
        }

        /// <summary>
        /// This event will get triggered whenever there's an attempt to
        /// load a value into an edit field on a row within the data grid.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="bounds"></param>
        /// <param name="readOnly"></param>
        /// <param name="instantText"></param>
        /// <param name="cellIsVisible"></param>
        protected override void Edit(
            CurrencyManager
            source,
            int rowNum,
            Rectangle bounds,
            bool readOnly,
            string instantText,
            bool cellIsVisible)
        {
            // The default implementation of this method causes any editing of
            // the grid items to become disabled. This is the behavior required.
        }

        /// <summary>
        /// This method is used to render the cell content. It must be
        /// stated that if nothing is defined inside this
        /// method, the default text boxes are overridden.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="backBrush"></param>
        /// <param name="foreBrush"></param>
        /// <param name="alignToRight"></param>
        protected override void Paint(Graphics g,
            Rectangle bounds,
            CurrencyManager source,
            int rowNum,
            Brush backBrush,
            Brush foreBrush,
            bool alignToRight)
        {
            Image objImage;
            bool blnStretch = false;
            objImage = null;

            // Any exception, from the host handler or from drawing, is swallowed so one bad cell
            // can't break painting of the grid.
            try
            {
                if (cellImgDlg != null)
                {
                    // Pass the delegate back into the form to process
                    // the return value.
                    cellImgDlg(rowNum, column, ref objImage, ref blnStretch);

                    // With no image from the host nothing is drawn, not even the background.
                    if (objImage != null)
                    {
                        // Paint the background as the default control would.
                        g.FillRectangle(backBrush, bounds);

                        // Paint the image.
                        if (!blnStretch)
                        {
                            // Unscaled, so position manually.
                            int intX = (bounds.Width - objImage.Width) / 2;
                            int intY = (bounds.Height - objImage.Height) / 2;
                            // The offsets centre the image. A 40x20 cell with a 16x16 image draws
                            // at (12,2) from the cell corner. Halves round toward zero, and an
                            // image larger than the cell gets negative offsets and overhangs it.
                            g.DrawImageUnscaled(objImage, bounds.X + intX,
                                bounds.Y + intY);
                        }
                        else
                        {
                            // Stretching scales the image to the full cell, ignoring its
                            // proportions.
                            g.DrawImage(objImage, bounds);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                /* oh well, spit the dummy */
            }
        }
    }
    #endregion

    /// <summary>
    /// Read-only column which paints an icon supplied by the host
    /// for each cell.
    /// </summary>
    public class DataGridIconColumn : DataGridTextBoxColumn
    {
        private CellIconDelegate cellIconDlg = null;
        private int column;

        public DataGridIconColumn(int colValue, CellIconDelegate objDelegate)
        {
            cellIconDlg = objDelegate;
            column = colValue;
        }

        /// <summary>
        /// This event will get triggered whenever there's an attempt to
        /// load a value into an edit field on a row within the data grid.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="bounds"></param>
        /// <param name="readOnly"></param>
        /// <param name="instantText"></param>
        /// <param name="cellIsVisible"></param>
        protected override void Edit(
            CurrencyManager
            source,
            int rowNum,
            Rectangle bounds,
            bool readOnly,
            string instantText,
            bool cellIsVisible)
        {
            // The default implementation of this method causes any editing of
            // the grid items to become disabled. This is the behavior required.
        }

        /// <summary>
        /// This method is used to render the cell content. It must be
        /// stated that if nothing is defined inside this
        /// method, the default text boxes are overridden.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="backBrush"></param>
        /// <param name="foreBrush"></param>
        /// <param name="alignToRight"></param>
        protected override void Paint(Graphics g,
            Rectangle bounds,
            CurrencyManager source,
            int rowNum,
            Brush backBrush,
            Brush foreBrush,
            bool alignToRight)
        {
            Icon objIcon;
            bool blnStretch = false;
            objIcon = null;

            try
            {
                if (cellIconDlg != null)
                {
                    // Pass the delegate back into the form to process
                    // the return value.
                    cellIconDlg(rowNum, column, ref objIcon, ref blnStretch);

                    // As in the image column, a null icon leaves the cell unpainted.
                    if (objIcon != null)
                    {
                        // Paint the background as the default control would.
                        g.FillRectangle(backBrush, bounds);

                        // Paint the image.
                        if (!blnStretch)
                        {
                            // Unscaled, so position manually.
                            int intX = (bounds.Width - objIcon.Width) / 2;
                            int intY = (bounds.Height - objIcon.Height) / 2;
                            Rectangle rectImage = new Rectangle(bounds.X + intX,
                                bounds.Y + intY, objIcon.Width, objIcon.Height);

                            // The icon is drawn at native size, clipped to the rectangle. Here the
                            // rectangle is exactly the icon's size, centred as in the image
                            // column.
                            g.DrawIconUnstretched(objIcon, rectImage);
                        }
                        else
                        {
                            // Stretched icons fill the whole cell.
                            g.DrawIcon(objIcon, bounds);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                /* oh well, spit the dummy */
            }
        }
    }

    /// <summary>
    /// Read-only text column; cells cannot be edited.
    /// </summary>
    public class DataGridLabelColumn : DataGridTextBoxColumn
    {
        /// <summary>
        /// This event will get triggered whenever there's an attempt to
        /// load a value into an edit field on a row within the data grid.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="bounds"></param>
        /// <param name="readOnly"></param>
        /// <param name="instantText"></param>
        /// <param name="cellIsVisible"></param>
        protected override void Edit(
            CurrencyManager
            source,
            int rowNum,
            Rectangle bounds,
            bool readOnly,
            string instantText,
            bool cellIsVisible)
        {
            // The default implementation of this method causes any editing of
            // the grid items to become disabled. This is the behavior required.
        }
    }

    #region "Classes"
    /// <summary>
    /// Purely to give us some room to disable text editing in the import grid
    /// for the moment.
    /// </summary>
    public class DispTextBox : TextBox
    {
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The background is always white, whatever BackColor is set to.
            pevent.Graphics.FillRectangle(Brushes.White, pevent.ClipRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Brush objColor = new SolidBrush(this.ForeColor);
            e.Graphics.DrawString(this.Text, this.Font, objColor, e.ClipRectangle);
            // The brush is made per paint, so it is disposed here.
            objColor.Dispose();            
        }
    }
    #endregion

    #region "Timer State"
    /// <summary>
    /// Helper class to allow us to pass more than one instance
    /// along in the timer state object.
    /// </summary>
    public class TimerState
    {
        /// <summary>
        /// The timer and form travel together in one state object, since a timer callback receives
        /// only one.
        /// </summary>
        public System.Threading.Timer TimerOriginator;

        public RoundForm TimerForm;
    }
    #endregion
}
