/*
 * Maps a placement name to the reward id used for it.
 */
namespace BravoNor.Supersonic
{
    public interface IRewardIdProvider
    {
        string GetRewardIdForPlacement( string placementName );
    }
}
