namespace IxtaTo
{
	partial class StartForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartForm));
			this.lblDescription = new System.Windows.Forms.Label();
			this.comboURL = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.llConfig = new System.Windows.Forms.LinkLabel();
			this.panelConfig = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.ll2 = new System.Windows.Forms.LinkLabel();
			this.l2 = new System.Windows.Forms.Label();
			this.ll2142 = new System.Windows.Forms.LinkLabel();
			this.l2142 = new System.Windows.Forms.Label();
			this.llcmd = new System.Windows.Forms.LinkLabel();
			this.lcmd = new System.Windows.Forms.Label();
			this.pcmd = new System.Windows.Forms.PictureBox();
			this.p2142 = new System.Windows.Forms.PictureBox();
			this.pic2 = new System.Windows.Forms.PictureBox();
			this.btnCreate = new System.Windows.Forms.Button();
			this.pictureLogo = new System.Windows.Forms.PictureBox();
			this.llBack = new System.Windows.Forms.LinkLabel();
			this.panelConfig.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pcmd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.p2142)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pic2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(24, 138);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(308, 33);
			this.lblDescription.TabIndex = 1;
			this.lblDescription.Text = "Bitte geben  Sie den URL in das folgende Feld ein oder wählen Sie einen Eintrag aus der Liste aus.";
			// 
			// comboURL
			// 
			this.comboURL.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.comboURL.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.comboURL.FormattingEnabled = true;
			this.comboURL.Location = new System.Drawing.Point(27, 174);
			this.comboURL.Name = "comboURL";
			this.comboURL.Size = new System.Drawing.Size(271, 21);
			this.comboURL.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(225, 230);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(107, 26);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(112, 230);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(107, 26);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(12, 103);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(197, 23);
			this.label1.TabIndex = 5;
			this.label1.Text = "Battlefield Network";
			// 
			// llConfig
			// 
			this.llConfig.AutoSize = true;
			this.llConfig.Location = new System.Drawing.Point(24, 198);
			this.llConfig.Name = "llConfig";
			this.llConfig.Size = new System.Drawing.Size(141, 13);
			this.llConfig.TabIndex = 7;
			this.llConfig.TabStop = true;
			this.llConfig.Text = "IxtaTowork konfigurieren";
			this.llConfig.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llConfig_LinkClicked);
			// 
			// panelConfig
			// 
			this.panelConfig.Controls.Add(this.llBack);
			this.panelConfig.Controls.Add(this.lcmd);
			this.panelConfig.Controls.Add(this.llcmd);
			this.panelConfig.Controls.Add(this.pcmd);
			this.panelConfig.Controls.Add(this.l2142);
			this.panelConfig.Controls.Add(this.ll2142);
			this.panelConfig.Controls.Add(this.p2142);
			this.panelConfig.Controls.Add(this.l2);
			this.panelConfig.Controls.Add(this.ll2);
			this.panelConfig.Controls.Add(this.pic2);
			this.panelConfig.Controls.Add(this.label2);
			this.panelConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelConfig.Location = new System.Drawing.Point(0, 100);
			this.panelConfig.Name = "panelConfig";
			this.panelConfig.Size = new System.Drawing.Size(344, 168);
			this.panelConfig.TabIndex = 8;
			this.panelConfig.Visible = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(12, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(286, 23);
			this.label2.TabIndex = 6;
			this.label2.Text = "IxtaTowork Konfiguration";
			// 
			// ll2
			// 
			this.ll2.AutoSize = true;
			this.ll2.Location = new System.Drawing.Point(38, 29);
			this.ll2.Name = "ll2";
			this.ll2.Size = new System.Drawing.Size(136, 13);
			this.ll2.TabIndex = 8;
			this.ll2.TabStop = true;
			this.ll2.Text = "Battlefield 2 Zugangsdaten";
			this.ll2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll2_LinkClicked);
			// 
			// l2
			// 
			this.l2.Location = new System.Drawing.Point(38, 42);
			this.l2.Name = "l2";
			this.l2.Size = new System.Drawing.Size(294, 16);
			this.l2.TabIndex = 9;
			this.l2.Text = "Hinterlegen Sie hier Ihre Battlefield 2 Zugangsdaten";
			// 
			// ll2142
			// 
			this.ll2142.AutoSize = true;
			this.ll2142.Location = new System.Drawing.Point(38, 64);
			this.ll2142.Name = "ll2142";
			this.ll2142.Size = new System.Drawing.Size(154, 13);
			this.ll2142.TabIndex = 11;
			this.ll2142.TabStop = true;
			this.ll2142.Text = "Battlefield 2142 Zugangsdaten";
			this.ll2142.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll2142_LinkClicked);
			// 
			// l2142
			// 
			this.l2142.Location = new System.Drawing.Point(38, 78);
			this.l2142.Name = "l2142";
			this.l2142.Size = new System.Drawing.Size(294, 16);
			this.l2142.TabIndex = 12;
			this.l2142.Text = "Hinterlegen Sie hier Ihre Battlefield 2142 Zugangsdaten";
			// 
			// llcmd
			// 
			this.llcmd.AutoSize = true;
			this.llcmd.Location = new System.Drawing.Point(38, 98);
			this.llcmd.Name = "llcmd";
			this.llcmd.Size = new System.Drawing.Size(119, 13);
			this.llcmd.TabIndex = 14;
			this.llcmd.TabStop = true;
			this.llcmd.Text = "Befehlszeilenparameter";
			this.llcmd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llcmd_LinkClicked);
			// 
			// lcmd
			// 
			this.lcmd.Location = new System.Drawing.Point(38, 111);
			this.lcmd.Name = "lcmd";
			this.lcmd.Size = new System.Drawing.Size(294, 32);
			this.lcmd.TabIndex = 15;
			this.lcmd.Text = "Geben Sie hier zusätzliche Befehlszeilenparameter ein, die beim Start an die Anwendung übergeben werden sollen";
			// 
			// pcmd
			// 
			this.pcmd.Image = global::IxtaTo.Properties.Resources.IRun;
			this.pcmd.Location = new System.Drawing.Point(16, 101);
			this.pcmd.Name = "pcmd";
			this.pcmd.Size = new System.Drawing.Size(16, 16);
			this.pcmd.TabIndex = 13;
			this.pcmd.TabStop = false;
			// 
			// p2142
			// 
			this.p2142.Image = global::IxtaTo.Properties.Resources._2142;
			this.p2142.Location = new System.Drawing.Point(16, 64);
			this.p2142.Name = "p2142";
			this.p2142.Size = new System.Drawing.Size(16, 16);
			this.p2142.TabIndex = 10;
			this.p2142.TabStop = false;
			// 
			// pic2
			// 
			this.pic2.Image = global::IxtaTo.Properties.Resources._2s;
			this.pic2.Location = new System.Drawing.Point(16, 29);
			this.pic2.Name = "pic2";
			this.pic2.Size = new System.Drawing.Size(16, 16);
			this.pic2.TabIndex = 7;
			this.pic2.TabStop = false;
			// 
			// btnCreate
			// 
			this.btnCreate.Image = global::IxtaTo.Properties.Resources.Bearbeiten;
			this.btnCreate.Location = new System.Drawing.Point(306, 174);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(26, 21);
			this.btnCreate.TabIndex = 6;
			this.btnCreate.Text = "<";
			this.btnCreate.UseVisualStyleBackColor = true;
			this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
			// 
			// pictureLogo
			// 
			this.pictureLogo.Dock = System.Windows.Forms.DockStyle.Top;
			this.pictureLogo.Image = global::IxtaTo.Properties.Resources.Image;
			this.pictureLogo.Location = new System.Drawing.Point(0, 0);
			this.pictureLogo.Name = "pictureLogo";
			this.pictureLogo.Size = new System.Drawing.Size(344, 100);
			this.pictureLogo.TabIndex = 0;
			this.pictureLogo.TabStop = false;
			// 
			// llBack
			// 
			this.llBack.AutoSize = true;
			this.llBack.Location = new System.Drawing.Point(13, 146);
			this.llBack.Name = "llBack";
			this.llBack.Size = new System.Drawing.Size(39, 13);
			this.llBack.TabIndex = 16;
			this.llBack.TabStop = true;
			this.llBack.Text = "Zurück";
			this.llBack.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llBack_LinkClicked);
			// 
			// StartForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(344, 268);
			this.Controls.Add(this.panelConfig);
			this.Controls.Add(this.llConfig);
			this.Controls.Add(this.btnCreate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.comboURL);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.pictureLogo);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StartForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IxtaTowork";
			this.panelConfig.ResumeLayout(false);
			this.panelConfig.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pcmd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.p2142)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pic2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.PictureBox pictureLogo;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.ComboBox comboURL;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnCreate;
		private System.Windows.Forms.LinkLabel llConfig;
		private System.Windows.Forms.Panel panelConfig;
		private System.Windows.Forms.PictureBox pic2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lcmd;
		private System.Windows.Forms.LinkLabel llcmd;
		private System.Windows.Forms.PictureBox pcmd;
		private System.Windows.Forms.Label l2142;
		private System.Windows.Forms.LinkLabel ll2142;
		private System.Windows.Forms.PictureBox p2142;
		private System.Windows.Forms.Label l2;
		private System.Windows.Forms.LinkLabel ll2;
		private System.Windows.Forms.LinkLabel llBack;
	}
}
