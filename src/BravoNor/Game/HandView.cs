/*
 * Contract for a player's hand view. It tracks cards to be drawn, owned and removed, and it
 * repositions them. It answers the target position and scale for each card. It holds a superblock
 * sub-hand that can be moved into the hand or cleared. It builds draw, callout, mulligan and
 * reveal animations from a passed effect factory, exposes its tooltip and takes a callback through
 * CallWhenIdle.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
	public interface HandView : ViewObject
	{
		int GetHandId();

		/// <summary>
		/// Binds the hand to a deck entity.
		/// </summary>
		void SetData(Entity deckEntity);

		void AddCardToBeDrawn(CardView card);

		void RemoveFromHand(CardView card);

		void RemoveAllCards();

		void RepositionCards();

		void SetToPredrawPosition(CardView card);

		void OwnCard(CardView card);

		/// <summary>
		/// Takes any enumerable of cards whose running animations should be cancelled.
		/// </summary>
		void CancelRunningCardAnimationForCards(IEnumerable<CardView> cards);

		List<CardView> GetCardsInHand();

		SuperblockHandView GetSuperblockHand();

		void MoveSuperblockIntoHand();

		void RemoveSuperblockCards();

		void CallWhenIdle(Action callback);

		DrawCardsForHandAnimation CreateDrawCardAnimation(List<CardView> cards, EffectAnimationFactory animationFactory);

		DrawCardCalloutAnimation CreateDrawCardCalloutAnimation(CardView card, EffectAnimationFactory animationFactory);

		DrawCardsForHandAnimation CreateDrawCardForMulliganAnimation(List<CardView> cards, EffectAnimationFactory animationFactory);

		RevealOneTimeEffectAnimation CreateRevealOneTimeEffectAnimation(EffectAnimationFactory animationFactory);

		EffectAnimation CreateRevealEnvironmentEffectAnimation(EffectAnimationFactory animationFactory, RevealEnvironmentParameters parameters);

		CardToolTipViewComponent GetToolTip();

		/// <summary>
		/// Position can be asked for a card here or for a slot index below.
		/// </summary>
		Vector3 GetTargetCardPosition(CardView card);

		Vector3 GetTargetCardPositionAt(int index);

		Vector3 GetScaleForCard(CardView card);
	}
}
