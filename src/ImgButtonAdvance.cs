namespace CyreZo
{
	/// <summary>
	/// Image button that initImgButton28 skins with the 28-pixel button images.
	/// </summary>
	public class ImgButtonAdvance : ImgButton
	{
	}
}
