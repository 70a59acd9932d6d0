/*
 * Builds and runs a demo window. It sets the static preferences and the client edition first, then
 * fills a two-row DataTable and binds it to a grid. The grid's first column is edited through a
 * combo box of NetworkType names, and its second column raises link clicks. A button asks a Yes/No
 * question, and the form then runs; link clicks and answers are only written to the console.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GUIFuncLib.DataHandler.ZMPreferences;

namespace CyreZo.Example
{
	/// <summary>
	/// A small program using the library: a skinned form with a grid whose cells are edited with
	/// a combo box and whose links can be clicked, and a button that asks a Yes/No question.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			MelsatiaPreferences.EmailAddress = "logs@cyrezo.example";
			MelsatiaPreferences.AlwaysOnTop = true;
			AppDataHandler.AppDataHandler.Instance.CriticalDetails.Edition = ZMEdition.CYREZO_PROFESSIONAL;

			RoundForm frmMain = new RoundForm();
			frmMain.Text = GUIFuncLib.getZMVersion();
			frmMain.Size = new Size(420, 300);

			DataTable dtNetworks = new DataTable("Networks");
			dtNetworks.Columns.Add("Network", typeof(string));
			dtNetworks.Columns.Add("Site", typeof(string));
			dtNetworks.Rows.Add("LAN", "intranet.example");
			dtNetworks.Rows.Add("WLAN", "hotspot.example");

			FlexDatagrid dgNetworks = new FlexDatagrid();
			dgNetworks.Bounds = new Rectangle(10, 40, 400, 170);
			DataGridTableStyle dgsNetworks = new DataGridTableStyle();
			// Must equal the DataTable's name "Networks" for the grid to apply this style and its
			// two columns.
			dgsNetworks.MappingName = "Networks";
			dgNetworks.TableStyles.Add(dgsNetworks);
			DataGridComboBoxColumn dgcNetwork = new DataGridComboBoxColumn(0);
			dgcNetwork.MappingName = "Network";
			dgcNetwork.HeaderText = "Network";
			dgcNetwork.Width = 150;
			// The out parameter must be assigned; setting it true for every row and column makes
			// each cell of this column use the combo box.
			dgcNetwork.ComboSelectControl += delegate(int intRow, int intCol, out bool blnCombo, TextBox txtSelect) { blnCombo = true; };
			dgcNetwork.ComboBoxFill += delegate(FlexComboBox cmbSource)
			{
				// Clearing first keeps the list from gaining a second full set of names each time
				// the fill event is raised.
				cmbSource.Items.Clear();
				GUIFuncLib.FillComboWithEnum(cmbSource, typeof(NetworkType));
			};
			DataGridLinkColumn dgcSite = new DataGridLinkColumn(1);
			dgcSite.MappingName = "Site";
			dgcSite.HeaderText = "Site";
			dgcSite.Width = 200;
			dgcSite.LinkClicked += delegate(object sender, LinkLabelLinkClickedEventArgs e)
			{
				Console.WriteLine("Link of row " + ((GridLinkData)e.Link.LinkData).Row + " clicked");
			};
			dgsNetworks.GridColumnStyles.AddRange(new DataGridColumnStyle[] { dgcNetwork, dgcSite });
			dgNetworks.DataSource = dtNetworks;
			frmMain.Controls.Add(dgNetworks);

			ImgButton btnAsk = new ImgButton();
			btnAsk.Caption = "Connect";
			btnAsk.Bounds = new Rectangle(310, 225, 80, 24);
			btnAsk.Click += delegate
			{
				Console.WriteLine("Answer: " + DisplayMessage.Show("Connect to the selected network?", frmMain, MessageBoxButtons.YesNo, MessageBoxIcon.Question));
			};
			frmMain.Controls.Add(btnAsk);

			GUIFuncLib.initFormImages(frmMain, false);
			Application.Run(frmMain);
		}
	}
}
