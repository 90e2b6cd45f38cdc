/*
 * States of the rewards flow: unstarted, gem and event point rewards, and pack rewards.
 */
namespace BravoNor.GameOver
{
	public enum RewardsFlowState
	{
        Unstarted,
        GemAndEventPointRewards,
        PackRewards
	}
}
