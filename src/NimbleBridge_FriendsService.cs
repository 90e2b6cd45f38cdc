/*
 * Exposes a native library's friend operations to managed code through callbacks. Each public
 * method registers the caller's delegate with NimbleBridge_CallbackHelper to get an opaque handle.
 * It then calls a P/Invoke entry point, passing a static trampoline and that handle. When native
 * code answers, the trampoline turns the raw pointers into managed wrappers and looks up the
 * stored delegate by handle. It then hands the call to the helper's RunOnMainThread. Three
 * trampolines cover the three reply shapes: a user-list page, a friendship flag, and an error
 * only.
 */
#region Namespace
using System;
using System.Runtime.InteropServices;
using AOT;
#endregion // Namespace
/// <summary>
/// Holds no fields; every operation goes through static externs, so any instance behaves the same
/// as any other.
/// </summary>
public class NimbleBridge_FriendsService
{
    #region Bridge Callbacks
    #region User List Callback
    /// <summary>
    /// Managed signature seen by callers; startIndex, count and totalCount arrive exactly as native
    /// code reported them, with no adjustment on this side.
    /// </summary>
    public delegate void UserListCallback(int startIndex, int count, int totalCount,
        NimbleBridge_FriendsUser[] users, NimbleBridge_Error error);
        
    /// <summary>
    /// Cdecl and this exact parameter order must match the function pointer type the native side
    /// declares. A mismatch corrupts the stack or the arguments rather than failing cleanly.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeUserListCallback(int startIndex, int count, int totalCount,
            IntPtr usersPtr, IntPtr errorPtr, IntPtr callbackDataPtr);
    
    /// <summary>
    /// Under AOT compilation native code can only call static methods marked this way. That is why
    /// the trampoline cannot capture the caller's delegate and must recover it from callbackDataPtr
    /// instead.
    /// </summary>
    [MonoPInvokeCallback(typeof(BridgeUserListCallback))]
    private static void OnUserListCallback(int startIndex, int count,  int totalCount, IntPtr usersPtr, IntPtr errorPtr,
            IntPtr callbackDataPtr)
    {
        var cbHelper = NimbleBridge_CallbackHelper.Get();
        // Each element pointer is wrapped through the NimbleBridge_FriendsUser pointer
        // constructor. The array is built on the calling thread, before the handoff, so only the
        // user delegate runs later.
        NimbleBridge_FriendsUser[] users = MarshalUtility.ConvertPtrToArray(usersPtr,
            (userPtr) => new NimbleBridge_FriendsUser(userPtr));
        var error = new NimbleBridge_Error(errorPtr);
        // The cast relies on the handle having been made from a UserListCallback. The four fetch
        // methods below are the only places this trampoline is passed, and each registers that
        // type.
        var callback = (UserListCallback)cbHelper.GetData(callbackDataPtr);
        // The closure captures the already converted values. RunOnMainThread receives the handle
        // alongside it, and the caller's delegate runs inside that closure.
        cbHelper.RunOnMainThread(callbackDataPtr, () => callback(startIndex , count,  totalCount, users, error));
    }
    #endregion // User List Callback
    #region Check Friendship Callback
    public delegate void CheckFriendshipCallback(bool isFriend, NimbleBridge_Error error);
        
    /// <summary>
    /// The bool parameter uses the default delegate marshaling for bool, a four-byte value, so the
    /// native side must pass an int-sized flag.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeCheckFriendshipCallback(bool isFriend, IntPtr errorPtr,
            IntPtr callbackDataPtr);
    
    /// <summary>
    /// Same pattern as the list trampoline but with no array to convert; CheckFriendship is the
    /// only method that passes it.
    /// </summary>
    [MonoPInvokeCallback(typeof(BridgeCheckFriendshipCallback))]
    private static void OnCheckFriendshipCallback(bool isFriend, IntPtr errorPtr,
            IntPtr callbackDataPtr)
    {
        var cbHelper = NimbleBridge_CallbackHelper.Get();
        var error = new NimbleBridge_Error(errorPtr);
        var callback = (CheckFriendshipCallback)cbHelper.GetData(callbackDataPtr);
        cbHelper.RunOnMainThread(callbackDataPtr, () => callback(isFriend, error));
    }
    #endregion // Check Friendship Callback

       #region Generic Callback
    public delegate void GenericCallback(NimbleBridge_Error error);
        
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BridgeGenericCallback(IntPtr errorPtr, IntPtr callbackDataPtr);
    
    /// <summary>
    /// Shared by every write-style operation; the error wrapper is the only result it forwards, so
    /// callers tell success from failure through it alone.
    /// </summary>
    [MonoPInvokeCallback(typeof(BridgeGenericCallback))]
    private static void OnGenericCallback(IntPtr errorPtr, IntPtr callbackDataPtr)
    {
        var cbHelper = NimbleBridge_CallbackHelper.Get();
        var error = new NimbleBridge_Error(errorPtr);
        var callback = (GenericCallback)cbHelper.GetData(callbackDataPtr);
        cbHelper.RunOnMainThread(callbackDataPtr, () => callback(error));
    }
    #endregion // Generic Callback
    #endregion // Bridge Callbacks
    #region Bridge functions
    /// <summary>
    /// Every entry point lives in the same native library. Each call here converts the trampoline
    /// method group into a delegate of the matching Bridge type.
    /// </summary>
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_fetchFriendList(int startIndex, int count,
            bool withDisplayNames, BridgeUserListCallback callback, IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_fetchInboundInvitations(int startIndex, int count,
            bool withDisplayNames, BridgeUserListCallback callback, IntPtr callbackData);
    
    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_fetchOutboundInvitations(int startIndex, int count,
            bool withDisplayNames, BridgeUserListCallback callback, IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_fetchBlockedUserList(int startIndex, int count,
            bool withDisplayNames, BridgeUserListCallback callback, IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_checkFriendship(string userId,
            BridgeCheckFriendshipCallback callback, IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_sendInvitation(string userId,
            BridgeGenericCallback callback, IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_cancelOutboundInvitation(string userId,
            BridgeGenericCallback callback, IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_deleteFriend(string userId,
            BridgeGenericCallback callback, IntPtr callbackData);
    

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_acceptInvitation(string userId,
            BridgeGenericCallback callback, IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_declineInvitation(string userId,
            BridgeGenericCallback callback, IntPtr callbackData);
    
      [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_blockUser(string userId,
            BridgeGenericCallback callback, IntPtr callbackData);

    [DllImport("NimbleCInterface")]
    private static extern void NimbleBridge_FriendsService_unblockUser(string userId,
            BridgeGenericCallback callback, IntPtr callbackData);
   #endregion // Bridge Functions

    /// <summary>
    /// Private so that instances come only from GetComponent.
    /// </summary>
    private NimbleBridge_FriendsService()
    {
    }
    /// <summary>
    /// startIndex, count and withDisplayNames are forwarded unchanged; nothing here checks ranges,
    /// so negative or zero values reach native code as given.
    /// </summary>
    public void FetchFriendList(int startIndex, int count, bool withDisplayNames, UserListCallback callback)
    {
        // The handle must exist before the extern call, since it is the only link the static
        // trampoline has back to this callback.
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_fetchFriendList(startIndex, count, withDisplayNames, OnUserListCallback, callbackData);
    }
    
    /// <summary>
    /// Identical flow to FetchFriendList; only the native entry point differs, and the reply comes
    /// back through the same list trampoline.
    /// </summary>
    public void FetchInboundInvitations(int startIndex, int count, bool withDisplayNames, UserListCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_fetchInboundInvitations(startIndex, count, withDisplayNames, OnUserListCallback, callbackData);
    }
    
    public void FetchOutboundInvitations(int startIndex, int count, bool withDisplayNames, UserListCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_fetchOutboundInvitations(startIndex, count, withDisplayNames, OnUserListCallback, callbackData);
    }
    
    public void FetchBlockedUserList(int startIndex, int count, bool withDisplayNames, UserListCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_fetchBlockedUserList(startIndex, count, withDisplayNames, OnUserListCallback, callbackData);
    }
    /// <summary>
    /// userId is marshaled by the runtime's default string handling and is not checked for null or
    /// emptiness here.
    /// </summary>
    public void CheckFriendship(string userId, CheckFriendshipCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_checkFriendship(userId, OnCheckFriendshipCallback, callbackData);
    }

    /// <summary>
    /// The six methods from here down follow one shape: register the callback, call the matching
    /// native entry point with OnGenericCallback, and return.
    /// </summary>
    public void SendInvitation(string userId, GenericCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_sendInvitation(userId, OnGenericCallback, callbackData);
    }

    public void CancelOutboundInvitation(string userId, GenericCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_cancelOutboundInvitation(userId, OnGenericCallback, callbackData);
    }
     public void DeleteFriend(string userId, GenericCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_deleteFriend(userId,  OnGenericCallback, callbackData);
    }
    
     public void AcceptInvitation(string userId, GenericCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_acceptInvitation(userId, OnGenericCallback, callbackData);
    }
   public void DeclineInvitation(string userId, GenericCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_declineInvitation(userId, OnGenericCallback, callbackData);
    }

    public void BlockUser(string userId, GenericCallback callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_blockUser(userId, OnGenericCallback, callbackData);
    }

    public void UnblockUser(string userId, GenericCallback  callback)
    {
        var callbackData = NimbleBridge_CallbackHelper.Get().MakeCallbackData(callback);
        NimbleBridge_FriendsService_unblockUser(userId, OnGenericCallback, callbackData);
    }

    /// <summary>
    /// Builds a new instance on every call with no caching; separate instances are not
    /// reference-equal, but because the class is stateless they are interchangeable.
    /// </summary>
    public static NimbleBridge_FriendsService GetComponent()
    {
        return new NimbleBridge_FriendsService();
    }
}
