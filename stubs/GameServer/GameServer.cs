// Stand-in for the query port of a Battlefield 2 / Battlefield 2142 game server, which cannot be had here.
// It answers on 127.0.0.1 the two forms that IxtaTo.Query sends (BF2: one request, one answer;
// BF2142: a challenge number first, then the data request carrying it) with the server name and the
// player counts given on its command line:  mono GameServer.exe <port> <name> <players> <maxplayers>
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace IxtaTo.Stubs
{
	public class GameServer
	{
		private UdpClient socket;
		private string name;
		private int numPlayers;
		private int maxPlayers;
		private int challenge;
		private Random random = new Random();

		public GameServer(int port, string name, int numPlayers, int maxPlayers)
		{
			this.socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
			this.name = name;
			this.numPlayers = numPlayers;
			this.maxPlayers = maxPlayers;
		}

		public int Port { get { return ((IPEndPoint)this.socket.Client.LocalEndPoint).Port; } }

		static void Main(string[] args)
		{
			GameServer server = new GameServer(int.Parse(args[0]), args[1], int.Parse(args[2]), int.Parse(args[3]));
			Console.WriteLine("Game server stand-in on 127.0.0.1:" + server.Port);
			server.Run();
		}

		/// <summary>
		/// Answers requests until the socket is closed
		/// </summary>
		public void Run()
		{
			try
			{
				while (true)
				{
					IPEndPoint from = null;
					byte[] answer = Answer(this.socket.Receive(ref from));
					if (answer != null)
						this.socket.Send(answer, answer.Length, from);
				}
			}
			catch (ObjectDisposedException)
			{
			}
			catch (SocketException)
			{
			}
		}

		public void Stop()
		{
			this.socket.Close();
		}

		private byte[] Answer(byte[] request)
		{
			if (request.Length < 7 || request[0] != 0xFE || request[1] != 0xFD)
				return null;
			List<byte> answer = new List<byte>();
			answer.Add(request[2]);
			for (int i = 3; i < 7; i++)
				answer.Add(request[i]);
			if (request[2] == 0x09)
			{
				// challenge: a number that the data request has to carry as four bytes
				this.challenge = this.random.Next(1, int.MaxValue);
				answer.AddRange(Encoding.ASCII.GetBytes(this.challenge + "\0"));
				return answer.ToArray();
			}
			if (request.Length == 15)
			{
				int carried = (request[7] << 24) | (request[8] << 16) | (request[9] << 8) | request[10];
				if (carried != this.challenge)
					return null;
			}
			answer.AddRange(Encoding.ASCII.GetBytes("hostname\0" + this.name + "\0numplayers\0" + this.numPlayers
				+ "\0maxplayers\0" + this.maxPlayers + "\0"));
			return answer.ToArray();
		}
	}
}
