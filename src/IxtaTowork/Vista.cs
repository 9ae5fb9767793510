/*
 * On Windows with a major version of 6 or higher, writes a manifest requesting administrator
 * rights next to the executable, tells the user to restart and calls Application.Exit.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace Vista
{
	static class Manifest
	{
		public static void Create()
		{
			string Manifest = System.Reflection.Assembly.GetExecutingAssembly().Location + ".manifest";

			// An existing manifest means it was already written on an earlier start, so nothing
			// else happens.
			if (File.Exists(Manifest))
				return;

			// Major version 6 or higher covers Vista and every later Windows version; older
			// systems get no manifest.
			if (Environment.OSVersion.Version.Major >= 6)
			{
				StringBuilder XML = new StringBuilder();
				XML.AppendLine("<?xml version='1.0' encoding='UTF-8' standalone='yes'?>");
				XML.AppendLine("<assembly xmlns='urn:schemas-microsoft-com:asm.v1' manifestVersion='1.0'>");
				XML.AppendLine("  <trustInfo xmlns=\"urn:schemas-microsoft-com:asm.v2\">");
				XML.AppendLine("    <security>");
				XML.AppendLine("      <requestedPrivileges>");
				XML.AppendLine("        <requestedExecutionLevel level=\"requireAdministrator\" uiAccess=\"false\"/>");
				XML.AppendLine("      </requestedPrivileges>");
				XML.AppendLine("    </security>");
				XML.AppendLine("  </trustInfo>");
				XML.AppendLine("</assembly>");

				File.WriteAllText(Manifest, XML.ToString(), Encoding.UTF8);

				MessageBox.Show("Diese Anwendung wurde automatisch für die Benutzung unter Windows Vista angepasst.\nBitte starten Sie das Programm nun erneut.", "Windows Vista Anpassung", MessageBoxButtons.OK, MessageBoxIcon.Information);

				Application.Exit();
			}
		}
	}
}
