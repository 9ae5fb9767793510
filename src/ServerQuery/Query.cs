/*
 * Two UDP query classes ask a game server for its hostname, player count and maximum player count.
 * BF2 sends one fixed request. BF2142 first sends a request whose reply carries a decimal number,
 * turns that number into four bytes and writes them into its second request. Both then read
 * replies until one contains "HOSTNAME", skip its first five bytes and pass the rest to
 * ServerAnswer, which returns the NUL-separated entry that follows a matching key. Each Query call
 * creates a new UdpClient, which the Client property exposes.
 */
using System;
using IxtaTo.Extension;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace IxtaTo.Query
{
	/// <summary>
	/// Querymodul Battlefield 2
	/// </summary>
	public class BF2 : IQuery
	{
		/// <summary>
		/// Daten für Serveranfragen
		/// </summary>
		private byte[] data = {0xFE,0xFD,0x0,0x10,0x20,0x30,0x40,0xFF, 0x00, 0x00, 0x01};
		/// <summary>
		/// Hostname des Servers
		/// </summary>
		private string name	= "";
		/// <summary>
		/// Spieleranzahl
		/// </summary>
		private int numPlayers;
		/// <summary>
		/// Maximaler Spieler
		/// </summary>
		private int maxPlayers;
		/// <summary>
		/// Socket für Verbindung
		/// </summary>
		private UdpClient client;

		public string Name { get { return name; } }

		public int NumPlayers { get { return numPlayers; } }

		public int MaxPlayers { get { return maxPlayers;} }

		public UdpClient Client { get { return client; } }

		public void Query(IPAddress address, uint port)
		{
			this.client = new UdpClient(address.ToString(), (int)port);
			IPEndPoint ip = null;
			byte[] back = null;
			
			this.client.Send(this.data, this.data.Length);
			do
			{
				// Receive blocks until a datagram arrives, and any reply lacking "HOSTNAME" in any
				// letter case is discarded.
				back = this.client.Receive(ref ip);
			}
			while(!Encoding.ASCII.GetString(back).ToUpper().Contains("HOSTNAME"));
			// If a key is absent, GetValue returns an empty string, and int.Parse then throws a
			// FormatException.
			ServerAnswer answer = new ServerAnswer(back, 5, '\0');
			this.name			= answer.GetValue("hostname");
			this.numPlayers		= int.Parse(answer.GetValue("numplayers"));
			this.maxPlayers		= int.Parse(answer.GetValue("maxplayers"));
		}
	}

	/// <summary>
	/// Querylogik für BF2142
	/// </summary>
	public class BF2142 : IQuery
	{
		/// <summary>
		/// Anfragenpakte
		/// </summary>
		private byte[] req_c = new byte[]{0xFE,0xFD,0x09,0x7B,0x56,0x7B,0x95,0x06}, req_d = new byte[]{0xFE,0xFD,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0xFF,0x00,0x00,0x01};
		/// <summary>
		/// Server Name
		/// </summary>
		private string name = "";
		/// <summary>
		/// Spielerzahl
		/// </summary>
		private int numPlayers;
		/// <summary>
		/// Max Spieler
		/// </summary>
		private int maxPlayers;
		/// <summary>
		/// Verbindungssockel
		/// </summary>
		private UdpClient client;

		public string Name { get { return name; } }

		public int NumPlayers { get { return numPlayers; } }

		public int MaxPlayers { get { return maxPlayers;} }

		public UdpClient Client { get { return client; } }

		public void Query(IPAddress address, uint port)
		{
			this.client = new UdpClient(address.ToString(), (int)port);
			IPEndPoint ip = null;
			byte[] back = null;
			
			this.client.Send(this.req_c, this.req_c.Length);
			back = this.client.Receive(ref ip);
			// The challenge text starts after the fifth reply byte, so a reply shorter than five
			// bytes gives a negative length and throws.
			byte[] key = new byte[back.Length - 5];
			Array.Copy(back, 5, key, 0, back.Length - 5);
			byte[] val = this.Challenge(key);
			// req_d is a field, so bytes 7 to 10 are overwritten on every call, with the most
			// significant byte first.
			this.req_d[7] = val[0];
			this.req_d[8] = val[1];
			this.req_d[9] = val[2];
			this.req_d[10] = val[3];
			back = null;
			ip = null;
			this.client.Send(this.req_d, this.req_d.Length);
			do
			{
				back = this.client.Receive(ref ip);
			}
			while(!Encoding.ASCII.GetString(back).ToUpper().Contains("HOSTNAME"));
			ServerAnswer answer = new ServerAnswer(back, 5, '\0');
			this.name			= answer.GetValue("hostname");
			this.numPlayers		= int.Parse(answer.GetValue("numplayers"));
			this.maxPlayers		= int.Parse(answer.GetValue("maxplayers"));
		}

		private byte[] Challenge(byte[] key)
		{
			byte[] val = new byte[4];
			// For example, " 12345" trims to 12345, which is "3039" in hex and pads to "00003039",
			// giving the bytes 0x00, 0x00, 0x30, 0x39. A negative number already formats as eight
			// two's-complement hex digits, so no padding is added.
			int challenge = Convert.ToInt32(Encoding.Default.GetString(key).Trim());
			String str = Convert.ToString(challenge, 16).ToUpper();
			while (str.Length < 8)
				str = "0" + str;
			// Each two-character slice is read as hex and becomes one byte, so val holds the
			// number in big-endian order.
			val[0] = Byte.Parse(Convert.ToInt32(str.Substring(0, 2), 16).ToString());
			val[1] = Byte.Parse(Convert.ToInt32(str.Substring(2, 2), 16).ToString());
			val[2] = Byte.Parse(Convert.ToInt32(str.Substring(4, 2), 16).ToString());
			val[3] = Byte.Parse(Convert.ToInt32(str.Substring(6, 2), 16).ToString());
			return val;
		}
	}
}
