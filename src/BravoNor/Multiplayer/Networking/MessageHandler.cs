/*
 * Receives the raw bytes of one incoming websocket message.
 */
namespace BravoNor.Multiplayer.Networking
{
	public delegate void MessageHandler(byte[] data);
}
