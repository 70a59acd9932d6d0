using System;
using System.Windows.Forms;
using CyreZo;
using Xunit;

public class Smoke
{
	[Fact]
	public void Dialog()
	{
		Form owner = new Form();
		Timer t = new Timer();
		t.Interval = 300;
		t.Tick += delegate {
			foreach (Form f in Application.OpenForms)
				foreach (Control c in f.Controls)
					if (c is ImgButton && ((ImgButton)c).Caption == "No") {
						t.Stop();
						typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).Invoke(c, new object[]{EventArgs.Empty});
						return;
					}
		};
		t.Start();
		DialogResult r = DisplayMessage.Show("Question?", owner, MessageBoxButtons.YesNo);
		Assert.Equal(DialogResult.No, r);
	}
}
