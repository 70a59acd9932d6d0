/*
 * Draws a borderless, round-cornered window with its own title bar. OnResize clips the window to a
 * rounded path, and OnPaint draws the title and bottom images, the caption, up to three caption
 * buttons and a matching border. The mouse handlers share the last mouse point and a drag flag,
 * which they use to show hover images, move the window by its title bar and act on caption-button
 * clicks.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CyreZo
{
	/// <summary>
	/// Borderless form with rounded corners that draws its own skinned title bar, caption
	/// buttons, border and bottom strip. The title bar drags the form; the caption buttons
	/// minimize, maximize or restore, and close it.
	/// </summary>
	public class RoundForm : Form
	{
		private const int INT_TITLE_HEIGHT = 30;
		private const int INT_CORNER = 12;
		private const int INT_CAPTION_BUTTON = 16;

		public Image ImageTitleBar;
		public Font CaptionFont = SystemFonts.CaptionFont;
		public Image ImageMinimizeButtonOff;
		public Image ImageMinimizeButtonOn;
		public Image ImageMaximizeButtonOff;
		public Image ImageMaximizeButtonOn;
		public Image ImageMaximizeButtonOffMinimized;
		public Image ImageMaximizeButtonOnMinimized;
		public Image ImageCloseButtonOff;
		public Image ImageCloseButtonOn;
		public Color BorderColor = Color.Gray;
		public Image BottomImage;

		private Point m_ptDragStart;
		private bool m_blnDragging;
		/// <summary>
		/// The point (-1, -1) stands for the mouse being outside the form, so no caption button
		/// shows its hover image.
		/// </summary>
		private Point m_ptMouse = new Point(-1, -1);

		public RoundForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		/// <summary>
		/// The caption buttons from the right: close, then maximize and minimize where the form
		/// allows them; an empty rectangle for a button that is not shown.
		/// </summary>
		private Rectangle ButtonBounds(int intPosition)
		{
			if ((intPosition == 1 && !MaximizeBox) || (intPosition == 2 && !MinimizeBox))
				return Rectangle.Empty;
			// Buttons are 16 pixels square with 4-pixel gaps, placed right to left from 4 pixels
			// inside the edge and centred in the 30-pixel title bar; with a width of 420, close
			// spans x 396 to 412, maximize 376 to 392 and minimize 356 to 372, all at y 7.
			return new Rectangle(ClientSize.Width - (INT_CAPTION_BUTTON + 4) * (intPosition + 1) - 4,
				(INT_TITLE_HEIGHT - INT_CAPTION_BUTTON) / 2, INT_CAPTION_BUTTON, INT_CAPTION_BUTTON);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The rounded path needs room for two 24-pixel corner arcs in each direction; a
			// smaller form keeps its previous region.
			if (ClientSize.Width <= 2 * INT_CORNER || ClientSize.Height <= 2 * INT_CORNER)
				return;
			using (GraphicsPath gpRound = RoundPath(new Rectangle(Point.Empty, ClientSize)))
				Region = new Region(gpRound);
		}

		private static GraphicsPath RoundPath(Rectangle rctBounds)
		{
			GraphicsPath gpRound = new GraphicsPath();
			int intD = INT_CORNER * 2;
			gpRound.AddArc(rctBounds.X, rctBounds.Y, intD, intD, 180, 90);
			gpRound.AddArc(rctBounds.Right - intD, rctBounds.Y, intD, intD, 270, 90);
			gpRound.AddArc(rctBounds.Right - intD, rctBounds.Bottom - intD, intD, intD, 0, 90);
			gpRound.AddArc(rctBounds.X, rctBounds.Bottom - intD, intD, intD, 90, 90);
			gpRound.CloseFigure();
			return gpRound;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			Rectangle rctTitle = new Rectangle(0, 0, ClientSize.Width, INT_TITLE_HEIGHT);
			if (ImageTitleBar != null)
				g.DrawImage(ImageTitleBar, rctTitle);
			if (BottomImage != null)
				g.DrawImage(BottomImage, new Rectangle(0, ClientSize.Height - BottomImage.Height, ClientSize.Width, BottomImage.Height));
			// The caption area ends 70 pixels before the right edge, left of the minimize button,
			// and longer titles are cut with an ellipsis.
			TextRenderer.DrawText(g, Text, CaptionFont, new Rectangle(10, 0, ClientSize.Width - 80, INT_TITLE_HEIGHT), ForeColor,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

			bool blnMaximized = WindowState == FormWindowState.Maximized;
			DrawButton(g, 0, ImageCloseButtonOff, ImageCloseButtonOn);
			DrawButton(g, 1, blnMaximized ? ImageMaximizeButtonOffMinimized : ImageMaximizeButtonOff,
				blnMaximized ? ImageMaximizeButtonOnMinimized : ImageMaximizeButtonOn);
			DrawButton(g, 2, ImageMinimizeButtonOff, ImageMinimizeButtonOn);

			// The path is one pixel smaller so that the right and bottom border lines fall inside
			// the client area.
			using (Pen penBorder = new Pen(BorderColor))
			using (GraphicsPath gpRound = RoundPath(new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1)))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.DrawPath(penBorder, gpRound);
			}
		}

		private void DrawButton(Graphics g, int intPosition, Image imgOff, Image imgOn)
		{
			Rectangle rctButton = ButtonBounds(intPosition);
			Image imgButton = rctButton.Contains(m_ptMouse) ? imgOn : imgOff;
			if (!rctButton.IsEmpty && imgButton != null)
				g.DrawImage(imgButton, rctButton);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Presses on a caption button do not start a drag, so the button can take the click on
			// release.
			if (e.Button == MouseButtons.Left && e.Y < INT_TITLE_HEIGHT && ButtonAt(e.Location) < 0)
			{
				m_blnDragging = true;
				m_ptDragStart = e.Location;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_blnDragging)
				Location = new Point(Location.X + e.X - m_ptDragStart.X, Location.Y + e.Y - m_ptDragStart.Y);
			m_ptMouse = e.Location;
			// Only the title bar holds hover images, so only it is repainted.
			Invalidate(new Rectangle(0, 0, ClientSize.Width, INT_TITLE_HEIGHT));
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_ptMouse = new Point(-1, -1);
			Invalidate(new Rectangle(0, 0, ClientSize.Width, INT_TITLE_HEIGHT));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Releasing any mouse button ends a drag; the caption-button action goes by where the
			// left button is released.
			m_blnDragging = false;
			if (e.Button != MouseButtons.Left)
				return;
			switch (ButtonAt(e.Location))
			{
				case 0:
					Close();
					break;
				case 1:
					WindowState = (WindowState == FormWindowState.Maximized) ? FormWindowState.Normal : FormWindowState.Maximized;
					break;
				case 2:
					WindowState = FormWindowState.Minimized;
					break;
			}
		}

		/// <summary>
		/// The position of the caption button under the point, or -1.
		/// </summary>
		private int ButtonAt(Point ptMouse)
		{
			// A hidden button's empty rectangle contains no point, so this never returns the
			// position of a button the form does not allow.
			for (int intPosition = 0; intPosition < 3; intPosition++)
				if (ButtonBounds(intPosition).Contains(ptMouse))
					return intPosition;
			return -1;
		}
	}
}
