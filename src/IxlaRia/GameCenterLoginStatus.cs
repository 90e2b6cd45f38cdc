/*
 * Game Center login states with values 0 to 3 in declared order.
 */
namespace IxlaRia
{
    public enum GameCenterLoginStatus
    {
        LoggedOut = 0,
        LoggingIn,
        LoginCancelled,
        LoggedIn
    }
}
