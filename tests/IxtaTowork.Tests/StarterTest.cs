/*
 * Tests that each game module's Starter, loaded from its DLL by type name, turns stored account
 * settings, extra parameters and a server address into the recorded call of the game executable,
 * or refuses with a German message naming what is missing. Each test writes settings through
 * Configuration.Save or the configuration forms, then calls Start and checks either Host.Recorded
 * or the exception text.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using IxtaTo.Common;
using IxtaTo.Config;
using IxtaTo.Extension;
using Xunit;

namespace IxtaTo.Tests
{
	/// <summary>
	/// The game modules' Starters with the stand-in games installed, and the configuration programs
	/// that store what they read
	/// </summary>
	public class StarterTest
	{
		public StarterTest()
		{
			// xUnit builds a new instance for every test, so Host.Prepare runs before each one.
			Host.Prepare();
		}

		/// <summary>The module as the join dialog loads it</summary>
		static GameExtension Module(string module)
		{
			return (GameExtension)Assembly.LoadFile(Functions.AppPath() + module + ".dll").CreateInstance("IxtaTo.Extension.Starter");
		}

		static void Store(string game, string name, string password, string soldier)
		{
			Configuration credentials = new Configuration();
			credentials.AccountName = name;
			credentials.AccountPassword = password;
			credentials.SoldierName = soldier;
			// The Starter reads this file from the data directory; null and blank values are
			// written exactly as given.
			Configuration.Save(credentials, Functions.GetDataDirectory() + game + ".config");
		}

		[Fact]
		public void WhatTheConfigurationProgramsSaveIsWhatTheStarterHandsToTheGame()
		{
			// CmdConfigForm overwrites this file, so its text is kept and written back in the
			// finally block.
			string commands = File.ReadAllText(Functions.AppPath() + "2142.cmd-config");
			try
			{
				ConfigForm credentials = new ConfigForm("2142");
				Host.Field<System.Windows.Forms.TextBox>(credentials, "textName").Text = "Spieler";
				Host.Field<System.Windows.Forms.TextBox>(credentials, "textPassword").Text = "geheim";
				Host.Field<System.Windows.Forms.TextBox>(credentials, "textSoldier").Text = "Soldat";
				Host.Click(credentials, "btnOK");
				CmdConfigForm parameters = new CmdConfigForm();
				Host.Field<System.Windows.Forms.TextBox>(parameters, "text2142").Text = "+fullscreen 0";
				Host.Click(parameters, "btnOK");

				Assert.Equal("Spieler", Host.Field<System.Windows.Forms.TextBox>(new ConfigForm("2142"), "textName").Text);
				Module("2142").Start(IPAddress.Loopback, 17567, "northernstrike");
				string installDir = Path.Combine(Host.Games, "Battlefield 2142");
				// Expected order: credentials, then server address and port, then modPath built
				// from the mod name, then the parameters typed into CmdConfigForm.
				Assert.Equal(new[] { installDir, "+eaAccountName Spieler +eaAccountPassword geheim +soldierName Soldat +joinServer 127.0.0.1 +port 17567 +modPath mods/northernstrike +fullscreen 0" },
					Host.Recorded(Path.Combine(installDir, "BF2142.exe")));
			}
			finally
			{
				File.WriteAllText(Functions.AppPath() + "2142.cmd-config", commands);
			}
		}

		static string Refusal(string module, string mod)
		{
			return Assert.Throws<Exception>(() => Module(module).Start(IPAddress.Loopback, 16567, mod)).Message;
		}

		[Fact]
		public void StarterRefusesWithAMessage()
		{
			Store("bf2", "Spieler", "geheim", null);
			Store("2142", "Spieler", "geheim", "");
			// A null soldier name does not stop bf2 here, so the unknown mod is what gets
			// reported.
			Assert.Equal("Die Modifikation 'nope' ist nicht installiert", Refusal("bf2", "nope"));
			Assert.Equal("2142.config: SoldierName nicht angegeben", Refusal("2142", ""));

			// A password of one space counts as not given.
			Store("bf2", "Spieler", " ", null);
			Assert.Equal("bf2.config: AccountPassword nicht angegeben", Refusal("bf2", ""));
			// A file that is not XML is reported as a missing AccountName.
			File.WriteAllText(Functions.GetDataDirectory() + "bf2.config", "kein XML");
			Assert.Equal("bf2.config: AccountName nicht angegeben", Refusal("bf2", ""));

			string game = Path.Combine(Path.Combine(Host.Games, "Battlefield 2"), "BF2.exe");
			// BF2.exe is moved back in the finally block so that later tests still find the game.
			File.Move(game, game + ".away");
			try
			{
				Assert.Equal("Battlefield 2 wurde nicht gefunden", Refusal("bf2", ""));
			}
			finally
			{
				File.Move(game + ".away", game);
			}
		}
	}
}
