/*
 * Fires during the local player's turn, after a play-to-lanes record, when that player has no
 * playable cards left. It keeps no once-only flag, so it can fire again on later plays.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class PlayedAllCardsTrigger : GameEventTrigger
	{
		public PlayedAllCardsTrigger ()
		{
		}

		[Inject]
		public GameStateUtils GameState { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		public bool IsInterestedInThis (RecordType recordType)
		{
			bool isInPlayerTurn = GameState.IsPlayerTurn (GameModel.LocalPlayerId);
			bool isPlayCardRecord = recordType == RecordType.PlayCardToLanes;

			return isInPlayerTurn && isPlayCardRecord;
		}

		public bool ShouldTrigger (Record record)
		{
			return !GameState.HasPlayableCards (GameModel.LocalPlayerId);
		}

		public void HandleWasTriggered ()
		{
		}
	}
}
