/*
 * Tests the start dialog, its URL history, the link dialog that builds a bf-net URL, and the links
 * of the configuration panel. Host.Answering and Host.Click drive the dialogs. Stop finds the
 * helper programs started from the panel through /proc and ends them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using IxtaTo.Common;
using Xunit;

namespace IxtaTo.Tests
{
	/// <summary>
	/// The start dialog (StartForm, URLStorage, LinkForm)
	/// </summary>
	public class StartFormTest
	{
		public StartFormTest()
		{
			Host.Prepare();
		}

		[Fact]
		public void StartDialogListsTheHistoryAndHandsOnlyABfNetUrlAsTypedToTheJoinDialog()
		{
			// Saved before the start so that the dialog's combo box lists exactly this one URL.
			URLStorage history = new URLStorage();
			history.AddURL("bf-net://bf2/127.0.0.1:16567@1/Earlier");
			URLStorage.Save(history, Functions.GetDataDirectory() + "History.bin");
			object[] listed = null;
			bool closing = false, keptOpen = false;

			List<string> seen = null;
			string log = Host.LogOf(() => seen = Host.Answering(() => Host.Start(), form => {
				if (!(form is StartForm))
					return;
				ComboBox combo = Host.Field<ComboBox>(form, "comboURL");
				listed = combo.Items.Cast<object>().ToArray();
				form.FormClosing += delegate { closing = true; };
				combo.Text = "http://127.0.0.1/";
				Host.Click(form, "btnOK");
				// A URL that is not bf-net must leave the form open: FormClosing never fired and
				// DialogResult is still None.
				keptOpen = !closing && form.DialogResult == DialogResult.None;
				// The spaces around the URL are trimmed before it reaches the join dialog, as the
				// logged line shows.
				combo.Text = " bf-net://bf2/127.0.0.1:16567@1/Some_Name ";
				Host.Click(form, "btnOK");
			}));

			Assert.Equal(new object[] { "bf-net://bf2/127.0.0.1:16567@1/Earlier" }, listed);
			Assert.True(keptOpen);
			Assert.Equal(new[] { "StartForm", "MainForm" }, seen);
			Assert.Contains("URL: bf-net://bf2/127.0.0.1:16567@1/Some_Name\n", log);

			// Cancel closes the start dialog without opening MainForm, so no URL is logged.
			log = Host.LogOf(() => seen = Host.Answering(() => Host.Start(), form => Host.Click(form, "btnCancel")));
			Assert.Equal(new[] { "StartForm" }, seen);
			Assert.DoesNotContain("URL: ", log);
		}

		[Fact]
		public void HistoryKeepsEachUrlOnceInTheBinaryAndTheTextFile()
		{
			URLStorage history = new URLStorage();
			history.AddURL("bf-net://bf2/127.0.0.1:16567");
			history.AddURL("bf-net://2142/127.0.0.1:17567");
			// Adding the same URL again keeps a single entry in its first place, in both files.
			history.AddURL("bf-net://bf2/127.0.0.1:16567");
			URLStorage.Save(history, Path.Combine(Host.Root, "History.bin"));
			URLStorage.SaveText(history, Path.Combine(Host.Root, "History.txt"));

			string[] expected = { "bf-net://bf2/127.0.0.1:16567", "bf-net://2142/127.0.0.1:17567" };
			Assert.Equal(expected, URLStorage.Load(Path.Combine(Host.Root, "History.bin")).GetURL());
			Assert.Equal(expected, File.ReadAllLines(Path.Combine(Host.Root, "History.txt")));
		}

		/// <summary>
		/// Made is set only by the deserialization constructor, so it shows whether reading the
		/// file built a Foreign.
		/// </summary>
		[Serializable]
		public class Foreign : ISerializable
		{
			public static bool Made;

			public Foreign()
			{
			}

			protected Foreign(SerializationInfo info, StreamingContext context)
			{
				Made = true;
			}

			public void GetObjectData(SerializationInfo info, StreamingContext context)
			{
			}
		}

		[Fact]
		public void HistoryRefusesToReadATypeThatIsNotItsOwn()
		{
			string file = Path.Combine(Host.Root, "Foreign.bin");
			using (FileStream stream = File.Create(file))
				new BinaryFormatter().Serialize(stream, new Foreign());
			Foreign.Made = false;

			// Load yields an empty history for a file that holds another type, and Foreign.Made
			// stays false, so that type was never built.
			Assert.Empty(URLStorage.Load(file).GetURL());
			Assert.False(Foreign.Made);
		}

		[Fact]
		public void LinkDialogListsTheModulesBesideTheExeAndBuildsTheBfNetUrl()
		{
			StartForm start = new StartForm();
			object[] modules = null;
			Host.Answering(() => Host.Click(start, "btnCreate"), form => {
				ComboBox combo = Host.Field<ComboBox>(form, "comboModul");
				modules = combo.Items.Cast<object>().OrderBy(module => module).ToArray();
				// No query port is typed, yet the built URL carries @29900; the space in the
				// server name becomes an underscore.
				combo.SelectedItem = "2142";
				Host.Field<TextBox>(form, "textIP").Text = "127.0.0.1";
				Host.Field<TextBox>(form, "textPort").Text = "17567";
				Host.Field<TextBox>(form, "textServer").Text = "Some Name";
				Host.Click(form, "btnOK");
			});

			// Sorted here because the test checks only which modules are listed, not the dialog's
			// order.
			Assert.Equal(new object[] { "2142", "bf2" }, modules);
			Assert.Equal("bf-net://2142/127.0.0.1:17567@29900/Some_Name", Host.Field<ComboBox>(start, "comboURL").Text);
		}

		[Fact]
		public void ConfigurationPanelOpensStartsTheThreeProgramsAndCloses()
		{
			bool opened = false, closed = false;
			Host.Answering(() => new StartForm().ShowDialog(), form => {
				Panel panel = Host.Field<Panel>(form, "panelConfig");
				// llConfig shows the panel; ll2, ll2142 and llcmd each start one helper program,
				// and llBack hides the panel again.
				Host.Click(form, "llConfig");
				opened = panel.Visible;
				Host.Click(form, "ll2");
				Host.Click(form, "ll2142");
				Host.Click(form, "llcmd");
				Host.Click(form, "llBack");
				closed = !panel.Visible;
			});

			Assert.True(opened);
			Assert.True(closed);
			foreach (string program in new[] { "bf2-Config.exe", "2142-Config.exe", "Cmd-Config.exe" })
				Assert.True(Stop(Functions.AppPath() + program), program + " wurde nicht gestartet");
		}

		/// <summary>Ends the program started from the given file; false when it does not run</summary>
		static bool Stop(string program)
		{
			// Tries 100 times with 50 ms pauses, about five seconds in all, for the program to
			// appear.
			for (int i = 0; i < 100; i++)
			{
				foreach (string process in Directory.GetDirectories("/proc"))
				{
					// Processes can end or be unreadable while they are scanned; such errors are
					// skipped.
					try
					{
						// cmdline holds the arguments separated by NUL characters; the program's
						// full path must match one of them exactly.
						if (File.ReadAllText(Path.Combine(process, "cmdline")).Split('\0').Contains(program))
						{
							Process.GetProcessById(int.Parse(Path.GetFileName(process))).Kill();
							return true;
						}
					}
					catch (Exception)
					{
					}
				}
				System.Threading.Thread.Sleep(50);
			}
			return false;
		}
	}
}
