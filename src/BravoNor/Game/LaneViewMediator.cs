/*
 * Orders and places the cards of one lane view. Both players' cards share one list on the view,
 * and each order-aware method filters it to the side, local or opponent, that GameModel says the
 * card belongs to. SetView must be called first, since the other methods all read View.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
	/// <summary>
	/// Controls one lane on the board: keeps the cards standing in it in order, places the local
	/// player's cards below the lane's centre and the opponent's above it, and answers where a card,
	/// the environment or a hero's damage belongs in the lane.
	/// </summary>
	public class LaneViewMediator : LaneViewController
	{
		/// <summary>
		/// A card moves 1.5 units right per order step and sits 1.25 units off the lane's centre.
		/// Hero damage shows 4 units off it.
		/// </summary>
		private const float CardSpacing = 1.5f;
		private const float SideOffset = 1.25f;
		private const float PlayerDamageOffset = 4f;

		[Inject]
		public GameModel GameModel { private get; set; }

		private LaneViewComponent View;

		public CardView ActiveEnvironment { get; set; }

		public void SetView(LaneView view)
		{
			// Throws InvalidCastException for any LaneView that is not a LaneViewComponent.
			View = (LaneViewComponent)view;
		}

		public int GetLaneId()
		{
			return View.LaneId;
		}

		public GameObject GetGameObject()
		{
			return View.gameObject;
		}

		public bool Overlaps(Vector2 point)
		{
			var collider = View.GetComponent<Collider2D>();
			return collider != null && collider.OverlapPoint(point);
		}

		public Vector3 GetTargetPosition(CardView attacker, LaneViewController location, DamageVisualUtility utils)
		{
			return View.transform.position;
		}

		public bool HandleCardHover(Vector2 cardPosition)
		{
			return Overlaps(cardPosition);
		}

		public void SetTargetState(TargetState state)
		{
			// Any non-null state shows the overlay; null hides it.
			View.SetValidTargetOverlay(state != null);
		}

		public EntityGestureData CreateGestureData(Vector2 position)
		{
			return new EntityGestureData
			{
				TargetEntity = View.LaneId,
				OrderInTargetLocation = GetOrderForCardAtLocation(position),
			};
		}

		public List<CardView> GetCardViews()
		{
			return View.GetCardsInLane();
		}

		public void AddToLane(CardView card, int orderInLane)
		{
			var cards = View.GetCardsInLane();
			// Removing first means re-adding a card moves it instead of listing it twice.
			cards.Remove(card);
			List<CardView> side = GetCardsInSameGroupAsCard(card.GetCardEntityId());
			// The order counts only this card's side. Example: list [L0, O0, L1], local card at
			// order 1: side [L0, L1], L1 is at index 2, giving [L0, O0, new, L1]. An order that is
			// negative or past the side's end appends the card.
			int index = orderInLane < side.Count && orderInLane >= 0 ? cards.IndexOf(side[orderInLane]) : cards.Count;
			cards.Insert(index, card);
		}

		public void RemoveFromLane(CardView card)
		{
			View.GetCardsInLane().Remove(card);
		}

		public bool Contains(CardView card)
		{
			return View.GetCardsInLane().Contains(card);
		}

		/// <summary>
		/// Moves the lane's other cards of the same side to their spots, leaving the given order free
		/// for the card that is coming in.
		/// </summary>
		public void RepositionCardsExcluding(CardView card, int cardsOrder)
		{
			List<CardView> side = GetCardsInSameGroupAsCard(card.GetCardEntityId());
			side.Remove(card);
			for (int i = 0; i < side.Count; i++)
			{
				// Skips the freed order. With cardsOrder 1 and three other cards, they go to
				// orders 0, 2 and 3.
				int order = i < cardsOrder ? i : i + 1;
				side[i].GetGameObject().transform.position = GetLanePositionForCard(side[i].GetCardEntityId(), order);
			}
		}

		public Vector3 GetLanePositionForCard(int cardId, int orderInLane)
		{
			// Example: a local card at order 2 lands at centre plus (3, -1.25).
			float side = GameModel.IsLocalPlayersCard(cardId) ? -SideOffset : SideOffset;
			return View.transform.position + new Vector3(orderInLane * CardSpacing, side, 0f);
		}

		public Vector3 GetPlayerDamagePosition(bool isLocalAttacker)
		{
			return View.transform.position + new Vector3(0f, isLocalAttacker ? PlayerDamageOffset : -PlayerDamageOffset, 0f);
		}

		public Vector3 GetLanePositionForEnvironment()
		{
			return View.transform.position;
		}

		public int GetOrderForCardAtLocation(Vector2 point)
		{
			// Gives only 0 or 1: right of the lane's centre is 1, otherwise 0.
			return point.x > View.transform.position.x ? 1 : 0;
		}

		public int GetPrevCardInLaneId(int currentCardId)
		{
			return GetNeighbourId(currentCardId, -1);
		}

		public int GetNextCardInLaneId(int currentCardId)
		{
			return GetNeighbourId(currentCardId, 1);
		}

		public void SetActiveCombatOverlay(bool isActive)
		{
			View.SetValidTargetOverlay(isActive);
		}

		public List<CardView> GetCardsInSameGroupAsCard(int cardId)
		{
			bool local = GameModel.IsLocalPlayersCard(cardId);
			return View.GetCardsInLane().FindAll(card => GameModel.IsLocalPlayersCard(card.GetCardEntityId()) == local);
		}

		private int GetNeighbourId(int cardId, int step)
		{
			List<CardView> side = GetCardsInSameGroupAsCard(cardId);
			int index = side.FindIndex(card => card.GetCardEntityId() == cardId) + step;
			// index - step >= 0 fails when FindIndex returned -1, so an unlisted card gives -1
			// instead of the side's first card. The first card's previous and the last card's next
			// are also -1.
			return index >= 0 && index < side.Count && index - step >= 0 ? side[index].GetCardEntityId() : -1;
		}
	}
}
