/*
 * Wraps a native messaging service for managed callers. Each public method registers its managed
 * callback with NimbleBridge_CallbackHelper to get an opaque data pointer, then calls a native
 * entry point with a static trampoline and that pointer. When native code calls a trampoline, it
 * looks up the managed callback by that pointer, wraps native channel, error and message pointers,
 * and hands the user callback to RunOnMainThread. Connect also registers a notification listener
 * whose connection-error and disconnect events come back through two function pointers held in
 * static fields. The add-listener methods return handle objects that the matching remove methods
 * take back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using AOT;

/// <summary>
/// Instances hold no fields, and every method forwards to static native functions, so all instances
/// from GetComponent behave the same.
/// </summary>
public class NimbleBridge_MessagingService
{
    /// <summary>
    /// Private, so callers outside this class get instances through GetComponent.
    /// </summary>
    private NimbleBridge_MessagingService()
    {
    }

    // Held statically so the native side can call these for the whole life of the process.
    private static readonly BridgeOnConnectionErrorCallback connectionErrorDelegate = new BridgeOnConnectionErrorCallback(NimbleBridge_MessagingService.OnConnectionErrorCallback);
    private static readonly BridgeOnDisconnectedCallback disconnectedDelegate = new BridgeOnDisconnectedCallback(NimbleBridge_MessagingService.OnDisconnectedCallback);

    /// <summary>
    /// Passed by value to the native connect call. C# structs use sequential layout by default, so
    /// the field order onConnectionError, onDisconnected, data must match the native struct.
    /// </summary>
    private struct BridgeMessagingNotificationListener
    {
        public IntPtr onConnectionError;
        public IntPtr onDisconnected;
        /// <summary>
        /// Opaque callback-data pointer from MakeCallbackData for the notification listener. The
        /// two listener trampolines look it up with GetData and cast it back to
        /// NimbleBridge_MessagingNotificationListener.
        /// </summary>
        public IntPtr data;

        public BridgeMessagingNotificationListener(IntPtr cbPtr)
        {
            // The delegate instances used here are held in static fields, so they stay reachable
            // after this constructor ends.
            this.onConnectionError = Marshal.GetFunctionPointerForDelegate(connectionErrorDelegate);
            this.onDisconnected = Marshal.GetFunctionPointerForDelegate(disconnectedDelegate);
            this.data = cbPtr;
        }
    }

    /// <summary>
    /// Managed result built by OnChatInvitationReceivedCallback from a NativeChatInvitation;
    /// members is a new list made for each invitation.
    /// </summary>
    public struct ChatInvitation
    {
        public NimbleBridge_MessagingChannel channel;
        public string fromUserId;
        public List<String> members;
    }

    /// <summary>
    /// Holds the native handle returned by the add call; RemoveChatInvitationReceivedListener sets
    /// it to IntPtr.Zero after removing.
    /// </summary>
    public class ChatInvitationReceivedListener
    {
        internal IntPtr listener;

        internal ChatInvitationReceivedListener(IntPtr listener)
        {
            this.listener = listener;
        }
    }

    /// <summary>
    /// Same handle scheme as ChatInvitationReceivedListener, used by the message-received add and
    /// remove methods.
    /// </summary>
    public class MessageReceivedListener
    {
        internal IntPtr listener;

        internal MessageReceivedListener(IntPtr listener)
        {
            this.listener = listener;
        }
    }

    public delegate void ChannelAssignCallback(NimbleBridge_MessagingChannel channel, NimbleBridge_Error error);

    public delegate void ChatInvitationReceivedCallback(ChatInvitation invitation);

    public delegate void ConnectCallback(NimbleBridge_MessagingChannel[] channels, NimbleBridge_Error error);

    /// <summary>
    /// OnDisconnectedCallback casts the native int straight to this enum, so 0 to 3 map to these
    /// members in declared order; reordering them changes which reason each native value means.
    /// </summary>
    public enum DisconnectionReason
    {
        EXPLICIT_DISCONNECT,
        APP_SUSPENDED,
        USER_ID_CHANGE,
        CONNECTION_ERROR
    }

    public delegate void GenericCallback(NimbleBridge_Error error);

    public delegate void MessageReceivedCallback(NimbleBridge_MessagingMessage message);

    /// <summary>
    /// Read from native memory in declared field order: a channel wrapper handle, a C string for
    /// the sender and a native string array for the members.
    /// </summary>
    private struct NativeChatInvitation
    {
        public IntPtr channelWrapper;
        public IntPtr fromUserId;
        public IntPtr memberArray;
    }

    /// <summary>
    /// Passed by value to the native assignWorldChat call, so its field layout is part of that
    /// native contract.
    /// </summary>
    public struct WorldChatRequest
    {
        public string worldChatName;
    }

    /// <summary>
    /// Native fields are turned into managed values on the thread that calls in, and only the
    /// user's callback is deferred to the main thread.
    /// </summary>
    [AOT.MonoPInvokeCallbackAttribute(typeof(BridgeChatInvitationReceivedCallback))]
    private static void OnChatInvitationReceivedCallback(NativeChatInvitation nativeInvitation, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper cbHelper = NimbleBridge_CallbackHelper.Get();
        ChatInvitation invitation = new ChatInvitation();
        invitation.channel = new NimbleBridge_MessagingChannel(nativeInvitation.channelWrapper);
        // PtrToStringAnsi copies the sender id into a managed string, so the value no longer
        // depends on the native buffer.
        invitation.fromUserId = Marshal.PtrToStringAnsi(nativeInvitation.fromUserId);

        // AddRange keeps the order of the array from ConvertPtrToArray; for example, two member
        // ids become a two-element list in the same order.
        String[] memberList = MarshalUtility.ConvertPtrToArray(nativeInvitation.memberArray);
        invitation.members = new List<string>();
        invitation.members.AddRange(memberList);

        // The callback is looked up before the hop, and the lambda captures it together with the
        // converted invitation.
        ChatInvitationReceivedCallback callback = (ChatInvitationReceivedCallback)cbHelper.GetData(callbackDataPtr);
        cbHelper.RunOnMainThread(callbackDataPtr, () => {
            callback(invitation);
        });
    }

    /// <summary>
    /// PtrToMessage picks the wrapper subclass before the user's handler is queued.
    /// </summary>
    [AOT.MonoPInvokeCallbackAttribute(typeof(BridgeMessageReceivedCallback))]
    private static void OnMessageReceivedCallback(IntPtr messagePtr, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper cbHelper = NimbleBridge_CallbackHelper.Get();
        NimbleBridge_MessagingMessage message = PtrToMessage(messagePtr);

        MessageReceivedCallback callback = (MessageReceivedCallback)cbHelper.GetData(callbackDataPtr);
        cbHelper.RunOnMainThread(callbackDataPtr, () => {
            callback(message);
        });
    }

    /// <summary>
    /// Shared by Connect and FetchChannelList, since both report a channel array plus an error.
    /// </summary>
    [AOT.MonoPInvokeCallbackAttribute(typeof(BridgeConnectCallback))]
    private static void OnConnectCallback(NimbleBridge_MessagingChannelArray channelArray, IntPtr errorPtr, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper cbHelper = NimbleBridge_CallbackHelper.Get();

        // With Size 3, three handles come back and are wrapped in the same order. If an empty
        // array comes back, the loop never runs and the callback gets an empty array.
        IntPtr[] channelsPtrs = MarshalUtility.ConvertPtrToArray<IntPtr>(channelArray.Size, channelArray.Channels);
        NimbleBridge_MessagingChannel[] channels = new NimbleBridge_MessagingChannel[channelsPtrs.Length];
        for (int i = 0; i < channels.Length; i++)
        {
            channels[i] = new NimbleBridge_MessagingChannel(channelsPtrs[i]);
        }

        // A NimbleBridge_Error is created whatever errorPtr holds, so the callback never receives
        // a null error object.
        NimbleBridge_Error error = new NimbleBridge_Error(errorPtr);

        ConnectCallback callback = (ConnectCallback)cbHelper.GetData(callbackDataPtr);
        cbHelper.RunOnMainThread(callbackDataPtr, () => {
            callback(channels, error);
        });

        // Normally we need to free the callback data, but this callback will only be called once, so don't free it.
    }

    /// <summary>
    /// Completion trampoline for InitiateChat and SendMessage, both of which report only an error.
    /// </summary>
    [AOT.MonoPInvokeCallbackAttribute(typeof(BridgeGenericCallback))]
    private static void OnGenericCallback(IntPtr errorPtr, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper cbHelper = NimbleBridge_CallbackHelper.Get();

        NimbleBridge_Error error = new NimbleBridge_Error(errorPtr);
        GenericCallback callback = (GenericCallback)cbHelper.GetData(callbackDataPtr);
        cbHelper.RunOnMainThread(callbackDataPtr, () => {
            callback(error);
        });
    }

    /// <summary>
    /// Completion trampoline for AssignWorldChat; the channel wrapper is built from channelPtr
    /// whether or not an error is reported.
    /// </summary>
    [AOT.MonoPInvokeCallbackAttribute(typeof(BridgeChannelAssignCallback))]
    private static void OnChannelAssignCallback(IntPtr channelPtr, IntPtr errorPtr, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper cbHelper = NimbleBridge_CallbackHelper.Get();

        NimbleBridge_Error error = new NimbleBridge_Error(errorPtr);
        NimbleBridge_MessagingChannel channel = new NimbleBridge_MessagingChannel(channelPtr);
        ChannelAssignCallback callback = (ChannelAssignCallback)cbHelper.GetData(callbackDataPtr);
        cbHelper.RunOnMainThread(callbackDataPtr, () => {
            callback(channel, error);
        });
    }

    /// <summary>
    /// Reached through the function pointer stored in BridgeMessagingNotificationListener, not
    /// through a delegate passed with each call.
    /// </summary>
    [AOT.MonoPInvokeCallbackAttribute(typeof(BridgeOnConnectionErrorCallback))]
    private static void OnConnectionErrorCallback(IntPtr errorPtr, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper cbHelper = NimbleBridge_CallbackHelper.Get();
        NimbleBridge_Error error = new NimbleBridge_Error(errorPtr);
        NimbleBridge_MessagingNotificationListener listener = (NimbleBridge_MessagingNotificationListener)cbHelper.GetData(callbackDataPtr);
        cbHelper.RunOnMainThread(callbackDataPtr, () => {
            listener.OnConnectionError(error);
        });
    }

    [AOT.MonoPInvokeCallbackAttribute(typeof(BridgeOnDisconnectedCallback))]
    private static void OnDisconnectedCallback(int reason, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper cbHelper = NimbleBridge_CallbackHelper.Get();
        NimbleBridge_MessagingNotificationListener listener = (NimbleBridge_MessagingNotificationListener)cbHelper.GetData(callbackDataPtr);
        cbHelper.RunOnMainThread(callbackDataPtr, () => {
            // Plain cast with no range check: 0 becomes EXPLICIT_DISCONNECT and 2 becomes
            // USER_ID_CHANGE, while a value outside 0 to 3 arrives as an unnamed
            // DisconnectionReason.
            listener.OnDisconnect((DisconnectionReason) reason);
        });
    }

    // This is so when we receive new message types, we can keep the old message interface
    public static NimbleBridge_MessagingMessage PtrToMessage(IntPtr ptr)
    {
        // Checks run in the order chat, notification, custom. The first native check that returns
        // true decides the subclass, so a handle passing more than one check becomes a chat
        // message.
        if (NimbleBridge_ChatMessage_isChatMessage(ptr))
        {
            return new NimbleBridge_ChatMessage(ptr);
        }
        else if (NimbleBridge_NotificationMessage_isNotificationMessage(ptr))
        {
            return new NimbleBridge_NotificationMessage(ptr);
        }
        else if (NimbleBridge_CustomMessage_isCustomMessage(ptr))
        {
            return new NimbleBridge_CustomMessage(ptr);
        }
        else
        {
            // Reached when none of the three checks match; no wrapper is created, and from
            // OnMessageReceivedCallback no handler gets queued.
            throw new Exception("Got unknown message type");
        }
    }

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern bool NimbleBridge_ChatMessage_isChatMessage(IntPtr wrapper);

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern bool NimbleBridge_NotificationMessage_isNotificationMessage(IntPtr wrapper);

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern bool NimbleBridge_CustomMessage_isCustomMessage(IntPtr wrapper);


    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_MessagingService_connect(BridgeConnectCallback callback, IntPtr callbackData, BridgeMessagingNotificationListener listener);

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_MessagingService_disconnect();

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_MessagingService_attach();

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_MessagingService_detach();


    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_MessagingService_fetchChannelList(BridgeConnectCallback callback, IntPtr callbackData);

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern IntPtr NimbleBridge_MessagingService_addChatInvitationReceivedListener(BridgeChatInvitationReceivedCallback callback, IntPtr callbackData);

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_MessagingService_removeChatInvitationReceivedListener(IntPtr listener);

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_MessagingService_initiateChat(IntPtr userIds, BridgeGenericCallback callback, IntPtr callbackData);

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern IntPtr NimbleBridge_MessagingService_addMessageReceivedListener(BridgeMessageReceivedCallback callback, IntPtr callbackData);

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_MessagingService_removeMessageReceivedListener(IntPtr listener);

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_MessagingService_sendMessage(NimbleBridge_MessagingMessage message, BridgeGenericCallback callback, IntPtr callbackData);

    // Cannot delegate because it is statically invoked
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_MessagingService_assignWorldChat(WorldChatRequest worldChatRequest, BridgeChannelAssignCallback callback, IntPtr callbackData);

    /// <summary>
    /// These Cdecl delegate types describe the native callback signatures; parameter order and
    /// types must match what the native code passes.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeChannelAssignCallback(IntPtr channelPtr, IntPtr errorPtr, IntPtr callbackDataPtr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeChatInvitationReceivedCallback(NativeChatInvitation invitation, IntPtr callbackDataPtr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeConnectCallback(NimbleBridge_MessagingChannelArray channelArray, IntPtr errorPtr, IntPtr callbackDataPtr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeGenericCallback(IntPtr errorPtr, IntPtr callbackDataPtr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeMessageReceivedCallback(IntPtr messagePtr, IntPtr callbackDataPtr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeOnConnectionErrorCallback(IntPtr errorPtr, IntPtr callbackDataPtr);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeOnDisconnectedCallback(int reason, IntPtr callbackDataPtr);

    /// <summary>
    /// Returns a new instance on each call; since instances hold no state, callers may keep one or
    /// ask again.
    /// </summary>
    public static NimbleBridge_MessagingService GetComponent()
    {
        return new NimbleBridge_MessagingService();
    }

    /// <summary>
    /// The callback is registered first so its data pointer can go to native code together with
    /// OnChatInvitationReceivedCallback. The returned native handle is wrapped for later removal.
    /// </summary>
    public ChatInvitationReceivedListener AddChatInvitationReceivedListener(ChatInvitationReceivedCallback callback)
    {
        IntPtr id = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        return new ChatInvitationReceivedListener(NimbleBridge_MessagingService_addChatInvitationReceivedListener(OnChatInvitationReceivedCallback, id));
    }

    public void RemoveChatInvitationReceivedListener(ChatInvitationReceivedListener listener)
    {
        // A zero handle marks a listener that is already removed, so calling this again does
        // nothing.
        if (listener.listener != IntPtr.Zero)
        {
            NimbleBridge_MessagingService_removeChatInvitationReceivedListener(listener.listener);
            listener.listener = IntPtr.Zero;
        }
    }

    public MessageReceivedListener AddMessageReceivedListener(MessageReceivedCallback callback)
    {
        IntPtr id = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        return new MessageReceivedListener(NimbleBridge_MessagingService_addMessageReceivedListener(OnMessageReceivedCallback, id));
    }

    public void RemoveMessageReceivedListener(MessageReceivedListener listener)
    {
        // Same guard as for invitation listeners: after the first removal the handle is zero and
        // later calls do nothing.
        if (listener.listener != IntPtr.Zero)
        {
            NimbleBridge_MessagingService_removeMessageReceivedListener(listener.listener);
            listener.listener = IntPtr.Zero;
        }
    }

    /// <summary>
    /// Two data entries are made: one for the connect result and one for the listener that receives
    /// connection-error and disconnect events.
    /// </summary>
    public void Connect(ConnectCallback callback, NimbleBridge_MessagingNotificationListener listener)
    {
        NimbleBridge_CallbackHelper cbHelper = NimbleBridge_CallbackHelper.Get();
        IntPtr id = cbHelper.MakeCallbackData(callback);
        // The listener's data pointer goes into the struct, and its two function pointers come
        // from the static delegates.
        BridgeMessagingNotificationListener notif = new BridgeMessagingNotificationListener(cbHelper.MakeCallbackData(listener));
        NimbleBridge_MessagingService_connect(OnConnectCallback, id, notif);
    }

    public void Disconnect()
    {
        NimbleBridge_MessagingService_disconnect();
    }

    /// <summary>
    /// Attach and Detach forward straight to native code with no arguments and no callback.
    /// </summary>
    public void Attach()
    {
        NimbleBridge_MessagingService_attach();
    }

    public void Detach()
    {
        NimbleBridge_MessagingService_detach();
    }

    /// <summary>
    /// The result comes back through OnConnectCallback as a ConnectCallback, the same shape Connect
    /// uses.
    /// </summary>
    public void FetchChannelList(ConnectCallback callback)
    {
        NimbleBridge_CallbackHelper cbHelper = NimbleBridge_CallbackHelper.Get();
        IntPtr id = cbHelper.MakeCallbackData(callback);
        NimbleBridge_MessagingService_fetchChannelList(OnConnectCallback, id);
    }

    public void InitiateChat(List<String> userIds, GenericCallback callback)
    {
        IntPtr id = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        // The list becomes a native string array for the call. The callback is registered before
        // it, so its data pointer exists by the time native code can call back.
        IntPtr userIdArray = MarshalUtility.ConvertArrayToPtr(userIds);
        NimbleBridge_MessagingService_initiateChat(userIdArray, OnGenericCallback, id);
    }

    public void AssignWorldChat(WorldChatRequest worldChatRequest, ChannelAssignCallback callback)
    {
        // The request struct is passed by value, and the result arrives through
        // OnChannelAssignCallback.
        IntPtr id = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_MessagingService_assignWorldChat(worldChatRequest, OnChannelAssignCallback, id);
    }

    public void SendMessage(NimbleBridge_MessagingMessage message, GenericCallback callback)
    {
        IntPtr id = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        // The message wrapper itself is the native argument, as in GetNotificationType, which
        // passes this.
        NimbleBridge_MessagingService_sendMessage(message, OnGenericCallback, id);
    }
}
