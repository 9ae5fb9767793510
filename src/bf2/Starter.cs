/*
 * Launches Battlefield 2 so that it joins a given server, optionally with a mod. It finds the
 * install directory in the registry, checks that BF2.exe exists, and loads account credentials
 * from bf2.config. It then builds the command line, appends extra options from bf2.cmd-config,
 * logs it with the credentials masked, and starts the process. Each failure is rethrown as a plain
 * Exception carrying a user-facing message.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using IxtaTo.Log;
using IxtaTo.Common;
using System.Text;
using IxtaTo.Extension;
using System.Net;
using System.Drawing;
namespace IxtaTo.Extension
{
    public class Starter:GameExtension
    {
		public void Start(IPAddress address,uint port)
		{
			// An empty mod string means no +modPath argument is added.
			Start(address,port,"");
		}

		public void Start(IPAddress address,uint port,string mod)
        {
			string filename="";
			string installDir="";
            // open the registry and get the install dir
            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\Electronic Arts\\EA Games\\Battlefield 2");
                // If the key is missing, OpenSubKey returns null and GetValue then throws, which
                // the catch turns into the not-found message.
                filename = rk.GetValue("InstallDir").ToString() + Path.DirectorySeparatorChar + "BF2.exe";
                installDir = rk.GetValue("InstallDir").ToString();
                rk.Close();
            }
            catch
            {
                throw new Exception("Battlefield 2 wurde nicht gefunden");
            }

            // check that the file exists
            if (!File.Exists(filename))
            {
                throw new Exception("Battlefield 2 wurde nicht gefunden");
            }

            //	check the configuration file
            Configuration cfg = null;
            try
            {
                // Any exception from loading is replaced by the corrupted-file message, so the
                // original cause is lost.
                cfg = Configuration.Load(Functions.GetDataDirectory() + "bf2.config");
            }
            catch
            {
                throw new Exception("Die Datei bf2.config ist beschädigt");

            }
            // A name that is only whitespace counts as missing.
            if (cfg.AccountName == null || cfg.AccountName.Trim().Equals(""))
            {
                throw new Exception("bf2.config: AccountName nicht angegeben");
            }
            if (cfg.AccountPassword == null || cfg.AccountPassword.Trim().Equals(""))
            {
                throw new Exception("bf2.config: AccountPassword nicht angegeben");
            }

			string mods="";
			if(!mod.Equals(""))
			{
				// For example, mod "xpack" requires the folder InstallDir\mods\xpack and yields
				// "+modPath mods/xpack".
				if(!Directory.Exists(Path.Combine(Path.Combine(installDir,"mods"),mod)))
				{
					throw new Exception("Die Modifikation '"+mod+"' ist nicht installiert");
				}
				mods="+modPath mods/"+mod;
			}

            // and now start the game
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = filename;
                // The contents of bf2.cmd-config are appended verbatim, and a read failure here is
                // wrapped by the catch below.
                p.StartInfo.Arguments = "+playerName " + cfg.AccountName + " +playerPassword " + cfg.AccountPassword + " +joinServer " + address.ToString()
					+" +port "+port.ToString()+" "+mods+" "+File.ReadAllText(Functions.AppPath()+@"bf2.cmd-config",Encoding.Default);
                p.StartInfo.WorkingDirectory = new FileInfo(filename).DirectoryName;
                // Shell execution is needed for the "runas" verb, set below on Windows major
                // version 6 and later, to request elevation.
                p.StartInfo.UseShellExecute = true;
                Logging.Instance().Write(p.StartInfo.Arguments.Replace(cfg.AccountPassword, "XXX").Replace(cfg.AccountName, "XXX"));

                // run as administrator
                if (Environment.OSVersion.Version.Major >= 6)
                    p.StartInfo.Verb = "runas";
                p.Start();
            }
            catch (Exception ex)
            {
                throw new Exception("Beim Start von Battlefield 2 ist ein Fehler aufgetreten:\n" + ex.Message);

            }
        }

        public Image GameImage
        {
            get
            {
                // Each access loads a new Image from disk.
                return Image.FromFile(Functions.AppPath() + @"bf2.jpg");
            }
        }

        public string GameName
        {
            get
            {
                return "Battlefield 2";
            }
        }

      
    }
}
