/*
 * Exercises the static helpers of GUIFuncLib and a few neighbouring types. These cover skinning
 * forms and controls from SkinResources, filling and searching FlexComboBox items, building the
 * contacts tree from plugin support, looking up active device plugins, version texts, CSV export,
 * log file names, BugsHandler logging, help links, distinguished-name parsing and the plugin menu
 * collection. Several tests change shared singletons or thread state and restore them in finally
 * blocks, so later tests see the state they expect. Skin images are checked with Assert.Same, so
 * the helpers must hand out the skin's own instances.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CyreZo.Tests
{
	public class GUIFuncLibTests
	{
		/// <summary>
		/// Calls GetSkin on every access, so each assertion compares against whatever that call
		/// returns at that moment.
		/// </summary>
		private static SkinResources Skin
		{
			get { return SkinResources.GetSkin(); }
		}

		[Fact]
		public void InitFormImagesSkinsTheFormAndItsButtonsAndCombos()
		{
			RoundForm frmSkinned = new RoundForm();
			ImgButton btnOk = new ImgButton();
			FlexComboBox cmbChoice = new FlexComboBox();
			frmSkinned.Controls.Add(btnOk);
			frmSkinned.Controls.Add(cmbChoice);

			// With false no bottom image is set. One call skins the title bar, buttons, border and
			// position of the form, and also its child ImgButton (height 24) and FlexComboBox.
			GUIFuncLib.initFormImages(frmSkinned, false);
			Assert.Same(Skin.IMAGES_BACK_TITLEBAR, frmSkinned.ImageTitleBar);
			Assert.Same(Skin.IMAGES_CLOSEON, frmSkinned.ImageCloseButtonOn);
			Assert.Same(Skin.IMAGES_MAXIMIZED_OFF2, frmSkinned.ImageMaximizeButtonOffMinimized);
			Assert.Equal(Skin.COLORS_BORDER_FORM, frmSkinned.BorderColor);
			Assert.Equal(FormStartPosition.CenterScreen, frmSkinned.StartPosition);
			Assert.Null(frmSkinned.BottomImage);
			Assert.Same(Skin.IMAGES_BUTTON_OFF2, btnOk.ImageOff);
			Assert.Equal(24, btnOk.Height);
			Assert.Equal(Skin.COLORS_BACK_COMBOBOX_SELECTED, cmbChoice.DefaultSelColor);

			// With true the bottom image is added, and the form becomes a dialog: hidden from the
			// taskbar and centred on its parent, replacing the CenterScreen set above.
			GUIFuncLib.initDialogImages(frmSkinned, true);
			Assert.Same(Skin.IMAGES_FORM_BOTTOM, frmSkinned.BottomImage);
			Assert.False(frmSkinned.ShowInTaskbar);
			Assert.Equal(FormStartPosition.CenterParent, frmSkinned.StartPosition);
			frmSkinned.Dispose();
		}

		[Fact]
		public void ButtonComboAndListInitialisersSetTheirSkinParts()
		{
			ImgButton btnWide = new ImgButton();
			// The long variant uses the 225x28 images and sets the button height to 28.
			GUIFuncLib.initImgButtonLong(btnWide);
			Assert.Same(Skin.IMAGES_BUTTONON225x28, btnWide.ImageOn);
			Assert.Equal(28, btnWide.Height);
			ImgButtonAdvance btnAdvance = new ImgButtonAdvance();
			GUIFuncLib.initImgButton28(btnAdvance);
			Assert.Same(Skin.IMAGES_ButtonOFF_28, btnAdvance.ImageOff);
			Assert.Same(Skin.FONTS_BUTTON_BOLD, btnAdvance.Font);
			ImgButton btnTool = new ImgButton();
			GUIFuncLib.initToolbarImgButton(btnTool);
			Assert.Same(Skin.IMAGES_BUTTONON, btnTool.ImageOn);

			FlexComboBox cmbPlain = new FlexComboBox();
			// Unlike the skinned combo above, initCombo2 selects with plain white behind black
			// text.
			GUIFuncLib.initCombo2(cmbPlain);
			Assert.Equal(System.Drawing.Color.White, cmbPlain.DefaultSelColor);
			Assert.Equal(System.Drawing.Color.Black, cmbPlain.ForeSelColor);
			FlexListBox lstItems = new FlexListBox();
			GUIFuncLib.initListbox(lstItems);
			Assert.Equal(Skin.COLORS_BACK_COMBOBOX_ITEM, lstItems.DefaultBGColor);
			Assert.Same(Skin.FONTS_DATA, lstItems.Font);
		}

		[Fact]
		public void FlexComboHelpersFillWithEnumNamesAndFindByValueOrText()
		{
			FlexComboBox cmbNetworks = new FlexComboBox();
			// One item per enum name; the shown text has underscores turned into spaces while the
			// value keeps the name, so CONSOLIDATED_SIGNAL appears as "CONSOLIDATED SIGNAL" at
			// index 10.
			GUIFuncLib.FillComboWithEnum(cmbNetworks, typeof(NetworkType));
			Assert.Equal(Enum.GetNames(typeof(NetworkType)).Length, cmbNetworks.Items.Count);
			FlexListItem objSignal = (FlexListItem)cmbNetworks.Items[10];
			Assert.Equal("CONSOLIDATED SIGNAL", objSignal.ItemText);
			Assert.Equal("CONSOLIDATED_SIGNAL", objSignal.ItemValue);

			// The last argument decides whether the match is also selected: true selects index 5,
			// while false at the next search leaves 5 selected. A search that finds nothing
			// returns -1, and with true it clears the selection as well.
			Assert.Equal(5, GUIFuncLib.FindByValueInFlexCombo(cmbNetworks, "GSM", true));
			Assert.Equal(5, cmbNetworks.SelectedIndex);
			Assert.Equal(10, GUIFuncLib.FindByTextInFlexCombo(cmbNetworks, "CONSOLIDATED SIGNAL", false));
			Assert.Equal(5, cmbNetworks.SelectedIndex);
			Assert.Equal(-1, GUIFuncLib.FindByValueInFlexCombo(cmbNetworks, "CONSOLIDATED SIGNAL", false));
			Assert.Equal(-1, GUIFuncLib.FindByTextInFlexCombo(cmbNetworks, "GPRS", true));
			Assert.Equal(-1, cmbNetworks.SelectedIndex);
		}

		/// <summary>
		/// A contacts plugin as the program hands it in: it supports import (500) of SIM
		/// contacts, export (800) of phone contacts, and both of CSV contacts.
		/// </summary>
		private class ContactsPlugin : IGUIPlugin, IGUIPluginImpExp
		{
			public GUIPluginMenus LoadMenus() { return new GUIPluginMenus(); }
			public void SetControllerRef(IGUIPluginController refToController) { }
			public void UnloadMenus() { }
			/// <summary>
			/// SIM counts only for code 500 and Phone only for 800, while CSV is accepted for any
			/// code.
			/// </summary>
			public bool IsContactTypeSupported(int actCode, ContactSourceType contactSourceType)
			{
				return (actCode == 500 && contactSourceType == ContactSourceType.SIM) ||
					(actCode == 800 && contactSourceType == ContactSourceType.Phone) ||
					contactSourceType == ContactSourceType.CSV;
			}
		}

		/// <summary>
		/// Implements only IGUIPlugin, not IGUIPluginImpExp, so LoadContactsTree has to pass it
		/// over when it asks about contact sources.
		/// </summary>
		private class MenuOnlyPlugin : IGUIPlugin
		{
			public GUIPluginMenus LoadMenus() { return new GUIPluginMenus(); }
			public void SetControllerRef(IGUIPluginController refToController) { }
			public void UnloadMenus() { }
		}

		[Fact]
		public void LoadContactsTreeFilesContactsUnderTheirSupportedSources()
		{
			Contacts objContacts = AppDataHandler.AppDataHandler.Instance.ContactsHandler.CyreZoContacts;
			// The contacts list is a shared singleton, so it is cleared before and after the test
			// to keep contacts of other tests out.
			objContacts.Clear();
			objContacts.Add("1", new Contact("Ann", ContactType.SIM));
			objContacts.Add("2", new Contact("Bob", ContactType.Phone));
			// A name wrapped in quotes appears in the tree without them, and a name made only of
			// quotes gets no node, so the SIM branch ends with two entries.
			objContacts.Add("3", new Contact("\"Cy\"", ContactType.SIM));
			objContacts.Add("4", new Contact("Dee", ContactType.Outlook));
			objContacts.Add("5", new Contact("Eve", ContactType.Unknown));
			objContacts.Add("6", new Contact("\"\"", ContactType.SIM));
			// The menu-only plugin comes first, so the tree builder must skip plugins without
			// import and export support before it reaches the one that has it.
			GUIFuncLib.GuiPlugins = new ArrayList(new object[] { new MenuOnlyPlugin(), new ContactsPlugin() });
			TreeView tvwContacts = new TreeView();
			try
			{
				GUIFuncLib.LoadContactsTree(tvwContacts);
			}
			finally
			{
				// Reset in finally so global state is restored even when loading the tree throws.
				GUIFuncLib.GuiPlugins = null;
				objContacts.Clear();
			}

			TreeNode trnRoot = tvwContacts.Nodes[0];
			Assert.Equal(LanguageHandler.Instance.getString(Common.ContactsList), trnRoot.Text);
			// SIM, Phone, and CSV once although it is supported for both codes.
			Assert.Equal(3, trnRoot.Nodes.Count);
			// GetNodeByCaption looks among the root's children by text and gives null when none
			// matches; Outlook has none because no plugin supports it.
			TreeNode trnSim = GUIFuncLib.GetNodeByCaption(trnRoot, "SIM");
			ArrayList alSim = new ArrayList();
			foreach (TreeNode trnContact in trnSim.Nodes)
				alSim.Add(trnContact.Text);
			alSim.Sort();
			Assert.Equal(new object[] { "Ann", "Cy" }, alSim.ToArray());
			Assert.Equal("Bob", GUIFuncLib.GetNodeByCaption(trnRoot, "Phone").Nodes[0].Text);
			Assert.Null(GUIFuncLib.GetNodeByCaption(trnRoot, "Outlook"));
			// GuiPlugins was cleared in finally, so even the SIM import that was supported while
			// loading is now reported as unsupported.
			Assert.False(GUIFuncLib.CheckContactSourceSupport(500, ContactSourceType.SIM));
		}

		/// <summary>
		/// Adds ISMS on top of DevicePlugin, so it answers lookups by ISMS where a plain
		/// DevicePlugin does not.
		/// </summary>
		private class SmsPlugin : DevicePlugin, ISMS
		{
		}

		[Fact]
		public void NetworkAndPluginLookUpsFollowCodesAndActivePlugins()
		{
			// Codes map by range: 65000 gives GSM, 70000 SMARTPHONE, 20000 LAN, while 19999 and
			// negative codes give UNKNOWN.
			Assert.Equal(NetworkType.GSM, GUIFuncLib.GetNetworkTypeFromCode(65000));
			Assert.Equal(NetworkType.SMARTPHONE, GUIFuncLib.GetNetworkTypeFromCode(70000));
			Assert.Equal(NetworkType.LAN, GUIFuncLib.GetNetworkTypeFromCode(20000));
			Assert.Equal(NetworkType.UNKNOWN, GUIFuncLib.GetNetworkTypeFromCode(19999));
			Assert.Equal(NetworkType.UNKNOWN, GUIFuncLib.GetNetworkTypeFromCode(-5));

			DevicePlugin objIdle = new SmsPlugin(), objGsm = new SmsPlugin(), objWlan = new DevicePlugin();
			NetworkPluginsCollection objPlugins = PluginsManager.Instance.NetworkPlugins;
			objPlugins[NetworkType.GSM] = new PluginsRefCollection();
			// The bool marks the active plugin; the inactive one is added first, so the lookup
			// must check the flag rather than take the first entry.
			objPlugins[NetworkType.GSM].Add(new PluginRef(objIdle, false));
			objPlugins[NetworkType.GSM].Add(new PluginRef(objGsm, true));
			objPlugins[NetworkType.WLAN] = new PluginsRefCollection();
			objPlugins[NetworkType.WLAN].Add(new PluginRef(objWlan, true));
			try
			{
				Assert.Same(objGsm, GUIFuncLib.GetActivePlugin(NetworkType.GSM));
				Assert.Null(GUIFuncLib.GetActivePlugin(NetworkType.LAN));
				Assert.Same(objGsm, GUIFuncLib.GetActivePlugin(typeof(ISMS)));
				// Lookups by interface type search the active plugins of every network: the WLAN
				// plugin answers for IProfiles, and none answers for IGUIPlugin.
				Assert.Same(objWlan, GUIFuncLib.GetActivePlugin(typeof(IProfiles)));
				Assert.Null(GUIFuncLib.GetActivePlugin(typeof(IGUIPlugin)));
				// One entry per network that has an active plugin, keyed by NetworkType: GSM and
				// WLAN here.
				Hashtable htData = GUIFuncLib.GetDataPlugins();
				Assert.Equal(2, htData.Count);
				Assert.Same(objWlan, htData[NetworkType.WLAN]);

				// Once GSM's active entry points at the WLAN plugin, no active plugin answers ISIM
				// any more.
				objPlugins[NetworkType.GSM][1].RefToPlugin = objWlan;
				Assert.Null(GUIFuncLib.GetActivePlugin(typeof(ISIM)));
			}
			finally
			{
				// The network plugin collection is a singleton shared with other tests, so it is
				// emptied even when an assertion fails.
				objPlugins.Clear();
			}

			// The result keeps a fixed order and contains neither of the two types passed in.
			Assert.Equal(new string[] { "LAN", "WLAN", "MODEM", "GSM", "IMODE", "SMARTPHONE" },
				GUIFuncLib.GetDataNetworks(NetworkType.UMTS, NetworkType.TMON));
			// UMTS maps to Gen25NetworkProfile and MODEM to DialupProfile; any other name,
			// including lower-case "gsm", falls back to the base Profile.
			Assert.Equal(typeof(Gen25NetworkProfile), GUIFuncLib.GetNetworkProfileType("UMTS"));
			Assert.Equal(typeof(DialupProfile), GUIFuncLib.GetNetworkProfileType("MODEM"));
			Assert.Equal(typeof(Profile), GUIFuncLib.GetNetworkProfileType("gsm"));
		}

		[Fact]
		public void SwapCheckedListItemsKeepsEachItemsCheckState()
		{
			CheckedListBox chkNetworks = new CheckedListBox();
			chkNetworks.Items.Add("LAN", true);
			chkNetworks.Items.Add("WLAN", false);
			chkNetworks.Items.Add("GSM", CheckState.Indeterminate);
			// Swapping indices 0 and 2 moves each item's check state along with it, and the middle
			// item keeps its own.
			GUIFuncLib.swapCheckedListItems(chkNetworks, 0, 2);
			Assert.Equal("GSM", chkNetworks.Items[0]);
			Assert.Equal(CheckState.Indeterminate, chkNetworks.GetItemCheckState(0));
			Assert.Equal("LAN", chkNetworks.Items[2]);
			Assert.Equal(CheckState.Checked, chkNetworks.GetItemCheckState(2));
			Assert.Equal(CheckState.Unchecked, chkNetworks.GetItemCheckState(1));
		}

		[Fact]
		public void VersionTextNamesTheEditionOrOemCard()
		{
			global::GUIFuncLib.DataHandler.CriticalDetails objDetails = AppDataHandler.AppDataHandler.Instance.CriticalDetails;
			// The expected number is the test assembly's own version, so getZMVersionNo must
			// report that same value.
			string strVersion = typeof(GUIFuncLibTests).Assembly.GetName().Version.ToString();
			try
			{
				Assert.Equal(strVersion, GUIFuncLib.getZMVersionNo());
				// Edition texts end in the version number for the regular editions; for the OEM
				// edition, OEMFlag picks the text, and some cards give a fixed text with no
				// version.
				objDetails.Edition = ZMEdition.CYREZO_PROFESSIONAL;
				Assert.Equal("CyreZo Professional " + strVersion, GUIFuncLib.getZMVersion());
				objDetails.Edition = ZMEdition.OEM_MELSATIA;
				objDetails.OEMFlag = OEMCard.CARD_ZENLERA;
				Assert.Equal("Zenlera Connect Superclient 2.1", GUIFuncLib.getZMVersion());
				objDetails.OEMFlag = OEMCard.CARD_PALM_TREO;
				Assert.Equal("Palm Treo", GUIFuncLib.getZMVersion());
				objDetails.OEMFlag = OEMCard.CARD_MELSATIA;
				Assert.Equal("Melsatia " + strVersion, GUIFuncLib.getZMVersion());
				Assert.Equal(OEMCard.CARD_MELSATIA, GUIFuncLib.MelsatiaOEMCard);
			}
			finally
			{
				objDetails.Edition = ZMEdition.CYREZO_STANDARD;
			}
		}

		[Fact]
		public void DataTableToCSVWritesUpperCaseHeadersAndRows()
		{
			DataTable dtUsage = new DataTable("Usage");
			dtUsage.Columns.Add("network", typeof(string));
			dtUsage.Columns.Add("bytes", typeof(int));
			dtUsage.Rows.Add("LAN", 1200);
			dtUsage.Rows.Add("GSM", 80);
			// The third row holds a comma, quotes and a line break in one value.
			dtUsage.Rows.Add("Home, \"fast\"\nline", 5);
			string strFile = Path.Combine(Path.GetTempPath(), "cyrezo-usage-" + Guid.NewGuid().ToString("N") + ".csv");
			// Column names are upper-cased in the header line, fields are joined by commas, and
			// each line, the last included, ends with Environment.NewLine.
			GUIFuncLib.DataTableToCSV(dtUsage, strFile);
			string nl = Environment.NewLine;
			// A value with a comma, quotes or a line break is quoted, its quotes doubled.
			Assert.Equal("NETWORK,BYTES" + nl + "LAN,1200" + nl + "GSM,80" + nl + "\"Home, \"\"fast\"\"\nline\",5" + nl, File.ReadAllText(strFile));
			File.Delete(strFile);

			// A null table writes nothing, not even an empty file.
			GUIFuncLib.DataTableToCSV(null, strFile);
			Assert.False(File.Exists(strFile));
		}

		[Fact]
		public void LogFileNamesFollowTheFrequencyAndGetLogFilesFindsThem()
		{
			CultureInfo ciBefore = Thread.CurrentThread.CurrentCulture;
			// Week numbers depend on the culture's calendar rules, so en-US is fixed for the
			// expected weekly name.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			try
			{
				DateTime dtDay = new DateTime(2026, 2, 3);
				// Daily names hold month, day and year; weekly names hold the week of the year and
				// the year; monthly names hold the month and the year. Each ends in ".txt".
				Assert.Equal("D2_3_2026.txt", GUIFuncLib.getLogFileName(PrefFrequency.DAILY, dtDay));
				Assert.Equal("W5_2026.txt", GUIFuncLib.getLogFileName(PrefFrequency.WEEKLY, dtDay));
				Assert.Equal("M2_2026.txt", GUIFuncLib.getLogFileName(PrefFrequency.MONTHLY, dtDay));
				// A frequency value outside the enum gives an empty name.
				Assert.Equal("", GUIFuncLib.getLogFileName((PrefFrequency)7, dtDay));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = ciBefore;
			}

			string strFolder = Path.Combine(Path.GetTempPath(), "cyrezo-logs-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strFolder);
			foreach (string strName in new string[] { "D2_3_2026.txt", "W5_2026.txt", "M2_2026.txt", "notes.txt" })
				File.WriteAllText(Path.Combine(strFolder, strName), "");
			// Only files of the asked frequency are returned, as full paths. Files of other
			// frequencies and unrelated names like notes.txt are skipped, and an unknown frequency
			// returns null.
			Assert.Equal(new string[] { Path.Combine(strFolder, "W5_2026.txt") }, GUIFuncLib.getLogFiles(strFolder, PrefFrequency.WEEKLY));
			Assert.Single(GUIFuncLib.getLogFiles(strFolder, PrefFrequency.DAILY));
			Assert.Null(GUIFuncLib.getLogFiles(strFolder, (PrefFrequency)7));
			Directory.Delete(strFolder, true);
		}

		[Fact]
		public void BugsHandlerWritesDatedLinesToTheDaysLog()
		{
			// A fresh mark keeps the assertions from matching lines written by earlier runs.
			string strMark = Guid.NewGuid().ToString("N");
			// Plain entries are written as tab-separated level, source and text, and exceptions as
			// type name and message, both dated in the day's log.
			BugsHandler.Instance.Log(LogInfoLevel.HIGH, "event " + strMark, "Tests");
			BugsHandler.Instance.Log(new InvalidOperationException("failure " + strMark), false);
			string strLog = Gui.LogText();
			Assert.Contains("\tHIGH\tTests\tevent " + strMark, strLog);
			Assert.Contains("System.InvalidOperationException: failure " + strMark, strLog);
			Assert.Contains(DateTime.Now.ToString("yyyy-MM-dd"), strLog);
		}

		[Fact]
		public void HelpLinkWithoutKeywordIsLogged()
		{
			Form frmHost = new Form();
			LinkLabel lnkHelp = new LinkLabel();
			frmHost.Controls.Add(lnkHelp);
			string strBefore = Gui.LogText();
			// The link has no Tag, so the click fails with a NullReferenceException that is logged
			// rather than thrown; only the text added after the click is searched.
			GUIFuncLib.onHelpLinkClick(lnkHelp, EventArgs.Empty);
			string strAfter = Gui.LogText();
			Assert.Contains("NullReferenceException", strAfter.Substring(strBefore.Length));

			// With a keyword set, neither the click nor ShowHelp adds anything to the log.
			lnkHelp.Tag = "Connect";
			GUIFuncLib.onHelpLinkClick(lnkHelp, EventArgs.Empty);
			GUIFuncLib.ShowHelp(frmHost, "Connect");
			Assert.Equal(strAfter, Gui.LogText());
			frmHost.Dispose();
		}

		[Fact]
		public void GetDNPartReadsEachPartOfADistinguishedName()
		{
			// The organisation value is quoted and holds a comma; the parser cuts it at that comma
			// and drops the quote. A part that is absent gives "", and STREET is read when
			// present.
			string strDN = "CN=Host One, OU=Sales, O=\"Acme, Inc\", L=Town, ST=North, C=DE, E=ops@acme.example";
			Assert.Equal("Host One", ZMCryptoAPI.getDNPart(strDN, DNPart.CommonName));
			Assert.Equal("Sales", ZMCryptoAPI.getDNPart(strDN, DNPart.OrganizationUnitName));
			Assert.Equal("Acme", ZMCryptoAPI.getDNPart(strDN, DNPart.Organization));
			Assert.Equal("North", ZMCryptoAPI.getDNPart(strDN, DNPart.StateProvinceName));
			Assert.Equal("DE", ZMCryptoAPI.getDNPart(strDN, DNPart.CountryName));
			Assert.Equal("ops@acme.example", ZMCryptoAPI.getDNPart(strDN, DNPart.Email));
			Assert.Equal("", ZMCryptoAPI.getDNPart(strDN, DNPart.StreetName));
			Assert.Equal("Main St", ZMCryptoAPI.getDNPart("STREET=Main St", DNPart.StreetName));
		}

		[Fact]
		public void GUIPluginMenusHoldsMenusInOrder()
		{
			GUIPluginMenus colMenus = new GUIPluginMenus();
			GUIPluginMenu objFirst = new GUIPluginMenu();
			objFirst.Index = 2;
			objFirst.ParentMenu = MainPluginMenus.Toolkit;
			GUIPluginMenu objSecond = new GUIPluginMenu();
			objSecond.ParentMenu = MainPluginMenus.Help;
			// Add returns the new position; menus keep the order they were added in, with their
			// Index and ParentMenu intact.
			Assert.Equal(0, colMenus.Add(objFirst));
			Assert.Equal(1, colMenus.Add(objSecond));
			Assert.Equal(MainPluginMenus.Toolkit, colMenus[0].ParentMenu);
			Assert.Equal(2, colMenus[0].Index);
			Assert.Equal(MainPluginMenus.Help, colMenus[1].ParentMenu);
		}
	}
}
