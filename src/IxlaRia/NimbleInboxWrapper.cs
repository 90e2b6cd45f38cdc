/*
 * Adapts the inbox and inbox-notification bridge components to the NimbleInbox and
 * NimbleInboxNotificationService interfaces. The constructor fetches both components once. Every
 * method forwards to one of the two components, and single-id calls wrap the id in a one-element
 * array and reuse the batch methods. Listener adders return handles that must be passed back to
 * the matching remove method to unregister.
 */
using UnityEngine;
using UnityEngine.Assertions;
using strange.extensions.injector;

namespace IxlaRia
{
public class NimbleInboxWrapper : NimbleInbox, NimbleInboxNotificationService
{
	private readonly NimbleBridge_InboxService nimbleInboxService;
	private readonly NimbleBridge_InboxNotificationService nimbleInboxNotificationService;

	/// <summary>
	/// Both components are cached here, so later calls reach the same instances.
	/// </summary>
	public NimbleInboxWrapper ()
	{
		nimbleInboxService = NimbleBridge_InboxService.GetComponent();
		nimbleInboxNotificationService = NimbleBridge_InboxNotificationService.GetComponent();
	}

	//Retrieve messages in the current user's Inbox
	public void FetchMessages(FetchInboxCallback callback, int maxResults)
	{
		nimbleInboxService.FetchInboxMessages(callback, maxResults);
	}

	public void DeleteMessage(string messageId, InboxCallback callback)
	{
		DeleteMessages(new string[]{ messageId }, callback);
	}

	public void DeleteMessages(string[] messageIds, InboxCallback callback)
	{
		nimbleInboxService.DeleteMessages(messageIds, callback);
	}

	public void MarkMessageRead(string messageId, InboxCallback callback)
	{
		MarkMessagesRead(new string[]{ messageId }, callback);
	}

	public void MarkMessagesRead(string[] messageIds, InboxCallback callback)
	{
		// Passes true as the new read status for every listed id.
		nimbleInboxService.UpdateReadStatus(messageIds, true, callback);
	}

	//MULTICHANNEL
 	public void Connect(NimbleBridge_InboxNotificationService.ConnectCallback callback)
 	{
		nimbleInboxNotificationService.Connect (callback);
	}

	public void Disconnect()
	{
		nimbleInboxNotificationService.Disconnect ();
	}

	/// <summary>
	/// Keep the returned handle, because RemoveNotificationListener takes it to unregister this
	/// callback.
	/// </summary>
	public NimbleBridge_InboxNotificationService.NotificationListener AddNotificationListener 
		(NimbleBridge_InboxNotificationService.NotificationCallback callback)
	{
		return nimbleInboxNotificationService.AddInboxNotificationListener (callback);
	}

	public void RemoveNotificationListener(NimbleBridge_InboxNotificationService.NotificationListener listener)
	{
		nimbleInboxNotificationService.RemoveInboxNotificationListener (listener);
	}

	/// <summary>
	/// Follows the same handle pattern, paired with RemoveDisconnectedListener.
	/// </summary>
	public NimbleBridge_InboxNotificationService.DisconnectedListener AddDisconnectedListener 
		(NimbleBridge_InboxNotificationService.DisconnectedCallback callback)
	{
		return nimbleInboxNotificationService.AddInboxDisconnectedListener (callback);
	}

	public void RemoveDisconnectedListener(NimbleBridge_InboxNotificationService.DisconnectedListener listener)
	{
		nimbleInboxNotificationService.RemoveInboxDisconnectedListener (listener);
	}
}
}
