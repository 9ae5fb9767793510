using System;
using System.IO;
using System.Net;
using System.Text;
using System.Drawing;
using System.Diagnostics;

using IxtaTo.Extension;
using IxtaTo.Common;
using IxtaTo.Log;

using Microsoft.Win32;

namespace IxtaTo.Extension
{
	/// <summary>
	/// Battlefield 2142 start extension.
	/// </summary>
	public class Starter : GameExtension
	{
		/// <summary>
		/// Start the game without a modification.
		/// </summary>
		/// <param name="address">The host's address to connect to</param>
		/// <param name="port">The port to connect to</param>
		public void Start(IPAddress address, uint port)
		{
			// An empty mod string means no +modPath argument is added to the command line.
			Start(address, port, "");
		}

		/// <summary>
		/// Start the game with a modification.
		/// </summary>
		/// <param name="address">The host's address to connect to</param>
		/// <param name="port">The port to connect to</param> 
		/// <param name="mod">The modification to start the game with</param>
		public void Start(IPAddress address, uint port, string mod)
		{
			// get game path
			string battlefieldExecutablePath = "",
			battlefieldPath;
			
			try
			{
				// OpenSubKey returns null when the key is absent. The resulting
				// NullReferenceException is caught below and reported as "not found".
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(@"Software\Electronic Arts\EA Games\Battlefield 2142");
				
				battlefieldExecutablePath = registryKey.GetValue("InstallDir") + Path.DirectorySeparatorChar.ToString() + "BF2142.exe";
				// InstallDir is also kept on its own, because mods are looked up under it.
				battlefieldPath = registryKey.GetValue("InstallDir").ToString();
				registryKey.Close();
			}
			catch
			{
				// Any failure while reading the registry, including a missing key or value, ends
				// up as this one message.
				throw new Exception("Battlefield 2142 wurde nicht gefunden");
			}

			// test if bf2142 is installed
			if (!File.Exists(battlefieldExecutablePath))
				throw new Exception("Battlefield 2142 wurde nicht gefunden");

			// load config file
			Configuration configuration = null;
			try
			{
				// The config lives in the per-user data directory, not next to the executable.
				configuration = Configuration.Load(Functions.GetDataDirectory() + "2142.config");
			}
			catch
			{
				throw new Exception("Die Datei 2142.config ist beschädigt");
			}

			// do tests
			if(configuration.AccountName == null || configuration.AccountName.Trim().Equals(""))
				throw new Exception("2142.config: AccountName nicht angegeben");
			// Values made only of whitespace count as missing, the same as null.
			if(configuration.AccountPassword == null || configuration.AccountPassword.Trim().Equals(""))
				throw new Exception("2142.config: AccountPassword nicht angegeben");
			if(configuration.SoldierName == null || configuration.SoldierName.Trim().Equals(""))
				throw new Exception("2142.config: SoldierName nicht angegeben");
			
			// test mod
			string modArgument = "";
			if (!mod.Equals(""))
			{
				// The mod must exist as a subfolder of <InstallDir>\mods. For example, mod "xpack"
				// needs <InstallDir>\mods\xpack.
				if(!Directory.Exists(Path.Combine(Path.Combine(battlefieldPath, "mods"), mod)))
					throw new Exception("Die Modifikation '" + mod + "' ist nicht installiert");
				// The game argument uses a forward slash, unlike the directory check above.
				modArgument = @"+modPath mods/" + mod;
			}
			
			// start game
			try
			{
				Process process = new Process();
				process.StartInfo.FileName = battlefieldExecutablePath;
				process.StartInfo.Arguments = @"+eaAccountName " + configuration.AccountName + @" +eaAccountPassword " + configuration.AccountPassword + @" +soldierName " + configuration.SoldierName + @" +joinServer " + address.ToString() + @" +port " + port + @" " + modArgument + @" " + File.ReadAllText(Functions.AppPath() + "2142.cmd-config", Encoding.Default);
				process.StartInfo.WorkingDirectory = new FileInfo(battlefieldExecutablePath).DirectoryName;
				// UseShellExecute must be true for the "runas" verb below to request elevation.
				process.StartInfo.UseShellExecute = true;
				
				// log with the credentials hidden
				Logging.Instance().Write(process.StartInfo.Arguments.Replace(configuration.AccountPassword, "XXX").Replace(configuration.AccountName, "XXX"));
				
				// under vista administrator privileges are needed
				if (Environment.OSVersion.Version.Major >= 6)
					process.StartInfo.Verb = "runas";
				
				// Failures from Start, such as declining elevation, are rewrapped below with the
				// message only.
				process.Start();
			}
			catch(Exception exception)
			{
				throw new Exception("Beim Start von Battlefield 2142 ist ein Fehler aufgetreten:\n" + exception.Message);
			}
		}

		/// <summary>
		/// Gets the game's image.
		/// </summary>
		public Image GameImage 
		{
			get
			{
				// Each get loads a new Image, and Image.FromFile keeps the file locked while that
				// image exists.
				return Image.FromFile(Functions.AppPath() + "2142.jpg");
			}
		}

		/// <summary>
		/// Gets the game's name.
		/// </summary>
		public string GameName
		{
			get
			{
				return "Battlefield 2142";
			}
		}
	}
}
