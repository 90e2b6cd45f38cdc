/*
 * Exposes a native group notification service from the NimbleCInterface library to managed
 * callers. Each registration stores the managed callback through NimbleBridge_CallbackHelper and
 * passes only the resulting handle to native code, together with a static trampoline method. When
 * native code calls the trampoline, it looks the callback up again by handle and queues it through
 * RunOnMainThread. Native notification fields are copied into managed strings before queuing. The
 * Add methods return listener wrappers that are the only way to unregister, and removal zeroes the
 * wrapper so a repeat removal does nothing.
 */
#pragma warning disable 1591

using System;
using System.Runtime.InteropServices;
using AOT;

public class NimbleBridge_GroupNotificationService
{
	/// <summary>
	/// Native-facing signatures use Cdecl to match the C exports. The trailing pointer is the
	/// handle given at registration, and it is used to find the managed callback again.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate void BridgeConnectCallback (IntPtr errorPtr, IntPtr callbackDataPtr);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate void BridgeDisconnectedCallback (int disconnectedReason, IntPtr callbackDataPtr);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate void BridgeNotificationCallback (NativeNotification nativeNotification, IntPtr callbackDataPtr);

	public delegate void ConnectCallback (NimbleBridge_Error error);
	/// <summary>
	/// The native int reason is cast directly to the messaging service's DisconnectionReason enum,
	/// so both sides must agree on its numeric values.
	/// </summary>
	public delegate void DisconnectedCallback(NimbleBridge_MessagingService.DisconnectionReason disconnectionReason);
	/// <summary>
	/// Wraps an opaque native listener pointer that only this assembly can read or clear.
	/// IntPtr.Zero marks a listener that has already been removed.
	/// </summary>
	public class NotificationListener
	{
		internal NotificationListener(IntPtr listener)
		{
			this.listener = listener;
		}
		internal IntPtr listener;
	}
	public class DisconnectedListener
	{
		internal DisconnectedListener(IntPtr listener)
		{
			this.listener = listener;
		}
		internal IntPtr listener;
	}
	/// <summary>
	/// The native int is cast straight to this enum, so member order matters:
	/// GROUP_JOIN_REQUEST_SENT is 0 and UNDEFINED is 7.
	/// </summary>
	public enum NotificationType
	{
		GROUP_JOIN_REQUEST_SENT,
		GROUP_JOIN_REQUEST_ACCEPTED,
		GROUP_JOIN_REQUEST_REJECTED,
		GROUP_INVITATION_SENT,
		GROUP_MEMBER_KICKED,
		GROUP_MEMBER_ADDED,
		MEMBER_ROLE_CHANGED,
		UNDEFINED
	}
	public struct GroupNotification
	{
		public string fromPersonaId;
		public string fromDisplayName;
		public string groupId;
		public string groupDisplayName;
		public string newRole;
		public NotificationType type;
	}
	public delegate void NotificationCallback(GroupNotification notification);

	//===================================
	// Functions
	//-----------------------------------
	private NimbleBridge_GroupNotificationService()
	{ }

	/// <summary>
	/// Each extern binds to the exported C function of the same name in NimbleCInterface.
	/// </summary>
	[DllImport("NimbleCInterface")]
	static extern void NimbleBridge_GroupNotificationService_connect(BridgeConnectCallback callback, IntPtr callbackData);

	[DllImport("NimbleCInterface")]
	static extern void NimbleBridge_GroupNotificationService_disconnect();

	[DllImport("NimbleCInterface")]
	static extern void NimbleBridge_GroupNotificationService_attach();

	[DllImport("NimbleCInterface")]
	static extern void NimbleBridge_GroupNotificationService_detach();

	[DllImport("NimbleCInterface")]
	static extern IntPtr NimbleBridge_GroupNotificationService_addGroupNotificationListener(BridgeNotificationCallback callback, IntPtr callbackData);

	[DllImport("NimbleCInterface")]
	static extern void NimbleBridge_GroupNotificationService_removeGroupNotificationListener(IntPtr listener);

	[DllImport("NimbleCInterface")]
	static extern IntPtr NimbleBridge_GroupNotificationService_addGroupDisconnectedListener(BridgeDisconnectedCallback callback, IntPtr callbackData);

	[DllImport("NimbleCInterface")]
	static extern void NimbleBridge_GroupNotificationService_removeGroupDisconnectedListener(IntPtr listener);

	[MonoPInvokeCallback(typeof(BridgeConnectCallback))]
	private static void OnConnectCallback (IntPtr errorPtr, IntPtr callbackDataPtr)
	{
		// The error wrapper and the stored callback are both resolved here, on the calling native
		// thread. Only the user callback itself is deferred, and the same handle is passed along
		// to RunOnMainThread.
		var helper = NimbleBridge_CallbackHelper.Get();
		var error = new NimbleBridge_Error(errorPtr);
		var callback = (ConnectCallback) helper.GetData(callbackDataPtr);
		helper.RunOnMainThread(callbackDataPtr, () => {
			callback(error);
		});
	}

	[MonoPInvokeCallback(typeof(BridgeNotificationCallback))]
	private static void OnNotificationCallback (NativeNotification nativeNotification, IntPtr callbackDataPtr)
	{
		var helper = NimbleBridge_CallbackHelper.Get();
		// Every char* field is copied with PtrToStringAnsi before queuing, so the lambda holds
		// managed strings rather than raw pointers. A null pointer yields a null string.
		GroupNotification notification = new GroupNotification();
		notification.fromPersonaId = Marshal.PtrToStringAnsi (nativeNotification.fromPersonaId);
		notification.fromDisplayName = Marshal.PtrToStringAnsi (nativeNotification.fromDisplayName);
		notification.groupId = Marshal.PtrToStringAnsi (nativeNotification.groupId);
		notification.groupDisplayName = Marshal.PtrToStringAnsi (nativeNotification.groupDisplayName);
		notification.newRole = Marshal.PtrToStringAnsi (nativeNotification.newRole);
		// This is a plain cast with no range check, so an unknown int becomes an unnamed enum
		// value rather than UNDEFINED.
		notification.type = (NotificationType)nativeNotification.type;
		var callback = (NotificationCallback) helper.GetData(callbackDataPtr);
		helper.RunOnMainThread(callbackDataPtr, () => {
			callback(notification);
		});
	}

	/// <summary>
	/// Sequential layout lets the five pointers and the int line up with the native struct field by
	/// field. Reordering the fields would misread every notification.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	private struct NativeNotification
	{
		public IntPtr fromPersonaId; //char*
		public IntPtr fromDisplayName; //char*
		public IntPtr groupId; //char*
		public IntPtr groupDisplayName; //char*
		public IntPtr newRole; //char*
		public int type;
	}

 	[MonoPInvokeCallback(typeof(BridgeDisconnectedCallback))]
	private static void OnDisconnectedCallback (int disconnectedReason, IntPtr callbackDataPtr)
	{
		// Follows the same lookup-then-defer pattern as OnConnectCallback, converting the int
		// reason inside the queued lambda.
		var helper = NimbleBridge_CallbackHelper.Get();
		var callback = (DisconnectedCallback)helper.GetData(callbackDataPtr);
		helper.RunOnMainThread(callbackDataPtr, () => {
			callback((NimbleBridge_MessagingService.DisconnectionReason)disconnectedReason);
		});
	}

	public void Connect (ConnectCallback callback)
	{
		// Only the handle crosses into native code. The result arrives later through
		// OnConnectCallback.
		IntPtr callbackDataPtr = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
		NimbleBridge_GroupNotificationService_connect(OnConnectCallback, callbackDataPtr);
	}

	public void Disconnect()
	{
		NimbleBridge_GroupNotificationService_disconnect();
	}

	/// <summary>
	/// Attach and Detach forward straight to native code and keep no managed state.
	/// </summary>
	public void Attach()
	{
		NimbleBridge_GroupNotificationService_attach();
	}

	public void Detach()
	{
		NimbleBridge_GroupNotificationService_detach();
	}

	public NotificationListener AddGroupNotificationListener(NotificationCallback callback)
	{
		// Keep the returned wrapper, since RemoveGroupNotificationListener needs it to unregister.
		IntPtr callbackDataPtr = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
		IntPtr nativeListener = NimbleBridge_GroupNotificationService_addGroupNotificationListener(OnNotificationCallback, callbackDataPtr);
		return new NotificationListener(nativeListener);
	}

	public void RemoveGroupNotificationListener(NotificationListener listener)
	{
		// A zero handle means the listener was already removed, so calling this again is a no-op.
		// A null listener throws NullReferenceException.
		if(listener.listener != IntPtr.Zero)
		{
			NimbleBridge_GroupNotificationService_removeGroupNotificationListener(listener.listener);
			listener.listener = IntPtr.Zero;
		}
	}

	public DisconnectedListener AddGroupDisconnectedListener(DisconnectedCallback callback)
	{
		// Mirrors AddGroupNotificationListener, but with the disconnect trampoline.
		IntPtr callbackDataPtr = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
		IntPtr nativeListener = NimbleBridge_GroupNotificationService_addGroupDisconnectedListener(OnDisconnectedCallback, callbackDataPtr);
		return new DisconnectedListener(nativeListener);
	}

	public void RemoveGroupDisconnectedListener(DisconnectedListener listener)
	{
		// Same zero-handle guard as RemoveGroupNotificationListener.
		if (listener.listener != IntPtr.Zero)
		{
			NimbleBridge_GroupNotificationService_removeGroupDisconnectedListener(listener.listener);
			listener.listener = IntPtr.Zero;
		}
	}

	/// <summary>
	/// Returns a new wrapper on each call. Instances hold no fields and every call is a static
	/// extern, so any instance drives the same native service.
	/// </summary>
	public static NimbleBridge_GroupNotificationService GetComponent()
	{
		return new NimbleBridge_GroupNotificationService();
	}
}
#pragma warning restore 1591
