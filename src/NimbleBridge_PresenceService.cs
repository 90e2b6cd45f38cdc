/*
 * Bridges the native presence service: connect and disconnect, attach and detach, posting the
 * local status, subscribing to persona IDs, and listeners for status updates, errors and
 * disconnections. All three listeners and Connect follow one pattern: the delegate is stored with
 * NimbleBridge_CallbackHelper.MakeCallbackData, native code gets a static MonoPInvokeCallback
 * method plus the returned IntPtr, and that method later looks the delegate up and queues it with
 * RunOnMainThread. Add methods return a wrapper around the native listener handle that the
 * matching Remove method needs. UpdateStatus, Subscribe and Unsubscribe instead return their
 * NimbleBridge_Error at once.
 */
using AOT;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

public class NimbleBridge_PresenceService
{
    private NimbleBridge_PresenceService()
    {
    }

    [DllImport("NimbleCInterface")]
    private static extern IntPtr
    NimbleBridge_PresenceService_addPresenceUpdatedListener(BridgePresenceStatusCallback callback,
            IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void
    NimbleBridge_PresenceService_removePresenceUpdatedListener(IntPtr listener);

    /// <summary>
    /// The struct arrives by value, so OnPresenceStatusCallback reads its fields directly without
    /// freeing anything.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgePresenceStatusCallback(NativePresenceUpdate presenceUpdate,
            IntPtr callbackDataPtr);

    /// <summary>
    /// Sequential layout mirrors the struct native code passes; the two IntPtr fields point at ANSI
    /// strings that OnPresenceStatusCallback copies into managed strings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct NativePresenceUpdate
    {
        public IntPtr personaId;
        public IntPtr status;
        public long timestamp;
    }

    /// <summary>
    /// Managed copy of NativePresenceUpdate given to user code, holding no native pointers.
    /// </summary>
    public struct PresenceStatusUpdate
    {
        public string personaId;
        public string status;
        public long timestamp;
    }

    public delegate void PresenceStatusCallback(PresenceStatusUpdate statusUpdate);

    /// <summary>
    /// Holds the native handle from registration; RemovePresenceUpdatedListener zeroes it, so
    /// removing the same listener twice calls native code only once.
    /// </summary>
    public class PresenceUpdatedListener
    {
        internal PresenceUpdatedListener(IntPtr listener)
        {
            this.listener = listener;
        }

        internal IntPtr listener;
    }

    /// <summary>
    /// Strings are copied from the native pointers before RunOnMainThread, so the queued lambda
    /// uses only managed values; a zero pointer becomes a null string.
    /// </summary>
    [MonoPInvokeCallback(typeof(BridgePresenceStatusCallback))]
    private static void OnPresenceStatusCallback(NativePresenceUpdate presenceUpdate, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper callbackHelper = NimbleBridge_CallbackHelper.Get();

        PresenceStatusUpdate statusUpdate = new PresenceStatusUpdate
        {
            personaId = Marshal.PtrToStringAnsi(presenceUpdate.personaId),
            status = Marshal.PtrToStringAnsi(presenceUpdate.status),
            timestamp = presenceUpdate.timestamp,
        };

        // The cast assumes callbackDataPtr came from AddPresenceUpdatedListener, which stores a
        // PresenceStatusCallback.
        var presenceStatusUpdateCallback = (PresenceStatusCallback)callbackHelper.GetData(callbackDataPtr);
        callbackHelper.RunOnMainThread(callbackDataPtr, () => presenceStatusUpdateCallback(statusUpdate));
    }

    public static NimbleBridge_PresenceService GetComponent()
    {
        return new NimbleBridge_PresenceService();
    }

    /// <summary>
    /// Native code gets the static OnPresenceStatusCallback and the stored-delegate handle; the
    /// returned native listener is wrapped so it can later be removed.
    /// </summary>
    public PresenceUpdatedListener AddPresenceUpdatedListener(PresenceStatusCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        return new PresenceUpdatedListener(NimbleBridge_PresenceService_addPresenceUpdatedListener(OnPresenceStatusCallback, callbackData));
    }

    /// <summary>
    /// A null listener throws NullReferenceException, since listener.listener is read without a
    /// check.
    /// </summary>
    public void RemovePresenceUpdatedListener(PresenceUpdatedListener listener)
    {
        if (listener.listener != IntPtr.Zero)
        {
            NimbleBridge_PresenceService_removePresenceUpdatedListener(listener.listener);
            listener.listener = IntPtr.Zero;
        }
    }

    [DllImport("NimbleCInterface")]
    private static extern IntPtr
    NimbleBridge_PresenceService_addPresenceErrorListener(BridgePresenceErrorCallback callback,
            IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void
    NimbleBridge_PresenceService_removePresenceErrorListener(IntPtr listener);

    /// <summary>
    /// Argument order here is error first, then data, unlike the account service's request
    /// callback, which passes data first.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgePresenceErrorCallback([In] IntPtr errorPtr,
            [MarshalAs(UnmanagedType.LPStr)] string data, IntPtr callbackDataPtr);

    public delegate void PresenceErrorCallback(NimbleBridge_Error error, string data);

    public class PresenceErrorListener
    {
        internal PresenceErrorListener(IntPtr listener)
        {
            this.listener = listener;
        }

        internal IntPtr listener;
    }

    [MonoPInvokeCallback(typeof(BridgePresenceErrorCallback))]
    private static void OnPresenceErrorCallback(IntPtr errorPtr, string data, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper callbackHelper = NimbleBridge_CallbackHelper.Get();

        var error = new NimbleBridge_Error(errorPtr);
        var callback = (PresenceErrorCallback)callbackHelper.GetData(callbackDataPtr);
        callbackHelper.RunOnMainThread(callbackDataPtr, () => callback(error, data));
    }

    /// <summary>
    /// Same registration as AddPresenceUpdatedListener, for error reports carrying a
    /// NimbleBridge_Error and an ANSI data string.
    /// </summary>
    public PresenceErrorListener AddPresenceerrorListener(PresenceErrorCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        return new PresenceErrorListener(NimbleBridge_PresenceService_addPresenceErrorListener(OnPresenceErrorCallback, callbackData));
    }

    public void RemovePresenceErrorListener(PresenceErrorListener listener)
    {
        if (listener.listener != IntPtr.Zero)
        {
            NimbleBridge_PresenceService_removePresenceErrorListener(listener.listener);
            listener.listener = IntPtr.Zero;
        }
    }

    [DllImport("NimbleCInterface")]
    private static extern IntPtr
    NimbleBridge_PresenceService_addPresenceDisconnectedListener(BridgePresenceDisconnectedCallback callback,
            IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void
    NimbleBridge_PresenceService_removePresenceDisconnectedListener(IntPtr listener);

    /// <summary>
    /// The reason arrives as a plain int and is cast to
    /// NimbleBridge_MessagingService.DisconnectionReason, so an unlisted value becomes an unnamed
    /// enum value.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgePresenceDisconnectedCallback(int disconnectionReason,
            IntPtr callbackDataPtr);

    public delegate void PresenceDisconnectedCallback(
        NimbleBridge_MessagingService.DisconnectionReason disconnectionReason);

    public class PresenceDisconnectedListener
    {
        internal PresenceDisconnectedListener(IntPtr listener)
        {
            this.listener = listener;
        }

        internal IntPtr listener;
    }

    [MonoPInvokeCallback(typeof(BridgePresenceDisconnectedCallback))]
    private static void OnPresenceDisconnectedCallback(int disconnectionReason, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper callbackHelper = NimbleBridge_CallbackHelper.Get();

        var callback = (PresenceDisconnectedCallback)callbackHelper.GetData(callbackDataPtr);
        callbackHelper.RunOnMainThread(callbackDataPtr, () => callback((NimbleBridge_MessagingService.DisconnectionReason)disconnectionReason));
    }

    public PresenceDisconnectedListener AddPresenceDisconnectedListener(PresenceDisconnectedCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        return new PresenceDisconnectedListener(NimbleBridge_PresenceService_addPresenceDisconnectedListener(OnPresenceDisconnectedCallback, callbackData));
    }

    public void RemovePresenceDisconnectedListener(PresenceDisconnectedListener listener)
    {
        if (listener.listener != IntPtr.Zero)
        {
            NimbleBridge_PresenceService_removePresenceDisconnectedListener(listener.listener);
            listener.listener = IntPtr.Zero;
        }
    }

    [DllImport("NimbleCInterface")]
    private static extern void
    NimbleBridge_PresenceService_connect(BridgePresenceCallback callback, IntPtr callbackData);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgePresenceCallback([In] IntPtr errorPtr, IntPtr callbackDataPtr);

    public delegate void PresenceCallback(NimbleBridge_Error error);

    [MonoPInvokeCallback(typeof(BridgePresenceCallback))]
    private static void OnPresenceCallback(IntPtr errorPtr, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper callbackHelper = NimbleBridge_CallbackHelper.Get();

        var error = new NimbleBridge_Error(errorPtr);
        var callback = (PresenceCallback)callbackHelper.GetData(callbackDataPtr);
        callbackHelper.RunOnMainThread(callbackDataPtr, () => callback(error));
    }

    /// <summary>
    /// Each call stores its own callback; the outcome of the connection attempt arrives later
    /// through OnPresenceCallback as a NimbleBridge_Error.
    /// </summary>
    public void Connect(PresenceCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_PresenceService_connect(OnPresenceCallback, callbackData);
    }

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_PresenceService_disconnect();

    public void Disconnect()
    {
        NimbleBridge_PresenceService_disconnect();
    }

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_PresenceService_attach();

    public void Attach()
    {
        NimbleBridge_PresenceService_attach();
    }

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_PresenceService_detach();

    public void Detach()
    {
        NimbleBridge_PresenceService_detach();
    }

    [DllImport("NimbleCInterface")]
    private static extern IntPtr NimbleBridge_PresenceService_updateStatus(
            [MarshalAs(UnmanagedType.LPStr)] string status);

    /// <summary>
    /// Unlike the listener methods this is synchronous: the native call returns an error pointer at
    /// once and it is wrapped straight away.
    /// </summary>
    public NimbleBridge_Error UpdateStatus(string status)
    {
        IntPtr error = NimbleBridge_PresenceService_updateStatus(status);
        return new NimbleBridge_Error(error);
    }

    [DllImport("NimbleCInterface")]
    private static extern IntPtr NimbleBridge_PresenceService_subscribe(IntPtr personaIds);

    /// <summary>
    /// arrayPtr starts at zero so the finally block has a defined value even if ConvertArrayToPtr
    /// throws; the array is freed as soon as the native call returns, so it lives only for that
    /// call.
    /// </summary>
    public NimbleBridge_Error Subscribe(List<string> personaIds)
    {
        IntPtr arrayPtr = IntPtr.Zero;
        try
        {
            arrayPtr = MarshalUtility.ConvertArrayToPtr(personaIds);
            IntPtr error = NimbleBridge_PresenceService_subscribe(arrayPtr);
            return new NimbleBridge_Error(error);
        }
        finally
        {
            MarshalUtility.DisposeStringArrayPtr(arrayPtr);
        }
    }

    [DllImport("NimbleCInterface")]
    private static extern IntPtr NimbleBridge_PresenceService_unsubscribe(IntPtr personaIds);

    /// <summary>
    /// Same convert, call and free sequence as Subscribe.
    /// </summary>
    public NimbleBridge_Error Unsubscribe(List<string> personaIds)
    {
        IntPtr arrayPtr = IntPtr.Zero;
        try
        {
            arrayPtr = MarshalUtility.ConvertArrayToPtr(personaIds);
            IntPtr error = NimbleBridge_PresenceService_unsubscribe(arrayPtr);
            return new NimbleBridge_Error(error);
        }
        finally
        {
            MarshalUtility.DisposeStringArrayPtr(arrayPtr);
        }
    }
}
