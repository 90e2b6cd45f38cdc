/*
 * Holds placement name constants for calls keyed by placement name, such as ShowRewardedVideo.
 */
namespace BravoNor.Supersonic
{
    public static class PlacementNames
    {
        public const string DEFAULT = "DefaultRewardedVideo";
        public const string DAILY_BATTLE_RETRY = "BattleOfTheDayRetry";
    }
}
