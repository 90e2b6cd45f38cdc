/*
 * Finds the valid play for the card the superblock phase drew and plays it as a superblock;
 * otherwise the keep strategy decides.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.AI
{
	/// <summary>
	/// Plays the drawn superblock card on the first place the rules allow, else keeps it.
	/// </summary>
	public class PlayCardAiSuperblockPhaseStrategy : AiSuperblockPhaseStrategy
	{
		[Inject]
		public KeepCardAiSuperblockPhasePhaseStrategy KeepStrategy { private get; set; }

		public Play ChoosePlay(int playerId, GameFacade facade)
		{
			// The cast throws if the current blocking effect is of any other type.
			var blocking = (SuperblockPhaseBlockingEffect) facade.GetCurrentBlockingEffect();
			PoolableList<Play> plays = facade.GetValidPlays(playerId);
			Play result = null;
			foreach (Play play in plays)
			{
				if (play.CardId == blocking.DrawnCardId)
				{
					// A clone is needed because the originals go back to the pool below and may be
					// reused.
					result = play.Clone();
					result.Type = PlayType.PlaySuperBlock;
					break;
				}
			}
			facade.Return(plays);
			return result ?? KeepStrategy.ChoosePlay(playerId, facade);
		}
	}
}
