/*
 * Produces generated rewards from a game over coordination request.
 */
using BravoNor.Core.Data;
using BravoNor.GameOver;

namespace BravoNor.GameOver
{
    public interface GameOverRewardsGenerator
    {
        GeneratedGameOverRewards GenerateRewards (GameOverCoordinationRequest request);
    }
}
