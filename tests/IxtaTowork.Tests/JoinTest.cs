/*
 * Tests the MainForm join dialog against a GameServer on 127.0.0.1. Each URL has the form
 * module/ip:port@queryport/Name. Tests that need an answer put the GameServer's port after the @;
 * the others put 1 and start no server. Refusals are checked through Host.Answering, which returns
 * the message box text while the constructor throws.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IxtaTo.Common;
using IxtaTo.Stubs;
using Xunit;

namespace IxtaTo.Tests
{
	/// <summary>
	/// The join dialog (MainForm, QueryManager with Query.config, the module's Starter),
	/// with the game server stand-in answering the query
	/// </summary>
	public class JoinTest : IDisposable
	{
		/// <summary>
		/// Set only by Serve, so Dispose stops a server only in tests that started one.
		/// </summary>
		GameServer server;

		public JoinTest()
		{
			Host.Prepare();
		}

		public void Dispose()
		{
			if (this.server != null)
				this.server.Stop();
		}

		/// <summary>
		/// Port 0 lets the system choose a free port, which is returned for the URL. The background
		/// thread runs Run until Dispose closes the socket, and it does not keep the test process
		/// alive.
		/// </summary>
		int Serve(int players, int maxPlayers)
		{
			this.server = new GameServer(0, "Stand-in Server", players, maxPlayers);
			new Thread(this.server.Run) { IsBackground = true }.Start();
			return this.server.Port;
		}

		static string Text(Form form, string control)
		{
			return Host.Field<Control>(form, control).Text;
		}

		[Theory]
		[InlineData("bf2", "Battlefield 2")]
		[InlineData("2142", "Battlefield 2142")]
		public void JoinDialogShowsTheServerNameAndPlayersThatTheQueryAnswers(string module, string game)
		{
			MainForm form = new MainForm(module + "/127.0.0.1:16567@" + Serve(12, 64) + "/Url_Name");

			Assert.Equal("Stand-in Server", Text(form, "labelServer"));
			// The counts 12 and 64 passed to Serve come back through the query and are shown as
			// "12 / 64".
			Assert.Equal("12 / 64", Text(form, "labelPlayer"));
			Assert.Equal(game, Text(form, "labelName"));
			Assert.NotNull(Host.Field<PictureBox>(form, "pictureGameLogo").Image);
		}

		[Fact]
		public void JoinDialogWithoutAnAnswerNamesTheServerFromTheUrlElseByItsAddress()
		{
			// With no GameServer started, the label falls back to the URL's name with underscores
			// as spaces, and module bf2sf shows as Battlefield 2 with mod xpack.
			MainForm form = new MainForm("bf2sf/127.0.0.1:16567@1/Some_Name");
			Assert.Equal("Some Name", Text(form, "labelServer"));
			Assert.Equal("Battlefield 2 (Mod: xpack)", Text(form, "labelName"));

			Assert.Equal("127.0.0.1:16567", Text(new MainForm("bf2/127.0.0.1:16567@1"), "labelServer"));
		}

		[Fact]
		public void JoinDialogRefusesAFullServer()
		{
			// Serve(64, 64) fills every slot, so the dialog shows the message and its constructor
			// throws.
			string url = "bf2/127.0.0.1:16567@" + Serve(64, 64);
			Assert.Equal(new[] { "MessageBox: Der Server ist voll (64 / 64)" }, Host.Answering(() => Assert.Throws<Exception>(() => new MainForm(url))));
		}

		[Theory]
		[InlineData("bf2", "Der angegebene URL ist fehlerhaft:\nbf2")]
		[InlineData("bf2/127.0.0.1", "Der angegebene URL (Server Adresse) ist fehlerhaft:\nbf2/127.0.0.1")]
		[InlineData("bf2/server:16567", "Beim Analysieren der Serveradresse ist ein Fehler aufgetreten (IP/Port/QueryPort)")]
		[InlineData("bf1942/127.0.0.1:16567", "Das Modul bf1942.dll ist nicht verfügbar. Bitte aktualisieren Sie Ihre Version von IxtaTowork bzw. installieren Sie das fehlende Modul")]
		public void JoinDialogRefusesABadUrlAddressOrModuleWithAMessage(string url, string message)
		{
			Assert.Equal(new[] { "MessageBox: " + message }, Host.Answering(() => Assert.Throws<Exception>(() => new MainForm(url))));
		}

		[Fact]
		public void OkStartsTheGameWithTheStoredCredentialsAndKeepsTheUrlInTheHistory()
		{
			// Saved before the dialog is built; the expected command line below carries these two
			// values.
			Configuration credentials = new Configuration();
			credentials.AccountName = "Spieler";
			credentials.AccountPassword = "geheim";
			Configuration.Save(credentials, Functions.GetDataDirectory() + "bf2.config");
			MainForm form = new MainForm("bf2sf/127.0.0.1:16567@" + Serve(12, 64) + "/Some_Name");

			string log = Host.LogOf(() => Host.Click(form, "btnOK"));

			string installDir = Path.Combine(Host.Games, "Battlefield 2");
			Assert.Equal(new[] { installDir, "+playerName Spieler +playerPassword geheim +joinServer 127.0.0.1 +port 16567 +modPath mods/xpack" },
				Host.Recorded(Path.Combine(installDir, "BF2.exe")));
			// The log masks both credentials as XXX, so the password must not appear anywhere in
			// it.
			Assert.Contains("+playerName XXX +playerPassword XXX +joinServer", log);
			Assert.DoesNotContain("geheim", log);
			string url = "bf-net://bf2sf/127.0.0.1:16567@" + this.server.Port + "/Some_Name";
			Assert.Contains(url, URLStorage.Load(Functions.GetDataDirectory() + "History.bin").GetURL());
			Assert.Contains(url, File.ReadAllLines(Functions.GetDataDirectory() + "History.txt"));
		}

		[Fact]
		public void ServerNameLinkOpensTheServerInformationAddress()
		{
			MainForm form = new MainForm("bf2/127.0.0.1:16567@1");
			string log = Host.LogOf(() => Host.Click(form, "labelServer"));
			Assert.Contains("Zeige Informationen: http://www.gametracker.com/server_info/127.0.0.1:16567/?query=1\n", log);
		}
	}
}
