/*
 * Sets a card's playable flag from the input state. While waiting for the turn to end, the flag is
 * left as it is. During card selection, the card is playable when PlayCache returns a non-null
 * play collection for it, even an empty one. In any other state, the flag is cleared.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
	public class CardPlayabilitySetter
	{
		[Inject]
		public GameInputStateHolder InputState { private get; set; }

		[Inject]
		public PlayCache PlayCache { private get; set; }

		public void SetCardPlayability(CardView card)
		{
			if (InputState.GameInputState == GameInputState.WaitingForTurolTurnToEnd)
			{
				return;
			}
			if (InputState.GameInputState == GameInputState.SelectCardToPlayActive)
			{
				var cardEntityId = card.GetCardEntityId();
				var plays = PlayCache.GetPlaysForCard(cardEntityId);
				var isPlayable = null != plays;
				card.SetPlayable(isPlayable);
			}
			else
			{
				card.SetPlayable(false);
			}
		}
	}
}
