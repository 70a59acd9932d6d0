using Crownwood.DotNetMagic.Menus;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Collections;
using CyreZo;

namespace CyreZo
{
	/// <summary>
	/// GUIPluginMenus
	/// </summary>
	public class GUIPluginMenus : System.Collections.CollectionBase
	{
		/// <summary>
		/// return GUIPluginMenu by index
		/// </summary>
		public GUIPluginMenu this[int index]
		{
			// The cast throws InvalidCastException if a non-GUIPluginMenu item was stored through
			// the untyped IList; GUIPluginMenu is a struct, so the getter returns a copy and edits
			// to it do not change the stored item.
			get { return (GUIPluginMenu)List[index];}
			set {List[index] = value;}
		}

		/// <summary>
		/// this will add GUIPluginMenu. 
		/// </summary>
		public int Add(GUIPluginMenu newValue) 
		{return List.Add(newValue);}
	}
}
