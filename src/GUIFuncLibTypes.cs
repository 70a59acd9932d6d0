using System;
using Crownwood.DotNetMagic.Menus;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing;

namespace CyreZo
{
	/// <summary>
	/// SYSTEMTIME is a structure holding a system time represented with fields for 
	/// year, month, day of week, day of month, hour, minute, second, and millisecond. 
	/// </summary>
	#region SYSTEM_TIME

	[StructLayout(LayoutKind.Sequential, Size=16)]
	public struct SYSTEMTIME
	{
		/// <summary>
		/// Each field is a 16-bit WORD, so the eight fields fill the fixed 16-byte layout; adding
		/// or widening a field breaks the native layout.
		/// </summary>
		[MarshalAs(UnmanagedType.U2)]
		public short Year;
		[MarshalAs(UnmanagedType.U2)]
		public short Month;
		[MarshalAs(UnmanagedType.U2)]
		public short DayOfWeek;
		[MarshalAs(UnmanagedType.U2)]
		public short Day;
		[MarshalAs(UnmanagedType.U2)]
		public short Hour;
		[MarshalAs(UnmanagedType.U2)]
		public short Minute;
		[MarshalAs(UnmanagedType.U2)]
		public short Second;
		[MarshalAs(UnmanagedType.U2)]
		public short Milliseconds;
	}

	#endregion

	/// <summary>
	/// The CERT_CONTEXT structure in CryptoAPI
	/// </summary>

	#region CERT_CONTEXT

	[StructLayout(LayoutKind.Sequential)]
	public struct CERT_CONTEXT
	{
		/// <summary>
		/// Field order and widths must follow the native CERT_CONTEXT, because the struct is read
		/// directly from a pointer returned by CryptoAPI.
		/// </summary>
		public int CertEncodingType;
		/// <summary>
		/// Points into memory owned by the certificate context; copy the bytes out before the
		/// context is freed.
		/// </summary>
		public IntPtr PtrToEncodedCertificate;
		public int SizeOfEncodedCertificate;
		//to read out the CERT_INFO you need to marshal
		//the structure the pointer --> is
		public IntPtr PtrToCertInfo;
		/// <summary>
		/// The store handle is borrowed from the context and is not closed through this struct.
		/// </summary>
		public IntPtr HandleToCertStore;
	}
		
	/// <summary>
	/// Usage identifiers are an array of cUsageIdentifier pointers to ANSI OID strings, each read
	/// with Marshal.PtrToStringAnsi.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct CERT_ENHKEY_USAGE
	{
		public int cUsageIdentifier;
		public IntPtr rgpszUsageIdentifier;
	}
		
	[StructLayout(LayoutKind.Sequential)]
	public struct CERT_EXTENSION
	{
		/// <summary>
		/// Marshalled as an ANSI string because CryptoAPI object identifiers are single-byte OID
		/// text.
		/// </summary>
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszObjId;
		/// <summary>
		/// A native BOOL is four bytes, so this is kept as int rather than a C# bool; zero means
		/// not critical.
		/// </summary>
		public int fCritical;
		public int cbData;
		public IntPtr pbData;
	}
		
	//same struct as above, but representative of pointers
	[StructLayout(LayoutKind.Sequential)]
	public struct PCERT_EXTENSION
	{
		public IntPtr ObjectId;
		/// <summary>
		/// bool marshals by default as a four-byte Win32 BOOL, which keeps this layout the same as
		/// CERT_EXTENSION.
		/// </summary>
		public bool Critical;
		public CRYPTOAPI_BLOB Value;
	}
		
	//CERT_INFO structure
	[StructLayout(LayoutKind.Sequential)]
	public struct CERT_INFO
	{
		public int Version;
		public CRYPTOAPI_BLOB SerialNumber;
		public CRYPT_ALGORITHM_IDENTIFIER SignatureAlgorithm;
		public CRYPTOAPI_BLOB Issuer;
		public FILETIME NotBefore;
		public FILETIME NotAfter;
		public CRYPTOAPI_BLOB Subject;
		public CERT_PUBLIC_KEY_INFO SubjectPublicKeyInfo;
		public CRYPT_BIT_BLOB IssuerUniqueId;
		public CRYPT_BIT_BLOB SubjectUniqueId;
		public int cExtension;
		/// <summary>
		/// Points to the array of CERT_EXTENSION entries; cExtension gives the number of
		/// extension entries.
		/// </summary>
		public IntPtr rgExtension;
	}
		
	//FILETIME structure
	[StructLayout(LayoutKind.Sequential)]
	public struct FILETIME
	{
		/// <summary>
		/// Together with HighDateTime this forms one 64-bit count of 100-nanosecond ticks since
		/// 1601; combine as ((long)HighDateTime &lt;&lt; 32) | (uint)LowDateTime so a negative low
		/// half does not sign-extend into the high half.
		/// </summary>
		public int LowDateTime;
		public int HighDateTime;
	}
		
	//CRYPT_ALGORITHM_IDENTIFIER structure 
	[StructLayout(LayoutKind.Sequential)]
	public struct CRYPT_ALGORITHM_IDENTIFIER
	{
		public IntPtr ObjectId;
		public CRYPTOAPI_BLOB Parameters;
	}
		
	//CERT_PUBLIC_KEY_INFO structure
	[StructLayout(LayoutKind.Sequential)]
	public struct CERT_PUBLIC_KEY_INFO
	{
		public CRYPT_ALGORITHM_IDENTIFIER Algorithm;
		public CRYPT_BIT_BLOB PublicKey;
	}
		
	//CRYPT_BIT_BLOB structure: a blob whose last byte may hold unused bits
	[StructLayout(LayoutKind.Sequential)]
	public struct CRYPT_BIT_BLOB
	{
		public int cbData;
		public IntPtr pbData;
		public int cUnusedBits;
	}
		
	//CRYPTOAPI_BLOB structure
	[StructLayout(LayoutKind.Sequential)]
	public struct CRYPTOAPI_BLOB
	{
		/// <summary>
		/// Length is a byte count for the memory at Bytes; a zero length means there is no data and
		/// Bytes must not be read.
		/// </summary>
		public int Length;
		public IntPtr Bytes;
	}
	#endregion

	#region C# Extension Delegates

	/// <summary>
	/// Delegate of the Form's Format Cell event handler
	/// </summary>
	public delegate void FormatCellDelegate(object sender, DataGridFlatTextBoxEventArgs e);						


	/// <summary>
	/// Delegate of the Form's Fill Cell event handler
	/// </summary>
	public delegate void CellIconDelegate(int row, int column, ref Icon icnFill, ref bool stretchIcon);			


	/// <summary>
	/// Delegate of the Form's Fill Cell event handler
	/// </summary>
	public delegate	void CellImageDelegate(int row, int column, ref System.Drawing.Image imgFill, ref bool stretchImage);


	/// <summary>
	/// Delegate of the Form's ComboBox Fill event
	/// </summary>
	public delegate void ComboFillDelegate(FlexComboBox cmbSource);												


	/// <summary>
	/// Delegate of the Form's ComboBox Selection event
	/// </summary>
	public delegate void ComboControlSelectDelegate(int intRow, int intCol, out bool blnCombo, TextBox txtSelect);


	#endregion

	#region Plugin Menu Struct

	/// <summary>
	/// Structure containing the Plugin's menu item and its parent menu
	/// </summary>
	public struct GUIPluginMenu
	{
		/// <summary>
		/// Index is the position within the parent menu given by ParentMenu.
		/// </summary>
		public MenuCommand PluginMenu;
		public int Index;
		public MainPluginMenus ParentMenu;
	}
	#endregion

	#region WIN32 API


	/// <summary>
	/// Class of the XP Win API LIB
	/// </summary>
	public class GUIWin32Lib
	{
		#region Working Set

		/// <summary>
		/// Setting AppWorking Set
		/// </summary>
		[DllImport("Kernel32.dll", SetLastError=true) ]
		public static extern UInt32 SetProcessWorkingSetSize(IntPtr procHandle, int min, int max);

		#endregion

		#region WIN32 Error Mode


		/// <summary>
		/// This function enables an application to control whether the system's error handler 
		/// will be invoked to process serious errors (i.e., should Windows display the "General 
		/// Protection Fault" error message box to a user).
		/// </summary>
		[DllImport("Kernel32.dll", SetLastError=true)]
		public static extern UInt32 SetErrorMode(UInt32 uiMode);

		#endregion

		#region User32 Windows Management

		/// <summary>
		/// Display Window Asynch.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern bool ShowWindowAsync(IntPtr hWnd, int showFlag);

		/// <summary>
		/// Brings the specified window to the foreground.
		/// </summary>
		[DllImport ("user32.Dll")]
		public static extern bool SetForegroundWindow (IntPtr ptrHandle);  

		/// <summary>
		/// Restores a minimized window.
		/// </summary>
		[DllImport ("user32.Dll")]
		public static extern bool OpenIcon (IntPtr ptrHandle);  

		/// <summary>
		/// Sets the specified windows title bar string.
		/// </summary>
		[DllImport ("user32.Dll")]
		public static extern void SetWindowText (int intHandle, string strTitle);
		#endregion
		
		#region Get Window Text

		/// <summary>
		/// Gets the specified window's title bar.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int GetWindowText(int hWnd, System.Text.StringBuilder text, int count);


		#region STRINGBUFFER

		/// <summary>
		/// Create a empty string buffer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		public struct STRINGBUFFER
		{
			// to store data
			[MarshalAs  (UnmanagedType.ByValTStr, SizeConst = 256)]
			public string szText;
		}

		/// <summary>
		/// Get Window Title Bar Text.
		/// </summary>
		[DllImport("user32.dll", CharSet=CharSet.Auto)] 
		public static extern int GetWindowText( IntPtr hWnd, out STRINGBUFFER ClassName, int nMaxCount);

		#endregion

		#endregion

		#region Enumerate all windows

		/// <summary>
		/// Return true from the callback to continue enumeration and false to stop it early.
		/// </summary>
		public delegate bool EnumThreadProc(IntPtr hwnd, IntPtr lParam);
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern bool EnumThreadWindows(int threadId, EnumThreadProc pfnEnum, IntPtr lParam);

		#endregion

		#region SendMessage

		/// <summary>
		/// Blocks until the target window's thread has processed the message, so calling it on a
		/// hung window stalls the caller.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(
			IntPtr hWnd,      // handle to destination window
			int msg, // message
			int wParam,  // first message parameter
			IntPtr lParam // second message parameter
			);

		#endregion

		#region SendMessage2

		/// <summary>
		/// Takes int handles and parameters, so on a 64-bit process a handle value may be
		/// truncated; the IntPtr overload keeps the full width.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int SendMessage(int hWnd, int Message, int wparam, int lparam);

		#endregion

		#region Set Environment Variables

		/// <summary>
		/// Set environment setting accessible for all processes.
		/// </summary>
		[DllImport("Kernel32.dll",CharSet=CharSet.Auto, SetLastError=true)]
		public static extern  bool SetEnvironmentVariable(string strName, string strValue);

		#endregion

	}
	#endregion

	#region Delegates

	/// This delegate represents the callback method used by the ConnectionInfoUpdated event
	/// <summary>
	/// This delegate represents the callback method used by the ConnectionInfoUpdated event
	/// </summary>
	public delegate void ConnectInfoUpdateDelegate(NetworkType curNetwork, int sent, int recd, DateTime started, DateTime ended);


	/// This delegate represents the callback method used by the ConnectionErrorOccurred event
	/// <summary>
	/// This delegate represents the callback method used by the ConnectionErrorOccurred event
	/// </summary>
	public delegate void ConnectErrorDelegate(NetworkType enNetworkType, String strErrorMsg, int intErrorCode, object argument1);

	/// This delegate represents the callback method used by the ConnectionInitInfoUpdated event
	/// GUI redirected values of home and roaming networks from OnConnectionInitInfo to here
	/// <summary>
	/// This delegate represents the callback method used by the ConnectionInitInfoUpdated event
	/// GUI redirected values of home and roaming networks from OnConnectionInitInfo to here
	/// </summary>
	public delegate void ConInitInfoDelegate(string homeNetwork, bool isRoaming);


	/// This delegate represents the callback method used by the ProfileInfoUpdated event
	/// <summary>
	/// This delegate represents the callback method used by the ProfileInfoUpdated event
	/// </summary>
	public delegate void ProfileInfoUpdateDelegate(UserAction currentAct, string sourcePath, string targetPath, Profile targetProfile);

	/// This delegate represents the callback method used by the applicaton closing event
	/// <summary>
	/// This delegate represents the callback method used by 
	/// the applicaton closing event
	/// </summary>
	public delegate void ApplicationCloseDelegate();

	/// <summary>
	/// This delegate represents the callback method used by 
	/// the applicaton opening event
	/// </summary>
	public delegate void ApplicationOpenDelegate();



	/// This delegate is used with the ToolbarInitialized event.  It will allow plugins
	/// to customize the navigation bar.
	/// <summary> 
	///This delegate is used with the ToolbarInitialized event.  It will allow plugins
	///to customize the navigation bar.
	/// </summary>
	public delegate void ToolbarInitDelegate(MainPluginToolButtons parent, ref ArrayList buttons);


	/// This delegates is used with the ToolbarButtonStateChanged event.  It allows
	///plugins to change the appearance of the toolbar buttons.
	/// <summary>
	///This delegates is used with the ToolbarButtonStateChanged event.  It allows
	///plugins to change the appearance of the toolbar buttons.
	/// </summary>
	public delegate void ToolbarStateChangeDelegate(MainPluginToolButtons parent);


	/// This delegate represents the callback method used by the ActionCallBack event
	/// This handles App Launching from Local as well registered profile
	/// <summary>
	/// This delegate represents the callback method used by the ActionCallBack event
	/// This handles App Launching from Local as well registered profile
	/// </summary>
	public delegate void AppLaunchDelegate(string nameOfApp);

	/// This delegate represents the callback method used by the GUIEventOccurred
	/// This handles Events received by the plugins like Asset Tag Response
	/// <summary>
	/// This delegate represents the callback method used by the GUIEventOccurred
	/// This handles Events received by the plugins like Asset Tag Response
	/// </summary>
	public delegate void GUIEventDelegate(GUIEvents eventCode, object arguments);


	#endregion

	#region Other Enumerators
	/// <summary>
	/// Pluginmenus enumerations
	/// </summary>
	public enum MainPluginMenus
	{
		/// <summary>
		/// Plugins pick the parent menu by these names; the order is kept, since stored values
		/// would shift if members were reordered.
		/// </summary>
		File,
		View,
		Settings,
		ProfileManager,
		Toolkit,
		Help
	}

	/// <summary>
	/// Toolbar Placement Locations (Row 1 Only exists)
	/// </summary>
	public enum MainPluginToolButtons
	{
		/// <summary>
		/// These members correspond one-to-one with the GUIEvents button-click values; keep the two
		/// enums in the same order.
		/// </summary>
		Connect,
		Messaging,
		Applications,
		Support
	}
	/// <summary>
	/// The user action of the profile manager.
	/// </summary>
	public enum UserAction
	{
		/// <summary>
		/// Explicit values keep the codes stable if members are added or reordered.
		/// </summary>
		NewCreate  = 0,
		EditUpdate = 1,
		View       = 2,
		Delete     = 3
	}


	/// <summary>
	/// This enumeration flags events received by the plugin
	/// </summary>
	public enum GUIEvents
	{
		/// <summary>
		/// Same order as MainPluginToolButtons, one click event per button.
		/// </summary>
		ConnectButtonClicked,
		MessagingButtonClicked,
		ApplicationsButtonClicked,
		SupportButtonClicked
	}


	/// <summary>
	/// This enumeration flags the main events to the plugins.
	/// </summary>
	public enum MainPluginActs
	{
		/// <summary>
		/// Passed to PerformGUIAct; members have implicit sequential values, so add new ones only
		/// at the end to keep existing codes stable.
		/// </summary>
		OpenWiFiManager,
		OpenSMSWindow,
		CloseZMClient,
		OpenProfileManager,
		OpenPhoneBook,
		OpenPhoneBookUpdate,
		OpenConnectionManager,
		OnPreferencesChanged,
		InsideIntelNetwork,
		OutsideIntelNetwork,
		BestConnectionFound,
		OakleyState,
		ConectedToVpn,
		TryingToConnect,
		SendMessage,
		OnDialupConnection,
		VPNDisconnect
	}

	/// <summary>
	/// This enumeration lists the QueryStatus enums used by the Maui plugin.
	/// </summary>
	public enum MauiPluginActs
	{
		/// <summary>
		/// Values are implicit and sequential; plugins exchanging these as integer codes depend on
		/// this order.
		/// </summary>
		ConnectToIntel,
		OpenMauiFoprm,
		IPRelease,        
		IPRenew,
		NetworkRoutingData,
		IPConfiguration,
		CheckIPSECService,
		RestartIPSECService,       
		OakleyLogsON,
		OakleyLogsOFF
	}


	/// <summary>
	/// This enumeration lists the QueryStatus enums used by the Maui plugin.
	/// </summary>
	public enum MauiQuerryEnums
	{
		/// <summary>
		/// Sent as integer action codes to PerformAct; these values differ from MauiPluginActs from
		/// the third member on, so the two enums cannot be cast to each other.
		/// </summary>
		ConnectToIntel,
		OpenMauiFoprm,
		OakleyLogsStatus,
		IPRenew,
		NetworkRoutingData,
		IPConfiguration,
		CheckIPSECService,
		RestartIPSECService,       
		OakleyLogsON,
		OakleyLogsOFF,
		FindBestConnection,
		StatusEnquiry,
		UpdateTunnels,
		LoadConectionTypes,
		LoadRegions,
		LoadTunnels,
		InsideINTEL,
		OutsideINTEL,
		MauiJCMInstance,
		GetWLANData,
		DisconnectFromIntel,
		ImportOakleyLogs,
		ShowProxyManProperties,
		SwitchProxy,
		ConnectDialupCtoid,
		ChangeDialPhoneNumber,
		SetInternetConn
	}


	/// <summary>
	/// This enumeration lists the QueryStatus enums used by the VPN plugin.
	/// </summary>
	public enum VPNQueryEnums
	{
		/// <summary>
		/// Integer action codes for the VPN plugin; append new members only at the end.
		/// </summary>
		DefaultVPN,
		OpenVPNForm,
		ConnectToVPN,
		DisconnectFromVPN
	}

	/// <summary>
	/// Names the parts of a certificate distinguished name.
	/// </summary>
	public enum DNPart
	{
		CountryName,
		Organization,
		CommonName,
		OrganizationUnitName,
		Email,
		State,
		LocalityName,
		StateProvinceName,
		StreetName
	}

	#endregion

	#region Interfaces
	/// <summary>
	/// Locater Interface holding the located networks
	/// </summary>
	public interface IGUILocater
	{
		/// <summary>
		/// The setter replaces the whole array; callers should not count on changes to the returned
		/// array being seen elsewhere.
		/// </summary>
		Network[] LocaterNetworks{get;set;}
	}

	/// <summary>
	/// Main Plugin Interface (exported type)
	/// </summary>
	public interface IGUIPlugin
	{
		/// <summary>
		/// The host calls LoadMenus after SetControllerRef is available, and UnloadMenus to remove
		/// the same entries again.
		/// </summary>
		GUIPluginMenus LoadMenus();
		void SetControllerRef(IGUIPluginController refToController);
		void UnloadMenus();
	}

	/// <summary>
	/// Main Plugin Interface to communicate with Plugin (exported type).
	/// Also the GUI finds plugin extensions inherited from 
	/// this interface in a collection.
	/// </summary>
	public interface IGUIPluginController
	{
		#region Properties
		Profile CurrentProfile{get;}
		int UnReadMails{get;set;}
		bool IsConnected{get;}
		string StatusMesaages{get;set;}
		bool IsAssociated{get;}
		void checkSettingsMenu(bool flag);
		/// <summary>
		/// Read-only flags that report the host's configuration; plugins cannot change them.
		/// </summary>
		bool IsResumeConnectionAfterHibernation{get;}
		/// <summary>
		/// checks the config for wlan connectibility
		/// </summary>
		bool IsWLANConnectAllow{get;}
		/// <summary>
		/// checks the config for dialup connectibility
		/// </summary>
		bool IsDialUpConnectAllow{get;}
		NetworkType ConnectedNetwork{get;}
		String TunnelName{get;}
		#endregion

		#region Events
		event StateChangedDelegate ConnectionStateChanged;
		event ConnectInfoUpdateDelegate ConnectionInfoUpdated;
		event ConnectErrorDelegate ConnectionErrorOccurred;
		event ProfileInfoUpdateDelegate ProfileInfoUpdated;
		event ApplicationCloseDelegate ApplicationClosing;
		event ApplicationOpenDelegate ApplicationOpened;
		event ActivityOccurredDelegate PreferencesChanged;
		/// <summary>
		/// Handlers receive the button list by ref, so a handler may replace the whole list as well
		/// as add to it.
		/// </summary>
		event ToolbarInitDelegate ToolbarInitialized;
		event ToolbarStateChangeDelegate ToolbarButtonStateChanged;
		event AppLaunchDelegate ApplicationLaunched;
		event ConInitInfoDelegate ConnectionInitInfoUpdated;
		event NetworkSpecDelegate NetworkEventOccurred;
		event GUIEventDelegate GUIEventOccurred;
		#endregion

		#region Methods

		void ShowMDIClient(Form mdiClient);
		bool ConfigConnectDialog(NetworkType typeOfNetwork, ref Profile profile, ref Boolean oneTimeConnect, ref Boolean setAsDefault, string conProfCaption, bool IsBookmarkProfile);
		bool CreateProfileDialog(NetworkType typeOfNetwork, ref Profile profile, ref Boolean oneTimeConnect, ref Boolean setAsDefault);
		bool ViewProfileDialog(NetworkType typeOfNetwork, ref Profile profile);
		bool ConnectViaPlugin(NetworkType typeOfNetwork, Profile profile);
		/// <summary>
		/// Disconnect Via Plugin
		/// </summary>
		void DisconnectViaPlugin();
		bool IsNetworkAvailable(NetworkType typeOfNetwork, ref Network[] networks);
		void NotifyProfileInfoUpdated(UserAction currentAct, string sourcePath, string targetPath, Profile targetProfile);
		void NotifyPreferencesChanged(int code, string message);
		void PerformGUIAct(MainPluginActs action);
		/// <summary>
		/// Action codes and argument arrays are untyped; both sides must agree on the element order
		/// and types.
		/// </summary>
		object[] PerformPluginAct(int actCode, object[] arguments);			
		void ShowMDIDialog(Form mdiDialog);
		bool IsPluginContactTypeSupported(int actCode, ContactSourceType contactSourceType);
		void OnCheckAppsButtons();
		void OnCreateShortCutBar();
		void PerformGUIAct(MainPluginActs action, object[] data);
		/// <summary>
		/// Raises NetworkEventOccurred with the same five arguments that NetworkSpecDelegate
		/// declares.
		/// </summary>
		void onNetworkEventOccurred(NetworkType netType, int code, object arg1, object arg2, object arg3);
		#endregion
	}

	/// <summary>
	/// Main Plugin Extension Manager Interface (exported type)
	/// Provides the core-plugin the method to
	/// interact with other plugins. The core-plugin can query it
	/// to check if a particular function is supported or not.
	/// </summary>
	public interface IGUIPluginExtension
	{
		/// <summary>
		/// Call IsActSupported before PerformAct for the same action code.
		/// </summary>
		bool IsActSupported(int actCode);
		object[] PerformAct(int actCode, object[] arguments);
		/// <summary>
		/// This overload returns an extra status string through flag alongside the result array.
		/// </summary>
		object[] PerformAct(int actCode, object[] arguments, out string flag);
	}

	/// <summary>
	/// Main Plugin Extension Manager Interface (exported type)
	/// Provides the core-plugin the method to
	/// interact with other plugins. The core-plugin can query it
	/// to check if a particular function in particular type is supported 
	/// or not.
	/// </summary>
	public interface IGUIPluginImpExp
	{
		bool IsContactTypeSupported(int actCode, ContactSourceType contactSourceType);
	}

	/// <summary>
	/// Main VPN Plugin Extension Manager Interface(exported type)
	/// Provides the events to be extended
	/// by the VPN-plugins if they need to provide additional functionality
	/// to the connection manager.
	/// </summary>
	public interface VPNPluginExtension
	{
		event VPNConnect ConnectToIntel;
		event VPNDisconnect DisconnectFromIntel;
		event VPNBestConnection BestConnectionFound;
	}

	/// <summary>
	/// PluginCode identifies the reporting plugin and ConnectionCode carries the connection result.
	/// </summary>
	public delegate void VPNConnect(int PluginCode, string Message, int ConnectionCode);
	public delegate void VPNDisconnect(int PluginCode, string Message, int ConnectionCode);
	public delegate void VPNBestConnection(int PluginCode, string Message);
	public delegate void NetworkSpecDelegate(NetworkType netType, int code, object argument1, object argument2, object argument3);
	#endregion
}
