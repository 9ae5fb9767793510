using System;
using System.Windows.Forms;

namespace IxtaTo
{
	public partial class StartForm : Form
	{
		public string URL;

		public StartForm()
		{
			InitializeComponent();

			// Any failure while loading the history leaves the list empty and the dialog still
			// opens.
			try
			{
				URLStorage history = URLStorage.Load(Common.Functions.GetDataDirectory() + "History.bin");
				string[] urls = history.GetURL();
				foreach (string u in urls)
				{
					comboURL.Items.Add(u);
				}	
			}
			catch
			{ }
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The check ignores case and leading blanks. Setting DialogResult to OK closes the
			// modal dialog, while None keeps it open and leaves URL null.
			if (comboURL.Text.ToUpper().Trim().StartsWith("BF-NET://"))
			{
				URL = comboURL.Text.Trim();
				DialogResult = DialogResult.OK;
			}
			else
			{
				DialogResult = DialogResult.None;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnCreate_Click(object sender, EventArgs e)
		{
			LinkForm form = new LinkForm();
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				comboURL.Text = form.URL;
			}
		}

		private void llConfig_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The panel is docked Fill and covers the URL controls until llBack hides it again.
			panelConfig.Visible = true;
		}

		private void llBack_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			panelConfig.Visible = false;
		}

		private void ll2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(IxtaTo.Common.Functions.AppPath() + "bf2-Config.exe");
		}

		private void ll2142_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(IxtaTo.Common.Functions.AppPath() + "2142-Config.exe");
		}

		private void llcmd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(IxtaTo.Common.Functions.AppPath() + "Cmd-Config.exe");
		}
	}
}
