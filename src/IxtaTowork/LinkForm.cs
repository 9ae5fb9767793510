using System;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using IxtaTo.Common;
using IxtaTo.Extension;

namespace IxtaTo {
	public class LinkForm : Form {
		private uint uIntValue;
		private string url;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelModul;
		private System.Windows.Forms.Label labelIP;
		private System.Windows.Forms.Label labelPort;
		private System.Windows.Forms.Label labelServer;
		private System.Windows.Forms.ComboBox comboModul;
		private System.Windows.Forms.TextBox textPort;
		private System.Windows.Forms.TextBox textServer;
		private System.Windows.Forms.Button btnAbort;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.TextBox textIP;
		private System.Windows.Forms.Label labelQuery;
		private System.Windows.Forms.TextBox textQuery;

		/* Konstruktor */
		public LinkForm() {
			// System-Objekte initialisieren
			this.InitializeComponent();

			// Werte verknüpfen
			this.textPort.DataBindings.Add("Text", this, "UIntValue");

			// Module auslesen
			DirectoryInfo directory = new DirectoryInfo(Functions.AppPath());
			// Each *.dll is listed by its file name cut at the first ".dll", so "bf2.dll" appears
			// as "bf2", which is the name MainForm later uses to load the module again.
			FileInfo[] Files = directory.GetFiles("*.dll");
			foreach(FileInfo file in Files) {
				if(this.IsLoadable(file.FullName)) {
					this.comboModul.Items.Add(file.Name.Substring(0, file.Name.IndexOf(".dll")));
				}
			}
		}

		/// <summary>
		/// Returns true only if the file loads as an assembly and an IxtaTo.Extension.Starter
		/// instance can be created and cast to GameExtension. A missing type gives null and so
		/// false; any exception, such as a non-.NET DLL or a failed cast, also gives false.
		/// </summary>
		private bool IsLoadable(string file) {
			try {
				Assembly assembly = Assembly.LoadFile(file);
				GameExtension extension = (GameExtension)assembly.CreateInstance("IxtaTo.Extension.Starter");

				if(extension == null) {
					return false;
				}
				return true;
			}catch {
				return false;
			}
		}

		/* Methoden */
		public uint UIntValue {
			get { return this.uIntValue; }
			set { this.uIntValue = value; }
		}
		public string URL {
			get { return this.url; }
		}
		private void btnOK_Click(object sender, System.EventArgs e) {
			this.url = "bf-net://" + this.comboModul.Text + "/" + this.textIP.Text
				+ ":" + this.textPort.Text + "@" + textQuery.Text + "/"
				+ this.textServer.Text.Replace(' ', '_');
		}

		/* Hilfsklassen */
		protected override void Dispose(bool disposing) {
			if(disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent() {
			this.labelModul = new System.Windows.Forms.Label();
			this.labelIP = new System.Windows.Forms.Label();
			this.labelPort = new System.Windows.Forms.Label();
			this.labelServer = new System.Windows.Forms.Label();
			this.comboModul = new System.Windows.Forms.ComboBox();
			this.textPort = new System.Windows.Forms.TextBox();
			this.textServer = new System.Windows.Forms.TextBox();
			this.btnAbort = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.textIP = new System.Windows.Forms.TextBox();
			this.labelQuery = new System.Windows.Forms.Label();
			this.textQuery = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			//
			// labelModul
			//
			this.labelModul.AutoSize = true;
			this.labelModul.Location = new System.Drawing.Point(12, 9);
			this.labelModul.Name = "labelModul";
			this.labelModul.Size = new System.Drawing.Size(35, 13);
			this.labelModul.TabIndex = 0;
			this.labelModul.Text = "Modul";
			//
			// labelIP
			//
			this.labelIP.AutoSize = true;
			this.labelIP.Location = new System.Drawing.Point(12, 36);
			this.labelIP.Name = "labelIP";
			this.labelIP.Size = new System.Drawing.Size(52, 13);
			this.labelIP.TabIndex = 1;
			this.labelIP.Text = "Server IP";
			//
			// labelPort
			//
			this.labelPort.AutoSize = true;
			this.labelPort.Location = new System.Drawing.Point(12, 63);
			this.labelPort.Name = "labelPort";
			this.labelPort.Size = new System.Drawing.Size(62, 13);
			this.labelPort.TabIndex = 2;
			this.labelPort.Text = "Server Port";
			//
			// labelServer
			//
			this.labelServer.AutoSize = true;
			this.labelServer.Location = new System.Drawing.Point(12, 117);
			this.labelServer.Name = "labelServer";
			this.labelServer.Size = new System.Drawing.Size(102, 13);
			this.labelServer.TabIndex = 3;
			this.labelServer.Text = "Server Bezeichnung";
			//
			// comboModul
			//
			this.comboModul.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboModul.FormattingEnabled = true;
			this.comboModul.Location = new System.Drawing.Point(125, 6);
			this.comboModul.Name = "comboModul";
			this.comboModul.Size = new System.Drawing.Size(212, 21);
			this.comboModul.TabIndex = 4;
			//
			// textPort
			//
			this.textPort.Location = new System.Drawing.Point(125, 60);
			this.textPort.Name = "textPort";
			this.textPort.Size = new System.Drawing.Size(212, 21);
			this.textPort.TabIndex = 6;
			//
			// textServer
			//
			this.textServer.Location = new System.Drawing.Point(125, 114);
			this.textServer.Name = "textServer";
			this.textServer.Size = new System.Drawing.Size(212, 21);
			this.textServer.TabIndex = 7;
			//
			// btnAbort
			//
			this.btnAbort.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbort.Location = new System.Drawing.Point(249, 141);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new System.Drawing.Size(88, 24);
			this.btnAbort.TabIndex = 8;
			this.btnAbort.Text = "Abbrechen";
			this.btnAbort.UseVisualStyleBackColor = true;
			//
			// btnOK
			//
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(155, 141);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(88, 24);
			this.btnOK.TabIndex = 9;
			this.btnOK.Text = "Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// textIP
			//
			this.textIP.Location = new System.Drawing.Point(125, 33);
			this.textIP.Name = "textIP";
			this.textIP.Size = new System.Drawing.Size(212, 21);
			this.textIP.TabIndex = 10;
			//
			// labelQuery
			//
			this.labelQuery.AutoSize = true;
			this.labelQuery.Location = new System.Drawing.Point(12, 90);
			this.labelQuery.Name = "labelQuery";
			this.labelQuery.Size = new System.Drawing.Size(60, 13);
			this.labelQuery.TabIndex = 11;
			this.labelQuery.Text = "Query Port";
			//
			// textQuery
			//
			this.textQuery.Location = new System.Drawing.Point(125, 87);
			this.textQuery.Name = "textQuery";
			this.textQuery.Size = new System.Drawing.Size(212, 21);
			this.textQuery.TabIndex = 12;
			this.textQuery.Text = "29900";
			//
			// LinkForm
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnAbort;
			this.ClientSize = new System.Drawing.Size(351, 183);
			this.ControlBox = false;
			this.Controls.Add(this.textQuery);
			this.Controls.Add(this.labelQuery);
			this.Controls.Add(this.textIP);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnAbort);
			this.Controls.Add(this.textServer);
			this.Controls.Add(this.textPort);
			this.Controls.Add(this.comboModul);
			this.Controls.Add(this.labelServer);
			this.Controls.Add(this.labelPort);
			this.Controls.Add(this.labelIP);
			this.Controls.Add(this.labelModul);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LinkForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Link erstellen";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
