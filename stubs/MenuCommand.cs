// Stand-in for the MenuCommand class of the DotNetMagic menu library, which is not available
// here. GUIPluginMenu only holds a reference to one; nothing is called on it.
namespace Crownwood.DotNetMagic.Menus
{
	public class MenuCommand
	{
	}
}
