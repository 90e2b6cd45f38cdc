namespace IxlaRia
{
    /// <summary>
    /// Keys map to prefab paths through IIxlaRiaConfig.SetPrefabPathStrings. They have no explicit
    /// values, so reordering changes their ints.
    /// </summary>
    public enum PrefabPathConfigKey
    {
        ChallengeMenu,
        InboxList,
        InboxMessageText,
        InboxMessageAction,
        InboxMessageClaim,
        PlayerChat,
        PlayerProfile,
        ChatMessagePlayer,
        ChatMessageFriend,
        ChatMessageSystem,
        AddFriend,
        DeleteFriend,
        FriendsMenu,
        FriendPendingListItem,
        FriendListItem,
        IdentityReconciliationMenu,
        IdentityReconciliationConfirmationMenu,
        IdentityReconciliationListItem,
        IdentitySettingsMenu,
        IdentitySettingsListItem,
        SocialDataNotLoaded,
        NameEntry,
        NotConnected,
        NetworkUnavailable,
        SocialButton,
        Toaster,
        DrateDorLogin,
        DrateDorCreatedMenu,
        SecondaryAuthenticatorDataNotFetched
    }
}
