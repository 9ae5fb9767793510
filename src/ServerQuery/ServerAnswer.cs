using System;
using IxtaTo.Log;
using System.Text;

namespace IxtaTo.Query
{
	/// <summary>
	/// Zerlegt die Serverantwort
	/// </summary>
	class ServerAnswer
	{
		/// <summary>
		/// Hält die Serverantwort
		/// </summary>
		private string data;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="data">Serverantwort</param>
		/// <param name="strip">Anzahl der Zeichen die am Beginn der Textantwort abgeschnitten werden sollen</param>
		/// <param name="explode">Trennzeichen in der Textantwort</param>
		public ServerAnswer(byte[] data, uint strip, char explode)
		{
			// A strip larger than the text length throws.
			this.data = Encoding.ASCII.GetString(data).Substring((int)strip);
		}

		/// <summary>
		/// Wert eines Schlüssels
		/// </summary>
		/// <param name="key">Schlüssel</param>
		/// <returns>Wert</returns>
		public string GetValue(string key)
		{
			try
			{
				// Fields alternate key and value, separated by NUL; keys are compared trimmed and
				// case-insensitively.
				string[] values		= this.data.Split('\0');
				for (int i = 0; i < values.Length; i++)
				{
					if (values[i].Trim().ToUpper().Equals(key.ToUpper()))
						return values[i+1];
				}
				// A missing key gives "", and so does a key in the last field, through the caught
				// index error.
				return "";
			}
			catch (Exception e)
			{
				Logging.Instance().Write("Fehler in GetValue", e);
				return "";
			}
		}

	}
}
