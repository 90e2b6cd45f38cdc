/*
 * Snapshot of the game's state and end result, with id records for the active and inactive
 * players.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    public class GameStateData
    {
        public readonly PlayerIdData ActivePlayerData = new PlayerIdData();
        public readonly PlayerIdData InactivePlayerData = new PlayerIdData();
        public GameState CurrentState;
        public GameOverState EndState;
        
        public virtual string GetWinningPlayerGuid()
        {
            // Once the game is over, whether by loss or concession, the inactive player is
            // reported as the winner; before that the result is null.
            if (GameOverState.None == EndState)
                return null;
            return InactivePlayerData.PlayerId;
        }
    }
}
