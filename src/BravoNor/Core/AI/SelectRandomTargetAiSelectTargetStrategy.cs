using BravoNor.Core.Utilities;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.AI
{
	/// <summary>
	/// Leaves the choice to the rules, which draw one of the valid targets at random.
	/// </summary>
	public class SelectRandomTargetAiSelectTargetStrategy : AiSelectTargetStrategy
	{
		public Play ChoosePlay(int playerId, GameFacade facade)
		{
			return new Play { Type = PlayType.SelectRandomTarget, PlayerId = playerId };
		}
	}
}
