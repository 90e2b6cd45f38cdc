#if UNITY_EDITOR || UNITY_ANDROID
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Object = System.Object;

public delegate void GenericCallback(NimbleBridge_Error error);

public static class GpgsConstants
{
    public const string achievement_master_mulcher = "ACHIEVEMENT_ID_MASTER_MULCHER";
    public const string achievement_winning = "ACHIEVEMENT_ID_WINNING";
    public const string achievement_so_much_damage = "ACHIEVEMENT_ID_SO_MUCH_DAMAGE";
    public const string achievement_fiendish_feat = "ACHIEVEMENT_ID_FIENDISH_FEAT";
    public const string achievement_me_vs_you = "ACHIEVEMENT_ID_ME_VS_YOU";
    public const string achievement_vegetation_domination = "ACHIEVEMENT_ID_VEGETATION_DOMINATION";
    public const string achievement_out_of_the_shadows = "ACHIEVEMENT_ID_OUT_OF_THE_SHADOWS";
    public const string achievement_back_to_the_grave = "ACHIEVEMENT_ID_BACK_TO_THE_GRAVE";
    public const string achievement_barreling_along = "ACHIEVEMENT_ID_BARRELING_ALONG";
    public const string achievement_super_coiffure = "ACHIEVEMENT_ID_SUPER_COIFFURE";
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void FetchInboxCallback(NimbleBridge_MessagingInboxMessage[] messages, NimbleBridge_InboxCursor cursor, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void GroupCreationCallback(NimbleBridge_GroupsGroup group, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void GroupDetailsCallback(NimbleBridge_GroupsDetailedGroup group, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void GroupDetailsUserListCallback(NimbleBridge_GroupsDetailedGroup group, int startIndex, int count, NimbleBridge_GroupsGroupUser[] users, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void GroupJoinCallback(NimbleBridge_GroupsGroup group, String userId, NimbleBridge_JoinResult result, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void GroupJoinOptionsCallback(NimbleBridge_GroupsGroup group, NimbleBridge_GroupJoinOptions joinOptions, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void GroupJoinURLCallback(NimbleBridge_GroupsGroup group, String url, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void GroupListCallback(int startIndex, int count, NimbleBridge_GroupsGroup[] groups, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void GroupRolesCallback(NimbleBridge_GroupsGroup group, String defaultRole, NimbleBridge_GroupsGroupRole[] roles, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void GroupUserCallback(NimbleBridge_GroupsGroup group, String userId, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void GroupUserListCallback(NimbleBridge_GroupsGroup group, int startIndex, int count, NimbleBridge_GroupsGroupUser[] users, NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void InboxCallback(NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void MTXRefreshReceiptCallback(NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void MTXTransactionCallback(NimbleBridge_MTXTransaction transaction);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void MTXValidateReceiptLocallyCallback(NimbleBridge_Error error);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void NetworkConnectionCallback(NimbleBridge_NetworkConnectionHandle handle);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
internal struct NimbleBridge_Data
{
    public int length;
    public IntPtr bytes;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public struct NimbleBridge_GroupJoinOptions
{
    public bool isFreeJoin;
    public bool canInviteToJoin;
    public bool isPasswordProtected;
    public bool canUserRequestMembership;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public struct NimbleBridge_GroupsGroupDetails
{
    public long creator;
    public long dateCreated;
    public long size;
    public long maxSize;
    public long lastAccessDate;
    public String groupTypeId;
    public Dictionary<String, String> attributes;
    public NimbleBridge_GroupsGroupRole[] roles;
    public bool hasOverridenJoinOptions;
    public bool isFreeJoin;
    public bool canInviteToJoin;
    public bool isPasswordProtected;
    public bool canUserRequestMembership;
    public String shortName;
    public String inviteURLKey;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public struct NimbleBridge_GroupsGroupRoleArray
{
    public int size;
    public IntPtr roles;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
internal struct NimbleBridge_GroupsGroupUserArray
{
    public int size;
    public IntPtr users;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public struct NimbleBridge_GroupsGroupRole
{
    public String maxICanBan;
    public String maxICanKick;
    public String maxICanPromote;
    public String maxICanDemote;
    public String name;
    public String[] activities;
    public bool obsoleted;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public enum NimbleBridge_JoinResult
{
    JOINED, PENDING_APPROVAL, ERROR
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public interface NimbleBridge_LogSource
{
    String GetLogSourceTitle();
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public enum NimbleBridge_MessageType
{
    CHAT_MESSAGE, NOTIFICATION_MESSAGE, CUSTOM_MESSAGE, UNKOWN_MESSAGE
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
internal struct NimbleBridge_Map
{
    public int length;
    public IntPtr keys;
    public IntPtr values;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public struct NimbleBridge_MessagingBroadcastEvent
{
    public String type;
    public long timestamp;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public struct NimbleBridge_MessagingBroadcastEventArray
{
    public int Size;
    public IntPtr Events;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public struct NimbleBridge_MessagingBroadcastMessage
{
    public String broadcastId;
    public String senderId;
    public String status;
    public NimbleBridge_MessagingBroadcastEvent[] events;
    public long created;
    public long updated;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
internal struct NimbleBridge_MessagingBroadcastMessageArray
{
    public int Size;
    public IntPtr Messages;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
internal struct NimbleBridge_MessagingChannelArray
{
    public int Size;
    public IntPtr Channels;

    [DllImport("NimbleCInterface", EntryPoint = "NimbleBridge_MessagingChannelArray_Dispose")]
    internal static extern void NimbleBridge_MessagingChannelArray_Dispose(NimbleBridge_MessagingChannelArray channels);
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public interface NimbleBridge_MessagingChannelListener
{
    void OnMessageReceived(NimbleBridge_MessagingChannel channel, NimbleBridge_MessagingMessage message);
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public enum NimbleBridge_MessagingChannelType
{
    GROUP, INVITE, WORLD
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public struct NimbleBridge_MessagingInboxMessage
{
    public String messageId;
    public String senderId;
    public String recipientId;
    public String messageContent;
    public String type;
    public String version;
    public String senderDisplayName;
    [MarshalAs(UnmanagedType.I1)]
    public bool read;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
internal struct NimbleBridge_MessagingInboxMessageArray
{
    public int Size;
    public IntPtr Messages;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public interface NimbleBridge_MessagingNotificationListener
{
    void OnConnectionError(NimbleBridge_Error error);
    void OnDisconnect(NimbleBridge_MessagingService.DisconnectionReason reason);
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public struct NimbleBridge_NexusPersona
{
    public String personaId;
    public String pidId;
    public String name;
    public String displayName;
    public String namespaceName;
    public bool isVisible;
    public String status;
    public String statusReasonCode;
    public String privacyLevel;
    public String dateCreated;
    public String lastAuthenticated;
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
internal struct NimbleBridge_NexusPersonaArray
{
    public int Size;
    public IntPtr Personas;

    [DllImport("NimbleCInterface", EntryPoint = "NimbleBridge_NexusPersonaArray_Dispose")]
    internal static extern void NimbleBridge_NexusPersonaArray_Dispose(NimbleBridge_NexusPersonaArray personas);
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public enum NimbleBridge_NotificationType
{
    USER_CONNECTED, USER_DISCONNECTED, USER_JOINED, USER_KICKED, USER_LEFT, UNKNOWN
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
namespace BravoNor.Identity
{
// The rest of the interface, the members it shares with this part among them, is in
// BravoNor/Identity/NimbleNexus.cs.
public partial interface NimbleNexus
{
    void RequestPersonaForFriends(String authenticatorType, HashSet<String> friendIds, NimbleBridge_NexusService.PersonasCallback callback);
    void RequestPersonaForPersonaIds(HashSet<String> personaIds, NimbleBridge_NexusService.PersonasCallback callback);
    bool IsReady { get; }
    NimbleBridge_NexusService.StatusInfo.Status State { get; set; }
}
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void NotificationCallback(String name, Dictionary<String, Object> userData, NimbleBridge_NotificationListener listener);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public interface PersonaConflictResolver
{
    void ResolveConflict(String activePersonaId);
    bool IsInvalid { get; }
    string[] GetConflictedPersonaIds();
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public enum ServerContentType
{
    InboxImage
}
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void SynergyNetworkConnectionCallback(NimbleBridge_SynergyNetworkConnectionHandle handle);
#endif

#if UNITY_EDITOR || UNITY_ANDROID
public delegate void SynergyRequestPreparingCallback(NimbleBridge_SynergyRequest request);
#endif
