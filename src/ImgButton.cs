/*
 * Paints a clickable control from ImageOn while the mouse is over it and from ImageOff otherwise.
 * The enter and leave handlers set the hover flag and invalidate, and OnPaint picks the image from
 * that flag, then draws the caption centred on top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyreZo
{
	/// <summary>
	/// Button drawn from two skin images: ImageOn while the mouse is over it, else ImageOff,
	/// with the caption centred on it.
	/// </summary>
	public class ImgButton : Control
	{
		private string m_strCaption = "";
		private Image m_imgOff;
		private Image m_imgOn;
		private bool m_blnHover;

		public ImgButton()
		{
			// SupportsTransparentBackColor must be on before the next line, because WinForms
			// rejects a transparent BackColor otherwise; the other flags make OnPaint do all the
			// drawing, double-buffered.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
			BackColor = Color.Transparent;
		}

		public string Caption
		{
			get { return m_strCaption; }
			set { m_strCaption = value; Invalidate(); }
		}

		public Image ImageOff
		{
			get { return m_imgOff; }
			set { m_imgOff = value; Invalidate(); }
		}

		public Image ImageOn
		{
			get { return m_imgOn; }
			set { m_imgOn = value; Invalidate(); }
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			m_blnHover = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			m_blnHover = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Image imgCurrent = m_blnHover ? m_imgOn : m_imgOff;
			// With no image set for the current state, only the caption is drawn.
			if (imgCurrent != null)
				e.Graphics.DrawImage(imgCurrent, ClientRectangle);
			TextRenderer.DrawText(e.Graphics, m_strCaption, Font, ClientRectangle, ForeColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			base.OnPaint(e);
		}
	}
}
