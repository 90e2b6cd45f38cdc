/*
 * Drives rewarded video. It starts the client, checks availability and shows video per placement,
 * handles pause, resume, enable and disable, and looks up the last requested placement, the last
 * rewarded placement, or any placement's info.
 */
namespace BravoNor.Supersonic
{
    public interface ISupersonicClient
    {
        void Start();
        bool IsRewardedVideoAvailable( string placementName );
        void ShowRewardedVideo( string placementName );
        void HandleApplicationPause();
        void HandleApplicationResume();
        void HandleEnabled();
        void HandleDisabled();

        SupersonicPlacement LastRequestedPlacement { get; }
        string GetLastRequestedPlacementName();

        SupersonicPlacement LastRewardedPlacement { get; }
        string GetLastRewardedPlacementName();

        SupersonicPlacement GetPlacementInfo( string placementName );
    }
}
