/*
 * Tests Program.Main, started through Host.Start with the command lines users give it. It covers
 * protocol registration, the conversion of other link schemes to bf-net URLs, and the first
 * start's manifest and log. Host.Answering records the windows and message boxes, and Host.LogOf
 * captures the log output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IxtaTo.Common;
using Microsoft.Win32;
using Xunit;

namespace IxtaTo.Tests
{
	/// <summary>
	/// The program's start (Program, FileExtension, Vista.Manifest, Logging)
	/// </summary>
	public class ProgramTest
	{
		static readonly string[] Protocols = { "bf-net", "bf2", "qbfstart", "bf2p" };

		/// <summary>
		/// Calling Host.Prepare runs Host's static constructor first, which points the registry and
		/// the config folder at the tests' own directory.
		/// </summary>
		public ProgramTest()
		{
			Host.Prepare();
		}

		[Fact]
		public void InstallRegistersTheFourUrlProtocolsAndUninstallRemovesThem()
		{
			string exe = typeof(StartForm).Assembly.Location;
			Assert.Equal(new[] { "MessageBox: Das Protokoll wurde erfolgreich installiert" }, Host.Answering(() => Host.Start("/install")));
			foreach (string protocol in Protocols)
			{
				// Each protocol key needs an empty "URL Protocol" value, and its open command
				// passes the clicked link as the quoted second argument.
				Assert.Equal("", Registry.ClassesRoot.OpenSubKey(protocol).GetValue("URL Protocol"));
				Assert.Equal("\"" + exe + "\" \"%1\"", Registry.ClassesRoot.OpenSubKey(protocol + @"\shell\open\command").GetValue(null));
			}
			Assert.Equal(Functions.AppPath() + "bf2-Config.exe,0", Registry.ClassesRoot.OpenSubKey(@"bf2\DefaultIcon").GetValue(null));

			Assert.Equal(new[] { "MessageBox: Das Protokoll wurde erfolgreich deinstalliert" }, Host.Answering(() => Host.Start("/uninstall")));
			foreach (string protocol in Protocols)
				Assert.Null(Registry.ClassesRoot.OpenSubKey(protocol));
		}

		[Theory]
		[InlineData("bf2://127.0.0.1:16567/", "bf-net://bf2/127.0.0.1:16567")]
		[InlineData("qbfstart://127.0.0.1:16567;3600", "bf-net://bf2/127.0.0.1:16567")]
		[InlineData("qbfstart://127.0.0.1:16567:1;3600", "bf-net://bf2/127.0.0.1:16567@1")]
		[InlineData("bf2p://bf2@127.0.0.1:16567/1", "bf-net://bf2/127.0.0.1:16567@1")]
		[InlineData("bf2p://xpack@127.0.0.1:16567/1", "bf-net://bf2:xpack/127.0.0.1:16567@1")]
		public void OtherLinksBecomeBfNetUrlsForTheJoinDialog(string link, string url)
		{
			List<string> seen = null;
			string log = Host.LogOf(() => seen = Host.Answering(() => Host.Start(link)));
			Assert.Contains("URL: " + url + "\n", log);
			Assert.Equal(new[] { "MainForm" }, seen);
		}

		[Fact]
		public void BrokenBf2pLinkIsRefused()
		{
			List<string> seen = null;
			// A bf2p link without the "@" is refused: the log says so, no bf-net URL is logged and
			// no window opens.
			string log = Host.LogOf(() => seen = Host.Answering(() => Host.Start("bf2p://127.0.0.1:16567")));
			Assert.Contains("URL beschädigt", log);
			Assert.DoesNotContain("URL: bf-net", log);
			Assert.Empty(seen);
		}

		[Fact]
		public void QbfstartLinkWithoutPortGetsTheJoinDialogsAddressMessage()
		{
			Assert.Equal(new[] { "MessageBox: Der angegebene URL (Server Adresse) ist fehlerhaft:\nbf2/127.0.0.1" }, Host.Answering(() => Host.Start("qbfstart://127.0.0.1;3600")));
		}

		[Fact]
		public void FirstStartWritesTheManifestAndAsksForARestartAndEveryStepIsLogged()
		{
			string manifest = typeof(StartForm).Assembly.Location + ".manifest";
			// Deleting the manifest that Host's static constructor wrote makes this a first start
			// again.
			File.Delete(manifest);
			List<string> seen = null;
			string log = Host.LogOf(() => seen = Host.Answering(() => Host.Start()));

			Assert.Equal(Environment.OSVersion.Version.Major >= 6, File.Exists(manifest));
			if (File.Exists(manifest))
			{
				Assert.Contains("requireAdministrator", File.ReadAllText(manifest));
				Assert.Equal("MessageBox: Diese Anwendung wurde automatisch für die Benutzung unter Windows Vista angepasst.\nBitte starten Sie das Programm nun erneut.", seen[0]);
			}
			Assert.True(File.Exists(Functions.AppPath() + "IxtaTowork.log.txt"));
			foreach (string step in new[] { "Gestartet", "Protokolle registrieren", "StartForm anzeigen", "Ende!" })
				Assert.Contains(" " + step + "\n", log);
		}
	}
}
