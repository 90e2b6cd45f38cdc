/*
 * Wraps the native account calls for email login, logout, email registration and registration-code
 * resend, plus a synchronous login-state query. Each asynchronous method stores the caller's
 * RequestCallback with NimbleBridge_CallbackHelper.MakeCallbackData and passes the returned IntPtr
 * to native code together with the static OnRequestCallback. When native code replies,
 * OnRequestCallback uses that IntPtr to find the stored delegate, turns the reply into a JSONNode
 * and a NimbleBridge_Error, and queues the delegate through RunOnMainThread. Instances hold no
 * state, so any instance from GetComponent behaves the same.
 */
using AOT;
using System;
using System.Runtime.InteropServices;
using SimpleJSON;

public class NimbleBridge_NexusDrateDorService
{
    [DllImport("NimbleCInterface")]
    private static extern int NimbleBridge_NexusDrateDor_getState();

    /// <summary>
    /// GetState casts the native integer straight to this enum, so LOGGED_IN must stay 0 and
    /// LOGGED_OUT 1; reordering the members changes what GetState reports.
    /// </summary>
    public enum State
    {
        LOGGED_IN,
        LOGGED_OUT
    }

    private NimbleBridge_NexusDrateDorService()
    {
    }

    [DllImport("NimbleCInterface")]
    private static extern void
    NimbleBridge_NexusDrateDor_loginWithPassword(
            [MarshalAs(UnmanagedType.LPStr)] string email,
            [MarshalAs(UnmanagedType.LPStr)] string password,
            BridgeRequestCallback callback,
            IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void
    NimbleBridge_NexusDrateDor_loginWithCode(
            [MarshalAs(UnmanagedType.LPStr)] string email,
            [MarshalAs(UnmanagedType.LPStr)] string code,
            BridgeRequestCallback callback,
            IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void
    NimbleBridge_NexusDrateDor_logout();

    [DllImport("NimbleCInterface")]
    private static extern void
    NimbleBridge_NexusDrateDor_registerEmail(
            [MarshalAs(UnmanagedType.LPStr)] string email,
            [MarshalAs(UnmanagedType.LPStr)] string dob,
            [MarshalAs(UnmanagedType.LPStr)] string languageCode,
            [MarshalAs(UnmanagedType.LPStr)] string countryCode,
            BridgeRequestCallback callback,
            IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void
    NimbleBridge_NexusDrateDor_resendRegistrationCode(
            [MarshalAs(UnmanagedType.LPStr)] string email,
            BridgeRequestCallback callback,
            IntPtr callbackData);

    /// <summary>
    /// Cdecl signature native code uses to reply: data arrives as an ANSI string, errorPtr as the
    /// native error, and callbackDataPtr as the value given to MakeCallbackData.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeRequestCallback(
            [MarshalAs(UnmanagedType.LPStr)] string data,
            [In] IntPtr errorPtr,
            IntPtr callbackDataPtr);

    public delegate void RequestCallback(JSONNode data, NimbleBridge_Error error);

    /// <summary>
    /// The attribute lets AOT builds hand this static method to native code as a function pointer.
    /// JSON and error are built before RunOnMainThread, so the queued lambda captures only managed
    /// values; the cast assumes callbackDataPtr came from a method below, all of which store a
    /// RequestCallback.
    /// </summary>
    [MonoPInvokeCallback(typeof(BridgeRequestCallback))]
    private static void OnRequestCallback(
            string data, IntPtr errorPtr, IntPtr callbackDataPtr)
    {
        NimbleBridge_CallbackHelper callbackHelper = NimbleBridge_CallbackHelper.Get();
        JSONNode json = JSON.Parse(data);
        var error = new NimbleBridge_Error(errorPtr);
        var callback = (RequestCallback)callbackHelper.GetData(callbackDataPtr);
        callbackHelper.RunOnMainThread(callbackDataPtr, () => callback(json, error));
    }

    public static NimbleBridge_NexusDrateDorService GetComponent()
    {
        return new NimbleBridge_NexusDrateDorService();
    }

    /// <summary>
    /// A native value other than 0 or 1 becomes an unnamed State value, not an exception.
    /// </summary>
    public State GetState()
    {
        return (State)NimbleBridge_NexusDrateDor_getState();
    }

    /// <summary>
    /// The callback is stored before the native call so OnRequestCallback can find it whenever the
    /// reply arrives; this method returns as soon as the native call does, and the result comes
    /// only through the callback.
    /// </summary>
    public void LoginWithPassword(string email, string password, RequestCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);

        var headerArrayPtr = IntPtr.Zero;
        try
        {
            NimbleBridge_NexusDrateDor_loginWithPassword(email, password, OnRequestCallback, callbackData);
        }
        finally
        {
            MarshalUtility.DisposeStringArrayPtr(headerArrayPtr);
        }
    }

    public void LoginWithCode(string email, string code, RequestCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);

        var headerArrayPtr = IntPtr.Zero;
        try
        {
            NimbleBridge_NexusDrateDor_loginWithCode(email, code, OnRequestCallback, callbackData);
        }
        finally
        {
            MarshalUtility.DisposeStringArrayPtr(headerArrayPtr);
        }
    }

    public void Logout()
    {
        NimbleBridge_NexusDrateDor_logout();
    }

    /// <summary>
    /// dob, languageCode and countryCode are passed on unchanged as ANSI strings; this method
    /// checks none of their formats.
    /// </summary>
    public void RegisterEmail(string email, string dob, string languageCode, string countryCode, RequestCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);

        var headerArrayPtr = IntPtr.Zero;
        try
        {
            NimbleBridge_NexusDrateDor_registerEmail(email, dob, languageCode, countryCode, OnRequestCallback, callbackData);
        }
        finally
        {
            MarshalUtility.DisposeStringArrayPtr(headerArrayPtr);
        }
    }

    public void ResendRegistrationCode(string email, RequestCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);

        var headerArrayPtr = IntPtr.Zero;
        try
        {
            NimbleBridge_NexusDrateDor_resendRegistrationCode(email, OnRequestCallback, callbackData);
        }
        finally
        {
            MarshalUtility.DisposeStringArrayPtr(headerArrayPtr);
        }
    }
}
