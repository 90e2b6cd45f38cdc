/*
 * Social view layers; Loading is zero, so it is the default.
 */
namespace IxlaRia
{
    public enum SocialViewLayer
    {
        Loading,
        SocialButton,
        FriendScreen,
        IdentityConflictResolver,
        IdentitySettings,
        NameEntry,
        NotYetAssigned
    }
}
