/*
 * Checks DisplayMessage.Show and ShowWithoutButtton, which show a modal dialog over an owner form
 * and return a DialogResult. Each test first registers a callback through Gui.WhenDialog that
 * receives the open dialog Form. The callback records what the dialog shows, such as button
 * captions, title, icon and child control types, and often clicks a button to close it. After Show
 * returns, assertions compare its result and the recorded values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CyreZo.Tests
{
	public class DisplayMessageTests
	{
		/// <summary>
		/// Builds a bare form whose Text a dialog can take as its title; the tests close it
		/// themselves at the end.
		/// </summary>
		private static Form Owner(string strTitle)
		{
			Form frmOwner = new Form();
			frmOwner.Text = strTitle;
			return frmOwner;
		}

		[Fact]
		public void StandardButtonsGiveTheResultOfTheClickedButton()
		{
			Form frmOwner = Owner("Owner");
			string strCaptions = "";
			bool blnInside = true;
			// The callback runs while Show is still waiting, so captions and bounds are collected
			// first and the click on "No" comes last, ending the dialog and giving Show its
			// result.
			Gui.WhenDialog(frmOwner, delegate(Form frmDialog)
			{
				foreach (Control ctlChild in frmDialog.Controls)
					if (ctlChild is ImgButton)
					{
						strCaptions += ((ImgButton)ctlChild).Caption + " ";
						// Stays true only while every ImgButton's right edge lies within the
						// client width; a single overflowing button makes it false for good.
						blnInside &= ctlChild.Right <= frmDialog.ClientSize.Width;
					}
				Gui.Click(Gui.Button(frmDialog, "No"));
			});
			Assert.Equal(DialogResult.No, DisplayMessage.Show("Go on?", frmOwner, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning));
			Assert.Equal("Yes No Cancel ", strCaptions);
			// All three buttons fit on the dialog.
			Assert.True(blnInside);
			frmOwner.Close();
		}

		[Fact]
		public void TitleAndIconAreShownAndOkAnswers()
		{
			Form frmOwner = Owner("Owner");
			string strTitle = null;
			Image imgIcon = null;
			Gui.WhenDialog(frmOwner, delegate(Form frmDialog)
			{
				strTitle = frmDialog.Text;
				foreach (Control ctlChild in frmDialog.Controls)
					if (ctlChild is PictureBox)
						imgIcon = ((PictureBox)ctlChild).Image;
				Gui.Click(Gui.Button(frmDialog, "OK"));
			});
			Assert.Equal(DialogResult.OK, DisplayMessage.Show("Saved.", "Export", frmOwner, MessageBoxButtons.OKCancel, MessageBoxIcon.Question));
			Assert.Equal("Export", strTitle);
			// Compared by reference, so the dialog must display the skin's own question Image
			// instance, not a copy.
			Assert.Same(SkinResources.GetSkin().IMAGES_QUESTION, imgIcon);
			frmOwner.Close();
		}

		[Fact]
		public void CustomButtonsAnswerByTheirCaption()
		{
			Form frmOwner = Owner("Owner");
			ImgButton btnRetry = new ImgButton();
			btnRetry.Caption = "Retry";
			ImgButton btnLater = new ImgButton();
			btnLater.Caption = "Later";
			// Custom buttons belong to the caller, so the callback clicks the test's own instance
			// instead of searching the dialog for it.
			Gui.WhenDialog(frmOwner, delegate(Form frmDialog) { Gui.Click(btnRetry); });
			// The caption "Retry" equals the name of DialogResult.Retry, and that is the value
			// Show returns for it.
			Assert.Equal(DialogResult.Retry, DisplayMessage.Show("Failed.", frmOwner, new ImgButton[] { btnRetry, btnLater }, MessageBoxIcon.Error));

			// A caption that is no standard answer closes the dialog without a result of its own.
			ImgButton btnOther = new ImgButton();
			btnOther.Caption = "Later";
			Gui.WhenDialog(frmOwner, delegate(Form frmDialog) { Gui.Click(btnOther); });
			Assert.Equal(DialogResult.Cancel, DisplayMessage.Show("Failed.", frmOwner, new ImgButton[] { btnOther }, MessageBoxIcon.None));
			frmOwner.Close();
		}

		[Fact]
		public void TimedDialogsCloseByThemselves()
		{
			Form frmOwner = Owner("Owner");
			// The form is closed on its own thread: with cross-thread calls checked, as under a
			// debugger on Windows, a close from the timer's thread would fail and leave it open.
			bool blnLeftOpen = false;
			Gui.WhenDialog(frmOwner, delegate(Form frmDialog)
			{
				// Guard timer: if the 500 ms timed close has not happened after 5000 ms, it
				// records that the dialog was still visible and closes it so the test cannot hang.
				Timer tmrGuard = new Timer();
				tmrGuard.Interval = 5000;
				tmrGuard.Tick += delegate { tmrGuard.Stop(); blnLeftOpen = frmDialog.Visible; frmDialog.Close(); };
				tmrGuard.Start();
				// Stopping the guard on close keeps a later tick from touching a form that is
				// already gone.
				frmDialog.FormClosed += delegate { tmrGuard.Stop(); };
			});
			// The flag is global for all controls, so it is saved here and put back in finally for
			// the other tests.
			bool blnChecked = Control.CheckForIllegalCrossThreadCalls;
			Control.CheckForIllegalCrossThreadCalls = true;
			DateTime dtStart = DateTime.Now;
			try
			{
				DisplayMessage.Show("Connected.", frmOwner, MessageBoxButtons.OK, MessageBoxIcon.Information, 500);
			}
			finally
			{
				Control.CheckForIllegalCrossThreadCalls = blnChecked;
			}
			Assert.False(blnLeftOpen);
			// With a 500 ms timeout, the lower bound 0.4 s shows the dialog stayed open for a
			// while, and the upper bound leaves room beyond the 5 s guard.
			Assert.InRange((DateTime.Now - dtStart).TotalSeconds, 0.4, 10);

			bool blnHasButton = true;
			Type typMessage = null;
			Gui.WhenDialog(frmOwner, delegate(Form frmDialog)
			{
				blnHasButton = false;
				foreach (Control ctlChild in frmDialog.Controls)
				{
					blnHasButton |= ctlChild is ImgButton;
					if (ctlChild is TextBox)
						typMessage = ctlChild.GetType();
				}
			});
			// Same timed close, but this variant must show no ImgButton at all and puts the
			// message in a DispTextBox.
			DisplayMessage.ShowWithoutButtton("Please wait.", frmOwner, MessageBoxButtons.OK, MessageBoxIcon.None, 500);
			Assert.False(blnHasButton);
			Assert.Equal(typeof(DispTextBox), typMessage);

			// Without an owner form the timed dialog takes a fixed title.
			string strTitle = null;
			// The callback only reads the title and clicks nothing, so the 500 ms timeout is what
			// ends this dialog.
			Gui.WhenDialog(frmOwner, delegate(Form frmDialog) { strTitle = frmDialog.Text; });
			DisplayMessage.Show("Done.", null, MessageBoxButtons.OK, MessageBoxIcon.None, 500, SystemFonts.DefaultFont);
			Assert.Equal("Just Connect Me", strTitle);
			frmOwner.Close();
		}
	}
}
