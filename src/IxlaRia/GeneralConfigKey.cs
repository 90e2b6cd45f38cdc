/*
 * Keys for the general settings stored through IIxlaRiaConfig.SetGeneralConfig or Set and read
 * back by Get, GetBool, GetInt, GetLong or GetFloat. The members have no explicit values, so
 * inserting or reordering one shifts the int of every later key.
 */
namespace IxlaRia
{
    public enum GeneralConfigKey
    {
        NimbleAuthenticatorGameCenter,
        NimbleAuthenticatorGooglePlayGames,
        NimbleAuthenticatorFacebook,
        NimbleDisplayNameDefaultLength,
        NimbleErrorReasonInviteeAlreadyFriend,
        NimbleErrorReasonInviteeIsSelf,
        EnableFriendsService,
        EnableMessagingService,
        EnablePresenceService,
        EnableInboxService,
        EnableDrateDorService,
        NimbleAnonymousSecretKey,
        IdentityInitializeNetworkTimeoutSeconds,
        FakeFriendNamePrefix,
        MaxFriendsAllowed,
        ChatSendMessageRetryLimit,
        ChatToasterMaxAgeSeconds,
        ChatMaxMessagesDisplayed,
        InboxFetchMessageCount,
        InitiateSocialComponentsAutomaticallyEnabled,
        SetUserCoppaCompliantAutomaticallyEnabled,
        PreventIdentityReconciliationScreenFromShowing
    }
}
