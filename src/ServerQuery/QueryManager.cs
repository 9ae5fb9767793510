using System;
using System.Collections.Generic;
using IxtaTo.Extension;
using System.Reflection;
using IxtaTo.Common;
using System.IO;
using System.Text;

namespace IxtaTo.Query
{
	/// <summary>
	/// Manager für Querymodule
	/// </summary>
	public class QueryManager
	{
		/// <summary>
		/// Tabelle
		/// </summary>
		Dictionary<String, IQuery> table	= new Dictionary<string, IQuery>();

		/// <summary>
		/// Konstruktor
		/// </summary>
		public QueryManager()
		{
			string[] values;
			try
			{
				values	= File.ReadAllLines(Functions.AppPath() + "Query.config", Encoding.Default);
			}
			catch (Exception e)
			{
				throw e;
			}
			for (int i = 0; i < values.Length; i++)
			{
				string tmp		= values[i].Trim();
				// Text after the first ';' is a comment; lines left empty by this are skipped.
				if (tmp.Contains(";"))
					tmp	= tmp.Substring(0, tmp.IndexOf(';'));
				if (!tmp.Equals(""))
				{
					string[] entry	= tmp.Split(',');
					// Entry is key, assembly file relative to the app path, type name; lines with
					// another field count are ignored.
					if (entry.Length == 3)
					{
						Assembly assembly	= Assembly.LoadFile(Functions.AppPath() + entry[1].Trim());
						IQuery query		= (IQuery)assembly.CreateInstance(entry[2].Trim());
						// Keys are upper-cased here and in GetInterface, so lookup ignores case; a
						// duplicate key makes Add throw.
						this.table.Add(entry[0].Trim().ToUpper(), query);
					}
				}
			}
		}

		/// <summary>
		/// Gibt eine Instanz auf ein Querymodul zurück
		/// </summary>
		/// <param name="module">Gewünschtes Querymodul</param>
		/// <returns>Referenz auf Instanz vom gewünschten Typ</returns>
		public IQuery GetInterface(string module)
		{
			if (this.table.ContainsKey(module.ToUpper()))
				return this.table[module.ToUpper()];
			throw new Exception("Kein Abfragemodul für " + module + " vorhanden");
		}
	}
}
