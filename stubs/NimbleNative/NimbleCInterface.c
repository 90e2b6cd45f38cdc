/*
 * Stand-in for the platform SDK's native library "NimbleCInterface" (the C side of the NimbleBridge_*
 * DllImports: age compliance, application configuration, sign-in, friends, messaging, presence and
 * group notifications). It answers as the platform does with no account and no network: nobody is
 * signed in, nothing connects of its own accord, getters give "none" and each asynchronous call
 * answers its callback at once, on the calling thread, with the empty or "not connected" result.
 * While the managed sign-in stand-in has a persona signed in (it says so through
 * NimbleStandIn_setSignedIn), the friends, messaging and presence services serve that persona:
 * they connect and take its messages, and the persona has no friends, invitations or channels. Values that are set are
 * kept and read back.
 *
 * Marshalling: a C# bool is a 4-byte BOOL (int here), strings are char* (UTF-8), out parameters are
 * pointers, delegates are cdecl function pointers, SafeHandle wrappers pass their handle (void*).
 */
#include <stdlib.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))

typedef int BOOL;

/* The one error this stand-in gives: there is no network (NimbleBridge_Error.Code
 * NETWORK_NO_CONNECTION). The C# side treats any non-null error pointer as an error. */
typedef struct { int code; const char *domain; const char *reason; } NimbleError;
static const NimbleError not_connected = { 20001, "Nimble", "not connected" };
#define NOT_CONNECTED ((void *)&not_connected)

/* Whether a persona is signed in; the services that serve only a signed-in persona answer with no
 * error then. */
static int signed_in = 0;
#define SIGNED_IN_OR_NOT_CONNECTED (signed_in ? NULL : NOT_CONNECTED)

EXPORT void NimbleStandIn_setSignedIn(BOOL value)
{
    signed_in = value;
}

/* A registered listener: its callback and data are kept until it is removed. Nothing here raises
 * the events they listen for (no connection is ever made). */
typedef struct { void *callback; void *data; } Listener;

static void *add_listener(void *callback, void *data)
{
    Listener *l = malloc(sizeof *l);
    l->callback = callback;
    l->data = data;
    return l;
}

static void remove_listener(void *listener)
{
    free(listener);
}

/* ---- Age compliance ---------------------------------------------------------------------- */

/* Birthdate of the current user as a Unix timestamp in seconds; 0 = no user. */
static double current_birthdate = 0;

EXPORT void NimbleBridge_AgeCompliance_setBirthdate(double birthdate)
{
    current_birthdate = birthdate;
}

EXPORT double NimbleBridge_AgeCompliance_getBirthdate(void)
{
    return current_birthdate;
}

/* COPPA: a user under 13 years old today needs parental consent, so is not compliant. */
EXPORT int NimbleBridge_AgeCompliance_isBirthdateCOPPACompliant(double birthdate)
{
    time_t born = (time_t)birthdate;
    time_t now = time(NULL);
    struct tm b, n;
    int age;
    gmtime_r(&born, &b);
    gmtime_r(&now, &n);
    age = n.tm_year - b.tm_year;
    if (n.tm_mon < b.tm_mon || (n.tm_mon == b.tm_mon && n.tm_mday < b.tm_mday))
        age--;
    return age >= 13;
}

/* ---- Application configuration ------------------------------------------------------------ */
/* No configuration is loaded on the native side here: every lookup is "not found". */

EXPORT BOOL NimbleBridge_ApplicationConfiguration_getConfigValueInt(const char *name, int *value)
{
    *value = 0;
    return 0;
}

EXPORT BOOL NimbleBridge_ApplicationConfiguration_getConfigValueDouble(const char *name, double *value)
{
    *value = 0;
    return 0;
}

EXPORT BOOL NimbleBridge_ApplicationConfiguration_getConfigValueBool(const char *name, BOOL *value)
{
    *value = 0;
    return 0;
}

/* An out string would be freed by the caller (free); none is handed out. */
EXPORT BOOL NimbleBridge_ApplicationConfiguration_getConfigValueString(const char *name, char **value)
{
    *value = NULL;
    return 0;
}

/* ---- Account sign-in (NexusDrateDor) ------------------------------------------------------ */

enum { LOGGED_IN, LOGGED_OUT };
typedef void (*RequestCallback)(const char *data, void *error, void *callbackData);

EXPORT int NimbleBridge_NexusDrateDor_getState(void)
{
    return LOGGED_OUT;
}

EXPORT void NimbleBridge_NexusDrateDor_loginWithPassword(const char *email, const char *password,
        RequestCallback callback, void *callbackData)
{
    callback(NULL, NOT_CONNECTED, callbackData);
}

EXPORT void NimbleBridge_NexusDrateDor_loginWithCode(const char *email, const char *code,
        RequestCallback callback, void *callbackData)
{
    callback(NULL, NOT_CONNECTED, callbackData);
}

EXPORT void NimbleBridge_NexusDrateDor_logout(void)
{
}

EXPORT void NimbleBridge_NexusDrateDor_registerEmail(const char *email, const char *dob,
        const char *languageCode, const char *countryCode, RequestCallback callback, void *callbackData)
{
    callback(NULL, NOT_CONNECTED, callbackData);
}

EXPORT void NimbleBridge_NexusDrateDor_resendRegistrationCode(const char *email,
        RequestCallback callback, void *callbackData)
{
    callback(NULL, NOT_CONNECTED, callbackData);
}

/* ---- Persona conflict resolver ------------------------------------------------------------ */
/* The resolver is passed as its handle. With nobody signed in there is no conflict to resolve. */

EXPORT void NimbleBridge_NexusPersonaConflictResolver_dispose(void *resolver)
{
}

/* A null array: no conflicted personas. */
EXPORT char **NimbleBridge_NexusPersonaConflictResolver_getConflictedPersonaIds(void *resolver)
{
    return NULL;
}

/* A null string: no links (the caller frees a string it is given). */
EXPORT char *NimbleBridge_NexusPersonaConflictResolver_getConflictedPersonaLinks(void *resolver)
{
    return NULL;
}

EXPORT void NimbleBridge_NexusPersonaConflictResolver_resolveConflict(void *resolver, const char *activePersonaId)
{
}

EXPORT void NimbleBridge_NexusPersonaConflictResolver_cancelConflictResolution(void *resolver)
{
}

typedef struct { int size; void *personas; } PersonaArray;

EXPORT void NimbleBridge_NexusPersonaArray_Dispose(PersonaArray personas)
{
}

/* ---- Friends ------------------------------------------------------------------------------- */

typedef void (*UserListCallback)(int startIndex, int count, int totalCount, void *users, void *error,
        void *callbackData);
typedef void (*CheckFriendshipCallback)(BOOL isFriend, void *error, void *callbackData);
typedef void (*GenericCallback)(void *error, void *callbackData);

#define FRIENDS_LIST(name) \
    EXPORT void NimbleBridge_FriendsService_##name(int startIndex, int count, BOOL withDisplayNames, \
            UserListCallback callback, void *callbackData) \
    { \
        callback(startIndex, 0, 0, NULL, SIGNED_IN_OR_NOT_CONNECTED, callbackData); \
    }

FRIENDS_LIST(fetchFriendList)
FRIENDS_LIST(fetchInboundInvitations)
FRIENDS_LIST(fetchOutboundInvitations)
FRIENDS_LIST(fetchBlockedUserList)

EXPORT void NimbleBridge_FriendsService_checkFriendship(const char *userId, CheckFriendshipCallback callback,
        void *callbackData)
{
    callback(0, NOT_CONNECTED, callbackData);
}

#define FRIENDS_ACTION(name) \
    EXPORT void NimbleBridge_FriendsService_##name(const char *userId, GenericCallback callback, \
            void *callbackData) \
    { \
        callback(NOT_CONNECTED, callbackData); \
    }

FRIENDS_ACTION(sendInvitation)
FRIENDS_ACTION(cancelOutboundInvitation)
FRIENDS_ACTION(deleteFriend)
FRIENDS_ACTION(acceptInvitation)
FRIENDS_ACTION(declineInvitation)
FRIENDS_ACTION(blockUser)
FRIENDS_ACTION(unblockUser)

/* ---- Messaging ------------------------------------------------------------------------------ */

typedef struct { int size; void **channels; } ChannelArray;
typedef struct { void *onConnectionError; void *onDisconnected; void *data; } MessagingNotificationListener;
typedef struct { const char *worldChatName; } WorldChatRequest;
typedef void (*ConnectCallback)(ChannelArray channels, void *error, void *callbackData);
typedef void (*ChannelAssignCallback)(void *channel, void *error, void *callbackData);

/* No message is ever received here, so a message handle is none of the known kinds. */
EXPORT BOOL NimbleBridge_ChatMessage_isChatMessage(void *message)
{
    return 0;
}

EXPORT BOOL NimbleBridge_NotificationMessage_isNotificationMessage(void *message)
{
    return 0;
}

EXPORT BOOL NimbleBridge_CustomMessage_isCustomMessage(void *message)
{
    return 0;
}

/* NimbleBridge_NotificationType.UNKNOWN */
EXPORT int NimbleBridge_NotificationMessage_getNotificationType(void *message)
{
    return 5;
}

EXPORT void NimbleBridge_MessagingService_connect(ConnectCallback callback, void *callbackData,
        MessagingNotificationListener listener)
{
    ChannelArray none = { 0, NULL };
    callback(none, SIGNED_IN_OR_NOT_CONNECTED, callbackData);
}

EXPORT void NimbleBridge_MessagingService_disconnect(void)
{
}

EXPORT void NimbleBridge_MessagingService_attach(void)
{
}

EXPORT void NimbleBridge_MessagingService_detach(void)
{
}

EXPORT void NimbleBridge_MessagingService_fetchChannelList(ConnectCallback callback, void *callbackData)
{
    ChannelArray none = { 0, NULL };
    callback(none, SIGNED_IN_OR_NOT_CONNECTED, callbackData);
}

EXPORT void NimbleBridge_MessagingChannelArray_Dispose(ChannelArray channels)
{
}

EXPORT void *NimbleBridge_MessagingService_addChatInvitationReceivedListener(void *callback, void *callbackData)
{
    return add_listener(callback, callbackData);
}

EXPORT void NimbleBridge_MessagingService_removeChatInvitationReceivedListener(void *listener)
{
    remove_listener(listener);
}

EXPORT void *NimbleBridge_MessagingService_addMessageReceivedListener(void *callback, void *callbackData)
{
    return add_listener(callback, callbackData);
}

EXPORT void NimbleBridge_MessagingService_removeMessageReceivedListener(void *listener)
{
    remove_listener(listener);
}

EXPORT void NimbleBridge_MessagingService_initiateChat(char **userIds, GenericCallback callback, void *callbackData)
{
    callback(SIGNED_IN_OR_NOT_CONNECTED, callbackData);
}

EXPORT void NimbleBridge_MessagingService_sendMessage(void *message, GenericCallback callback, void *callbackData)
{
    callback(SIGNED_IN_OR_NOT_CONNECTED, callbackData);
}

EXPORT void NimbleBridge_MessagingService_assignWorldChat(WorldChatRequest request, ChannelAssignCallback callback,
        void *callbackData)
{
    callback(NULL, NOT_CONNECTED, callbackData);
}

/* ---- Presence ------------------------------------------------------------------------------- */

typedef void (*PresenceCallback)(void *error, void *callbackData);

EXPORT void *NimbleBridge_PresenceService_addPresenceUpdatedListener(void *callback, void *callbackData)
{
    return add_listener(callback, callbackData);
}

EXPORT void NimbleBridge_PresenceService_removePresenceUpdatedListener(void *listener)
{
    remove_listener(listener);
}

EXPORT void *NimbleBridge_PresenceService_addPresenceErrorListener(void *callback, void *callbackData)
{
    return add_listener(callback, callbackData);
}

EXPORT void NimbleBridge_PresenceService_removePresenceErrorListener(void *listener)
{
    remove_listener(listener);
}

EXPORT void *NimbleBridge_PresenceService_addPresenceDisconnectedListener(void *callback, void *callbackData)
{
    return add_listener(callback, callbackData);
}

EXPORT void NimbleBridge_PresenceService_removePresenceDisconnectedListener(void *listener)
{
    remove_listener(listener);
}

EXPORT void NimbleBridge_PresenceService_connect(PresenceCallback callback, void *callbackData)
{
    callback(SIGNED_IN_OR_NOT_CONNECTED, callbackData);
}

EXPORT void NimbleBridge_PresenceService_disconnect(void)
{
}

EXPORT void NimbleBridge_PresenceService_attach(void)
{
}

EXPORT void NimbleBridge_PresenceService_detach(void)
{
}

/* The synchronous calls return their error: none for a signed-in persona. */
EXPORT void *NimbleBridge_PresenceService_updateStatus(const char *status)
{
    return SIGNED_IN_OR_NOT_CONNECTED;
}

EXPORT void *NimbleBridge_PresenceService_subscribe(char **personaIds)
{
    return SIGNED_IN_OR_NOT_CONNECTED;
}

EXPORT void *NimbleBridge_PresenceService_unsubscribe(char **personaIds)
{
    return SIGNED_IN_OR_NOT_CONNECTED;
}

/* ---- Group notifications -------------------------------------------------------------------- */

typedef void (*GroupConnectCallback)(void *error, void *callbackData);

EXPORT void NimbleBridge_GroupNotificationService_connect(GroupConnectCallback callback, void *callbackData)
{
    callback(NOT_CONNECTED, callbackData);
}

EXPORT void NimbleBridge_GroupNotificationService_disconnect(void)
{
}

EXPORT void NimbleBridge_GroupNotificationService_attach(void)
{
}

EXPORT void NimbleBridge_GroupNotificationService_detach(void)
{
}

EXPORT void *NimbleBridge_GroupNotificationService_addGroupNotificationListener(void *callback, void *callbackData)
{
    return add_listener(callback, callbackData);
}

EXPORT void NimbleBridge_GroupNotificationService_removeGroupNotificationListener(void *listener)
{
    remove_listener(listener);
}

EXPORT void *NimbleBridge_GroupNotificationService_addGroupDisconnectedListener(void *callback, void *callbackData)
{
    return add_listener(callback, callbackData);
}

EXPORT void NimbleBridge_GroupNotificationService_removeGroupDisconnectedListener(void *listener)
{
    remove_listener(listener);
}
