// Stands in for the platform SDK's (Nimble) presence service, whose bridge in the game
// (001_BravoNor/src/NimbleBridge_PresenceService.cs) calls into the SDK's native library, which is
// not here. There is no presence server and no other player: a signed-in persona connects and sets
// its status; subscribing to others' presence brings no updates.
using System;
using System.Collections.Generic;

public class NimbleBridge_PresenceService
{
	private static bool connected;

	private NimbleBridge_PresenceService()
	{
	}

	public struct PresenceStatusUpdate
	{
		public string personaId;
		public string status;
		public long timestamp;
	}

	public delegate void PresenceStatusCallback(PresenceStatusUpdate statusUpdate);

	public delegate void PresenceErrorCallback(NimbleBridge_Error error, string data);

	public delegate void PresenceDisconnectedCallback(NimbleBridge_MessagingService.DisconnectionReason disconnectionReason);

	public delegate void PresenceCallback(NimbleBridge_Error error);

	public class PresenceUpdatedListener
	{
	}

	public class PresenceErrorListener
	{
	}

	public class PresenceDisconnectedListener
	{
	}

	public static NimbleBridge_PresenceService GetComponent()
	{
		return new NimbleBridge_PresenceService();
	}

	public PresenceUpdatedListener AddPresenceUpdatedListener(PresenceStatusCallback callback)
	{
		return new PresenceUpdatedListener();
	}

	public void RemovePresenceUpdatedListener(PresenceUpdatedListener listener)
	{
	}

	public PresenceErrorListener AddPresenceerrorListener(PresenceErrorCallback callback)
	{
		return new PresenceErrorListener();
	}

	public void RemovePresenceErrorListener(PresenceErrorListener listener)
	{
	}

	public PresenceDisconnectedListener AddPresenceDisconnectedListener(PresenceDisconnectedCallback callback)
	{
		return new PresenceDisconnectedListener();
	}

	public void RemovePresenceDisconnectedListener(PresenceDisconnectedListener listener)
	{
	}

	public void Connect(PresenceCallback callback)
	{
		NimbleBridge_Error error = NimbleBridge_Later.SignedInOrNotAvailable();
		connected = error.IsNull();
		NimbleBridge_Later.Run(() => callback(error));
	}

	public void Disconnect()
	{
		connected = false;
	}

	public void Attach()
	{
	}

	public void Detach()
	{
	}

	public NimbleBridge_Error UpdateStatus(string status)
	{
		return connected ? NimbleBridge_Error.None : NimbleBridge_Error.NotAvailable("presence");
	}

	public NimbleBridge_Error Subscribe(List<string> personaIds)
	{
		return UpdateStatus(null);
	}

	public NimbleBridge_Error Unsubscribe(List<string> personaIds)
	{
		return UpdateStatus(null);
	}
}
