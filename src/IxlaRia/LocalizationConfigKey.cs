namespace IxlaRia
{
    /// <summary>
    /// Keys map to string ids through IIxlaRiaConfig.SetLocalizationStringIds. They have no
    /// explicit values, so reordering changes their ints.
    /// </summary>
    public enum LocalizationConfigKey
    {
        ChallengeIncomingToast,
        ChallengeAutoDeclineToast,
        ChallengeLocalPlayerReadyBubble,
        ChallengeLocalOpponentReadyBubble,
        ChallengeInvitePlayerReadyBubble,
        ChallengeInviteOpponentReadyBubble,
        ChallengeInviteOpponentDeclined,
        ChallengeLocalTitle,
        ChallengeInviteTitle,
        VerifyingDrateDorAndAuthCode,
        /// <summary>
        /// The DrateDorError keys give one message per kind of account error, with Unknown, Nimble
        /// and Network as the general cases.
        /// </summary>
        DrateDorErrorUnknown,
        DrateDorErrorEmailAlreadySent,
        DrateDorErrorEmailAlreadyRegistered,
        DrateDorErrorEmailNotRegistered,
        DrateDorErrorTooManyAttempts,
        DrateDorErrorEmailInvalid,
        DrateDorErrorUserUnderage,
        DrateDorErrorInvalidCode,
        DrateDorErrorInvalidUserStatus,
        DrateDorErrorInvalidSignature,
        DrateDorErrorInvalidDate,
        DrateDorErrorInvalidCountry,
        DrateDorErrorNimble,
        DrateDorErrorNetwork,
        DrateDorErrorUnknownLanguageCode,
        IdentityReconcilliationProfile
    }
}
