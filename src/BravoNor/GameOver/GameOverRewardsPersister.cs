/*
 * Saves the given rewards for the game over request they belong to.
 */
namespace BravoNor.GameOver
{
    public interface GameOverRewardsPersister
	{
        void Persist (GameOverCoordinationRequest request, Rewards rewards);
	}
}
