/*
 * Lets the user edit extra command-line parameters for two games, each kept as one text in
 * bf2.cmd-config or 2142.cmd-config beside the program. The constructor fills one text box from
 * each file. The OK click writes both boxes back, trimmed, with Encoding.Default, and logs and
 * shows any failure.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using IxtaTo.Common;
using IxtaTo.Log;

namespace IxtaTo.Config {
	/// <summary>
	/// Cmd-Config.exe: zusätzliche Befehlszeilenparameter, die die Starter an das Spiel anhängen
	/// </summary>
	public class CmdConfigForm : Form {
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelBF2;
		private System.Windows.Forms.Label label2142;
		private System.Windows.Forms.TextBox textBF2;
		private System.Windows.Forms.TextBox text2142;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Button btnOK;

		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			new CmdConfigForm().ShowDialog();
		}

		/* Konstruktor */
		public CmdConfigForm() {
			this.InitializeComponent();

			this.textBF2.Text = Read("bf2.cmd-config");
			this.text2142.Text = Read("2142.cmd-config");
		}

		/// <summary>
		/// Returns the file's trimmed text, or an empty string when the file does not exist, so a
		/// first start shows empty boxes.
		/// </summary>
		private static string Read(string file) {
			string path = Functions.AppPath() + file;
			return File.Exists(path) ? File.ReadAllText(path, Encoding.Default).Trim() : "";
		}

		/// <summary>
		/// Because btnOK carries DialogResult.OK, the dialog closes after this handler either way;
		/// an error only adds the log entry and the message box.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e) {
			try {
				File.WriteAllText(Functions.AppPath() + "bf2.cmd-config", this.textBF2.Text.Trim(), Encoding.Default);
				File.WriteAllText(Functions.AppPath() + "2142.cmd-config", this.text2142.Text.Trim(), Encoding.Default);
			} catch(Exception ex) {
				Logging.Instance().Write("Fehler (Befehlszeilenparameter speichern)", ex);
				MessageBox.Show("Die Befehlszeilenparameter konnten nicht gespeichert werden:\n" + ex.Message, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent() {
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelBF2 = new System.Windows.Forms.Label();
			this.label2142 = new System.Windows.Forms.Label();
			this.textBF2 = new System.Windows.Forms.TextBox();
			this.text2142 = new System.Windows.Forms.TextBox();
			this.btnAbort = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// labelDescription
			//
			this.labelDescription.Location = new System.Drawing.Point(12, 9);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(325, 32);
			this.labelDescription.TabIndex = 0;
			this.labelDescription.Text = "Geben Sie hier zusätzliche Befehlszeilenparameter ein, die beim Start an die Anwendung übergeben werden sollen";
			//
			// labelBF2
			//
			this.labelBF2.AutoSize = true;
			this.labelBF2.Location = new System.Drawing.Point(12, 47);
			this.labelBF2.Name = "labelBF2";
			this.labelBF2.Size = new System.Drawing.Size(67, 13);
			this.labelBF2.TabIndex = 1;
			this.labelBF2.Text = "Battlefield 2";
			//
			// label2142
			//
			this.label2142.AutoSize = true;
			this.label2142.Location = new System.Drawing.Point(12, 74);
			this.label2142.Name = "label2142";
			this.label2142.Size = new System.Drawing.Size(85, 13);
			this.label2142.TabIndex = 2;
			this.label2142.Text = "Battlefield 2142";
			//
			// textBF2
			//
			this.textBF2.Location = new System.Drawing.Point(125, 44);
			this.textBF2.Name = "textBF2";
			this.textBF2.Size = new System.Drawing.Size(212, 21);
			this.textBF2.TabIndex = 3;
			//
			// text2142
			//
			this.text2142.Location = new System.Drawing.Point(125, 71);
			this.text2142.Name = "text2142";
			this.text2142.Size = new System.Drawing.Size(212, 21);
			this.text2142.TabIndex = 4;
			//
			// btnAbort
			//
			this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbort.Location = new System.Drawing.Point(249, 101);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(88, 24);
			this.btnAbort.TabIndex = 6;
			this.btnAbort.Text = "Abbrechen";
			this.btnAbort.UseVisualStyleBackColor = true;
			//
			// btnOK
			//
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(155, 101);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// CmdConfigForm
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnAbort;
			this.ClientSize = new System.Drawing.Size(351, 137);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.text2142);
			this.Controls.Add(this.textBF2);
			this.Controls.Add(this.label2142);
			this.Controls.Add(this.labelBF2);
			this.Controls.Add(this.labelDescription);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CmdConfigForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Befehlszeilenparameter";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
