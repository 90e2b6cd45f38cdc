using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.AI
{
	/// <summary>
	/// Decides the computer player's next play for the effect the game is waiting on; null when
	/// the game is not waiting on this player.
	/// </summary>
	public interface AiStrategyDecider
	{
		Play DecidePlay(int playerId, GameFacade facade);
	}
}
