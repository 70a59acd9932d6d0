namespace CyreZo
{
	#region Enumerators

	/// <summary>
	/// Levels of a BugsHandler log line.
	/// </summary>
	public enum LogInfoLevel
	{
		HIGH
	}

	/// <summary>
	/// How often a new log file is started; getLogFileName names the file from it.
	/// </summary>
	public enum PrefFrequency
	{
		DAILY,
		WEEKLY,
		MONTHLY
	}

	/// <summary>
	/// Programs that openApp starts.
	/// </summary>
	public enum ExternalApplications
	{
		EXPLORER,
		OUTLOOK
	}

	/// <summary>
	/// The product editions; getZMVersion names the edition from it.
	/// </summary>
	public enum ZMEdition
	{
		CYREZO_STANDARD,
		CYREZO_CLOUD,
		CYREZO_CALLABEX,
		CYREZO_PROFESSIONAL,
		OEM_MELSATIA
	}

	/// <summary>
	/// The OEM cards of the OEM_MELSATIA edition.
	/// </summary>
	public enum OEMCard
	{
		CARD_MELSATIA,
		CARD_LIGHTSPEED,
		CARD_ZENLERA,
		CARD_DALRAREL,
		CARD_PALM_TREO,
		CARD_MOBILITY
	}

	/// <summary>
	/// Network types; GetNetworkTypeFromCode and GetDataNetworks read them in this order.
	/// </summary>
	public enum NetworkType
	{
		UNKNOWN,
		LAN,
		WLAN,
		MODEM,
		CDMA,
		GSM,
		UMTS,
		IMODE,
		SMARTPHONE,
		TMON,
		CONSOLIDATED_SIGNAL,
		SRVY
	}

	/// <summary>
	/// The sources that contacts are imported from; LoadContactsTree makes a node for each
	/// source that a plugin supports.
	/// </summary>
	public enum ContactSourceType
	{
		Outlook,
		OutlookExpress,
		SIM,
		Phone,
		CSV
	}

	/// <summary>
	/// The source a contact came from; each member but Unknown is named as a ContactSourceType
	/// member, so a contact is filed under the source node of the same caption.
	/// </summary>
	public enum ContactType
	{
		Unknown,
		Outlook,
		OutlookExpress,
		SIM,
		Phone,
		CSV
	}

	#endregion

	#region Delegates

	/// <summary>
	/// This delegate represents the callback method used by the ConnectionStateChanged event
	/// </summary>
	public delegate void StateChangedDelegate(NetworkType enNetworkType, int intState);

	/// <summary>
	/// This delegate represents the callback method used by the PreferencesChanged event
	/// </summary>
	public delegate void ActivityOccurredDelegate(int code, string message);

	#endregion
}
