using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;

namespace BravoNor.Core.AI
{
	/// <summary>
	/// Plays the dearest card it can play, on the first place the rules allow for it, so the sun
	/// of the turn goes as far as it can; with nothing to play it ends the phase.
	/// </summary>
	public class HighestCostAiMainPhaseStrategy : AiMainPhaseStrategy
	{
		[Inject]
		public EndTurnAiMainPhaseStrategy EndTurnStrategy { private get; set; }

		public Play ChoosePlay(int playerId, GameFacade facade)
		{
			PoolableList<Play> plays = facade.GetValidPlays(playerId);
			Play best = null;
			int bestCost = -1;
			foreach (Play play in plays)
			{
				if (play.CardId == -1)
				{
					continue;
				}
				int cost = GetSunCost(facade.GetEntityById(play.CardId));
				if (cost > bestCost)
				{
					best = play;
					bestCost = cost;
				}
			}
			Play result = best == null ? EndTurnStrategy.ChoosePlay(playerId, facade) : best.Clone();
			if (best != null)
			{
				result.Type = PlayType.PlayCard;
			}
			facade.Return(plays);
			return result;
		}

		private static int GetSunCost(Entity card)
		{
			SunCost sunCost = card.GetComponent<SunCost>();
			return sunCost == null ? 0 : ModifiableIntCalculator.CalculateValue(sunCost.SunCostValue);
		}
	}
}
