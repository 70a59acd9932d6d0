/*
 * Holds one shared skin object, created once in a static field. GetSkin hands out that same
 * instance, so its public images, fonts and colours are shared by every caller, and a change to
 * one field is seen by all of them.
 */
using System.Drawing;

namespace CyreZo
{
	/// <summary>
	/// The one skin of the client: its images, fonts and colours. The images are blank
	/// placeholders of the size each use needs.
	/// </summary>
	public class SkinResources
	{
		private static SkinResources m_objSkin = new SkinResources();

		/// <summary>
		/// It is 30 pixels high to match RoundForm's title bar height.
		/// </summary>
		public Image IMAGES_BACK_TITLEBAR = new Bitmap(400, 30);
		public Image IMAGES_FORM_BOTTOM = new Bitmap(400, 10);
		/// <summary>
		/// The caption-button images are 16 by 16, the size at which RoundForm draws each button.
		/// </summary>
		public Image IMAGES_MINIMIZED_OFF = new Bitmap(16, 16);
		public Image IMAGES_MINIMIZED_ON = new Bitmap(16, 16);
		public Image IMAGES_MAXIMIZED_OFF1 = new Bitmap(16, 16);
		public Image IMAGES_MAXIMIZED_ON1 = new Bitmap(16, 16);
		public Image IMAGES_MAXIMIZED_OFF2 = new Bitmap(16, 16);
		public Image IMAGES_MAXIMIZED_ON2 = new Bitmap(16, 16);
		public Image IMAGES_CLOSEOFF = new Bitmap(16, 16);
		public Image IMAGES_CLOSEON = new Bitmap(16, 16);
		/// <summary>
		/// It is 80 by 24, the bounds the example program gives its button.
		/// </summary>
		public Image IMAGES_BUTTONOFF = new Bitmap(80, 24);
		public Image IMAGES_BUTTONON = new Bitmap(80, 24);
		public Image IMAGES_BUTTON_OFF2 = new Bitmap(80, 24);
		public Image IMAGES_BUTTON_ON2 = new Bitmap(80, 24);
		public Image IMAGES_ButtonOFF_28 = new Bitmap(80, 28);
		public Image IMAGES_ButtonON_28 = new Bitmap(80, 28);
		public Image IMAGES_BUTTONOFF225x28 = new Bitmap(225, 28);
		public Image IMAGES_BUTTONON225x28 = new Bitmap(225, 28);
		public Image IMAGES_ERROR = new Bitmap(32, 32);
		public Image IMAGES_EXCLAMATION = new Bitmap(32, 32);
		public Image IMAGES_QUESTION = new Bitmap(32, 32);
		/// <summary>
		/// The icon is made from the handle of a 16-by-16 bitmap.
		/// </summary>
		public Icon IMAGES_ICON = Icon.FromHandle(new Bitmap(16, 16).GetHicon());

		public Font FONTS_HEADER = new Font(FontFamily.GenericSansSerif, 9F, FontStyle.Bold);
		public Font FONTS_BUTTON = new Font(FontFamily.GenericSansSerif, 8.25F);
		public Font FONTS_BUTTON_BOLD = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold);
		public Font FONTS_DATA = new Font(FontFamily.GenericSansSerif, 8.25F);

		public Color COLORS_BACK_CONTROL = Color.White;
		/// <summary>
		/// The form border and the selected combo-box row share this colour, while white is used
		/// for the control background, the combo items and the selected combo text.
		/// </summary>
		public Color COLORS_BORDER_FORM = Color.FromArgb(50, 100, 150);
		public Color COLORS_FORE_CONTROL_TEXT = Color.Black;
		public Color COLORS_BACK_COMBOBOX_ITEM = Color.White;
		public Color COLORS_BACK_COMBOBOX_SELECTED = Color.FromArgb(50, 100, 150);
		public Color COLORS_FORE_COMBOBOX_SELECTED = Color.White;

		public static SkinResources GetSkin()
		{
			return m_objSkin;
		}
	}
}
