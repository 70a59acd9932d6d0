/*
 * Holds the language keys as string constants whose values equal their names. LanguageHandler
 * looks each key up in the table it read from Language.txt, so a line such as "Cancel=..." gives
 * the text for Common.Cancel.
 */
namespace CyreZo
{
	/// <summary>
	/// The language keys; LanguageHandler.getString gives the text of each.
	/// </summary>
	public class Common
	{
		/// <summary>
		/// Lookup is exact and case-sensitive against the trimmed text left of '=', so a key
		/// renamed here needs the same change in Language.txt.
		/// </summary>
		public const string Abort = "Abort";
		public const string Cancel = "Cancel";
		public const string ContactsList = "ContactsList";
		public const string CyreZoCallabex = "CyreZoCallabex";
		public const string CyreZoCloud = "CyreZoCloud";
		public const string CyreZoLightspeed = "CyreZoLightspeed";
		public const string CyreZoProfessional = "CyreZoProfessional";
		public const string CyreZoStandard = "CyreZoStandard";
		public const string DalraRelConnectSuperclient = "DalraRelConnectSuperclient";
		public const string EmptyAppPath = "EmptyAppPath";
		public const string Ignore = "Ignore";
		public const string InvalidAppPath = "InvalidAppPath";
		public const string Melsatia = "Melsatia";
		public const string MobilityClient = "MobilityClient";
		public const string No = "No";
		public const string Ok = "Ok";
		public const string PalmTreo = "PalmTreo";
		public const string Retry = "Retry";
		public const string Yes = "Yes";
		public const string ZenleraConnectSuperclient = "ZenleraConnectSuperclient";
	}
}
