/*
 * Sets the highlight for each card in the local player's hand. In card-selection input states,
 * cards in PlayCache's playable set get a playable signal and the rest get an unplayable signal.
 * In any other state every hand card gets an unplayable signal. Each card receives exactly one
 * signal per run.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
	public class HighlightPlayableCardsCommand : HeroesCommand
	{
		[Inject]
		public GameInputState GameInputState { private get; set; }

		[Inject]
		public EntityBecamePlayableSignal EntityBecamePlayableSignal { private get; set; }

		[Inject]
		public EntityBecameUnplayableSignal EntityBecameUnplayableSignal { private get; set; }

		[Inject]
		public PlayCache PlayCache { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public GameFacadeDecider GameFacadeDecider { private get; set; }

		public override void Execute()
		{
			var gameFacade = GameFacadeDecider.GetGameFacade();
			var allCards = gameFacade.GetHandCardsForPlayer(GameModel.LocalPlayerId);
			UpdateCardsHighlightState(allCards);
			// The hand list comes from the facade and is handed back after use, so it must not be
			// kept.
			gameFacade.Return(allCards);
		}

		private void UpdateCardsHighlightState(IEnumerable<int> allCards)
		{
			if (ShouldHighlightPlayableCards())
			{
				HighlightPlayableCards(allCards);
			}
			else
			{
				DeactivateCards(allCards);
			}
		}

		private bool ShouldHighlightPlayableCards()
		{
			// These five states count as picking a card to play; any other state dims the whole
			// hand.
			return GameInputState == GameInputState.SelectCardToPlayInactive ||
			       GameInputState == GameInputState.SelectCardToPlayActive ||
			       GameInputState == GameInputState.SelectPlayCardTarget ||
			       GameInputState == GameInputState.SelectPlaySuperblock ||
			       GameInputState == GameInputState.SelectPlaySuperblockTarget;
		}

		private void HighlightPlayableCards(IEnumerable<int> allCardIds)
		{
			var playableCardIds = PlayCache.GetPlayableCards();
			// A card is lit only if the cache set contains it.
			foreach (var cardId in allCardIds)
			{
				if (playableCardIds.Contains(cardId))
				{
					EntityBecamePlayableSignal.Dispatch(cardId);
				}
				else
				{
					EntityBecameUnplayableSignal.Dispatch(cardId);
				}
			}
		}

		private void DeactivateCards(IEnumerable<int> allCardIds)
		{
			foreach (var cardId in allCardIds)
			{
				EntityBecameUnplayableSignal.Dispatch(cardId);
			}
		}
	}
}
