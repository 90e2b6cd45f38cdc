/*
 * Reward display steps for general game rewards, daily battle rewards and daily battle cumulative
 * rewards.
 */
namespace BravoNor.GameOver
{
    public enum RewardPresentationStep
    {
        GeneralGameRewards,
        DailyBattleRewards,
        DailyBattleCumulativeRewards
    }
}
