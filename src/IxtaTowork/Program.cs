using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using IxtaTo.Common;
using IxtaTo.Log;

namespace IxtaTo
{
	static class Program
	{
		[STAThread]
		static void Main(string[] commandLine)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Vista.Manifest.Create();

			Logging.Instance().Write("Gestartet");

			// The first handler passes this executable for both path arguments, while the other
			// three pass bf2-Config.exe as the third argument.
			FileExtension fileextension = new FileExtension("IxtaTowork URL Protocol", Assembly.GetExecutingAssembly().Location, Assembly.GetExecutingAssembly().Location, "bf-net", "IxtaTowork Protocol", true);
			FileExtension fileextensionBF2 = new FileExtension("IxtaTowork BF2 URL Protocol", Assembly.GetExecutingAssembly().Location, Functions.AppPath() + "bf2-Config.exe", "bf2", "IxtaTowork Protocol", true);
			FileExtension fileextensionQBFSTART = new FileExtension("IxtaTowork QBFSTART URL Protocol", Assembly.GetExecutingAssembly().Location, Functions.AppPath() + "bf2-Config.exe", "qbfstart", "IxtaTowork Protocol", true);
			FileExtension fileextensionBF2P = new FileExtension("IxtaTowork BF2P URL Protocol", Assembly.GetExecutingAssembly().Location, Functions.AppPath() + "bf2-Config.exe", "bf2p", "IxtaTowork Protocol", true);

			try
			{
				Logging.Instance().Write("Property setzen");
				DirectoryInfo dir = new DirectoryInfo(Functions.AppPath());
				// OR-ing keeps the directory's existing attributes and only adds System; any
				// failure here is logged and startup continues.
				dir.Attributes=dir.Attributes | FileAttributes.System;
			}
			catch (Exception ex)
			{
				Logging.Instance().Write("Fehler", ex);
			}

			// If StartForm is cancelled, commandLine stays empty and control ends in the else
			// branch that logs the parameter error.
			if (commandLine.Length == 0)
			{
				try
				{
					Logging.Instance().Write("Protokolle registrieren");
					fileextension.Register();
					fileextensionBF2.Register();
					fileextensionQBFSTART.Register();
					fileextensionBF2P.Register();
				}
				catch (Exception ex)
				{
					Logging.Instance().Write("Fehler", ex);
					MessageBox.Show("Fehler beim Installieren des Protokolls:\n" + ex.Message, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				try
				{
					Logging.Instance().Write("StartForm anzeigen");
					StartForm form = new StartForm();
					if (form.ShowDialog() == DialogResult.OK)
					{
						// Replaces the empty array so that the form's URL goes through the same
						// argv[0] processing as a real argument.
						commandLine = new string[] { form.URL };
					}
				}
				catch (Exception ex)
				{   // Überhaupt nicht abgefangene Fehler
					Logging.Instance().Write("Fehler", ex);
					MessageBox.Show("Nicht behandelter Fehler (das dürfte eigentlich nicht vorkommen, tut es aber scheinbar):\n" + ex.Message + "\n\n" + ex.StackTrace, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			if (commandLine.Length >= 1)
			{
				commandLine[0] = commandLine[0].Trim();
				while (commandLine[0].EndsWith("/"))
				{
					commandLine[0] = commandLine[0].Substring(0, commandLine[0].Length - 1);
				}

				// All matches compare upper-cased text, so they ignore case; install and uninstall
				// do not return early, but their text matches none of the later prefixes.
				if (commandLine[0].ToUpper().Trim().Equals("/UNINSTALL"))
				{
					try
					{
						Logging.Instance().Write("Protokolle deinstallieren");
						fileextension.Unregister();
						fileextensionBF2.Unregister();
						fileextensionQBFSTART.Unregister();
						fileextensionBF2P.Unregister();
						MessageBox.Show("Das Protokoll wurde erfolgreich deinstalliert", "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (Exception ex)
					{
						Logging.Instance().Write("Fehler", ex);
						MessageBox.Show("Fehler beim Deinstallieren des Protokolls:\n" + ex.Message, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				if (commandLine[0].ToUpper().Trim().Equals("/INSTALL"))
				{
					try
					{
						Logging.Instance().Write("Protokolle registrieren");
						fileextension.Register();
						fileextensionBF2.Register();
						fileextensionQBFSTART.Register();
						fileextensionBF2P.Register();
						MessageBox.Show("Das Protokoll wurde erfolgreich installiert", "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch (Exception ex)
					{
						Logging.Instance().Write("Fehler", ex);
						MessageBox.Show("Fehler beim Installieren des Protokolls:\n" + ex.Message, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				if (commandLine[0].ToUpper().Trim().StartsWith("BF2://"))
				{   // BF2:// verarbeiten
					Logging.Instance().Write("BF2 URL: " + commandLine[0]);
					// bf2://ip:port
					string ip = commandLine[0].Substring(6);
					commandLine[0] = "bf-net://bf2/" + ip;
				}

				if (commandLine[0].ToUpper().Trim().StartsWith("QBFSTART://"))
				{   // QBFSTART:// verarbeiten
					Logging.Instance().Write("QBFSTART URL: " + commandLine[0]);
					// qbfstart://ip:port;TIMETOPLAY
					string ip = commandLine[0].Substring(11);
					if (ip.Contains(";"))
					{
						ip = ip.Substring(0, ip.IndexOf(";"));
					}
					String[] ipg = ip.Split(':');
					if (ipg.Length < 3)
					{
						commandLine[0] = "bf-net://bf2/" + ip;
					}
					else
					{
						commandLine[0] = "bf-net://bf2/" + ipg[0] + ":" + ipg[1] + "@" + ipg[2];
					}
				}

				if (commandLine[0].ToUpper().Trim().StartsWith("BF2P://"))
				{   // BF2P verarbeiten
					Logging.Instance().Write("BF2P URL: " + commandLine[0]);
					string tmp = commandLine[0].Substring(7);
					String[] temp = tmp.Split('/');
					if (temp.Length != 2)
					{
						Logging.Instance().Write("URL beschädigt");
						commandLine[0] = "";
					}
					else
					{
						String[] ip2 = temp[0].Split(':');
						if (ip2.Length != 2)
						{
							Logging.Instance().Write("URL beschädigt (2)");
							commandLine[0] = "";
						}
						else
						{
							String[] modHost = ip2[0].Split('@');
							if (modHost.Length != 2)
							{
								Logging.Instance().Write("URL beschädigt (3)");
								commandLine[0] = "";
							}
							else
							{
								if (modHost[0].ToUpper().Equals("BF2"))
								{
									commandLine[0] = "bf-net://bf2/" + modHost[1] + ":" + ip2[1] + "@" + temp[1];
								}
								else
								{
									commandLine[0] = "bf-net://bf2:" + modHost[0] + "/" + modHost[1] + ":" + ip2[1] + "@" + temp[1];
								}
							}
						}
					}
				}

				// Handlers are registered again before every launch; if registration fails, an
				// error is shown but the launch still proceeds.
				if (commandLine[0].ToUpper().Trim().StartsWith("BF-NET://"))
				{
					try
					{
						Logging.Instance().Write("Protokolle registrieren");
						fileextension.Register();
						fileextensionBF2.Register();
						fileextensionQBFSTART.Register();
						fileextensionBF2P.Register();
					}
					catch (Exception ex)
					{
						Logging.Instance().Write("Fehler", ex);
						MessageBox.Show("Fehler beim Installieren des Protokolls:\n" + ex.Message, "IxtaTowork", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

					Logging.Instance().Write("URL: " + commandLine[0]);
					string url = commandLine[0].Substring(9);
					try
					{
						// Application.Run blocks until MainForm closes; any exception escaping it
						// is logged as ABORT.
						Application.Run(new MainForm(url));
					}
					catch (Exception ex)
					{
						Logging.Instance().Write("ABORT", ex);
					}
				}
			}
			else
			{
				// Reached only when no argument exists after the StartForm step.
				Logging.Instance().Write("Fehler: Befehlszeilenparameter falsch");
			}

			Logging.Instance().Write("Ende!");
		}
    }
}
