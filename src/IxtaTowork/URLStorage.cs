/*
 * Serializable list of distinct URLs persisted with BinaryFormatter, with a plain-text export that
 * writes one URL per line. Load resolves only the types allowed by HistoryBinder and returns an
 * empty store on any failure.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace IxtaTo
{
	[Serializable]
	class URLStorage
	{
		private List<string> urls;

		public URLStorage()
		{
			urls = new List<string>();
		}

		public void AddURL(string url)
		{
			// Duplicates are skipped using ordinal, case-sensitive string equality, and
			// first-insertion order is kept.
			if (!urls.Contains(url))
			{
				urls.Add(url);
			}
		}

		public string[] GetURL()
		{
			return urls.ToArray();
		}

		public static void Save(URLStorage data, string fileName)
		{
			BinaryFormatter formatter = new BinaryFormatter();

			// FileMode.Create truncates any existing file before writing.
			FileStream fs = File.Open(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);

			formatter.Serialize(fs, data);
			fs.Close();
		}

		public static void SaveText(URLStorage data, string fileName)
		{
			string[] urls = data.GetURL();

			StreamWriter sw = new StreamWriter(File.Open(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None));

			for (int i = 0; i < urls.Length; i++)
			{
				sw.WriteLine(urls[i]);
			}

			sw.Close();
		}

		public static URLStorage Load(string fileName)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			// The binder limits deserialization to URLStorage, List<string>, string and string[].
			formatter.Binder = new HistoryBinder();
			FileStream fs = null;
			try
			{
				fs = File.Open(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);

				return (URLStorage)formatter.Deserialize(fs);
			}
			catch
			{
				// A missing file, unreadable data, a rejected type or a failed cast all end here
				// as an empty store.
				return new URLStorage();
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
		}

		private sealed class HistoryBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName);
				if (type == typeof(URLStorage) || type == typeof(List<string>) || type == typeof(string) || type == typeof(string[]))
				{
					return type;
				}
				// Load catches this exception, so a disallowed type gives an empty history.
				throw new SerializationException("Typ nicht erlaubt: " + typeName);
			}
		}
	}
}
