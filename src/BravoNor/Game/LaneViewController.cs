/*
 * Controller over a LaneView that adds card views at an order, removes them and repositions the
 * rest. It answers positions for cards, the environment and player damage. It also maps a 2D point
 * to an order, finds the previous or next card id, toggles a combat overlay, groups cards, and
 * holds the active environment card.
 */
using System.Collections.Generic;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
	public interface LaneViewController : PositionedTarget, TargetableViewObject, ViewObject
	{
		void SetView(LaneView view);

		CardView ActiveEnvironment { get; set; }

		int GetLaneId();

		List<CardView> GetCardViews();

		void AddToLane(CardView card, int orderInLane);

		void RemoveFromLane(CardView card);

		bool Contains(CardView card);

		/// <summary>
		/// Takes the card to leave out together with its order.
		/// </summary>
		void RepositionCardsExcluding(CardView card, int cardsOrder);

		Vector3 GetLanePositionForCard(int cardId, int orderInLane);

		Vector3 GetPlayerDamagePosition(bool isLocalAttacker);

		Vector3 GetLanePositionForEnvironment();

		int GetOrderForCardAtLocation(Vector2 point);

		int GetPrevCardInLaneId(int currentCardId);

		int GetNextCardInLaneId(int currentCardId);

		void SetActiveCombatOverlay(bool isActive);

		List<CardView> GetCardsInSameGroupAsCard(int cardId);
	}
}
