namespace CyreZo
{
	/// <summary>
	/// Win32 message, power-event and system-command codes checked in a window procedure; the
	/// values must match the Windows headers exactly, so do not renumber them.
	/// </summary>
	public class POWER_API
	{
		public const int WM_POWERBROADCAST = 0x0218;
		public const int PBT_APMQUERYSUSPEND  = 0;
		public const int PBT_APMQUERYSTANDBY  = 1;
		public const int PBT_APMSTANDBY  = 5;
		/// <summary>
		/// Returning this from a PBT_APMQUERYSUSPEND or PBT_APMQUERYSTANDBY broadcast asks Windows
		/// to refuse the suspend or standby.
		/// </summary>
		public const int BROADCAST_QUERY_DENY	= 0x424D5144;	// Return this value to deny a query.
		public const int PBT_APMQUERYSUSPENDFAILED  = 2;
		public const int PBT_APMRESUMEAUTOMATIC  = 18;
		public const int PBT_APMRESUMECRITICAL  = 6;
		public const int PBT_APMRESUMESUSPEND  = 7;
		public const int PBT_APMRESUMESUSPENDSTANDBY  = 8;
		public const int PBT_APMSUSPEND  = 4;
		public const int PBT_POWERSTATUSCHANGE  = 10;
		public const int WM_QUERYENDSESSION = 0x0011; // should know that close has been queried
		public const int WM_SYSCOMMAND = 0x0112;      // submenu select or restore item and maximize or minimize
		public const int SC_CLOSE = 0xF060;           // close by window icon or alt+f4
		/// <summary>
		/// Not a Windows-defined code; sender and receiver must agree on this value for the restore
		/// request to be recognised.
		/// </summary>
		public const int RF_RESTOREMESSAGE = 0xA123;
	}
}
