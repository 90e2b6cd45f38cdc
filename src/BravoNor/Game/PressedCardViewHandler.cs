/*
 * Finds which hand card a tap landed on and dispatches the card-pressed signal with that card's
 * entity id and the tap position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Game
{
	public class PressedCardViewHandler
	{
		[Inject]
		public CardInHandPressedSignal CardInHandPressedSignal { private get; set; }

		public void HandleHandViewPressed(Vector3 tapPosition, List<CardView> cardViews)
		{
			// When several cards overlap the tap, the last one in the list wins; when none
			// overlap, no signal is sent.
			CardView pressedCardView = null;
			foreach(var cardView in cardViews)
			{
				if(cardView.Overlaps(tapPosition))
				{
					pressedCardView = cardView;
				}
			}
			DispatchSignalForPressedCard(tapPosition, pressedCardView);
		}

		private void DispatchSignalForPressedCard(Vector3 tapPosition, CardView pressedCardView)
		{
			if(null != pressedCardView)
			{
				CardInHandPressedSignal.Dispatch(pressedCardView.GetCardEntityId(), tapPosition);
			}
		}
	}
}
