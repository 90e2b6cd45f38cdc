/*
 * Events of the rewards flow: its start and the collection of rewards.
 */
namespace BravoNor.GameOver
{
	public enum RewardsFlowEvent
	{
        Start,
        RewardsCollected
	}
}
