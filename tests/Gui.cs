using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;


namespace CyreZo.Tests
{
	/// <summary>
	/// What the tests do as a user would: click a control, wait for a dialog, let the form paint;
	/// and the log file that BugsHandler writes.
	/// </summary>
	static class Gui
	{
		public static void Raise(Control ctlTarget, string strMethod, EventArgs e)
		{
			ctlTarget.GetType().GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { e.GetType() }, null)
				.Invoke(ctlTarget, new object[] { e });
		}

		public static void Click(Control ctlTarget)
		{
			Raise(ctlTarget, "OnClick", EventArgs.Empty);
		}

		/// <summary>
		/// Runs the action on the UI thread once a dialog (an open form other than the owner) shows.
		/// </summary>
		public static void WhenDialog(Form frmOwner, Action<Form> actDialog)
		{
			Timer tmrPoll = new Timer();
			tmrPoll.Interval = 100;
			tmrPoll.Tick += delegate
			{
				foreach (Form frmOpen in Application.OpenForms)
					if (frmOpen != frmOwner && frmOpen.Visible)
					{
						tmrPoll.Stop();
						actDialog(frmOpen);
						return;
					}
			};
			tmrPoll.Start();
		}

		public static ImgButton Button(Form frmDialog, string strCaption)
		{
			foreach (Control ctlChild in frmDialog.Controls)
				if (ctlChild is ImgButton && ((ImgButton)ctlChild).Caption == strCaption)
					return (ImgButton)ctlChild;
			return null;
		}

		public static void Pump(int intMilliseconds)
		{
			DateTime dtEnd = DateTime.Now.AddMilliseconds(intMilliseconds);
			while (DateTime.Now < dtEnd)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		public static Bitmap Snapshot(Control ctlSource)
		{
			Bitmap bmpShot = new Bitmap(ctlSource.Width, ctlSource.Height);
			ctlSource.DrawToBitmap(bmpShot, new Rectangle(Point.Empty, ctlSource.Size));
			return bmpShot;
		}

		public static string LogText()
		{
			string strFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs"),
				GUIFuncLib.getLogFileName(PrefFrequency.DAILY, DateTime.Now));
			return File.Exists(strFile) ? File.ReadAllText(strFile) : "";
		}

		/// <summary>
		/// A shown form holding a grid over the table, with the given column styles.
		/// </summary>
		public static FlexDatagrid ShowGrid(DataTable dtSource, params DataGridColumnStyle[] arrColumns)
		{
			Form frmHost = new Form();
			frmHost.Size = new Size(500, 300);
			FlexDatagrid dgGrid = new FlexDatagrid();
			dgGrid.Dock = DockStyle.Fill;
			DataGridTableStyle dgsTable = new DataGridTableStyle();
			dgsTable.MappingName = dtSource.TableName;
			dgGrid.TableStyles.Add(dgsTable);
			dgsTable.GridColumnStyles.AddRange(arrColumns);
			frmHost.Controls.Add(dgGrid);
			dgGrid.DataSource = dtSource;
			frmHost.Show();
			Pump(200);
			return dgGrid;
		}

		public static DataTable Table(string strName, string[] arrColumns, params object[][] arrRows)
		{
			DataTable dtResult = new DataTable(strName);
			foreach (string strColumn in arrColumns)
				dtResult.Columns.Add(strColumn, typeof(string));
			foreach (object[] arrRow in arrRows)
				dtResult.Rows.Add(arrRow);
			return dtResult;
		}
	}
}
