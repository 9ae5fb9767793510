/*
 * Stores the account name, the password and, for Battlefield 2142, the soldier name for one game
 * in the data directory as <game>.config. Main takes the game from the executable's assembly name.
 * The constructor fills the fields from an existing file, and the OK click replaces that file with
 * a new Configuration built from the trimmed fields.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IxtaTo.Common;
using IxtaTo.Log;

namespace IxtaTo.Config {
	/// <summary>
	/// bf2-Config.exe und 2142-Config.exe: Zugangsdaten für den Starter des Spiels hinterlegen
	/// </summary>
	public class ConfigForm : Form {
		private string fileName;

		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.Label labelSoldier;
		private System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.TextBox textPassword;
		private System.Windows.Forms.TextBox textSoldier;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// The assembly name must contain "-Config": otherwise IndexOf returns -1 and Substring
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			// bf2-Config -> bf2, 2142-Config -> 2142
			string name = Assembly.GetExecutingAssembly().GetName().Name;
			new ConfigForm(name.Substring(0, name.IndexOf("-Config"))).ShowDialog();
		}

		/* Konstruktor */
		public ConfigForm(string game) {
			this.InitializeComponent();

			// Only "bf2" gets a fixed title; any other game string is appended, so "2142" gives
			// "Battlefield 2142".
			string gameName = game.Equals("bf2") ? "Battlefield 2" : "Battlefield " + game;
			this.Text = gameName + " Zugangsdaten";
			this.labelDescription.Text = "Hinterlegen Sie hier Ihre " + gameName + " Zugangsdaten";
			// nur der Starter von Battlefield 2142 liest den Soldatennamen
			this.labelSoldier.Visible = this.textSoldier.Visible = !game.Equals("bf2");

			// btnOK_Click saves to this same path; when no file exists yet, the fields stay empty.
			this.fileName = Functions.GetDataDirectory() + game + ".config";
			if(File.Exists(this.fileName)) {
				Configuration configuration = Configuration.Load(this.fileName);
				this.textName.Text = configuration.AccountName;
				this.textPassword.Text = configuration.AccountPassword;
				this.textSoldier.Text = configuration.SoldierName;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e) {
			try {
				Configuration configuration = new Configuration();
				configuration.AccountName = this.textName.Text.Trim();
				configuration.AccountPassword = this.textPassword.Text.Trim();
				// For bf2 this box is hidden but still holds the loaded soldier name, so that
				// value is written back unchanged apart from trimming.
				configuration.SoldierName = this.textSoldier.Text.Trim();
				Configuration.Save(configuration, this.fileName);
			} catch(Exception ex) {
				Logging.Instance().Write("Fehler (Zugangsdaten speichern)", ex);
				MessageBox.Show("Die Zugangsdaten konnten nicht gespeichert werden:\n" + ex.Message, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent() {
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelSoldier = new System.Windows.Forms.Label();
			this.textName = new System.Windows.Forms.TextBox();
			this.textPassword = new System.Windows.Forms.TextBox();
			this.textSoldier = new System.Windows.Forms.TextBox();
			this.btnAbort = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// labelDescription
			//
			this.labelDescription.Location = new System.Drawing.Point(12, 9);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(325, 18);
			this.labelDescription.TabIndex = 0;
			//
			// labelName
			//
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(12, 36);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(72, 13);
			this.labelName.TabIndex = 1;
			this.labelName.Text = "Account Name";
			//
			// labelPassword
			//
			this.labelPassword.AutoSize = true;
			this.labelPassword.Location = new System.Drawing.Point(12, 63);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(49, 13);
			this.labelPassword.TabIndex = 2;
			this.labelPassword.Text = "Passwort";
			//
			// labelSoldier
			//
			this.labelSoldier.AutoSize = true;
			this.labelSoldier.Location = new System.Drawing.Point(12, 90);
			this.labelSoldier.Name = "labelSoldier";
			this.labelSoldier.Size = new System.Drawing.Size(70, 13);
			this.labelSoldier.TabIndex = 3;
			this.labelSoldier.Text = "Soldatenname";
			//
			// textName
			//
			this.textName.Location = new System.Drawing.Point(125, 33);
			this.textName.Name = "textName";
			this.textName.Size = new System.Drawing.Size(212, 21);
			this.textName.TabIndex = 4;
			//
			// textPassword
			//
			this.textPassword.Location = new System.Drawing.Point(125, 60);
			this.textPassword.Name = "textPassword";
			this.textPassword.Size = new System.Drawing.Size(212, 21);
			this.textPassword.TabIndex = 5;
			this.textPassword.UseSystemPasswordChar = true;
			//
			// textSoldier
			//
			this.textSoldier.Location = new System.Drawing.Point(125, 87);
			this.textSoldier.Name = "textSoldier";
			this.textSoldier.Size = new System.Drawing.Size(212, 21);
			this.textSoldier.TabIndex = 6;
			//
			// btnAbort
			//
			this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbort.Location = new System.Drawing.Point(249, 117);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(88, 24);
			this.btnAbort.TabIndex = 8;
			this.btnAbort.Text = "Abbrechen";
			this.btnAbort.UseVisualStyleBackColor = true;
			//
			// btnOK
			//
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(155, 117);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 7;
			this.btnOK.Text = "Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// ConfigForm
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnAbort;
			this.ClientSize = new System.Drawing.Size(351, 153);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.textSoldier);
			this.Controls.Add(this.textPassword);
			this.Controls.Add(this.textName);
			this.Controls.Add(this.labelSoldier);
			this.Controls.Add(this.labelPassword);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.labelDescription);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
