/*
 * Parses a server link of the form game[:mod]/ip:port[@queryport][/name], loads the game's module
 * DLL and starts a worker thread that queries the server for its name and player counts. The
 * constructor waits about one second for that thread, then fills the dialog with the results or
 * with fallbacks taken from the link. Each fatal problem shows a message box and then throws an
 * exception with the message "Bye...", so a failed construction means the dialog must not be
 * shown. OK starts the game through the module and appends the link to the stored history.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using IxtaTo.Common;
using IxtaTo.Extension;
using IxtaTo.Log;
using IxtaTo.Query;

namespace IxtaTo {
	public class MainForm : System.Windows.Forms.Form {
		private GameExtension game;
		private IPAddress ip;
		private uint port;
		private uint queryPort;
		private QueryManager q;
		/// <summary>
		/// Static, because the Query thread fills it and the constructor reads it only after that
		/// thread has stopped running.
		/// </summary>
		private static IQuery iq;
		private string bf_url = "";
		private string gamestr = "";
		private string mod = "";
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureLogo;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.PictureBox pictureGameLogo;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label labelPlayer;
		private System.Windows.Forms.LinkLabel labelServer;
		/// <summary>
		/// Maps upper-cased keys from ModAlias.config to replacement text for the whole first link
		/// segment.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, string> modAlias = new System.Collections.Generic.Dictionary<string,string>();

		private MainForm() {
			//
			// Erforderlich für die Unterstützung des Windows Form-Designers
			//
			InitializeComponent();
		}

		#region Konstruktor
		public MainForm(string url) : this() {
			bf_url = url;
			// For example, "bf2:xp/IP:16567@29900/My_Server" splits into game segment, address
			// segment and the optional name segment.
			string[] temp = url.Split('/'), next, srvleft;
			if(temp.Length >= 2) {
				this.LoadAliasList();

				// The lookup is case-insensitive because keys and segment are both upper-cased.
				// The alias replaces the segment before the mod split, so an alias value of
				// "bf2:xp" yields both game and mod.
				if(modAlias.ContainsKey(temp[0].ToUpper())) {
					temp[0] = modAlias[temp[0].ToUpper()];
				}

				if(temp[0].Contains(":")) {
					// Only the first two parts are used, so "a:b:c" gives game "a" and mod "b".
					next = temp[0].Split(':');
					gamestr = next[0];
					this.mod = next[1];
					Logging.Instance().Write(this.mod);
				} else {
					Logging.Instance().Write("Keine Modifikation");
					gamestr = temp[0];
				}

				// The address part must contain exactly one ':'. "ip:port@query" qualifies because
				// the '@' lies inside the second part.
				srvleft = temp[1].Split(':');
				if(srvleft.Length == 2) {
					// The game name must contain no invalid file-name characters and must name an
					// existing DLL in the application directory.
					if(gamestr.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && File.Exists(Functions.AppPath() + gamestr + ".dll")) {
						/* Extension API initialisieren */
						try {
							Assembly assembly = Assembly.LoadFile(Functions.AppPath() + gamestr + ".dll");
							this.game = (GameExtension)(assembly.CreateInstance("IxtaTo.Extension.Starter"));
						}catch(Exception e) {
							Logging.Instance().Write("Fehler: Modul " + gamestr, e);
							MessageBox.Show("Beim Laden des Moduls " + gamestr + ".dll ist ein Fehler aufgetreten:\n" + e.Message, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
							throw new Exception("Bye...");
						}

						/* Variablen initialisieren */
						try {
							// IPAddress.Parse needs a literal address. Empty or non-numeric ports
							// make UInt32.Parse throw, which leads to the error dialog below.
							this.ip = IPAddress.Parse(srvleft[0]);
							if(srvleft[1].Contains("@")) {
								string[] ports = srvleft[1].Split('@');
								this.port = UInt32.Parse(ports[0]);
								this.queryPort = UInt32.Parse(ports[1]);
							} else {
								this.port = UInt32.Parse(srvleft[1]);
							}
						} catch(Exception e) {
							Logging.Instance().Write("Fehler (Analyse Serveradresse)", e);
							MessageBox.Show("Beim Analysieren der Serveradresse ist ein Fehler aufgetreten (IP/Port/QueryPort)", "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
							throw new Exception("Bye...");
						}

						this.labelServer.Text = "";
						labelPlayer.Text = "";

						// Covers both a missing query port and an explicit "@0".
						if(this.queryPort == 0) {
							this.queryPort = 29900;
						}
						/* Query starten */
						try {
							Logging.Instance().Write("Starte Query: " + this.queryPort.ToString());
							this.q = new QueryManager();
							iq = this.q.GetInterface(gamestr);
							Thread t = new Thread(Query);
							t.Start();
							Logging.Instance().Write("Query gestartet");

							// Polls up to 10 times at 100 ms, so about one second, while DoEvents
							// keeps the UI responsive. The loop stops early once the thread leaves
							// the Running state.
							for(int i = 0;i < 10;i++) {
								Logging.Instance().Write("Query: " + i.ToString());
								Thread.Sleep(100);
								Application.DoEvents();
								if(t.ThreadState != ThreadState.Running) {
									Logging.Instance().Write("Query: Exit");
									break;
								}
							}

							// Closing the query client first lets the blocked query end before the
							// thread is aborted. The labels then stay empty and fall back to the
							// link data.
							if(t.ThreadState == ThreadState.Running) {
								Logging.Instance().Write("Breche Query ab");
								iq.Client.Close();
								t.Abort();
							} else {
								Logging.Instance().Write("Query fertig");
								this.labelServer.Text = iq.Name;
								if(!iq.Name.Equals("")) {
									Logging.Instance().Write(iq.Name);
									labelPlayer.Text = iq.NumPlayers + " / " + iq.MaxPlayers;
									Logging.Instance().Write("(" + iq.NumPlayers + " / " + iq.MaxPlayers + ")");
								}

								// The MaxPlayers > 0 test keeps a 0 / 0 answer from counting as a
								// full server. The "Bye..." thrown here passes the catch filter
								// below and leaves the constructor.
								if(iq.NumPlayers >= iq.MaxPlayers && iq.MaxPlayers > 0) {
									Logging.Instance().Write("Server voll");
									MessageBox.Show("Der Server ist voll (" + iq.NumPlayers + " / " + iq.MaxPlayers + ")", "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Information);
									throw new Exception("Bye...");
								}
							}
							
						}catch(Exception e) when (!e.Message.Equals("Bye...")) {
							// Other query errors are only logged, and the dialog still opens with
							// fallback texts.
							Logging.Instance().Write("Fehler in Query", e);
						}

						// Underscores turn back into spaces, which reverses what LinkForm does to
						// the name. This is used only when the query gave no name.
						if((temp.Length > 2) && (this.labelServer.Text.Equals(""))) {
							this.labelServer.Text = temp[2].Replace('_', ' ');
						}

						/* Zeige Informationen an */
						if(this.mod.Trim().Equals("")) {
							this.labelName.Text = this.game.GameName;
						} else {
							this.labelName.Text = this.game.GameName + " (Mod: " + this.mod.Trim() + ")";
						}
						
						
						/* setze BildElement für Spiel */
						this.pictureGameLogo.Image = this.game.GameImage;

						if(this.labelServer.Text.Equals("")) {
							Logging.Instance().Write("Kein Servername; nutze IP:Port");
							// Last fallback, for example "IP:16567".
							this.labelServer.Text = this.ip.ToString() + ":" + this.port.ToString();
						}

						this.lblVersion.Text = "Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
					} else {
						Logging.Instance().Write("Modul nicht gefunden: " + gamestr);
						MessageBox.Show("Das Modul " + gamestr + ".dll ist nicht verfügbar. Bitte aktualisieren Sie Ihre Version von IxtaTowork bzw. installieren Sie das fehlende Modul", "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
						throw new Exception("Bye...");
					}
				} else {
					Logging.Instance().Write("IP/Port/QPort fehlerhaft");
					MessageBox.Show("Der angegebene URL (Server Adresse) ist fehlerhaft:\n" + url, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
					throw new Exception("Bye...");
				}
			} else {
				Logging.Instance().Write("URL fehlerhaft");
				MessageBox.Show("Der angegebene URL ist fehlerhaft:\n" + url, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw new Exception("Bye...");
			}
		}

		/// <summary>
		/// Runs on the worker thread. Exceptions are logged here so they do not escape the thread.
		/// </summary>
		private void Query() {
			try {
				iq.Query(this.ip, this.queryPort);
			}catch(Exception e) {
				Logging.Instance().Write("Fehler in Abfrage", e);
			}
		}
		#endregion

		#region Methoden

		#region Ereignisbehandlungsroutinen
		private void btnCancel_Click(object sender, System.EventArgs e) {
			Logging.Instance().Write("Abbruch");
			Close();
		}

		/// <summary>
		/// Starting the game and saving the history are independent. A failed start shows its
		/// message, yet the link is still stored and the form closes.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e) {
			/* Versuche, das Spiel zu starten */
			try {
				Logging.Instance().Write("Start");
				this.game.Start(this.ip, this.port, this.mod.Trim());
			} catch(Exception ex) {
				Logging.Instance().Write("Fehler (Start)", ex);
				MessageBox.Show(ex.Message, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			/* Versuche, die Informationen zu sichern */
			try {
				// The history is loaded, extended and then written in both binary and text form to
				// the data directory.
				URLStorage history = URLStorage.Load(Functions.GetDataDirectory() + "History.bin");
				history.AddURL("bf-net://" + this.bf_url);
				URLStorage.Save(history, Functions.GetDataDirectory() + "History.bin");
				URLStorage.SaveText(history, Functions.GetDataDirectory() + "History.txt");
			}catch(Exception ex) {
				Logging.Instance().Write("Fehler (Storage)", ex);
			}
			Close();
		}
		#endregion

		#region private

		/// <summary>
		/// Each line has the form "key, value", and ';' starts a comment, so "BF2XP, bf2:xp ; note"
		/// maps "BF2XP" to "bf2:xp". Lines without exactly one comma are skipped. A missing file or
		/// a duplicate key is logged by the outer catch, and the remaining lines are then not
		/// processed.
		/// </summary>
		private void LoadAliasList() {
			Logging.Instance().Write("Lade Alias-Liste");
			try {
				string[] alias;
				try {
					alias = File.ReadAllLines(Functions.AppPath() + "ModAlias.config", Encoding.Default);
				}catch(Exception e) {
					throw e;
				}

				Logging.Instance().Write("Verarbeite Alias-Liste");
				
				for(int i = 0;i < alias.Length;i++) {
					string zeile = alias[i].Trim();
					if(zeile.Contains(";")) {
						zeile = zeile.Substring(0, zeile.IndexOf(';'));
					}
					if(!zeile.Equals("")) {
						string[] temp = zeile.Split(',');
						if(temp.Length == 2) {
							this.modAlias.Add(temp[0].Trim().ToUpper(), temp[1].Trim());
						}
					}
				}
			}catch(Exception e2) {
				Logging.Instance().Write("Fehler", e2);
			}
		}
		#endregion
		#region Externe Methoden
		/// <summary>
		/// GameInfo.config is read as a template. %IP%, %PORT% and %QUERYPORT% are replaced with
		/// the current server values, and the result is passed to Process.Start for the shell to
		/// open. Errors are only logged.
		/// </summary>
		private void labelServer_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			try {
				/* Versuche, Info-Datei zu öffenen */
				string info = File.ReadAllText(Functions.AppPath() + "GameInfo.config");
				info = info.Replace("%IP%", this.ip.ToString());
				info = info.Replace("%PORT%", this.port.ToString());
				info = info.Replace("%QUERYPORT%", this.queryPort.ToString());
				Logging.Instance().Write("Zeige Informationen: " + info);
				System.Diagnostics.Process.Start(info);
			}catch(Exception ex) {
				Logging.Instance().Write("Fehler (URL)", ex);
			}
		}
		#endregion
		#endregion

		#region Hilfsklassen
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {

				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.pictureLogo = new System.Windows.Forms.PictureBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblDescription = new System.Windows.Forms.Label();
			this.pictureGameLogo = new System.Windows.Forms.PictureBox();
			this.labelName = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.labelPlayer = new System.Windows.Forms.Label();
			this.labelServer = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureGameLogo)).BeginInit();
			this.SuspendLayout();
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
			// labelDescription
			// 
			this.labelDescription.AutoSize = true;
			this.labelDescription.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelDescription.Location = new System.Drawing.Point(12, 103);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(197, 23);
			this.labelDescription.TabIndex = 9;
			this.labelDescription.Text = "Battlefield Network";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(112, 230);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(107, 26);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(225, 230);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(107, 26);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(24, 147);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(308, 33);
			this.lblDescription.TabIndex = 6;
			this.lblDescription.Text = "Wollen Sie Battlefield starten und dem folgenden Server automatisch beitreten?";
			// 
			// pictureGameLogo
			// 
			this.pictureGameLogo.Location = new System.Drawing.Point(27, 180);
			this.pictureGameLogo.Name = "pictureGameLogo";
			this.pictureGameLogo.Size = new System.Drawing.Size(32, 32);
			this.pictureGameLogo.TabIndex = 10;
			this.pictureGameLogo.TabStop = false;
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(65, 199);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(262, 13);
			this.labelName.TabIndex = 12;
			this.labelName.Text = "Tolles Spiel oder Booster Pack oder...was auch immer";
			// 
			// lblVersion
			// 
			this.lblVersion.AutoSize = true;
			this.lblVersion.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblVersion.Location = new System.Drawing.Point(25, 126);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(0, 11);
			this.lblVersion.TabIndex = 13;
			// 
			// labelPlayer
			// 
			this.labelPlayer.AutoSize = true;
			this.labelPlayer.Location = new System.Drawing.Point(24, 215);
			this.labelPlayer.Name = "labelPlayer";
			this.labelPlayer.Size = new System.Drawing.Size(0, 13);
			this.labelPlayer.TabIndex = 14;
			// 
			// labelServer
			// 
			this.labelServer.AutoSize = true;
			this.labelServer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelServer.Location = new System.Drawing.Point(65, 180);
			this.labelServer.Name = "labelServer";
			this.labelServer.Size = new System.Drawing.Size(46, 13);
			this.labelServer.TabIndex = 15;
			this.labelServer.TabStop = true;
			this.labelServer.Text = "IP:Port";
			this.labelServer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelServer_LinkClicked);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(344, 268);
			this.Controls.Add(this.labelServer);
			this.Controls.Add(this.labelPlayer);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.pictureGameLogo);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.pictureLogo);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "IxtaTowork";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureGameLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
