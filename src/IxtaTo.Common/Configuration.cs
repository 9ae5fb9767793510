/*
 * Stores an account name, password and soldier name and persists them as XML via XmlSerializer,
 * which uses the public properties below as element names. Load turns any deserialization failure
 * into an empty instance, and Save overwrites the target file.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace IxtaTo.Common 
{
	public class Configuration 
	{
		#region Variablen
		private string accountName;
		private string accountPassword;
		private string accountSoldier;
		#endregion
		#region Accessors
		public string AccountName
		{
			get { return accountName; }
			set { accountName = value; }
		}
		public string AccountPassword
		{
			get { return accountPassword; }
			set { accountPassword = value; }
		}
		public string SoldierName
		{
			get { return accountSoldier; }
			set { accountSoldier = value; }
		}
		#endregion
		#region Load / Save Configuration
		public static Configuration Load(string FileName)
		{
			// The stream is opened before the try, so a missing or unreadable file throws to the
			// caller instead of returning a default.
			FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			try
			{
				XmlSerializer mySerializer = new XmlSerializer(typeof(Configuration));
				XmlTextReader myReader = new XmlTextReader(fs);
				// A null resolver keeps the reader from fetching external resources that the XML
				// references.
				myReader.XmlResolver = null;
				return (Configuration)mySerializer.Deserialize(myReader);
			}
			catch
			{
				// All three fields of this fallback are null.
				return new Configuration();
			}
			finally
			{
				fs.Close();
			}
		}
		public static void Save(Configuration data, string FileName)
		{
			// FileMode.Create truncates an existing file, and the output uses the system default
			// encoding.
			FileStream fs = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.None);
			XmlSerializer mySerializer = new XmlSerializer(typeof(Configuration));
			mySerializer.Serialize(new XmlTextWriter(fs,System.Text.Encoding.Default), data);
			fs.Close();
		}
		#endregion
	}
}
