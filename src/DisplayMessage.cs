/*
 * Shows skinned, modal message boxes on a RoundForm, called the way MessageBox.Show is. Every
 * public Show overload first sets the shared blnNoButton flag. All except the custom-button one
 * then go through a CallShow overload, which shows the owner and hands off to an InstCallShow
 * overload. InstCallShow builds a new RoundForm, adds the read-only prompt box, the localized
 * buttons and the icon, then blocks in ShowDialog. A click turns the button's caption back into a
 * DialogResult by comparing it with the same localized strings that labeled it. Timed overloads
 * arm a one-shot thread-pool timer that closes the dialog, while the custom-button path keeps its
 * form in the static objRoundForm field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AppDataHandler;

namespace CyreZo
{
	/// <summary>
	/// Every member is static, so all calls share blnNoButton, txtMessage, objLanguageManager and
	/// objRoundForm, and each call that sets one of these overwrites whatever an earlier call left
	/// there.
	/// </summary>
	public class DisplayMessage
	{
		/// <summary>
		/// True only after ShowWithoutButtton. Each public entry point resets it before building,
		/// and the builders read it to choose DispTextBox over TextBox, disable the prompt and skip
		/// the buttons.
		/// </summary>
		private static bool blnNoButton = false;
		private static BugsHandler bugHandler = BugsHandler.Instance;
		/// <summary>
		/// The skin is read once, when the class is first used, and the image, color and font
		/// fields below copy their values from it at that same moment; nothing in this class
		/// assigns them again.
		/// </summary>
		private static SkinResources skinRef = SkinResources.GetSkin();
		private const int LEFT_BLANK_TITLEBAR_WIDTH = 0;
		private const int RIGHT_BLANK_TITLEBAR_WIDTH = 0;
		/// <summary>
		/// The dialog is 400 by 200, and the layout constants below are absolute pixel positions
		/// inside it. For example, a button at left 310 with width 80 ends at 390, which leaves 10
		/// pixels before the right edge.
		/// </summary>
		private const int FORM_WIDTH = 400;
		private const int FORM_HEIGHT = 200;

		private const int MSG_WIDTH = 315;
		/// <summary>
		/// The prompt box spans from top 50 down to 130 (50 plus the 80 of MSG_HGT), ending 10
		/// pixels above the button row at BTN_TOP 140.
		/// </summary>
		private const int MSG_TOP = 50;
		private const int MSG_BOTTOM = 200;
		private const int MSG_LEFT = 80;
		private const int MSG_HGT = 80;

		/// <summary>
		/// Buttons are 24 high, so the whole button row occupies 140 to 164 on the 200-high form.
		/// </summary>
		private const int BTN_TOP = 140;
		private const int BTN_LEFT = 185;
		private const int BTN_HGT = 24;
		private const int BTN_WIDTH = 80;
		private const int BTN_WIDTH2 = 80;
		private const int BTN_WIDTH3 = 80;

		/// <summary>
		/// The icon sits at left 10, to the left of the prompt at MSG_LEFT 80. When no icon is
		/// shown, the prompt is moved to left 30 instead.
		/// </summary>
		private const int ICON_LEFT = 10;
		private const int ICON_TOP = 45;

		private static Image imgTitleBar = skinRef.IMAGES_BACK_TITLEBAR;
		private static Image imgCloseButtonOff = skinRef.IMAGES_CLOSEOFF;
		private static Image imgCloseButtonOn = skinRef.IMAGES_CLOSEON;
		private static Image imgButtonHover = skinRef.IMAGES_BUTTONON;
		private static Image imgButtonNormal = skinRef.IMAGES_BUTTONOFF;

		private static Image imgFormBackImage = skinRef.IMAGES_BUTTONOFF;

		private static Color clrFormBGColor = skinRef.COLORS_BACK_CONTROL;
		private static Color clrFormBorderColor = skinRef.COLORS_BORDER_FORM;

		private static Image imgInfo = skinRef.IMAGES_EXCLAMATION;
		private static Image imgError = skinRef.IMAGES_ERROR;
		private static Image imgExclamation = skinRef.IMAGES_EXCLAMATION;
		private static Image imgQuestion = skinRef.IMAGES_QUESTION;

		private static Font fntMessage = skinRef.FONTS_DATA;

		/// <summary>
		/// Form shared by the non-Inst builders, ReturnHandle and ShowTimeBasedDialog; the Inst
		/// builders pass their own form around as a parameter instead of using this field.
		/// </summary>
		private static RoundForm objRoundForm = null;
		private static TextBox txtMessage = null;
		/// <summary>
		/// Assigned from LanguageHandler.Instance at the start of each show path. The click
		/// handlers compare captions through it, so it must be set before any button is created.
		/// </summary>
		private static LanguageHandler objLanguageManager = null;
		private static System.Threading.Timer timerDisplay = null;


		/// <summary>
		/// Click handler for buttons built by InitializeButton. It trims the clicked caption and
		/// compares it with each localized button word in turn, and the first match sets the result
		/// on the shared objRoundForm. A caption that matches none of them leaves DialogResult as
		/// it was, which can happen with custom captions.
		/// </summary>
		private static void ReturnHandle(System.Object sender, System.EventArgs e) 
		{
			try
			{
				// The cast throws for a sender that is not an ImgButton; the exception is logged,
				// and the finally block below still closes the form.
				ImgButton objButton = (ImgButton)sender; 
				String strCaption = objButton.Caption.Trim(); 

				if (strCaption == objLanguageManager.getString(Common.Abort))
					objRoundForm.DialogResult = DialogResult.Abort; 
				else if (strCaption == objLanguageManager.getString(Common.Retry))
					objRoundForm.DialogResult = DialogResult.Retry;
				else if (strCaption == objLanguageManager.getString(Common.Ok))
					objRoundForm.DialogResult = DialogResult.OK;
				else if (strCaption == objLanguageManager.getString(Common.Cancel))
					objRoundForm.DialogResult = DialogResult.Cancel;
				else if (strCaption == objLanguageManager.getString(Common.Ignore))
					objRoundForm.DialogResult = DialogResult.Ignore;
				else if (strCaption == objLanguageManager.getString(Common.Yes))
					objRoundForm.DialogResult = DialogResult.Yes;
				else if (strCaption == objLanguageManager.getString(Common.No))
					objRoundForm.DialogResult = DialogResult.No;

				objButton = null;
			}
			catch (Exception excep)
			{
				bugHandler.Log(excep, "CyreZo");
			}
			finally
			{
				// Runs whether or not a caption matched or an exception was logged: it closes and
				// disposes the shared form, then clears the field so nothing keeps reaching the
				// disposed form through it.
				if(objRoundForm != null)
				{
					objRoundForm.Close();
					objRoundForm.Dispose();
				}
				objRoundForm = null;
			}
		}


		/// <summary>
		/// Click handler for buttons built by InstInitializeButton. It reaches the dialog through
		/// the button's FindForm instead of a shared field, so each dialog's buttons act only on
		/// their own form. For example, a button labeled with getString(Common.Yes) sets
		/// DialogResult.Yes, and the form is then closed but not disposed.
		/// </summary>
		private static void InstReturnHandle(System.Object sender, System.EventArgs e) 
		{
			RoundForm objRootForm;
			try
			{
				// The cast throws if the button's form is not a RoundForm; the exception is logged
				// and nothing is closed.
				objRootForm = (RoundForm)((ImgButton)sender).FindForm();

				ImgButton objButton = (ImgButton)sender; 
				String strCaption = objButton.Caption.Trim(); 

				if (strCaption == objLanguageManager.getString(Common.Abort))
					objRootForm.DialogResult = DialogResult.Abort; 
				else if (strCaption == objLanguageManager.getString(Common.Retry))
					objRootForm.DialogResult = DialogResult.Retry;
				else if (strCaption == objLanguageManager.getString(Common.Ok))
					objRootForm.DialogResult = DialogResult.OK;
				else if (strCaption == objLanguageManager.getString(Common.Cancel))
					objRootForm.DialogResult = DialogResult.Cancel;
				else if (strCaption == objLanguageManager.getString(Common.Ignore))
					objRootForm.DialogResult = DialogResult.Ignore;
				else if (strCaption == objLanguageManager.getString(Common.Yes))
					objRootForm.DialogResult = DialogResult.Yes;
				else if (strCaption == objLanguageManager.getString(Common.No))
					objRootForm.DialogResult = DialogResult.No;

				objButton = null;

				// Closing returns control to the ShowDialog call in the matching InstCallShow,
				// which hands back the DialogResult set above.
				if (objRootForm != null)
				{
					objRootForm.Close();
				}
			}
			catch (Exception excep)
			{
				bugHandler.Log(excep, "CyreZo");
			}
			finally
			{
				objRootForm = null;
			}
		}

		/// <summary>
		/// Marks every key press as handled, so typing never reaches the prompt box, in addition to
		/// ReadOnly.
		/// </summary>
		private static void onTextKeyPress(object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		/*********************************************************************************************/
		/// <summary>
		/// Build the form with Width and Height.
		/// </summary>
		/// <param name="strTitle"></param>
		private static void InitializeRoundForm(String strTitle)
		{
			// Replaces whatever form an earlier call left in objRoundForm. The other non-Inst
			// builders and ReturnHandle all reach the new form through this field afterwards.
			objRoundForm = new RoundForm();		
			objRoundForm.ShowInTaskbar = false;
			objRoundForm.BorderColor = clrFormBorderColor;
			objRoundForm.ImageTitleBar = imgTitleBar;
			objRoundForm.ImageCloseButtonOff = imgCloseButtonOff; 
			objRoundForm.ImageCloseButtonOn = imgCloseButtonOn; 	

			objRoundForm.Width = FORM_WIDTH;
			objRoundForm.Height = FORM_HEIGHT;
			objRoundForm.Icon = skinRef.IMAGES_ICON;
			objRoundForm.BottomImage = skinRef.IMAGES_FORM_BOTTOM;
			objRoundForm.BackColor = Color.White;
			objRoundForm.Text = strTitle;
			// TopMost is set only when the AlwaysOnTop preference is on; otherwise the form keeps
			// its default.
			if (global::GUIFuncLib.DataHandler.ZMPreferences.MelsatiaPreferences.AlwaysOnTop)
				objRoundForm.TopMost = true;
			objRoundForm.TopLevel = true;
			objRoundForm.StartPosition = FormStartPosition.CenterScreen; 
		}

		/// <summary>
		/// Creates and returns a new RoundForm on each call rather than storing it, so each dialog
		/// keeps its own form. Unlike InitializeRoundForm, it sets the header caption font but none
		/// of the skin's border color, title-bar image or close-button images.
		/// </summary>
		private static RoundForm InstInitializeRoundForm(String strTitle)
		{
			RoundForm objRetForm = new RoundForm();
			objRetForm.CaptionFont = skinRef.FONTS_HEADER;

			objRetForm.ShowInTaskbar = false;

			objRetForm.Width = FORM_WIDTH;
			objRetForm.Height = FORM_HEIGHT;
			objRetForm.Icon = skinRef.IMAGES_ICON;
			objRetForm.BottomImage = skinRef.IMAGES_FORM_BOTTOM;
			objRetForm.BackColor = Color.White;
			objRetForm.Text = strTitle;
			objRetForm.StartPosition = FormStartPosition.CenterScreen; 
			if (global::GUIFuncLib.DataHandler.ZMPreferences.MelsatiaPreferences.AlwaysOnTop)
				objRetForm.TopMost = true;
			return objRetForm;
		}
		/*********************************************************************************************/
		/// <summary>
		/// Build the prompt text.
		/// </summary>
		private static void InitializeMessageText(String strPrompt)
		{
			// blnNoButton must already be set, because it picks DispTextBox for the buttonless
			// case and also disables the box further down.
			txtMessage = null;
			if(!blnNoButton)
				txtMessage = new TextBox();
			else
				txtMessage = new DispTextBox();		

			txtMessage.Top = MSG_TOP;
			txtMessage.Left = MSG_LEFT;
			// Multiline lets a long prompt wrap inside the fixed 315 by 80 box.
			txtMessage.Multiline = true;
			txtMessage.Font = fntMessage;
			txtMessage.BackColor = Color.White;
			txtMessage.BorderStyle = BorderStyle.None;
			txtMessage.Size = new Size(MSG_WIDTH, MSG_HGT);
			txtMessage.Text = strPrompt;
			txtMessage.ReadOnly = true;
			txtMessage.KeyPress += new KeyPressEventHandler(onTextKeyPress);

			if(blnNoButton)
			{
				txtMessage.Enabled = false;
				txtMessage.SelectionLength = 0;
			}

			// An empty ContextMenu replaces the text box's default edit menu, so right-clicking
			// the prompt offers no copy or paste entries.
			txtMessage.ContextMenu = new ContextMenu();
			txtMessage.SelectionLength = 0;

			objRoundForm.Controls.Add(txtMessage);
		}


		/// <summary>
		/// Works like InitializeMessageText but adds the box to a form passed in. The Tag "Display"
		/// is what InstDoImageAdjustments later searches for to find this box among the form's
		/// controls.
		/// </summary>
		private static void InstInitializeMessageText(RoundForm objForm, String strPrompt)
		{
			txtMessage = null;
			if(!blnNoButton)
				txtMessage = new TextBox();
			else
				txtMessage = new DispTextBox();		

			txtMessage.Tag = "Display";
			txtMessage.Top = MSG_TOP;
			txtMessage.Left = MSG_LEFT;
			txtMessage.Multiline = true;
			txtMessage.Font = fntMessage;
			txtMessage.BackColor = Color.White;
			txtMessage.BorderStyle = BorderStyle.None;
			txtMessage.Size = new Size(MSG_WIDTH, MSG_HGT);
			txtMessage.Text = strPrompt;
			txtMessage.SelectionLength = 0;
			txtMessage.ReadOnly = true;
			txtMessage.KeyPress += new KeyPressEventHandler(onTextKeyPress);

			if(blnNoButton)
			{
				txtMessage.Enabled = false;
				txtMessage.SelectionLength = 0;
			}

			txtMessage.ContextMenu = new ContextMenu();

			objForm.Controls.Add(txtMessage);

		}

		/// <summary>
		/// Variant used by the Object-owner timed path: it takes the prompt font from the caller
		/// instead of the skin's data font.
		/// </summary>
		private static void InstInitializeMessageText(RoundForm objForm, String strPrompt, Font fntDialog)
		{
			txtMessage = null;
			if(!blnNoButton)
				txtMessage = new TextBox();
			else
				txtMessage = new DispTextBox();		

			txtMessage.Tag = "Display";
			txtMessage.Top = MSG_TOP;
			txtMessage.Left = MSG_LEFT;
			txtMessage.Multiline = true;
			txtMessage.Font = fntDialog;
			txtMessage.BackColor = Color.White;
			txtMessage.BorderStyle = BorderStyle.None;
			txtMessage.Size = new Size(MSG_WIDTH, MSG_HGT);
			txtMessage.Text = strPrompt;
			txtMessage.ReadOnly = true;
			txtMessage.SelectionLength = 0;
			txtMessage.KeyPress += new KeyPressEventHandler(onTextKeyPress);

			if(blnNoButton)
			{
				txtMessage.Enabled = false;
				txtMessage.SelectionLength = 0;
			}

			txtMessage.ContextMenu = new ContextMenu();

			objForm.Controls.Add(txtMessage);

		}


		/// <summary>
		/// Build the message icon graphic image.
		/// </summary>
		/// <param name="msgIcons"></param>
		private static void DoImageAdjustments(MessageBoxIcon msgIcons)
		{
			// With no icon (MessageBoxIcon.None), the prompt moves from left 80 to 30 and widens
			// from 315 to 365, so it still ends at 395. It reads the shared txtMessage, so
			// InitializeMessageText must have run first.
			if ((msgIcons.ToString() == "None")||(msgIcons.ToString() == "0"))
			{
				txtMessage.Left = 30;
				txtMessage.Width = 365;
			}
			else
			{
				ShowImage(msgIcons);
			}
		}

		/// <summary>
		/// Finds the prompt by its "Display" tag rather than through the shared txtMessage, so it
		/// must run after InstInitializeMessageText. If several boxes match, the last one in the
		/// collection wins; if none match, the no-icon branch changes nothing.
		/// </summary>
		private static void InstDoImageAdjustments(RoundForm objForm, MessageBoxIcon msgIcons)
		{
			TextBox txtDialog = null;

			foreach (Control objCtrl in objForm.Controls)
			{
				if (objCtrl is TextBox && ((TextBox)objCtrl).Tag.ToString() == "Display")
					txtDialog = (TextBox)objCtrl;
			}

			if ((msgIcons.ToString() == "None") || (msgIcons.ToString() == "0"))
			{
				if (txtDialog != null)
				{
					txtDialog.Left = 30;
					txtDialog.Width = 365;
				}
			}
			else
			{
				InstShowImage(objForm, msgIcons);
			}
		}


		/// <summary>
		/// Finally, create the form and display it.
		/// </summary>
		/// <param name="strPrompt"></param>
		/// <param name="form"></param>
		/// <param name="msgButtons"></param>
		/// <param name="msgIcons"></param>
		/// <param name="intDispTime"></param>
		/// <returns></returns>
		private static DialogResult CallShow(String strPrompt, Form form, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons, int intDispTime)
		{
			// Shows the owner before the dialog. Passing a null title makes InstCallShow use the
			// owner's Text as the caption.
			form.Show();
			return InstCallShow(strPrompt, null, form, msgButtons, msgIcons, intDispTime);
		}

		/// <summary>
		/// Timed builder reached by Show with a display time and by ShowWithoutButtton. It arms a
		/// one-shot timer before building the form and links the form and the timer through a
		/// TimerState. It then blocks in ShowDialog until a button or the timer closes the dialog.
		/// Any exception is logged, and the method then returns the default DialogResult, which is
		/// None.
		/// </summary>
		private static DialogResult InstCallShow(String strPrompt, String strTitle, Form form, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons, int intDispTime)
		{
			DialogResult retDialog = new DialogResult();
			RoundForm objMsgBoxForm;

			System.Threading.Timer objTimer;
			TimerState objTimerState = new TimerState();

			try
			{
				objLanguageManager = LanguageHandler.Instance;

				// intDispTime is the delay in milliseconds before CloseTimeBasedDialog runs on a
				// thread-pool thread, and the Infinite period makes it fire only once. For
				// example, 3000 closes the dialog about three seconds after this line, and
				// Timeout.Infinite (-1) never fires, leaving the dialog to the buttons.
				objTimer = new System.Threading.Timer(new System.Threading.TimerCallback(CloseTimeBasedDialog), objTimerState,intDispTime, System.Threading.Timeout.Infinite);
				if(strTitle == null)
					objMsgBoxForm = InstInitializeRoundForm(form.Text);
				else
					objMsgBoxForm = InstInitializeRoundForm(strTitle);

				// The timer is already running when these are filled in, which is why the callback
				// checks both fields for null.
				objTimerState.TimerForm = objMsgBoxForm;
				objTimerState.TimerOriginator = objTimer;

				InstInitializeMessageText(objMsgBoxForm, strPrompt);

				if(!blnNoButton)
					InstShowMessageButtons(objMsgBoxForm, msgButtons);

				InstDoImageAdjustments(objMsgBoxForm, msgIcons);

				// Reading Handle forces the window handle to exist before ShowDialog, which
				// BeginInvoke in the timer callback needs. SetForegroundWindow then brings the
				// window to the front.
				GUIWin32Lib.SetForegroundWindow(objMsgBoxForm.Handle);				

				objMsgBoxForm.MaximizeBox=false;
				objMsgBoxForm.MinimizeBox=false;
				objMsgBoxForm.FormBorderStyle=FormBorderStyle.FixedSingle;
				objMsgBoxForm.StartPosition=FormStartPosition.CenterScreen;

				// Forced on here whatever the AlwaysOnTop preference set in
				// InstInitializeRoundForm.
				objMsgBoxForm.TopMost = true;

				// Passing the owner makes the dialog modal to it. The call returns once
				// InstReturnHandle or the timer closes the form.
				retDialog = objMsgBoxForm.ShowDialog(form);
			}
			catch(Exception excep)
			{
				bugHandler.Log(excep, "CyreZo");
			}

			return retDialog;
		}


		/// <summary>
		/// Runs once on a thread-pool thread with the TimerState given to the timer's constructor.
		/// Setting both times to Infinite before Dispose prevents any further callback. Exceptions
		/// are logged rather than thrown, because an unhandled exception on a thread-pool thread
		/// ends the process.
		/// </summary>
		private static void CloseTimeBasedDialog(System.Object state)
		{
			TimerState objTimerState = null;

			// Stop the timer relevant with the form

			try
			{
				objTimerState = (TimerState)state;
				// The nested checks let a TimerState whose fields were not yet filled in pass
				// without a NullReferenceException.
				if(objTimerState != null)
				{
					if(objTimerState.TimerOriginator != null)
					{
						objTimerState.TimerOriginator.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
						objTimerState.TimerOriginator.Dispose();
					}
					if(objTimerState.TimerForm != null)
					{
						// The timer runs on another thread, so Close is handed to the UI thread
						// that owns the form.
						objTimerState.TimerForm.BeginInvoke(new MethodInvoker(objTimerState.TimerForm.Close));
					}
				}
			}
			catch(Exception excep)
			{
				bugHandler.Log(excep, "CyreZo");
			}
		}


		/// <summary>
		/// Finally, create the form and display it.
		/// </summary>
		/// <param name="strPrompt"></param>
		/// <param name="form"></param>
		/// <param name="msgButtons"></param>
		/// <param name="msgIcons"></param>
		/// <param name="searchKeyword"></param>
		/// <returns></returns>
		private static DialogResult CallShow(String strPrompt, Form form, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons, String searchKeyword)
		{
			// Goes to the untimed InstCallShow, after showing the owner as the other CallShow
			// overloads do.
			form.Show();
			return InstCallShow(strPrompt, form, msgButtons, msgIcons, searchKeyword);
		}

		/// <summary>
		/// obj may be a Form or any other object; only a Form is shown first and later used as the
		/// dialog's owner.
		/// </summary>
		private static DialogResult CallShow(String strPrompt, String strTitle, Object obj,
			MessageBoxButtons msgButtons, MessageBoxIcon msgIcons, int intDisplayTime, Font dialogFont)
		{
			if(obj is Form)
				((Form)obj).Show();

			return InstCallShow(strPrompt, strTitle,
				obj,
				msgButtons, msgIcons, intDisplayTime, dialogFont);
		}

		/// <summary>
		/// Same sequence as the timed Form builder, but with a caller-supplied prompt font and an
		/// untyped owner. The window style is set right after the form is created rather than just
		/// before ShowDialog.
		/// </summary>
		private static DialogResult InstCallShow(String strPrompt, String strTitle, Object obj,
			MessageBoxButtons msgButtons, MessageBoxIcon msgIcons, int intDisplayTime, Font dialogFont)
		{
			DialogResult retDialog = new DialogResult();
			RoundForm objMsgBoxForm;

			System.Threading.Timer objTimer;
			TimerState objTimerState = new TimerState();

			try
			{
				objLanguageManager = LanguageHandler.Instance;

				objTimer = new System.Threading.Timer(new System.Threading.TimerCallback(CloseTimeBasedDialog), objTimerState,intDisplayTime, System.Threading.Timeout.Infinite);
				// With no title, a Form owner supplies its Text. Anything else, null included
				// because null is never a Form, gets a fixed caption.
				if(strTitle == null)
				{
					if (obj is Form)
						objMsgBoxForm = InstInitializeRoundForm(((Form)obj).Text);
					else
						objMsgBoxForm = InstInitializeRoundForm("Just Connect Me");
				}
				else
					objMsgBoxForm = InstInitializeRoundForm(strTitle);

				objMsgBoxForm.MaximizeBox=false;
				objMsgBoxForm.MinimizeBox=false;
				objMsgBoxForm.FormBorderStyle=FormBorderStyle.FixedSingle;
				objMsgBoxForm.StartPosition=FormStartPosition.CenterScreen;

				objTimerState.TimerForm = objMsgBoxForm;
				objTimerState.TimerOriginator = objTimer;

				InstInitializeMessageText(objMsgBoxForm, strPrompt, dialogFont);

				if(!blnNoButton)
					InstShowMessageButtons(objMsgBoxForm, msgButtons);

				InstDoImageAdjustments(objMsgBoxForm, msgIcons);

				GUIWin32Lib.SetForegroundWindow(objMsgBoxForm.Handle);				
				
				objMsgBoxForm.TopMost = true;

				// ShowDialog with no argument makes the currently active window the owner.
				if (obj is Form)
					retDialog = objMsgBoxForm.ShowDialog((Form)obj);
				else
					retDialog = objMsgBoxForm.ShowDialog();
			}
			catch(Exception excep)
			{
				bugHandler.Log(excep, "CyreZo");
			}

			return retDialog;
		}


		/// <summary>
		/// Untimed builder with no timer and no TimerState, so only closing the form ends the
		/// dialog. It has no try block, so exceptions reach the caller instead of being logged. The
		/// caption always comes from the owner's Text.
		/// </summary>
		private static DialogResult InstCallShow(String strPrompt, Form form, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons, String searchKeyword)
		{
			objLanguageManager = LanguageHandler.Instance;
			RoundForm objMsgBoxForm = InstInitializeRoundForm(form.Text);

			objMsgBoxForm.MaximizeBox=false;
			objMsgBoxForm.MinimizeBox=false;
			objMsgBoxForm.FormBorderStyle=FormBorderStyle.FixedSingle;
			objMsgBoxForm.StartPosition=FormStartPosition.CenterScreen;

			InstInitializeMessageText(objMsgBoxForm, strPrompt);

			if(!blnNoButton)
				InstShowMessageButtons(objMsgBoxForm, msgButtons);

			InstDoImageAdjustments(objMsgBoxForm, msgIcons);

			GUIWin32Lib.SetForegroundWindow(objMsgBoxForm.Handle);	

			objMsgBoxForm.TopMost = true;

			return (objMsgBoxForm.ShowDialog(form));
		}


		/// <summary>
		/// Finally, create the form and display it.
		/// </summary>
		/// <param name="strPrompt"></param>
		/// <param name="strTitle"></param>
		/// <param name="form"></param>
		/// <param name="msgButtons"></param>
		/// <param name="msgIcons"></param>
		/// <returns></returns>
		private static DialogResult CallShow(String strPrompt, String strTitle, Form form, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons)
		{
			form.Show();
			return InstCallShow(strPrompt, strTitle, form, msgButtons, msgIcons);
		}


		/// <summary>
		/// Untimed builder for the titled overloads; a null title falls back to the owner's Text.
		/// Like the other untimed builder, it lets exceptions reach the caller.
		/// </summary>
		private static DialogResult InstCallShow(String strPrompt, String strTitle, Form form, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons)
		{
			objLanguageManager = LanguageHandler.Instance;

			RoundForm objMsgBoxForm;
			if(strTitle == null)
				objMsgBoxForm = InstInitializeRoundForm(form.Text);
			else
				objMsgBoxForm = InstInitializeRoundForm(strTitle);

        						
			InstInitializeMessageText(objMsgBoxForm, strPrompt);

            // Called after the prompt is added and before the buttons, with MSG_TOP (50) and the
            // form height minus 65, which is 200 - 65 = 135 at the default size.
            GUIFuncLib.initDialogImages(objMsgBoxForm, true, "SMS", MSG_TOP, objMsgBoxForm.Height - 65);

			if(!blnNoButton)
				InstShowMessageButtons(objMsgBoxForm, msgButtons);

			InstDoImageAdjustments(objMsgBoxForm, msgIcons);

			GUIWin32Lib.SetForegroundWindow(objMsgBoxForm.Handle);	
			
			objMsgBoxForm.MaximizeBox=false;
			objMsgBoxForm.MinimizeBox=false;
			objMsgBoxForm.FormBorderStyle=FormBorderStyle.FixedSingle;
			objMsgBoxForm.StartPosition=FormStartPosition.CenterScreen;

			objMsgBoxForm.TopMost = true;

			return (objMsgBoxForm.ShowDialog(form));
		}


		/// <summary>
		/// Custom-button path built on the shared fields. InitializeRoundForm sets objRoundForm,
		/// and the caller's own ImgButton instances are positioned on it and wired to ReturnHandle,
		/// which closes and disposes that form. Each button's caption comes from the button itself.
		/// </summary>
		private static DialogResult ShowCustomButtons(String strPrompt, Form form, ImgButton[] CustomButtons, 
													  MessageBoxIcon msgIcons)
		{
			objLanguageManager = LanguageHandler.Instance;

			InitializeRoundForm(form.Text);

			InitializeMessageText(strPrompt);

			GenerateCustomButtons(CustomButtons);
			
			DoImageAdjustments(msgIcons);

			if (global::GUIFuncLib.DataHandler.ZMPreferences.MelsatiaPreferences.AlwaysOnTop)
				objRoundForm.TopMost = true;

			// Returns once ReturnHandle has closed the form, with whatever result that handler set
			// from the clicked caption.
			return (objRoundForm.ShowDialog(form));
		}



		/// <summary>
		///  Build up a button to display.
		/// </summary>
		/// <param name="objImgButton"></param>
		/// <param name="strText"></param>
		/// <param name="intButtonTop"></param>
		/// <param name="intButtonLeft"></param>
		/// <param name="intTabIndex"></param>
		private static void InitializeButton(ImgButton objImgButton, String strText, int intButtonTop, int intButtonLeft, int intTabIndex)
		{
			// Applied first, so the size, caption, position and tab index assigned afterwards take
			// precedence over anything it sets on those properties.
			GUIFuncLib.initImgButton28(objImgButton);

			objImgButton.Width = BTN_WIDTH;
			objImgButton.Height = BTN_HGT;
			objImgButton.Caption = strText;			
			objImgButton.Top = intButtonTop; 
			objImgButton.Left = intButtonLeft; 
			objImgButton.TabIndex = intTabIndex;
				
			// ReturnHandle works on the shared objRoundForm, so these buttons belong to the form
			// built by InitializeRoundForm.
			objImgButton.Click += new EventHandler(ReturnHandle);

			objRoundForm.Controls.Add(objImgButton);
		}

		/// <summary>
		/// Adds the button to the given form and wires it to InstReturnHandle, which reaches that
		/// form through FindForm.
		/// </summary>
		private static void InstInitializeButton(RoundForm objForm, ImgButton objImgButton, String strText, int intButtonTop, int intButtonLeft, int intTabIndex)
		{
			GUIFuncLib.initImgButton28(objImgButton);

			objImgButton.Width = BTN_WIDTH;
			objImgButton.Height = BTN_HGT;
			objImgButton.Caption = strText;			
			objImgButton.Top = intButtonTop; 
			objImgButton.Left = intButtonLeft; 
			objImgButton.TabIndex = intTabIndex;

			objImgButton.Click += new EventHandler(InstReturnHandle);

			objForm.Controls.Add(objImgButton);
		}


		/// <summary>
		/// Overload with an explicit width. Only the YesNoCancel case passes one, and the value it
		/// passes, BTN_WIDTH3, is 80 like BTN_WIDTH.
		/// </summary>
		private static void InstInitializeButton(RoundForm objForm, ImgButton objImgButton, String strText, 
			int intWidth, int intButtonTop, int intButtonLeft, int intTabIndex)
		{
			GUIFuncLib.initImgButton28(objImgButton);

			objImgButton.Width = intWidth;
			objImgButton.Height = BTN_HGT;
			objImgButton.Caption = strText;			
			objImgButton.Top = intButtonTop; 
			objImgButton.Left = intButtonLeft; 
			objImgButton.TabIndex = intTabIndex;

			objImgButton.Click += new EventHandler(InstReturnHandle);

			objForm.Controls.Add(objImgButton);
		}


		/// Generate the Customized Buttons
		/// <param name="CustomButtons"></param>
		private static void GenerateCustomButtons(ImgButton[] CustomButtons)
		{
			// Buttons are right-aligned, with the last slot at left 310. Two buttons sit at 220
			// and 310 with a 10-pixel gap (220 + 80 = 300), and three sit at 146, 228 and 310 with
			// 2-pixel gaps. Arrays of any length other than 1 to 3 add no buttons, and a null
			// entry leaves its slot empty.
			switch (CustomButtons.Length)
			{
				case 1:
					if (CustomButtons[0] != null) 
						InitializeButton(CustomButtons[0], CustomButtons[0].Caption, BTN_TOP, 310, 0);
					break;

				case 2:
					if (CustomButtons[0] != null)
						InitializeButton(CustomButtons[0], CustomButtons[0].Caption, BTN_TOP, 220, 0);
					if (CustomButtons[1] != null)
						InitializeButton(CustomButtons[1], CustomButtons[1].Caption, BTN_TOP, 310, 1);
					break;

				case 3:
					if (CustomButtons[0] != null)
						InitializeButton(CustomButtons[0], CustomButtons[0].Caption, BTN_TOP, 146, 0);
					if (CustomButtons[1] != null)
						InitializeButton(CustomButtons[1], CustomButtons[1].Caption, BTN_TOP, 228, 1);
					if (CustomButtons[2] != null)
						InitializeButton(CustomButtons[2], CustomButtons[2].Caption, BTN_TOP, 310, 2);
					break;
			}
		}

		/// <summary>
		/// Create the buttons.
		/// </summary>
		/// <param name="msgButtons"></param>

		private static void ShowMessageButtons(MessageBoxButtons msgButtons)
		{
			// Switches on the enum's name, and any name not listed falls through to a single OK
			// button.
			switch (msgButtons.ToString())
			{
				case "AbortRetryIgnore":
					ImgButton objCmdAbort = new ImgButton();
					ImgButton objCmdRetry = new ImgButton();
					ImgButton objCmdIgnore = new ImgButton();
					InitializeButton(objCmdAbort, objLanguageManager.getString(Common.Abort), BTN_TOP, 146, 0);
					InitializeButton(objCmdRetry, objLanguageManager.getString(Common.Retry), BTN_TOP, 228, 1);
					InitializeButton(objCmdIgnore, objLanguageManager.getString(Common.Ignore), BTN_TOP, 310, 2);
					break;

				case "OK":
					ImgButton objButtonOk = new ImgButton();
					InitializeButton(objButtonOk, objLanguageManager.getString(Common.Ok), BTN_TOP, 310, 0);
					break;

				case "OKCancel":
					ImgButton objOkButton = new ImgButton();
					ImgButton objCancelButton = new ImgButton();
					InitializeButton(objOkButton, objLanguageManager.getString(Common.Ok), BTN_TOP, 220, 0);
					InitializeButton(objCancelButton, objLanguageManager.getString(Common.Cancel), BTN_TOP, 310, 1);
					break;

				case "RetryCancel":
					ImgButton objRetryButton = new ImgButton();
					ImgButton objCancelButton3 = new ImgButton();
					InitializeButton(objRetryButton, objLanguageManager.getString(Common.Retry), BTN_TOP, 220, 0);
					InitializeButton(objCancelButton3, objLanguageManager.getString(Common.Cancel), BTN_TOP, 310, 1);
					break;

				case "YesNo":
					ImgButton objYesButtonYesNo = new ImgButton();
					ImgButton objNoButton = new ImgButton();
					InitializeButton(objYesButtonYesNo, objLanguageManager.getString(Common.Yes), BTN_TOP, 220, 0);
					InitializeButton(objNoButton, objLanguageManager.getString(Common.No), BTN_TOP, 310, 1);
					break;

				case "YesNoCancel":
					ImgButton objYesButton = new ImgButton();
					ImgButton objNoButton2 = new ImgButton();
					ImgButton objCancelButton2 = new ImgButton();
					InitializeButton(objYesButton, objLanguageManager.getString(Common.Yes), BTN_TOP, 146, 0);
					InitializeButton(objNoButton2, objLanguageManager.getString(Common.No), BTN_TOP, 228, 1);
					InitializeButton(objCancelButton2, objLanguageManager.getString(Common.Cancel), BTN_TOP, 310, 2);
					break;

				// default to OK
				default:
					ImgButton objButtonDefault = new ImgButton();
					InitializeButton(objButtonDefault, objLanguageManager.getString(Common.Ok), BTN_TOP, 310, 0);
					break;
			}


		}


		private static void InstShowMessageButtons(RoundForm objForm, MessageBoxButtons msgButtons)
		{
			// Same layout as ShowMessageButtons except YesNo, which is placed at 210 and 300 so
			// the pair ends at 380 instead of 390.
			switch (msgButtons.ToString())
			{
				case "AbortRetryIgnore":
					ImgButton objCmdAbort = new ImgButton();
					ImgButton objCmdRetry = new ImgButton();
					ImgButton objCmdIgnore = new ImgButton();
					InstInitializeButton(objForm, objCmdAbort, objLanguageManager.getString(Common.Abort), BTN_TOP, 146, 0);
					InstInitializeButton(objForm, objCmdRetry, objLanguageManager.getString(Common.Retry), BTN_TOP, 228, 1);
					InstInitializeButton(objForm, objCmdIgnore, objLanguageManager.getString(Common.Ignore), BTN_TOP, 310, 2);
					break;

				case "OK":
					ImgButton objButtonOk = new ImgButton();
					InstInitializeButton(objForm, objButtonOk, objLanguageManager.getString(Common.Ok), BTN_TOP, 310, 0);
					break;

				case "OKCancel":
					ImgButton objOkButton = new ImgButton();
					ImgButton objCancelButton = new ImgButton();
					InstInitializeButton(objForm, objOkButton, objLanguageManager.getString(Common.Ok), BTN_TOP, 220, 0);
					InstInitializeButton(objForm, objCancelButton, objLanguageManager.getString(Common.Cancel), BTN_TOP, 310, 1);
					break;

				case "RetryCancel":
					ImgButton objRetryButton = new ImgButton();
					ImgButton objCancelButton3 = new ImgButton();
					InstInitializeButton(objForm, objRetryButton, objLanguageManager.getString(Common.Retry), BTN_TOP, 220, 0);
					InstInitializeButton(objForm, objCancelButton3, objLanguageManager.getString(Common.Cancel), BTN_TOP, 310, 1);
					break;

				case "YesNo":
					ImgButton objYesButtonYesNo = new ImgButton();
					ImgButton objNoButton = new ImgButton();
					InstInitializeButton(objForm, objYesButtonYesNo, objLanguageManager.getString(Common.Yes), BTN_TOP, 210, 0);
					InstInitializeButton(objForm, objNoButton, objLanguageManager.getString(Common.No), BTN_TOP, 300, 1);
					break;

				case "YesNoCancel":
					ImgButton objYesButton = new ImgButton();
					ImgButton objNoButton2 = new ImgButton();
					ImgButton objCancelButton2 = new ImgButton();
					// YesNoCancel passes BTN_WIDTH3 and places the buttons at lefts 146, 228 and
					// 310, so the last one ends at 390 on the 400-wide form, as single buttons do.
					InstInitializeButton(objForm, objYesButton, objLanguageManager.getString(Common.Yes), BTN_WIDTH3, BTN_TOP, 146, 0);
					InstInitializeButton(objForm, objNoButton2, objLanguageManager.getString(Common.No), BTN_WIDTH3, BTN_TOP, 228, 1);
					InstInitializeButton(objForm, objCancelButton2, objLanguageManager.getString(Common.Cancel), BTN_WIDTH3, BTN_TOP, 310, 2);
					break;

				// default to OK
				default:
					ImgButton objButtonDefault = new ImgButton();
					InstInitializeButton(objForm, objButtonDefault, objLanguageManager.getString(Common.Ok), BTN_TOP, 310, 0);
					break;
			}
		}


		/// <summary>
		/// Show the specific graphic image.
		/// </summary>
		/// <param name="msgIcons"></param>
		private static void ShowImage(MessageBoxIcon msgIcons)
		{
			// Asterisk and Information share one enum value, as do Error, Hand and Stop, and
			// Exclamation and Warning; ToString may return any alias, so each group lists every
			// name. There is no default case, so an unlisted name leaves imgIcon null.
			Image imgIcon = null;
			PictureBox pictBox = new PictureBox();
			pictBox.Left = ICON_LEFT;
			pictBox.Top = ICON_TOP; 
			objRoundForm.Controls.Add(pictBox);

			switch (msgIcons.ToString())
			{
				case "Asterisk":
				case "Information":
					imgIcon = imgInfo;
					break;
				case "Error":
				case "Hand":
				case "Stop":
					imgIcon = imgError;
					break;
				case "Exclamation":
				case "Warning":
					imgIcon = imgExclamation;
					break;
				case "Question":
					imgIcon = imgQuestion;
					break;
			}

			// In AutoSize mode the box takes the image's size once Image is set, so the 60 by 60
			// assignments only hold until then.
			pictBox.SizeMode = PictureBoxSizeMode.AutoSize;
			pictBox.Width = 60;
			pictBox.Height = 60;
			pictBox.Image = imgIcon;
			pictBox.Focus();
	

		}


		private static void InstShowImage(RoundForm objForm, MessageBoxIcon msgIcons)
		{
			// Unlike ShowImage, a name that matches no case gets the info image through the
			// default branch.
			Image imgIcon = null;
			PictureBox pictBox = new PictureBox();
			pictBox.Left = ICON_LEFT;
			pictBox.Top = ICON_TOP; 
			objForm.Controls.Add(pictBox);

			switch (msgIcons.ToString())
			{
				case "Asterisk":
				case "Information":
					imgIcon = imgInfo;
					break;
				case "Error":
				case "Hand":
				case "Stop":
					imgIcon = imgError;
					break;
				case "Exclamation":
				case "Warning":
					imgIcon = imgExclamation;
					break;
				case "Question":
					imgIcon = imgQuestion;
					break;
				default:
					imgIcon = imgInfo;
					break;

			}

			pictBox.SizeMode = PictureBoxSizeMode.AutoSize;
			pictBox.Width = 60;
			pictBox.Height = 60;
			pictBox.Image = imgIcon;
			pictBox.Focus();
		}


		/// <summary>
		/// Plain prompt with an OK button and no icon, captioned with the owner's Text.
		/// </summary>
		public static DialogResult Show(String strPrompt, Form form)
		{
			blnNoButton = false;
			return CallShow(strPrompt, null, form, MessageBoxButtons.OK, MessageBoxIcon.None);
		}

		public static DialogResult Show(String strPrompt, Form form, MessageBoxButtons msgButtons)
		{
			blnNoButton = false;
			return CallShow(strPrompt, null, form, msgButtons, MessageBoxIcon.None);
		}

		/// <summary>
		/// Passes null as the search keyword, which routes the call to the untimed builder that has
		/// no try block.
		/// </summary>
		public static DialogResult Show(String strPrompt, Form form, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons)
		{
			blnNoButton = false;
			return CallShow(strPrompt, form, msgButtons, msgIcons, null);
		}

		public static DialogResult Show(String strPrompt, String strTitle, Form form, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons)
		{
			blnNoButton = false;
			return CallShow(strPrompt, strTitle, form, msgButtons, msgIcons);
		}

		public static DialogResult Show(String strPrompt, Form form, MessageBoxButtons msgButtons, 
										MessageBoxIcon msgIcons, String searchKeyword)
		{
			blnNoButton = false;
			return CallShow(strPrompt, form, msgButtons, msgIcons, searchKeyword);

		}

		/// <summary>
		/// Timed overloads: intDisplayTime is the one-shot timer delay in milliseconds, and
		/// dialogfont replaces the skin font for the prompt.
		/// </summary>
		public static DialogResult Show(String strPrompt, Object obj, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons, int intDisplayTime, Font dialogfont)
		{
			blnNoButton = false;
			return CallShow(strPrompt, null, obj, 
				msgButtons, msgIcons, intDisplayTime, dialogfont);
		}

		public static DialogResult Show(String strPrompt, String strTitle, Object obj,
			MessageBoxButtons msgButtons, MessageBoxIcon msgIcons, int intDisplayTime, Font dialogfont)
		{
			blnNoButton = false;
			return CallShow(strPrompt, strTitle, obj, 
				msgButtons, msgIcons, intDisplayTime, dialogfont);
		}

		/// <summary>
		/// Uses the shared objRoundForm path described at ShowCustomButtons.
		/// </summary>
		public static DialogResult Show(String strPrompt, Form form, ImgButton[] CustomButtons, MessageBoxIcon msgIcons)
		{
			blnNoButton = false;
			return ShowCustomButtons(strPrompt, form, CustomButtons, msgIcons);
		}



		public static DialogResult Show(String strPrompt, Form form, MessageBoxButtons msgButtons, 
										MessageBoxIcon msgIcons, int intDisplayTime)
		{
			blnNoButton = false;
			return CallShow(strPrompt, form, msgButtons, msgIcons, intDisplayTime);
		}

		/// <summary>
		/// Same as the timed overload above, but sets blnNoButton, so no buttons are added and the
		/// prompt is a disabled DispTextBox. Closing therefore rests on intDisplayTime; for
		/// example, 2000 closes the dialog after about two seconds.
		/// </summary>
		public static DialogResult ShowWithoutButtton(String strPrompt, Form form, MessageBoxButtons msgButtons, 
			MessageBoxIcon msgIcons, int intDisplayTime)
		{
			blnNoButton = true;
			return CallShow(strPrompt, form, msgButtons, msgIcons, intDisplayTime);
		}

		/// <summary>
		/// Stops the shared timerDisplay, closes the shared objRoundForm if one exists, and
		/// disposes the timer. Any exception, including the one a null timerDisplay raises, is
		/// swallowed without being logged.
		/// </summary>
		private static void ShowTimeBasedDialog(System.Object state)
		{
			try
			{
				timerDisplay.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				if(objRoundForm != null)
				{
					objRoundForm.Close();
				}
				timerDisplay.Dispose();
			}
			catch
			{
			}
		}

	}

}
