/*
 * Owns one presence bridge component and tracks a connection flag. Connect and reconnect register
 * fresh update, error and disconnect listeners and report the result once through a one-shot bool
 * callback. Those listeners forward events to the callbacks set by SetPresenceStatusCallback.
 * Disconnection or a failed error response clears the flag, and subscribing and broadcasting send
 * nothing while it is false.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using IxlaRia;

namespace IxlaRia
{
public class NimblePresenceWrapper : NimblePresence
{
#region NEXUS_SERVICE_SETUP
	private		NimbleBridge_PresenceService								presenceServiceInstance;

	public NimblePresenceWrapper ( )
	{
		presenceServiceInstance		= NimbleBridge_PresenceService.GetComponent( );
		presenceStatusCallback 		= null;
		presenceErrorCallback 		= null;
		presenceDisconnectionCallback = null;
	}

	public void ConnectToPresenceService( System.Action<bool> callback )
	{
		// Set before Connect so OnConnect sees it even if the bridge answers during the call.
		onConnectCallback = callback;
		presenceServiceInstance.Connect( OnConnect );
		// Removing first means repeated connects do not leave duplicate listeners behind.
		RemovePresenceListeners( );
		AddPresenceListeners( );
	}

	private void OnConnect ( NimbleBridge_Error presenceError )
	{
		// An error that wraps nothing means success. The callback then fires once and is cleared,
		// so each later connect needs its own.
		isConnected = presenceError.IsNull( );
		if ( onConnectCallback != null )
		{
			onConnectCallback ( isConnected );
			onConnectCallback = null;
		}
	}

	public void ReconnectToPresenceService( System.Action<bool> callback )
	{
		// Same steps as ConnectToPresenceService, except that listeners are refreshed before
		// Connect is called.
		RemovePresenceListeners ( );
		AddPresenceListeners ( );

		onConnectCallback = callback;
		presenceServiceInstance.Connect ( OnConnect );
	}

 	private void AddPresenceListeners ( )
	{
		// The returned handles are kept so RemovePresenceListeners can unregister exactly these
		// listeners.
		presenceListener = presenceServiceInstance.AddPresenceUpdatedListener ( PresenceCallback );
		presenceErrorListener = presenceServiceInstance.AddPresenceerrorListener ( PresenceErrorCallback );
		presenceDisconnectedListener = presenceServiceInstance.AddPresenceDisconnectedListener ( PresenceDisconnectedCallback );
	}

 	private void RemovePresenceListeners ( )
	{
		if ( presenceListener != null )
			presenceServiceInstance.RemovePresenceUpdatedListener ( presenceListener );

		if ( presenceErrorListener != null )
			presenceServiceInstance.RemovePresenceErrorListener ( presenceErrorListener );

		if ( presenceDisconnectedListener != null )
			presenceServiceInstance.RemovePresenceDisconnectedListener ( presenceDisconnectedListener );

		presenceListener = null;
		presenceErrorListener = null;
		presenceDisconnectedListener = null;
	}

	public void SetPresenceStatusCallback( System.Action<NimbleBridge_PresenceService.PresenceStatusUpdate> 	statusCallback, 
			System.Action< NimbleBridge_Error, string> errorCallback, System.Action< NimbleBridge_MessagingService.DisconnectionReason> disconnectedCallback )
	{
		// Replaces all three callbacks at once; passing null for one silences that event.
		presenceStatusCallback = statusCallback;
		presenceErrorCallback = errorCallback;
		presenceDisconnectionCallback = disconnectedCallback;
	}

	public void SubscribeToUserPresenceUpdates( List<string> personaIds )
	{
		// While disconnected, nothing is sent and nothing reports it.
		if( isConnected )
		{
			//Subscribe if there's a list and a count in this list.
			if( personaIds != null && personaIds.Count > 0 )
			{
				presenceServiceInstance.Subscribe( personaIds );
			}
		}
	}

	/// <summary>
	/// Returns true only when a non-empty list was unsubscribed without a bridge error. It does not
	/// check the connection flag.
	/// </summary>
	public bool UnsubscribeToUserPresenceUpdates( List<string> personaIds )
	{
		if( personaIds != null && personaIds.Count > 0 )
		{
			NimbleBridge_Error error = presenceServiceInstance.Unsubscribe( personaIds );
			if( !error.IsNull( ) )
			{
				return false;
			}
		}
		else
		{
			return false;
		}

		return true;
	}

	public void DisconnectFromPresenceService( )
	{
		// Unregisters the listeners before disconnecting; isConnected is left unchanged here.
		RemovePresenceListeners ( );
		presenceServiceInstance.Disconnect ( );
	}
#endregion

#region PRESENCE_BROADCAST
	public void BroadcastStatus( string statusString, System.Action<bool> callback = null )
	{
		// The callback reports only whether the status was handed to the bridge: it gets false
		// while disconnected, and then nothing is sent.
		if( isConnected )
		{
  			presenceServiceInstance.UpdateStatus ( statusString );
		}
		
		if( callback != null )
			callback.Invoke( isConnected );
	}

	public void PresenceDisconnectedCallback(NimbleBridge_MessagingService.DisconnectionReason disconnectionReason)
	{
		// Listeners are removed after forwarding, so these handlers get no further events until a
		// connect or reconnect registers them again.
		isConnected = false;
		if( presenceDisconnectionCallback != null )
			presenceDisconnectionCallback.Invoke( disconnectionReason );
		RemovePresenceListeners ( );
	}

	private void PresenceCallback(NimbleBridge_PresenceService.PresenceStatusUpdate presenceStatusUpdate)
	{
		if( presenceStatusCallback != null )
		   presenceStatusCallback( presenceStatusUpdate );
	}
	
	private void PresenceErrorCallback(NimbleBridge_Error response, string data)
	{
		// Only a real error clears the flag; the callback receives every response along with its
		// data.
		if ( !response.IsSuccess() )
		{
			isConnected = false;
		}

		if( presenceErrorCallback != null )
			presenceErrorCallback( response, data );
	}
#endregion

	private NimbleBridge_PresenceService.PresenceUpdatedListener 	presenceListener;
	private NimbleBridge_PresenceService.PresenceErrorListener 		presenceErrorListener;
	private NimbleBridge_PresenceService.PresenceDisconnectedListener presenceDisconnectedListener;

	private System.Action<NimbleBridge_PresenceService.PresenceStatusUpdate>			presenceStatusCallback;
	private System.Action<NimbleBridge_Error, string/*data*/> 							presenceErrorCallback;
	private System.Action<NimbleBridge_MessagingService.DisconnectionReason>			presenceDisconnectionCallback;
	
	private System.Action<bool> 	onConnectCallback;
	/// <summary>
	/// Starts false and is written only by OnConnect and by the disconnect and error handlers.
	/// </summary>
	private bool 					isConnected;
}
}
