/*
 * Tracks the stages of a social login, from launching an external authenticator through the
 * conflict checks to resolution, with or without a restart.
 */
namespace BravoNor.Social
{
    public enum SocialLoginStatus
    {
        None,
        LaunchedExternalAuthenticator,
        ExternalAuthenticatorFailedOrClosed,
        ConnectionLostAuthenticatorsClosed,
        UserLoggedInPotentialConflicts,
        UserLoggedInNoConflictsFound,
        IdentityConflictResolutionScreenShown,
        ConflictResolvedNoRestartNeeded,
        ConflictResolvedRestartNeeded,
    }
}
