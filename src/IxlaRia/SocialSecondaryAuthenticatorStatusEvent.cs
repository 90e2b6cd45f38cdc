/*
 * Status events for a secondary authenticator: started, success, fail, logout.
 */
namespace IxlaRia
{
    public enum SocialSecondaryAuthenticatorStatusEvent
    {
        LoginStarted,
        Success,
        Fail,
        Logout
    }
}
