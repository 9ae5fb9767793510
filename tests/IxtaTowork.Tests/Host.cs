using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IxtaTo.Common;
using IxtaTo.Log;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxtaTo.Tests
{
	/// <summary>
	/// What the tests share: a registry and a data folder of their own, the stand-in games installed there,
	/// the log read back, and the program's windows and message boxes answered as a user would.
	/// </summary>
	static class Host
	{
		/// <summary>
		/// The process id keeps concurrent test runs from sharing a registry or a data folder.
		/// </summary>
		public static readonly string Root = Path.Combine(Path.GetTempPath(), "IxtaTowork.Tests." + Process.GetCurrentProcess().Id);
		public static readonly string Games = Path.Combine(Root, "games");
		public static readonly string Stubs = Path.GetFullPath(Path.Combine(Functions.AppPath(), "..", "stubs"));

		static Host()
		{
			// These must be set before anything touches the registry or the data directory, so
			// they are set in the static constructor.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
			Directory.CreateDirectory(Games);
			// Waits for the games to be installed before any test runs.
			Process.Start(new ProcessStartInfo(Path.Combine(Stubs, "install-games"), "\"" + Games + "\"") { UseShellExecute = false }).WaitForExit();
			// the first start's manifest has a test of its own
			File.WriteAllText(typeof(StartForm).Assembly.Location + ".manifest", "");
		}

		/// <summary>
		/// Empty on purpose. Calling it forces the static constructor to run first.
		/// </summary>
		public static void Prepare()
		{
		}

		/// <summary>What the program has written to IxtaTowork.log.txt so far</summary>
		public static string Log()
		{
			// The log is opened with FileShare.None, so it is read back through the program's own
			// writer. The position is restored so later lines still append.
			StreamWriter writer = Field<StreamWriter>(Logging.Instance(), "writer");
			writer.Flush();
			long end = writer.BaseStream.Position;
			writer.BaseStream.Position = 0;
			string text = new StreamReader(writer.BaseStream).ReadToEnd();
			writer.BaseStream.Position = end;
			return text;
		}

		/// <summary>What the program writes to its log while the action runs</summary>
		public static string LogOf(Action action)
		{
			// The log only grows, so the text past the earlier length is what the action wrote.
			int before = Log().Length;
			action();
			return Log().Substring(before);
		}

		/// <summary>Starts the program as its users do: IxtaTowork.exe [argument]</summary>
		public static void Start(params string[] commandLine)
		{
			typeof(StartForm).Assembly.GetType("IxtaTo.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { commandLine });
		}

		/// <summary>The folder and the arguments that the stand-in game was last started with</summary>
		public static string[] Recorded(string game)
		{
			string record = game + ".record";
			// Waits up to 100 × 50 ms = 5 s for the record, then 100 ms more for the writer to
			// finish. Deleting it makes the next call wait for a fresh one.
			for (int i = 0; i < 100 && !File.Exists(record); i++)
				System.Threading.Thread.Sleep(50);
			System.Threading.Thread.Sleep(100);
			string[] lines = File.ReadAllLines(record);
			File.Delete(record);
			string[] arguments = new string[lines.Length - 1];
			for (int i = 1; i < lines.Length; i++)
				arguments[i - 1] = lines[i].Substring("arg: ".Length);
			return new string[] { lines[0].Substring("cwd: ".Length), string.Join(" ", arguments) };
		}

		public static T Field<T>(object owner, string name)
		{
			// Looks only at non-public fields declared on the owner's runtime type, static or
			// instance. Private fields of base classes are not found.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(owner);
		}

		/// <summary>Clicks a button or link of a form the way the user's click reaches it</summary>
		public static void Click(Form form, string control)
		{
			// Invokes the protected OnClick or OnLinkClicked so handlers run without real input.
			// For a LinkLabel its first link is used.
			object target = Field<Control>(form, control);
			if (target is LinkLabel)
				target.GetType().GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { new LinkLabelLinkClickedEventArgs(((LinkLabel)target).Links[0]) });
			else
				target.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Runs the action; each window that it opens meanwhile (form or message box) is handed to the answer
		/// once, and closed then. Returns what was shown: the form's name, or "MessageBox: " and the message.
		/// </summary>
		public static List<string> Answering(Action action, Action<Form> answer = null)
		{
			List<string> seen = new List<string>();
			List<Form> handled = new List<Form>();
			// A Forms Timer ticks only while a message loop runs, that is, while the action shows
			// a dialog or message box.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate {
				// Copied first because closing a form changes OpenForms during the loop.
				Form[] open = new Form[Application.OpenForms.Count];
				((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
				foreach (Form form in open)
				{
					if (handled.Contains(form) || !form.Visible)
						continue;
					handled.Add(form);
					// A form with a private msgbox_text field is treated as a message box. Message
					// boxes are recorded and closed, never answered.
					FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					seen.Add(message == null ? form.Name : "MessageBox: " + message.GetValue(form));
					if (answer != null && message == null)
						answer(form);
					// The answer may close the form or set a DialogResult itself. Otherwise the
					// form is closed here.
					if (!form.IsDisposed && form.DialogResult == DialogResult.None)
						form.Close();
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			return seen;
		}
	}
}
