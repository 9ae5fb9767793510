/*
 * Members every query module has: Query with an address and port, a name, player counts and its
 * UdpClient.
 */
using System.Net;
using System.Net.Sockets;

namespace IxtaTo.Extension
{
	/// <summary>
	/// Schnittstelle der Querymodule (Query.config)
	/// </summary>
	public interface IQuery
	{
		string Name { get; }
		int NumPlayers { get; }
		int MaxPlayers { get; }
		UdpClient Client { get; }
		void Query(IPAddress address, uint port);
	}
}
