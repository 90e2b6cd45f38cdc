using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.AI
{
	/// <summary>
	/// Plays nothing and ends the phase.
	/// </summary>
	public class EndTurnAiMainPhaseStrategy : AiMainPhaseStrategy
	{
		public Play ChoosePlay(int playerId, GameFacade facade)
		{
			return new Play { Type = facade.GetCurrentEndTurnPlayType(), PlayerId = playerId };
		}
	}
}
