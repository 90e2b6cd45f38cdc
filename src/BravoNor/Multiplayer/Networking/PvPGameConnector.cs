/*
 * Sends typed byte payloads to the PvP game, optionally with success and failure callbacks.
 */
using System;

namespace BravoNor.Multiplayer.Networking
{
	public interface PvPGameConnector
	{
		void Send(string type, byte[] bytes);
		void Send(string type, byte[] bytes, Action onSuccess, Action onFailure);
	}
}
