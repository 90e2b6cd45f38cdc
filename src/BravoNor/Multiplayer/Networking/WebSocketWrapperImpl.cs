/*
 * Adapts a websocket-sharp WebSocket to IWebSocketWrapper. Connect, send and close run as blocking
 * calls on the thread pool. Socket events arrive on library threads and are forwarded to the
 * registered callbacks through the action router on the main thread, and debug logging goes the
 * same way. Each Register method holds a single callback and replaces any earlier one. Destroy
 * also runs on the main thread, clears the callbacks and disposes the socket.
 */
using System;
using System.Threading.Tasks;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using strange.extensions.injector.api;
using WebSocketSharp;
using MessageEventArgs = WebSocketSharp.MessageEventArgs;
using CloseEventArgs = WebSocketSharp.CloseEventArgs;
using ErrorEventArgs = WebSocketSharp.ErrorEventArgs;

namespace BravoNor.Multiplayer.Networking
{
	public class WebSocketWrapperImpl : IWebSocketWrapper
	{
		private readonly IActionRouter ActionRouter;
		private readonly ChannelLogger Logger;
		/// <summary>
		/// Set by ConnectAsync, which must run before SendAsync or CloseAsync because both read
		/// this field.
		/// </summary>
		private WebSocket WebSocket;

		private Action OnOpenAction;
		private MessageHandler OnMessageAction;
		private Action<Exception, string> OnErrorAction;
		private Action OnCloseAction;

		/// <summary>
		/// Marks the constructor the injector uses to supply the router and logger.
		/// </summary>
		[Construct]
        public WebSocketWrapperImpl(IActionRouter actionRouter, ChannelLogger logger)
		{
			ActionRouter = actionRouter;
			Logger = logger;
		}

		public void ConnectAsync(string url)
		{
			Logger.LogDebug("PVP", string.Format("Connecting to {0}", url));
			// Each call creates a new socket and subscribes this wrapper's four handlers to it.
			WebSocket = new WebSocket(url);
			WebSocket.OnOpen += OnOpen;
			WebSocket.OnMessage += OnMessage;
			WebSocket.OnError += OnError;
			WebSocket.OnClose += OnClose;
			// Copied to a local so the background task keeps this socket even if a later
			// ConnectAsync replaces the field.
			var socket = WebSocket;
			Task.Run(() => socket.Connect());
		}

		public void SendAsync(string data)
		{
			Log(string.Format("Sending string {0}", data));
			var socket = WebSocket;
			SendOnThreadPool(() => socket.Send(data));
		}

		public void SendAsync(byte[] serializedBytes)
		{
			Log("Sending bytes");
			var socket = WebSocket;
			SendOnThreadPool(() => socket.Send(serializedBytes));
		}

		public void CloseAsync()
		{
			var socket = WebSocket;
			Task.Run(() => socket.Close());
		}

		public void Destroy()
		{
			// Runs on the main thread, the same thread that runs the routed callbacks.
			ActionRouter.RouteActionToMainThread(ScheduledDestroy);
		}

		public void RegisterOnMessage(MessageHandler onMessage)
		{
			OnMessageAction = onMessage;
		}

		public void RegisterOnConnected(Action onConnected)
		{
			OnOpenAction = onConnected;
		}

		public void RegisterOnError(Action<Exception, string> onError)
		{
			OnErrorAction = onError;
		}

		public void RegisterOnClose(Action onClose)
		{
			OnCloseAction = onClose;
		}

		private void OnMessage(System.Object sender, MessageEventArgs e)
        {
            // Checked here and again inside the routed action, because ScheduledDestroy may clear
            // the handler before the routed action runs.
            if (OnMessageAction != null)
				ActionRouter.RouteActionToMainThread(() => { if (OnMessageAction != null) OnMessageAction(e.RawData); });
        }

		/// <summary>
		/// websocket-sharp's ...Async methods start their work with Delegate.BeginInvoke, which .NET
		/// does not support, so the blocking calls run on the thread pool instead. A send on a
		/// socket that is not open completes with false.
		/// </summary>
		private void SendOnThreadPool(Action send)
		{
			Task.Run(() =>
			{
				// Only InvalidOperationException is caught and counted as not sent. The result is
				// only logged and never passed back to callers.
				var sent = true;
				try
				{
					send();
				}
				catch (InvalidOperationException)
				{
					sent = false;
				}
				OnSendAsyncComplete(sent);
			});
		}

		private void OnSendAsyncComplete(bool result)
		{
		    Log(string.Format("SendAsync complete: {0}", result));
		}

	    private void Log(string message)
		{
			// Routed to the main thread, so it can be called from socket and pool threads.
			ActionRouter.RouteActionToMainThread(() => Logger.LogDebug("PVP", message));
		}

        private void OnClose(System.Object sender, CloseEventArgs e)
		{
		    Log("Websocket OnClose");
            // Routes the handler registered at the moment the close event fires.
            if (OnCloseAction != null)
				ActionRouter.RouteActionToMainThread(OnCloseAction);
        }

        private void OnError(System.Object sender, ErrorEventArgs e)
		{
		    Log(string.Format("Websocket OnError {0}", e.Message));
            // Rechecked inside the routed action, as in OnMessage, because Destroy may clear the
            // handler first.
            if (OnErrorAction != null)
				ActionRouter.RouteActionToMainThread(() => { if (OnErrorAction != null) OnErrorAction(e.Exception, e.Message); });
        }

        private void OnOpen(System.Object sender, EventArgs e)
		{
		    Log("Websocket Connected");
            if (OnOpenAction != null)
				ActionRouter.RouteActionToMainThread(OnOpenAction);
        }

		private void ScheduledDestroy()
		{
		    // Nothing to release if ConnectAsync never ran.
		    if (WebSocket == null)
		        return;

			// Cleared before disposing so that queued message and error actions, which recheck
			// their handlers, do nothing.
			OnCloseAction = null;
            OnOpenAction = null;
            OnMessageAction = null;
            OnErrorAction = null;

		    IDisposable disposable = WebSocket;
		    if (disposable != null)
		        disposable.Dispose();
		}
	}
}
