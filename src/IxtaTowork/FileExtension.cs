using System;
using System.Security.Permissions;
using Microsoft.Win32;

namespace IxtaTo {
	/// <summary>
	/// Die Klasse FileExtension ermöglicht es, neue Dateierweiterungen
	/// in einem System zu integrieren, das unter Windows ausgeführt wird.
	/// </summary>
	public class FileExtension {
		// Privates Datenfeld, das angibt, ob es sich um eine URL handelt
		private bool isURL;

		// Privates Datenfeld. Hier kann eine Beschreibung des Dateityps
		// abgelegt werden. Diese Beschreibung kann z.B. im
		// Explorer-Fenster eingesehen werden.
		private string strDescription = "";

		// Privates Datenfeld. Hier kann der Pfad abgelegt werden, der die
		// *.exe-Datei angibt. Mit dieser können die mit
		// der neuen Dateierweiterung angelegeten Dateien gestartet
		// werden.
		private string strPath = "";

		// Privates Datenfeld. Hier kann der Pfad inklusive Dateiname angegeben
		// werden, der auf die Datei mit dem Icon für die Erweiterung zeigt.
		private string strIcon = "";

		// Privates Datenfeld, das angibt, welche Erweiterung
		// mit StartProgramm verknüpft werden soll.
		private string strExtension = "";

		// Der Name, unter dem der Dateityp registriert werden soll.
		private string strInternalName = "";

		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse FileExtension. 
		/// </summary>
		public FileExtension() {}

		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse FileExtension mit den angegebenen Werten.
		/// </summary>
		/// <param name="description">Die im Explorer-Fenster angezeigte Beschreibung des neuen Dateityps.</param>
		public FileExtension(string description) {
			strDescription = description;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse FileExtension mit den angegebenen Werten.
		/// </summary>
		/// <param name="description">Die im Explorer-Fenster angezeigte Beschreibung des neuen Dateityps.</param>
		/// <param name="path">Der Name der Anwendung, die die Datei öffnen soll.</param>
		public FileExtension(string description, string path) : this(description) {
			strPath = path;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse FileExtension mit den angegebenen Werten.
		/// </summary>
		/// <param name="description">Die im Explorer-Fenster angezeigte Beschreibung des neuen Dateityps.</param>
		/// <param name="path">Der Name der Anwendung, die die Dateien mit dem neuen Dateityp öffnen kann.</param>
		/// <param name="icon">Der Name einer Datei, die das Icon für den Dateityp enthält</param>
		public FileExtension(string description, string path, string icon) : this(description, path) {
			strIcon = icon;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse FileExtension mit den angegebenen Werten.
		/// </summary>
		/// <param name="description">Die im Explorer-Fenster angezeigte Beschreibung des neuen Dateityps.</param>
		/// <param name="path">Der Name der Anwendung, die die Dateien mit dem neuen Dateityp öffnen kann.</param>
		/// <param name="icon">Der Name einer Datei, die das Icon für den Dateityp enthält</param>
		/// <param name="extension">Die Dateierweiterung, unter der der neue Dateityp registriert werden soll.</param>
		public FileExtension(string description, string path, string icon, string extension) : this(description, path, icon) {
			strExtension = extension;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse FileExtension mit den angegebenen Werten.
		/// </summary>
		/// <param name="description">Die im Explorer-Fenster angezeigte Beschreibung des neuen Dateityps.</param>
		/// <param name="path">Der Name der Anwendung, die die Dateien mit dem neuen Dateityp öffnen kann.</param>
		/// <param name="icon">Der Name einer Datei, die das Icon für den Dateityp enthält</param>
		/// <param name="extension">Die Dateierweiterung, unter der der neue Dateityp registriert werden soll.</param>
		/// <param name="internalName">Der Name, unter dem der Dateityp registriert werden soll.</param>
		public FileExtension(string description, string path, string icon, string extension, string internalName) : this(description, path, icon, extension) {
			strInternalName = internalName;
		}

		/// <summary>
		/// Initialisiert eine neue Instanz der Klasse FileExtension mit den angegebenen Werten.
		/// </summary>
		/// <param name="description">Die im Explorer-Fenster angezeigte Beschreibung des neuen Dateityps.</param>
		/// <param name="path">Der Name der Anwendung, die die Dateien mit dem neuen Dateityp öffnen kann.</param>
		/// <param name="icon">Der Name einer Datei, die das Icon für den Dateityp enthält</param>
		/// <param name="extension">Die Dateierweiterung, unter der der neue Dateityp registriert werden soll.</param>
		/// <param name="internalName">Der Name, unter dem der Dateityp registriert werden soll.</param>
		/// <param name="isURL">Verweist die Erweiterung auf eine URL</param>
		public FileExtension(string description, string path, string icon, string extension, string internalName, bool isURL) : this(description, path, icon, extension, internalName) {
			this.isURL = isURL;
		}

		/// <summary>
		/// Ruft die im Explorer-Fenster angezeigte Beschreibung des neuen Dateityps ab.
		/// Legt diese Beschreibung fest.
		/// </summary>
		public string Description {
			get { return strDescription; }
			set { strDescription = value; }
		}

		/// <summary>
		/// Ruft den Pfad der Anwendung ab, die die Dateien des Dateityps öffnet, oder legt diesen fest.
		/// </summary>
		public string Path {
			get { return strPath; }
			set { strPath = value; }
		}

		/// <summary>
		/// Ruft den Name der Datei ab, die das Icon für das Dateityp enthält oder legt diesen Wert fest.
		/// </summary>
		public string Icon {
			get { return strIcon; }
			set { strIcon = value; }
		}

		/// <summary>
		/// Ruft die Erweiterung ab, unter der der neue Dateityp registriert ist, oder legt diesen Wert fest.
		/// </summary>
		public string Extension {
			get { return strExtension; }
			set {
				// The leading dot is rejected because Register and Unregister prepend it, e.g.
				// "bfn" becomes ".bfn". The constructors assign the field directly, so this check
				// applies only to the setter.
				if(value.StartsWith(".")) {
					throw new FormatException("Die übergebene Dateierweiterung darf nicht mit einem Punkt beginnen, dieses Zeichen wird standardmäßig hinzugefügt.");
				}
				strExtension = value;
			}
		}

		/// <summary>
		/// Ruft den Namen ab, unter dem der Dateityp registriert ist, oder legt diesen Wert fest.
		/// </summary>
		public string InternalName {
			get { return strInternalName; }
			set { strInternalName = value; }
		}


		/// <summary>
		/// Ruft die Referenz ab, um festzulegen, ob es sich um eine URL handelt oder nicht.
		/// </summary>
		public bool IsURL {
			get { return isURL; }
			set { isURL = value;}
		}

		/// <summary>
		/// Fügt dem System eine neue Dateierweiterung hinzu.
		/// </summary>
		/// <exception cref="">Die Dateierweiterung der neuen Datei kann nicht bestimmt werden. Stellen Sie sicher,
		/// dass die neue Dateierweiterung in der Eigenschaft <see cref="IxtaTo.FileExtension.Extension"/> angegeben ist.</exception>
		/// <exception cref="">Der Name des Dateityps kann nicht bestimmt werden. Stellen Sie sicher,
		/// dass der Name des neuen Dateityp in der Eigenschaft <see cref="IxtaTo.FileExtension.InternalName"/> angegeben ist.</exception>
		/// <exception cref="">Der neue Dateityp konnte nicht ?angelegt werden. Fehler: ...(Fehler in denen die vom
		/// Betriebssystem auftretenden Fehler zusammengefasst sind).</exception>
		public void Register() {
			// All five values must be non-empty, even in URL mode, where InternalName is not
			// written anywhere.
			if(strDescription == null || strDescription.Equals("")) {
				throw new ArgumentException("Die Eigenschaft hat keinen Wert.", "Description");
			}

			if(strPath == null || strPath.Equals("")) {
				throw new ArgumentException("Die Eigenschaft hat keinen Wert.", "Path");
			}

			if(strIcon == null || strIcon.Equals("")) {
				throw new ArgumentException("Die Eigenschaft hat keinen Wert.", "Icon");
			}

			if(strExtension == null || strExtension.Equals("")) {
				throw new ArgumentException("Die Eigenschaft hat keinen Wert.", "Extension");
			}

			if(strInternalName == null || strInternalName.Equals("")) {
				throw new ArgumentException("Die Eigenschaft hat keinen Wert.", "strInternalName");
			}

			try {
				// Demand throws when registry access is not granted. Like every other failure
				// here, it is rewrapped below, keeping only the message.
				RegistryPermission permission = new RegistryPermission(RegistryPermissionAccess.AllAccess, "HKEY_CLASSES_ROOT");
				permission.Demand();

				RegistryKey rkeyTopLevel = null;
				RegistryKey rkeySubLevel = null;

				// In file mode, HKCR\<InternalName> holds the description. In URL mode,
				// HKCR\<Extension> becomes the protocol key instead. For example, "bf-net" gets
				// the default value "URL: bf-net Protocol" plus an empty "URL Protocol" value,
				// which is what marks it as a protocol handler to Windows.
				if(!this.isURL) {
					rkeyTopLevel = Registry.ClassesRoot.CreateSubKey(strInternalName);
					rkeyTopLevel.SetValue(null, strDescription);
				} else {
					rkeyTopLevel = Registry.ClassesRoot.CreateSubKey(strExtension);
					rkeyTopLevel.SetValue(null, "URL: " + strExtension + " Protocol");
					rkeyTopLevel.SetValue("URL Protocol", "");
				}
				
				// ",0" selects the first icon resource in the given file.
				rkeySubLevel = rkeyTopLevel.CreateSubKey("DefaultIcon");
				rkeySubLevel.SetValue(null, strIcon + ",0");

				rkeySubLevel = rkeyTopLevel.CreateSubKey(@"shell\open\command");
				rkeySubLevel.SetValue(null, "\"" + strPath + "\" \"%1\"");

				if(!this.isURL) {
					// The ".ext" key points to the ProgID, so it is written only after the ProgID
					// key exists. URL protocols have no such key.
					rkeyTopLevel = Registry.ClassesRoot.CreateSubKey(@"." + strExtension);
					rkeyTopLevel.SetValue(null, strInternalName);
				}
			} catch(Exception e) {
				// The original exception type and stack are dropped; callers see only a plain
				// Exception with the message.
				throw new Exception("Beim Anlegen der Dateierweiterung ist ein Fehler aufgetreten:\n" + e.Message);
			}
		}

		/// <summary>
		/// Entfernt die angegebene Dateierweiterung aus dem System.
		/// </summary>
		/// <exception cref="">Die Dateierweiterung kann nicht bestimmt werden. Stellen Sie sicher, dass die Dateierweiterung in der Eigenschaft <see cref="IxtaTo.FileExtension.Extension"/> angegeben ist.</exception>
		/// <exception cref="">Der Name des Dateityps kann nicht bestimmt werden. Stellen Sie sicher,
		/// dass der Name des Dateityp in der Eigenschaft <see cref="IxtaTo.FileExtension.InternalName"/> angegeben ist.</exception>
		/// <exception cref="">Der Dateityp konnte nicht entfernt werden. Fehler: ...(Fehler in denen die vom
		/// Betriebssystem auftretenden Fehler zusammengefasst sind).</exception>
		public void Unregister() {
			// Unregister needs only Extension and InternalName, though URL mode deletes by
			// Extension alone.
			if(strExtension == null || strExtension.Equals("")) {
				throw new ArgumentException("Die Eigenschaft hat keinen Wert.", "Extension");
			}

			if(strInternalName == null || strInternalName.Equals("")) {
				throw new ArgumentException("Die Eigenschaft hat keinen Wert.", "strInternalName");
			}

			try {
				if(!this.isURL) {
					// Both deletes throw if the key does not exist. If the first succeeds and the
					// second fails, the type is left half removed.
					Registry.ClassesRoot.DeleteSubKeyTree(strInternalName);
					Registry.ClassesRoot.DeleteSubKey("." + strExtension, true);
				} else {
					Registry.ClassesRoot.DeleteSubKeyTree(strExtension);
				}
			} catch(Exception e) {
				throw new Exception("Beim Entfernen der Dateierweiterung ist ein Fehler aufgetreten:\n" + e.Message);
			}
		}
	}
}
