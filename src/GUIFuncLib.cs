/*
 * Static helpers for the Windows Forms client, built around shared references to the bug logger,
 * language, skin and application-data singletons, plus a GUI plugin list. Every helper reads these
 * static fields, and SetModuleReferences re-reads them from the singletons. The helpers start
 * external processes: a given executable, a six-step network repair sequence, or a mail client or
 * other application reached through openApp and openEmail. They also find active device plugins by
 * network type or interface while holding the plugin manager's lock, build a contact tree from the
 * sources that plugins support, and map network codes and bearer names to enum values and profile
 * types. The rest applies skin images, fonts and colors to forms, buttons and combo boxes, writes
 * a DataTable as CSV, and builds log file names and version strings. Many helpers log exceptions
 * through the bug handler and return a default such as false, null, 0 or an empty string instead
 * of throwing.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Collections;
using AppDataHandler;
using System.Runtime.InteropServices;
using System.Data;

namespace CyreZo
{
	/// <summary>
	/// All members are static. The state lives in the static fields below and is shared by every
	/// caller without locking; only GetActivePlugin takes a lock, and that lock is on the plugin
	/// manager.
	/// </summary>
	public class GUIFuncLib
	{
		#region DATA
	
		/// <summary>
		/// Button height in pixels set by initImgButton, and so also by initImgButton2 and by
		/// initDialogControls for each ImgButton it finds.
		/// </summary>
		private const int INT_STD_BUTTON_HEIGHT = 24;
		/// <summary>
		/// Height in pixels used by the 28-pixel button styles: both initImgButton28 overloads,
		/// initImgButton28h and initImgButtonLong.
		/// </summary>
		private const int INT_STD_BUTTON_HEIGHT_28 = 28;

		/// <summary>
		/// These four references are captured when the class is first used, and every helper reads
		/// them. SetModuleReferences replaces them with the singletons' current instances.
		/// </summary>
		private static BugsHandler bugHandler = BugsHandler.Instance;
		private static LanguageHandler langMgrRef = LanguageHandler.Instance;
		private static SkinResources skinRef = SkinResources.GetSkin();
		private static AppDataHandler.AppDataHandler dataHandler = AppDataHandler.AppDataHandler.Instance;
        /// <summary>
        /// Plugin list read by CheckContactSourceSupport. It stays null until assigned through
        /// GuiPlugins, and while it is null no contact source counts as supported. Each element is
        /// cast to IGUIPlugin when it is read.
        /// </summary>
        private static ArrayList guiPlugins;

        public static ArrayList GuiPlugins {
            get { return GUIFuncLib.guiPlugins; }
            set { GUIFuncLib.guiPlugins = value; }
        }

		/// <summary>
		/// The accessor properties return the current field values, so they reflect any later
		/// SetModuleReferences call.
		/// </summary>
		public static SkinResources ActiveSkin
		{
			get {return skinRef;}
		}

		public static LanguageHandler ActiveLang
		{
			get{return langMgrRef;}
		}

		public static BugsHandler ActiveBugsHandler
		{
			get{return bugHandler;}
		}
	
		public static  AppDataHandler.AppDataHandler DataHandler
		{
			get {return dataHandler;}
		}
	
		/// <summary>
		/// Returns the edition held in the data handler's critical details, or CYREZO_STANDARD when
		/// the handler reference is null.
		/// </summary>
		public static ZMEdition MelsatiaEdition
		{
			get 
			{
				if (dataHandler != null)
				{
					return dataHandler.CriticalDetails.Edition;
				}
				else
				{
					return ZMEdition.CYREZO_STANDARD;
				}
			}
		}
	
		/// <summary>
		/// Falls back to the Melsatia card when the data handler is not available yet.
		/// </summary>
		public static OEMCard MelsatiaOEMCard
		{
			get 
			{
				if (dataHandler != null)
				{
					return dataHandler.CriticalDetails.OEMFlag;
				}
				else
				{
					return OEMCard.CARD_MELSATIA;
				}
			}
		}

        #endregion

        #region  Static initializer

        /// <summary>
        /// An explicit static constructor, even an empty one, makes the static field initializers
        /// above run when the class is first used, not at an earlier moment chosen by the runtime.
        /// </summary>
        static GUIFuncLib(){}

        #endregion

        #region Generic methods ....

        /// This method used to start a proccess exe
        public static void StartProcessExe(string strProcName,bool isHidden,bool isAsyn,string args)
		{	
            // Any failure, such as a missing executable, is logged at the catch and is not passed
            // to the caller.
            try
            {
                System.Diagnostics.ProcessStartInfo procInfo =
                    new System.Diagnostics.ProcessStartInfo(strProcName);
                // Hidden mode sets the window style to Hidden and also asks for no console window.
                if (isHidden)
                {
                    procInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    procInfo.CreateNoWindow = true;
                }
                // An empty args string leaves Arguments unset, so the program starts with no
                // command line.
                if (args != "")
                    procInfo.Arguments = args;

                System.Diagnostics.Process procTemp = new System.Diagnostics.Process();
                procTemp.StartInfo = procInfo;
                procTemp.Start();
                // With isAsyn false, the caller blocks with no timeout until the child process
                // exits.
                if (!isAsyn)
                    procTemp.WaitForExit();
            }
            catch (Exception exp)
            {
                bugHandler.Log(exp,false);
            }
		}

        /// <summary>
        /// Runs six command-line steps in a fixed order. Each is hidden and started through the
        /// shell, and each is waited on for at most 7000 ms (7 seconds). After that the next step
        /// starts even if the previous one is still running, and a Start that returns false skips
        /// the wait.
        /// </summary>
        public static void RepairNetworkConnection()
        {
            try
            {
                // Step one renews the DHCP lease through ipconfig.
                bugHandler.Log(LogInfoLevel.HIGH, "Renewing IP Address...", "CyreZo");
                Process procNetwork = new Process();
                procNetwork.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                procNetwork.StartInfo.FileName = "ipconfig.exe";
                procNetwork.StartInfo.Arguments = "/renew";
                procNetwork.StartInfo.UseShellExecute = true;
                procNetwork.StartInfo.RedirectStandardOutput = false;
                if (procNetwork.Start())
                    procNetwork.WaitForExit(7000);


                // Step two deletes every entry in the ARP cache.
                bugHandler.Log(LogInfoLevel.HIGH, "Flushing ARP...", "CyreZo");
                procNetwork = new Process();
                procNetwork.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                procNetwork.StartInfo.FileName = "arp.exe";
                procNetwork.StartInfo.Arguments = "-d *";
                procNetwork.StartInfo.UseShellExecute = true;
                procNetwork.StartInfo.RedirectStandardOutput = false;
                if (procNetwork.Start())
                    procNetwork.WaitForExit(7000);

                // The two nbtstat steps (-R, then -RR) have their own try. A failure there is
                // logged and the DNS steps below still run, while a failure in any other step ends
                // the whole sequence at the outer catch.
                try
                {
                    procNetwork = new Process();
                    procNetwork.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    procNetwork.StartInfo.FileName = "nbtstat.exe";
                    procNetwork.StartInfo.Arguments = "-R";
                    procNetwork.StartInfo.UseShellExecute = true;
                    procNetwork.StartInfo.RedirectStandardOutput = false;
                    if (procNetwork.Start())
                        procNetwork.WaitForExit(7000);
                    procNetwork = new Process();
                    procNetwork.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    procNetwork.StartInfo.FileName = "nbtstat.exe";
                    procNetwork.StartInfo.Arguments = "-RR";
                    procNetwork.StartInfo.UseShellExecute = true;
                    procNetwork.StartInfo.RedirectStandardOutput = false;
                    if (procNetwork.Start())
                        procNetwork.WaitForExit(7000);
                }
                catch (Exception exp) 
                { 
                    bugHandler.Log(exp, "CyreZo"); 
                }

                // The last two steps clear the DNS resolver cache and then register the machine's
                // DNS names again.
                bugHandler.Log(LogInfoLevel.HIGH, "Flushing DNS...", "CyreZo");
                procNetwork = new Process();
                procNetwork.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                procNetwork.StartInfo.FileName = "ipconfig.exe";
                procNetwork.StartInfo.Arguments = "/flushdns";
                procNetwork.StartInfo.UseShellExecute = true;
                procNetwork.StartInfo.RedirectStandardOutput = false;
                if (procNetwork.Start())
                    procNetwork.WaitForExit(7000);
                procNetwork = new Process();
                procNetwork.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                procNetwork.StartInfo.FileName = "ipconfig";
                procNetwork.StartInfo.Arguments = "/registerdns";
                procNetwork.StartInfo.UseShellExecute = true;
                procNetwork.StartInfo.RedirectStandardOutput = false;
                if (procNetwork.Start())
                    procNetwork.WaitForExit(7000);
            }
            catch (Exception exp)
            {
                bugHandler.Log(exp, "CyreZo");
            }
        }

		/// <summary>
		/// Re-reads all four singletons into the static fields. Call it when any of those instances
		/// may have changed, so that later helper calls and the accessor properties use the new
		/// ones.
		/// </summary>
		public static void SetModuleReferences()
		{
			bugHandler = BugsHandler.Instance;
			langMgrRef = LanguageHandler.Instance;
			skinRef = SkinResources.GetSkin();
			dataHandler = AppDataHandler.AppDataHandler.Instance;
		}

		/// This method is used to check if Out look exists on the system or not
		public static bool OutlookExists()
		{
			// Returns false both when neither ProgID key exists and when the registry read throws;
			// the exception is only logged.
			bool blGetOutlook = false;

			try
			{
				RegistryKey registryKey;  // To grab the Microsoft Outlook Registry key
				registryKey = Registry.ClassesRoot;
				// Outlook counts as present if either of these two ProgID keys exists under
				// HKEY_CLASSES_ROOT. The key found is closed again.
				RegistryKey keyOutlook = registryKey.OpenSubKey("Outlook.Application.11") ?? registryKey.OpenSubKey("Outlook.Application.9");
				blGetOutlook = (keyOutlook != null);
				if (blGetOutlook)
					keyOutlook.Close();
				registryKey.Close();
			}
			catch(Exception exp)
			{
				bugHandler.Log(exp,"CyreZo");	
			}

			return blGetOutlook;
		}


		/// This method use to load contact tree
        public static void LoadContactsTree(TreeView tvwContacts)
	    {
		    // The contact collection is fetched before either try block. A failure here reaches
		    // the caller before BeginUpdate, and the tree is left as it was.
		    Contacts contactsRef = AppDataHandler.AppDataHandler.Instance.ContactsHandler.CyreZoContacts;

		    try
		    {
			    try
			    {         
				    // BeginUpdate is paired with EndUpdate in the outer finally. That finally also
				    // expands the whole tree, even after an error part way through.
				    tvwContacts.BeginUpdate();
				    tvwContacts.Nodes.Clear();

				    TreeNode trnChild;
				    // The root node gets the localized contacts-list caption and an empty-text
				    // Tag. Source nodes carry their enum name as Tag and contact nodes the Contact
				    // object, so the three levels differ by Tag.
				    TreeNode trnParent = new TreeNode(langMgrRef.getString(Common.ContactsList));
				    trnParent.Tag = "";
				    tvwContacts.Nodes.Add(trnParent);

				    //Load the supported contact sources first
				    string[] arrSources = Enum.GetNames(typeof(ContactSourceType));
				    for (int index = 0; index < arrSources.Length; index++)
				    {
					    // A source supported for action code 500 or 800 gets one node.
					    if (GUIFuncLib.CheckContactSourceSupport(500, (ContactSourceType)Enum.Parse(typeof(ContactSourceType), arrSources[index])))
					    {
						    trnChild = new TreeNode(arrSources[index]);
						    trnChild.Tag = arrSources[index];
						    trnParent.Nodes.Add(trnChild);
					    }
					    else if (GUIFuncLib.CheckContactSourceSupport(800, (ContactSourceType)Enum.Parse(typeof(ContactSourceType), arrSources[index])))
					    {
						    trnChild = new TreeNode(arrSources[index]);
						    trnChild.Tag = arrSources[index];
						    trnParent.Nodes.Add(trnChild);
					    }
				    }
			    
				    // Each contact is filed under the source node whose caption equals its
				    // ContactType name, which relies on ContactType names matching
				    // ContactSourceType names. If no such node exists, for example because no
				    // plugin supports that source, GetNodeByCaption returns null and Add throws.
				    // The inner catch logs this and skips only that contact.
				    foreach(string strKey in contactsRef.Keys)
				    {
					    Contact acontact = contactsRef[strKey];
					    // Double quotes are removed from the display name. Names that are empty
					    // after trimming, and contacts of type Unknown, are not added.
					    trnChild = new TreeNode(acontact.ContactName.Replace("\"",""));
					    trnChild.Tag = acontact;
					    try
					    {
						    if(acontact.ContactType != ContactType.Unknown && trnChild.Text.Trim().Length > 0)
							    GUIFuncLib.GetNodeByCaption(trnParent, acontact.ContactType.ToString()).Nodes.Add(trnChild);
					    }
					    catch(Exception exp)
					    {
						    bugHandler.Log(exp, "CyreZo");
					    }
				    }
			    }
			    catch(Exception exp)
			    {
				    bugHandler.Log(exp, "CyreZo");
			    }
		    }
            finally
            {
                tvwContacts.EndUpdate();
                tvwContacts.ExpandAll();
            }
	    }

	    /// <summary>
	    /// Searches only the direct children of parentNode and uses an exact, case-sensitive
	    /// caption match. Returns the first match, or null when none matches.
	    /// </summary>
	    public static TreeNode GetNodeByCaption(TreeNode parentNode, string captionOfNode)
	    {
		    TreeNode result = null;
		    foreach(TreeNode trnNode in parentNode.Nodes)
			    if(trnNode.Text == captionOfNode)
			    {
				    result = trnNode;
				    break;
			    }
		    return result;
	    }


		/// <summary>
		/// Reports whether any loaded plugin supports the given source for the action code. Returns
		/// false when the plugin list is null or empty.
		/// </summary>
		public static bool CheckContactSourceSupport(int actCode, ContactSourceType contactSourceType)
		{
			int i;
			bool retVal = false;
			IGUIPlugin guiPlugin;

			try
			{
				if(guiPlugins == null)
					return false;
                for (i = 0; i < guiPlugins.Count; i++)
                {
                    guiPlugin = (IGUIPlugin)guiPlugins[i];
                    // The IGUIPluginImpExp interface is looked up by its simple name through
                    // reflection, and plugins without it are skipped. The first plugin that
                    // reports support ends the loop.
                    if (guiPlugin.GetType().GetInterface(typeof(IGUIPluginImpExp).Name) != null)
                    {
                        if (((IGUIPluginImpExp)guiPlugin).IsContactTypeSupported(actCode, contactSourceType))
                        {
                            retVal = true;
                            break;
                        }
                    }
                }
			}
			catch (Exception exp)
			{
				// An element that cannot be cast, or a plugin call that throws, is logged and the
				// method returns false.
				bugHandler.Log(exp, "CyreZo");
			}
			return retVal;
		}


		/// This method will returns the network type based on the code
		public static NetworkType GetNetworkTypeFromCode(int code)
		{
			// Codes form blocks of 10000, tested from the highest down. For example, 45000 gives
			// MODEM, 61234 gives GSM, and anything from 70000 up gives SMARTPHONE. Codes from
			// 10000 to 19999, and all codes below 10000 including negatives, give UNKNOWN.
			NetworkType enType = NetworkType.UNKNOWN;
			if (code >= 70000)
				enType = NetworkType.SMARTPHONE;
			else if (code >= 60000)
				enType = NetworkType.GSM;
			else if (code >= 50000)
				enType = NetworkType.CDMA;
			else if (code >= 40000)
				enType = NetworkType.MODEM;
			else if (code >= 30000)
				enType = NetworkType.WLAN;
			else if (code >= 20000)
				enType = NetworkType.LAN;
			else if (code >= 10000)
				enType = NetworkType.UNKNOWN;

			return enType;
		}

		/// This method will returns the active network plugin
		public static DevicePlugin GetActivePlugin(NetworkType enType)
		{
			// Holds the plugin manager's monitor while the collection is read, which keeps out
			// other code that locks the same instance. Returns the first plugin, in list order,
			// whose entry is marked Active. Returns null when the network has no collection, when
			// no entry is active, or when the lookup throws.
			PluginsManager plgmgr = PluginsManager.Instance;
			PluginsRefCollection pluginColln;
			int intLoop;
			DevicePlugin objPlugin = null;

			try
			{
				Monitor.Enter(plgmgr);
				pluginColln = plgmgr.NetworkPlugins[enType];
				if (pluginColln != null)
				{
					for (intLoop = 0; intLoop < pluginColln.Count; intLoop++)
					{
						if (pluginColln[intLoop].Active)
						{
							objPlugin = pluginColln[intLoop].RefToPlugin;
							break;
						}
					}
				}
			}
			catch (Exception exp)
			{
				bugHandler.Log(exp, "CyreZo");
			}
			finally
			{
				Monitor.Exit(plgmgr);
			}
			return objPlugin;
		}

		public static DevicePlugin GetActivePlugin(Type typInterface)
		{
			DevicePlugin objPlugin = null;

			// For the band-selection, SIM, SMS and phonebook interfaces, an active SMARTPHONE
			// plugin is preferred and the GSM plugin is the fallback.
			if (typInterface == typeof(IBandSelection) ||
				typInterface == typeof(ISIM) ||
				typInterface == typeof(ISMS) ||
				typInterface == typeof(IPhonebook)) //GSM and SmartPhone
			{
				objPlugin = GUIFuncLib.GetActivePlugin(NetworkType.SMARTPHONE);
				if (objPlugin == null)
					objPlugin = GUIFuncLib.GetActivePlugin(NetworkType.GSM);
				// The result is kept if it implements any one of the four interfaces, not
				// necessarily the one requested. A null result fails every is test and stays null.
				if (!((objPlugin is IBandSelection) ||
					objPlugin is ISIM ||
					objPlugin is ISMS || 
					objPlugin is IPhonebook))
					objPlugin = null;
			}
			else if (typInterface == typeof(IProfiles))
				objPlugin = GUIFuncLib.GetActivePlugin(NetworkType.WLAN);

			// IProfiles maps to the active WLAN plugin with no interface check, and any other type
			// returns null.
			return objPlugin;
		}

		public static Hashtable GetDataPlugins()
        {
            Hashtable hstActivePlugins;
            // Builds a table keyed by NetworkType that holds the active plugin of each data
            // network that has one. Networks with no active plugin are left out, and if a step
            // throws, the entries added so far are kept.
            string [] arrNetList = GetDataNetworks(NetworkType.TMON, NetworkType.UNKNOWN);

            hstActivePlugins = new Hashtable();
            try
            {
                DevicePlugin currPlugin;

                for (int i = 0; i < arrNetList.Length; i++)
                {
                    currPlugin = GetActivePlugin((NetworkType)Enum.Parse(typeof(NetworkType), arrNetList[i], true));
                    if (currPlugin != null)
                        hstActivePlugins.Add((NetworkType)Enum.Parse(typeof(NetworkType), arrNetList[i], true), currPlugin);
                }
            }
            catch (Exception exp)
            {
                bugHandler.Log(exp, "CyreZo");
            }
            return hstActivePlugins;
        }
		
		/// <summary>
		/// Returns NetworkType names in Enum.GetNames order, which is by underlying value. It
		/// leaves out CONSOLIDATED_SIGNAL, SRVY, TMON, CDMA and UNKNOWN as well as the two given
		/// values, comparing them as strings. Passing a value that is already excluded removes
		/// nothing more.
		/// </summary>
		public static string[] GetDataNetworks(NetworkType enExclude1, NetworkType enExclude2)
		{
			string [] arrNetList;
			string[] arrNetNames = Enum.GetNames(typeof(NetworkType));
			ArrayList arrColln = new ArrayList();
			for (int index = 0; index < arrNetNames.Length; index++)
				if (arrNetNames[index] != NetworkType.CONSOLIDATED_SIGNAL.ToString() //Remove the custom networks
					&& arrNetNames[index] != NetworkType.SRVY.ToString()
					&& arrNetNames[index] != NetworkType.TMON.ToString()
					&& arrNetNames[index] != NetworkType.CDMA.ToString()
					&& arrNetNames[index] != NetworkType.UNKNOWN.ToString()
					&& arrNetNames[index] != enExclude1.ToString()
					&& arrNetNames[index] != enExclude2.ToString())
								arrColln.Add(arrNetNames[index]);
			arrNetList = new string[arrColln.Count];
			arrColln.CopyTo(arrNetList);
			return arrNetList;
		}

		public static Type GetNetworkProfileType(string strBearer)
		{
			// Bearer names are compared case-sensitively with enum names. GSM and UMTS share one
			// profile type, and SMARTPHONE and IMODE share another. Any other name, including
			// CDMA, gets the base Profile type.
			Type objRetVal = typeof(Profile);

			if (strBearer == NetworkType.MODEM.ToString())
				objRetVal = typeof(DialupProfile);
			else if (strBearer == NetworkType.LAN.ToString())
				objRetVal = typeof(LANProfile);
			else if (strBearer == NetworkType.WLAN.ToString())
				objRetVal = typeof(WLANProfile);
			else if (strBearer == NetworkType.GSM.ToString() || 
					 strBearer == NetworkType.UMTS.ToString())
				objRetVal = typeof(Gen25NetworkProfile);
			else if (strBearer == NetworkType.SMARTPHONE.ToString() ||
					 strBearer == NetworkType.IMODE.ToString())
				objRetVal = typeof(Gen3NetworkProfile);

			return objRetVal;
		}

		public static void swapCheckedListItems(CheckedListBox chklstSource, int intIndex1, int intIndex2)
		{
			object objTmp;
			// Both check states are read before any item moves. Each state is then reapplied right
			// after its item lands, so the checks travel with the items; equal indices leave the
			// list as it was.
			CheckState tmpState = chklstSource.GetItemCheckState(intIndex1);
			CheckState tmpState1 = chklstSource.GetItemCheckState(intIndex2);
			objTmp = chklstSource.Items[intIndex2];
			chklstSource.Items[intIndex2] = chklstSource.Items[intIndex1];
			chklstSource.SetItemCheckState(intIndex2, tmpState);
			chklstSource.Items[intIndex1] = objTmp;
			chklstSource.SetItemCheckState(intIndex1, tmpState1);
		}

		/// This method is used to get display properties
		public static void GetDisplayProperties(DataTable dtProps)
		{
			// The table needs Property and Display columns. Each row's Display is set from the
			// language lookup keyed by its Property text.
			for (int index = 0; index < dtProps.Rows.Count; index ++)
				dtProps.Rows[index]["Display"] = langMgrRef.getString(dtProps.Rows[index]["Property"].ToString());

			// Rows whose Display is DBNull are removed. The index advances only when a row stays,
			// because RemoveAt shifts the later rows down by one. For example, removing row 2 of 5
			// moves the old row 3 into slot 2, and that row is checked next.
			for (int index = 0; index < dtProps.Rows.Count; )
				if (dtProps.Rows[index]["Display"] == DBNull.Value)
					dtProps.Rows.RemoveAt(index);
				else
					index ++;
		}

		/// This method used to get ZM version
		public static string getZMVersion()
		{
			string version = "";
			try
			{
				// The version comes from the assembly that called this method, which need not be
				// this one, and is prefixed with the localized edition name.
				version = Assembly.GetCallingAssembly().GetName().Version.ToString();
				ZMEdition enmEdition = dataHandler.CriticalDetails.Edition;
				// For OEM_MELSATIA the OEM card decides the text. LIGHTSPEED, ZENLERA and DALRAREL
				// replace the assembly version with fixed text, PALM_TREO shows the name alone and
				// MOBILITY keeps the version. Any other edition or card combination gets the
				// Melsatia label plus the version.
				if (enmEdition == ZMEdition.CYREZO_STANDARD)
					version = langMgrRef.getString(Common.CyreZoStandard) + " " + version;
                else if (enmEdition == ZMEdition.CYREZO_CLOUD)
                    version = langMgrRef.getString(Common.CyreZoCloud) + " " + version;
				else if (enmEdition == ZMEdition.CYREZO_CALLABEX)
					version = langMgrRef.getString(Common.CyreZoCallabex) + " " + version;
				else if (enmEdition == ZMEdition.CYREZO_PROFESSIONAL)
					version = langMgrRef.getString(Common.CyreZoProfessional) + " " + version;
				else if (enmEdition == ZMEdition.OEM_MELSATIA && dataHandler.CriticalDetails.OEMFlag == OEMCard.CARD_LIGHTSPEED)
					version = langMgrRef.getString(Common.CyreZoLightspeed) + " 1.0";
				else if (enmEdition == ZMEdition.OEM_MELSATIA && dataHandler.CriticalDetails.OEMFlag == OEMCard.CARD_ZENLERA)
					version = langMgrRef.getString(Common.ZenleraConnectSuperclient) + " 2.1";
				else if (enmEdition == ZMEdition.OEM_MELSATIA && dataHandler.CriticalDetails.OEMFlag == OEMCard.CARD_DALRAREL)
					version = langMgrRef.getString(Common.DalraRelConnectSuperclient) + " 2.1";
				else if (enmEdition == ZMEdition.OEM_MELSATIA && dataHandler.CriticalDetails.OEMFlag == OEMCard.CARD_PALM_TREO)
					version = langMgrRef.getString(Common.PalmTreo);
				else if (enmEdition == ZMEdition.OEM_MELSATIA && dataHandler.CriticalDetails.OEMFlag == OEMCard.CARD_MOBILITY)
					version = langMgrRef.getString(Common.MobilityClient)+ " " + version;
				else
					version = langMgrRef.getString(Common.Melsatia)+ " " + version;
			}
			catch (Exception exp)
			{
				// If the data handler is null or a lookup fails, the error is logged and the bare
				// version number already read is returned. If reading the version itself fails,
				// the result is empty.
				bugHandler.Log(exp, "CyreZo");
			}
			return version;
		}

		/// This method used to get ZM version
		public static string getZMVersionNo()
		{
			string version = "";
			try
			{
				// Returns only the calling assembly's four-part version, with no edition text. The
				// result is empty when the read fails.
				version = Assembly.GetCallingAssembly().GetName().Version.ToString();
			}
			catch (Exception exp)
			{
				bugHandler.Log(exp, "CyreZo");
			}
			return version;
		}

		/// This method used to fill comboboxeswith enum
		public static void FillComboWithEnum(FlexComboBox objCombo, Type objType)
		{
			FlexListItem objItem;
			foreach (string currChannel in Enum.GetNames(objType))
			{
				// Each enum name becomes an item whose text has underscores turned into spaces and
				// whose value is the raw name; CARD_MELSATIA, for example, shows as "CARD
				// MELSATIA". Items are appended without clearing the combo, and
				// FindByValueInFlexCombo can find them by enum name.
				objItem = new FlexListItem(currChannel.Replace("_", " "), currChannel, null);
				objCombo.Items.Add(objItem);
			}
		}

		/// This method used to export a datatable to CSV file
		public static void DataTableToCSV(DataTable objDT, string strPath)
		{
			System.IO.StreamWriter objStreamWriter;
			try
			{
				if (objDT != null)
				{
					// A null table writes nothing and creates no file. Otherwise StreamWriter
					// overwrites any existing file at strPath, and failures such as a bad path are
					// logged rather than thrown.
					objStreamWriter = new System.IO.StreamWriter(strPath);
					//Writing the headers
					for (int intCol = 0; intCol < objDT.Columns.Count; intCol++)
					{
						// Column names are upper-cased and written as they are, separated by
						// commas, with no comma after the last column.
						objStreamWriter.Write(objDT.Columns[intCol].ColumnName.ToUpper());
						if (intCol + 1 < objDT.Columns.Count)
							objStreamWriter.Write(",");
					}
					objStreamWriter.Write(Environment.NewLine);

					foreach (DataRow currRow in objDT.Rows)
					{
						for (int intCol = 0; intCol < objDT.Columns.Count; intCol++)
						{
							// A value holding a comma, quote or line break is quoted, with its
							// quotes doubled, so the row keeps its columns.
							string strCell = currRow[intCol].ToString();
							// For example, a cell holding a,b is written as "a,b", and a cell
							// holding say "hi" becomes "say ""hi""". A DBNull cell is written as
							// empty text.
							if (strCell.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
								strCell = "\"" + strCell.Replace("\"", "\"\"") + "\"";
							objStreamWriter.Write(strCell);
							if (intCol + 1 < objDT.Columns.Count)
								objStreamWriter.Write(",");
						}
						objStreamWriter.Write(Environment.NewLine);
					}
					objStreamWriter.Close();
				}
			}
			catch (Exception exp)
			{
				bugHandler.Log(exp, "CyreZo");
			}
		}

		/// This method open an external application with given path
		public static int openApp(string strPath, ExternalApplications enmExtApp)
		{
			try
			{
				Process procProgram;
				Process[] prsList;
				string strFilename, strPara;
				strFilename = strPara = "";

				// An empty path becomes a localized error that the outer catch logs, so the method
				// returns 0. A null path fails at StartsWith and also returns 0. Success returns
				// 1.
				if (strPath == string.Empty)
					throw new ApplicationException(langMgrRef.getString(Common.EmptyAppPath));

                // When the path has a backslash after its first character, the file name ends at
                // the first space after the last backslash. For C:\Apps\tool.exe -x the last
                // backslash is at index 7 and the space is 9 characters further on, giving
                // C:\Apps\tool.exe and the arguments " -x". The arguments are trimmed when the
                // process starts. mailto: texts are passed whole.
                if (!strPath.StartsWith("mailto:"))
                {
                    int lastIndex = strPath.LastIndexOf(@"\");
                    if (lastIndex > 0)
                    {
                        int argIndex = strPath.Substring(lastIndex).IndexOf(" ");
                        if (argIndex > 0)
                        {
                            strFilename = strPath.Substring(0, lastIndex + argIndex);
                            strPara = strPath.Substring(lastIndex + argIndex);
                        }
                        else
                        {
                            strFilename = strPath;
                            strPara = ""; 
                        }
                    }
                    else
                    {
                        // With no usable backslash, the split is at the last space. For example,
                        // notepad a.txt gives the file notepad and the arguments " a.txt", while a
                        // path with no space is used whole.
                        if (strPath.LastIndexOf(" ") > -1)
                        {
                            if (strPath.Substring(strPath.LastIndexOf(" ")).Length > 0)
                            {
                                strFilename = strPath.Substring(0, strPath.LastIndexOf(" "));
                                strPara = strPath.Substring(strPath.LastIndexOf(" "));
                            }
                            else
                            {
                                strFilename = strPath;
                                strPara = "";
                            }
                        }
                        else
                        {
                            strFilename = strPath;
                            strPara = "";
                        }
                    }
                }
                else
                {
                    strFilename = strPath;
                    strPara = "";
                }
                // The process list is scanned only for OUTLOOK, looking for a process whose
                // upper-cased name contains either of the two checked substrings. For other
                // applications intLoop stays 0 and is not read.
                prsList = Process.GetProcesses();
				int intLoop = 0;
				if (enmExtApp == ExternalApplications.OUTLOOK)
				{
					for (intLoop = 0; intLoop < prsList.Length; intLoop ++)
						if (prsList[intLoop].ProcessName.ToUpper().IndexOf("MSIMN") >= 0 || prsList[intLoop].ProcessName.ToUpper().IndexOf("OUTLOOK") >= 0)
							break;
				}

				// Without braces, the first else below belongs to the intLoop check, so the
				// program is started when no mail process is running. The last else belongs to
				// this OUTLOOK check, and other applications are always started. Start failures in
				// the OUTLOOK paths become a localized invalid-path error, which is then logged.
				if (enmExtApp == ExternalApplications.OUTLOOK)
					if (intLoop < prsList.Length)
						// A mailto: text is always started, so its message is not lost.
						if (prsList[intLoop].MainWindowHandle.ToInt32() > 0 && !strPath.StartsWith("mailto:"))
							GUIWin32Lib.SetForegroundWindow(prsList[intLoop].MainWindowHandle);
						else
						{
							try
							{
								procProgram = new Process();
								procProgram.StartInfo.FileName = strFilename.Trim();
								procProgram.StartInfo.Arguments = strPara.Trim();
								procProgram.StartInfo.UseShellExecute = true;
								procProgram.StartInfo.RedirectStandardOutput = false;
								procProgram.Start();
							}
							catch (Exception)
							{
								throw new ApplicationException(langMgrRef.getString(Common.InvalidAppPath));
							}
						}
					else
					{
						try
						{
							procProgram = new Process();
							procProgram.StartInfo.FileName = strFilename.Trim();
							procProgram.StartInfo.Arguments = strPara.Trim();
							procProgram.StartInfo.UseShellExecute = true;
							procProgram.StartInfo.RedirectStandardOutput = false;
							procProgram.Start();
						}
						catch (Exception)
						{
							throw new ApplicationException(langMgrRef.getString(Common.InvalidAppPath));
						}
					}
				else
				{
					procProgram = new Process();
					procProgram.StartInfo.FileName = strFilename.Trim();
					procProgram.StartInfo.Arguments = strPara.Trim();
					procProgram.StartInfo.UseShellExecute = true;
					procProgram.StartInfo.RedirectStandardOutput = false;
					procProgram.Start();
				}
			}
			catch (Exception exp)
			{
				bugHandler.Log(exp, "CyreZo");
				// Every case returns 0, so callers can only tell success (1) from failure (0).
				switch (enmExtApp)
				{
					case ExternalApplications.EXPLORER:
						return 0;
					case ExternalApplications.OUTLOOK:
						return 0;
					default:
						return 0;
				}
			}
            return 1;
		}

		public static void openEmail(string strTo, string strCC, string strBCC, string strSubject, string strBody, string strAttachmentPath)
		{
			// A configured KeyStdAppEmail location chooses that program. A missing item or an
			// empty location falls back to a mailto: link for the default mail client.
			string objAppPath = "";
            if (dataHandler.StandardApplications.GetItem("KeyStdAppEmail") != null)
                objAppPath = dataHandler.StandardApplications.GetItem("KeyStdAppEmail").strLocation;

			if (objAppPath == string.Empty || objAppPath == null) //using default mail client
			{
				StringBuilder strSB = new StringBuilder();
				strSB.Append("mailto:" + strTo);
				if (strCC != string.Empty)
					strSB.Append("?cc=" +  strCC);
				if (strBCC != string.Empty)
					strSB.Append("&bcc=" +  strBCC);
				// The subject and body are encoded, so '&', '?' and line breaks in them stay text.
				if (strSubject != string.Empty)
					strSB.Append("&subject="+ Uri.EscapeDataString(strSubject));
				if (strBody != string.Empty)
					strSB.Append("&body="+Uri.EscapeDataString(strBody));
				if (strAttachmentPath != string.Empty) //Attachment will support in single User
					strSB.Append("&attachment="+strAttachmentPath);
				// The first query parameter must begin with '?'. When CC is empty, the first one
				// appended begins with '&', so it is swapped. For example, strTo x with subject Hi
				// builds mailto:x&subject=Hi, and index 8 becomes '?', giving mailto:x?subject=Hi.
				int intQueryStart = ("mailto:" + strTo).Length;
				if (strSB.Length > intQueryStart && strSB[intQueryStart] == '&')
					strSB[intQueryStart] = '?';

				Process[] prsList = Process.GetProcesses();
				int intLoop = 0;
				for (intLoop = 0; intLoop < prsList.Length; intLoop ++)
					if (prsList[intLoop].ProcessName.ToUpper().IndexOf("MSIMN") >= 0 || prsList[intLoop].ProcessName.ToUpper().IndexOf("OUTLOOK") >= 0)
						break;

				// A mail process that is already running is brought forward, and the new message
				// is handed over in either case.
				if (intLoop < prsList.Length)
					GUIWin32Lib.SetForegroundWindow(prsList[intLoop].MainWindowHandle);
				openApp(strSB.ToString(), ExternalApplications.OUTLOOK);
			}
			else
			{
				// With a configured program, a running mail process is only brought to the
				// foreground. Otherwise the configured location is opened through openApp.
				Process[] prsList = Process.GetProcesses();
				int intLoop = 0;
				for (intLoop = 0; intLoop < prsList.Length; intLoop ++)
					if (prsList[intLoop].ProcessName.ToUpper().IndexOf("MSIMN") >= 0 || prsList[intLoop].ProcessName.ToUpper().IndexOf("OUTLOOK") >= 0)
						break;

				if (intLoop < prsList.Length)
					GUIWin32Lib.SetForegroundWindow(prsList[intLoop].MainWindowHandle);
				else
					openApp(objAppPath, ExternalApplications.OUTLOOK);
			}
		}

		/// This method returns logfilename
		public static string getLogFileName(PrefFrequency objFrequency, DateTime dtObj)
		{
			// The daily name uses the current culture's short date, with only '/' replaced by '_',
			// so the name follows the machine's date format.
			string logFileName = "";
			if (objFrequency == PrefFrequency.DAILY)
			{
				logFileName = dtObj.ToShortDateString();
				logFileName = "D" + logFileName.Replace("/", "_") + ".txt";
			}
			else if (objFrequency == PrefFrequency.WEEKLY)
			{
				GregorianCalendar calendar = new GregorianCalendar(GregorianCalendarTypes.USEnglish);
				// Week 1 starts on 1 January, because that day's weekday is passed as the first
				// day of the week. Each week then spans seven days, so day 10 of a year falls in
				// week 2, giving W2_ followed by the year and .txt.
				int weekOfYear = calendar.GetWeekOfYear(dtObj, CalendarWeekRule.FirstDay, new DateTime(dtObj.Year, 1, 1).DayOfWeek);
				logFileName = weekOfYear + "/" + dtObj.Year;
				logFileName = "W" + logFileName.Replace("/", "_") + ".txt";
			}
			else if (objFrequency == PrefFrequency.MONTHLY)
			{
				// Monthly names have no zero padding; month 3 gives M3_ followed by the year and
				// .txt.
				logFileName = dtObj.Month + "/" + dtObj.Year;
				logFileName = "M" + logFileName.Replace("/", "_") + ".txt";
			}

			// Any other frequency returns an empty name.
			return logFileName;
		}

		/// This method will return log files 
		public static string[] getLogFiles(string strPath, PrefFrequency objFrequency)
		{
			// Lists the files in strPath by the prefix letter that getLogFileName uses. Any other
			// frequency returns null, and a missing folder makes Directory.GetFiles throw to the
			// caller.
			string[] arrFiles = null;
			if (objFrequency == PrefFrequency.DAILY)
				arrFiles = Directory.GetFiles(strPath, "D*.txt");
			else if (objFrequency == PrefFrequency.WEEKLY)
				arrFiles = Directory.GetFiles(strPath, "W*.txt");
			else if (objFrequency == PrefFrequency.MONTHLY)
				arrFiles = Directory.GetFiles(strPath, "M*.txt");
			return arrFiles;
		}

        //To abstain code duplication; not introducing any ambiguity as well
		public static void initFormImages (RoundForm frmObj, bool blnIsDialog)
		{
            // Forms and dialogs share one setup, and blnIsDialog alone chooses between them.
            initDialogImages(frmObj, blnIsDialog);
		}

		/// This method used to initialize images
		public static void initDialogImages (RoundForm frmObj, bool blnIsDialog)
		{
			// Dialogs are hidden from the taskbar, get the skin's bottom image and open centered
			// on their parent. Other forms open centered on the screen.
			if (blnIsDialog)
			{
				frmObj.ShowInTaskbar = false;
				frmObj.BottomImage = skinRef.IMAGES_FORM_BOTTOM;
				frmObj.StartPosition = FormStartPosition.CenterParent;
			}
			else
				frmObj.StartPosition = FormStartPosition.CenterScreen;

			frmObj.CaptionFont = skinRef.FONTS_HEADER;
			frmObj.ImageTitleBar = skinRef.IMAGES_BACK_TITLEBAR;
			frmObj.ImageMinimizeButtonOff = skinRef.IMAGES_MINIMIZED_OFF;
			frmObj.ImageMinimizeButtonOn = skinRef.IMAGES_MINIMIZED_ON;
			frmObj.ImageMaximizeButtonOff = skinRef.IMAGES_MAXIMIZED_OFF1;
			frmObj.ImageMaximizeButtonOn = skinRef.IMAGES_MAXIMIZED_ON1;
			frmObj.ImageMaximizeButtonOffMinimized= skinRef.IMAGES_MAXIMIZED_OFF2;
			frmObj.ImageMaximizeButtonOnMinimized = skinRef.IMAGES_MAXIMIZED_ON2;
			frmObj.ImageCloseButtonOff = skinRef.IMAGES_CLOSEOFF;
			frmObj.ImageCloseButtonOn = skinRef.IMAGES_CLOSEON;
			frmObj.BorderColor = skinRef.COLORS_BORDER_FORM;
			frmObj.BackColor = Color.White;
			frmObj.Icon = skinRef.IMAGES_ICON;
			// The buttons and combo boxes are styled last, after the form's own images, font,
			// colors and icon are set.
			initDialogControls(frmObj);
		}

		/// This method used to initialize images
		public static void initDialogImages (RoundForm frmObj, bool blnIsDialog, string searchKeyword, int linkXPos, int linkYPos)
		{
			// Applies the same form settings as the two-argument overload, in the same order.
			if (blnIsDialog)
			{
				frmObj.ShowInTaskbar = false;
				frmObj.BottomImage = skinRef.IMAGES_FORM_BOTTOM;
				frmObj.StartPosition = FormStartPosition.CenterParent;
			}
			else
				frmObj.StartPosition = FormStartPosition.CenterScreen;

			frmObj.CaptionFont = skinRef.FONTS_HEADER;
			frmObj.ImageTitleBar = skinRef.IMAGES_BACK_TITLEBAR;
			frmObj.ImageMinimizeButtonOff = skinRef.IMAGES_MINIMIZED_OFF;
			frmObj.ImageMinimizeButtonOn = skinRef.IMAGES_MINIMIZED_ON;
			frmObj.ImageMaximizeButtonOff = skinRef.IMAGES_MAXIMIZED_OFF1;
			frmObj.ImageMaximizeButtonOn = skinRef.IMAGES_MAXIMIZED_ON1;
			frmObj.ImageMaximizeButtonOffMinimized= skinRef.IMAGES_MAXIMIZED_OFF2;
			frmObj.ImageMaximizeButtonOnMinimized = skinRef.IMAGES_MAXIMIZED_ON2;
			frmObj.ImageCloseButtonOff = skinRef.IMAGES_CLOSEOFF;
			frmObj.ImageCloseButtonOn = skinRef.IMAGES_CLOSEON;
			frmObj.BorderColor = skinRef.COLORS_BORDER_FORM;
			frmObj.BackColor = Color.White;
			frmObj.Icon = skinRef.IMAGES_ICON;
			initDialogControls(frmObj);
		}

		public static void onHelpLinkClick(object sender, EventArgs e)
		{
			try
			{
				// The sender must be a LinkLabel whose Tag holds the help keyword. The help file
				// is the GUI language value followed by ZM_Help.chm, inside the Help folder under
				// the startup path. A bad cast or a null Tag is logged.
				Help.ShowHelp(((LinkLabel)sender).Parent, Path.Combine(Path.Combine(Application.StartupPath, "Help"), dataHandler.CriticalDetails.GUILanguage + "ZM_Help.chm"), HelpNavigator.KeywordIndex, ((LinkLabel)sender).Tag.ToString());
			}
			catch (Exception exp)
			{
				bugHandler.Log(exp, "CyreZo");
			}
		}

		/// This method used to initialize a form buttons
		public static void initDialogControls (RoundForm frmObj)
		{
			// Only the form's direct child controls are visited, so controls inside panels or
			// group boxes are not styled. Each ImgButton gets the 24-pixel style and each
			// FlexComboBox the standard combo colors.
			foreach (Control currCtrl in frmObj.Controls)
				if (currCtrl is ImgButton)
					initImgButton ((ImgButton) currCtrl);
				//to initialize flex combo box
				else if(currCtrl is FlexComboBox )
					initCombo ((FlexComboBox) currCtrl);
		}

		/// This method used to initilaize image button
		public static void initImgButton2 (ImgButton objButton)
		{
            // Gives the same result as initImgButton.
            initImgButton(objButton);
		}

		/// This method used to initilaize image button
		public static void initImgButton28 (ImgButton objButton)
		{
            // Forwards to initImgButton28h, so both names give the same 28-pixel bold style.
            initImgButton28h(objButton);
		}

		/// This method used to initilaize image button
		public static void initImgButton28 (ImgButtonAdvance objButton)
		{
			// The ImgButtonAdvance overload sets the same values as initImgButton28h; the static
			// type of the argument chooses the overload at compile time.
			objButton.Height = INT_STD_BUTTON_HEIGHT_28;
			objButton.ImageOff = skinRef.IMAGES_ButtonOFF_28;
			objButton.ImageOn = skinRef.IMAGES_ButtonON_28;			
			objButton.Font = skinRef.FONTS_BUTTON_BOLD;           
			objButton.ForeColor = Color.FromArgb(50,100,150);
		}

		/// This method used to initilaize image button
		public static void initImgButton (ImgButton objButton)
		{
			// The 24-pixel style sets the height, the OFF2 and ON2 images and the regular button
			// font, and leaves ForeColor unchanged.
			objButton.Height = INT_STD_BUTTON_HEIGHT;
			objButton.ImageOff = skinRef.IMAGES_BUTTON_OFF2;
			objButton.ImageOn = skinRef.IMAGES_BUTTON_ON2;			
			objButton.Font = skinRef.FONTS_BUTTON;
		}

		/// This method used to initilaize image button
		public static void initImgButton28h (ImgButton objButton)
		{
			// The 28-pixel style uses the 28-pixel images and the bold button font, and sets a
			// fixed text color.
			objButton.Height = INT_STD_BUTTON_HEIGHT_28;
			objButton.ImageOff = skinRef.IMAGES_ButtonOFF_28;
			objButton.ImageOn = skinRef.IMAGES_ButtonON_28;			
			objButton.Font = skinRef.FONTS_BUTTON_BOLD;           
			objButton.ForeColor = Color.FromArgb(50,100,150);
		}

		/// This method used to initilaize image button
		public static void initImgButtonLong (ImgButton objButton)
		{
			// Same height, font and color as the 28-pixel style, but with the 225 by 28 images.
			objButton.Height = INT_STD_BUTTON_HEIGHT_28;
			objButton.ImageOff = skinRef.IMAGES_BUTTONOFF225x28;
			objButton.ImageOn = skinRef.IMAGES_BUTTONON225x28;			
			objButton.Font = skinRef.FONTS_BUTTON_BOLD;           
			objButton.ForeColor = Color.FromArgb(50,100,150);
		}

		/// This method used to initilaize image button
		public static void initToolbarImgButton (ImgButton objButton)
		{
			// Only the two images are set, so the toolbar button keeps its own height and font.
			objButton.ImageOff = skinRef.IMAGES_BUTTONOFF;
			objButton.ImageOn = skinRef.IMAGES_BUTTONON;
		}

		public static void initCombo (FlexComboBox flCombo)
		{
			// The drop-down runs from silver to white, and the item and selection colors come from
			// the skin.
			flCombo.BackGroundColorDropDown = System.Drawing.Color.Silver;
			flCombo.BackGroundColorDropDownTwo = System.Drawing.Color.White;
			flCombo.Font = skinRef.FONTS_DATA;
			flCombo.ForeColor = skinRef.COLORS_FORE_CONTROL_TEXT;
			flCombo.DefaultBGColor = skinRef.COLORS_BACK_COMBOBOX_ITEM;
			flCombo.DefaultSelColor = skinRef.COLORS_BACK_COMBOBOX_SELECTED;
			flCombo.ForeSelColor = skinRef.COLORS_FORE_COMBOBOX_SELECTED;
		}

		public static void initListbox (FlexListBox flCombo)
		{
			// Applies the subset of the combo styling that a list box takes, with no drop-down
			// colors and no selected text color.
			flCombo.Font = skinRef.FONTS_DATA;
			flCombo.ForeColor = skinRef.COLORS_FORE_CONTROL_TEXT;
			flCombo.DefaultBGColor = skinRef.COLORS_BACK_COMBOBOX_ITEM;
			flCombo.DefaultSelColor = skinRef.COLORS_BACK_COMBOBOX_SELECTED;
		}

		public static void initCombo2 (FlexComboBox flCombo)
		{
			// Variant with a plain white drop-down and selection and black selected text, instead
			// of the skin's selection colors.
			flCombo.BackGroundColorDropDown = System.Drawing.Color.White;
			flCombo.BackGroundColorDropDownTwo = System.Drawing.Color.White;
			flCombo.Font = skinRef.FONTS_DATA;
			flCombo.ForeColor = skinRef.COLORS_FORE_CONTROL_TEXT;
			flCombo.DefaultBGColor = skinRef.COLORS_BACK_COMBOBOX_ITEM;
			flCombo.DefaultSelColor = System.Drawing.Color.White;
			flCombo.ForeSelColor = System.Drawing.Color.Black;
        }

        public static int FindByValueInFlexCombo(FlexComboBox flCombo, string strValue, bool blnSelAlso)
        {
            // Returns the index of the first item whose ItemValue exactly equals strValue, or -1.
            // Every item must be a FlexListItem, or the cast throws to the caller.
            int ix = -1;

            for (int i = 0; i < flCombo.Items.Count; i++)
            {
                FlexListItem objItem = (FlexListItem)flCombo.Items[i];
                if (objItem.ItemValue == strValue)
                {
                    ix = i;
                    break;
                }
            }
            // ix is always -1 or a valid index, so this test always passes. With blnSelAlso set,
            // -1 is assigned when nothing matches.
            if (ix < flCombo.Items.Count)
            {
                if (blnSelAlso)
                    flCombo.SelectedIndex = ix;
            }
            return ix;
        }

		/// <summary>
		/// This method will search for the combo box item using the item text.
		/// </summary>
		/// <param name="flCombo"> Flex combobox in which you need to search</param>
		/// <param name="strValue"> Item text which you need to search.</param>
		/// <param name="blnSelAlso"> If you need to select the item then pass TRUE</param>
		/// <returns> Returns the indes of the item found.</returns>
		public static int FindByTextInFlexCombo(FlexComboBox flCombo, string strValue, bool blnSelAlso)
		{
			// Returns -1 when no item text matches. With blnSelAlso set, that index is assigned
			// to SelectedIndex.
			int ix = -1;

			for (int i = 0; i < flCombo.Items.Count; i++)
			{
				FlexListItem objItem = (FlexListItem)flCombo.Items[i];
				// The match is exact and case-sensitive, and the first matching item wins.
				if (objItem.ItemText == strValue)
				{
					ix = i;
					break;
				}
			}
			if (ix < flCombo.Items.Count)
			{
				if (blnSelAlso)
					flCombo.SelectedIndex = ix;
			}
			return ix;
		}

        /// This method used to show help
        public static void ShowHelp(Control parentOfHelp, string strKeyword)
        {
            // Unlike onHelpLinkClick, this uses the fixed ZMHelp.chm with no language prefix and
            // has no catch, so errors reach the caller.
            Help.ShowHelp(parentOfHelp, Path.Combine(Path.Combine(Application.StartupPath, "Help"), "ZMHelp.chm"), HelpNavigator.KeywordIndex, strKeyword);
        }
		#endregion
	}
}
