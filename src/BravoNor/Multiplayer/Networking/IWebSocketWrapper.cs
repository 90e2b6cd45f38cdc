/*
 * Wraps a websocket connection. It holds one callback each for messages, connect, errors and
 * close, and offers asynchronous connect, send and close plus a final Destroy.
 */
using System;

namespace BravoNor.Multiplayer.Networking
{
	public interface IWebSocketWrapper
	{
		void RegisterOnMessage(MessageHandler onMessage);
		void RegisterOnConnected(Action onConnected);
		void RegisterOnError(Action<Exception, string> onError);
		void RegisterOnClose(Action onClose);
        
		void ConnectAsync(string url);
		void SendAsync(string data);
		void SendAsync(byte[] serializedBytes);
		void CloseAsync();
		void Destroy();
	}
}
