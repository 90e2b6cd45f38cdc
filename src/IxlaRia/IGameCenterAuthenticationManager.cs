/*
 * Game Center login contract; OnLoginStatusChanged takes the status as a raw int rather than as
 * GameCenterLoginStatus.
 */
namespace IxlaRia
{
    public interface IGameCenterAuthenticationManager
    {
        string AuthenticatorManagerName { get; }
        void SendGameCenterObjectNameToPlugin();
        void LoginToGameCenter();
        void OnLoginStatusChanged(int LoginStatusValue);
        bool IsLoginInProgress();
        string GetGameCenterPlayerAlias();
    }
}
