using System.Drawing;
using System.Net;

namespace IxtaTo.Extension
{
	/// <summary>
	/// Schnittstelle der Spielmodule (IxtaTo.Extension.Starter in bf2.dll, 2142.dll)
	/// </summary>
	public interface GameExtension
	{
		void Start(IPAddress address, uint port);
		/// <summary>
		/// Implementations are found by loading a DLL and creating the type
		/// IxtaTo.Extension.Starter.
		/// </summary>
		void Start(IPAddress address, uint port, string mod);
		Image GameImage { get; }
		string GameName { get; }
	}
}
