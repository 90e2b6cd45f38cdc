/*
 * Supplies a websocket-sharp WebSocket instance to whoever asks for one.
 */
using WebSocketSharp;

namespace BravoNor.Multiplayer.Networking
{
	public interface IWebSocketFactory
	{
		WebSocket GetWebsocket();
	}
}
