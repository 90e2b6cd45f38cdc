/*
 * Each public method here is a drag handler that CardInHandStateMachine calls when the local
 * hand's drag state changes. DragModel holds the dragged card id and pointer position.
 * SetSelectedCard writes that id, updates the view selection, and dispatches the selection-changed
 * signal with the current input state plus a click sound. Every selection change also refreshes
 * the tooltip's casual text and repositions the hand.
 */
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Core.Systems;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;


using UnityEngine;

namespace BravoNor.Game
{
	public class CardInHandController : HandController
	{
		[Inject]
		public CardInHandSelectionChangedSignal SelectedCardChangedSignal { private get; set; }

		[Inject]
		public GameInputStateHolder GameInputStateHolder { private get; set; }

		[Inject]
		public DragModel DragModel { private get; set; }

		[Inject]
		public GenericSoundSignal SoundSignal { private get; set; }

		[Inject]
		public InGameCardTooltipManager InGameCardTooltipManager { private get; set; }

		private LocalHandViewComponent View;

		public void SetView(LocalHandViewComponent view)
		{
			View = view;
		}

		/// <summary>
		/// Runs when a drag starts and selects whichever card DragModel already names.
		/// </summary>
		public void SetSelectedCardFromDragPosition()
		{
			var selectedCardId = DragModel.CardEntityId;
			SetSelectedCard(selectedCardId);
			var casualTextKey = InGameCardTooltipManager.GetCasualText(selectedCardId);
			View.SetSelectionToolTipCard(selectedCardId, casualTextKey);
			View.RepositionCards();
		}

		public void UpdateSelectedCardFromDragPosition()
		{
			// When the view allows panning, moving over the hand reselects the card nearest the
			// pointer. The rollover sound and refresh happen only when that card differs from the
			// one already dragged.
			if (View.AllowPanSelection)
			{
				var currentCardId = View.GetDraggedCardId();
				var nextCardId = View.GetCardIdClosestToDragPosition(DragModel.DragPosition);
				if (nextCardId != currentCardId)
				{
					SetSelectedCard(nextCardId);
					SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_Rollover"));
					var casualTextKey = InGameCardTooltipManager.GetCasualText(nextCardId);
					View.SetSelectionToolTipCard(nextCardId, casualTextKey);
					View.RepositionCards();
				}
			}
		}

		public void UpdateDraggedCardPosition()
		{
			var cardViewToDrag = View.GetDraggedCard();
			if (cardViewToDrag != null)
			{
				// The collision offset is removed, z is flattened to 0, and then DragOffset is
				// added. For example, a drag at (3,2,5) with collision offset (0,1,0) and drag
				// offset (0,0.5,-1) gives (3,1,5), then (3,1,0), then (3,1.5,-1).
				var newPosition = DragModel.DragPosition - View.DragCollisionOffset;
				newPosition.z = 0;
				newPosition += View.DragOffset;
				cardViewToDrag.GetGameObject().transform.position = newPosition;
				cardViewToDrag.GetGameObject().transform.localScale = cardViewToDrag.GetDesiredScale();
				View.SelectedCardToolTip.UpdatePosition(newPosition, ToolTipPositionType.Card);
			}
		}

		public void DragCardOutOfHand()
		{
			var cardViewToDrag = View.GetDraggedCard();
			View.RepositionCards();
			// Stops any card animation still running on the dragged card before
			// UpdateDraggedCardPosition starts setting its transform directly.
			View.CancelRunningCardAnimationForCard(cardViewToDrag);

			SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_BeginDrag"));
		}

		public void StopDraggingCard()
		{
			View.RepositionCards();
			// An id of -1 clears both the tooltip and the selection.
			View.SetSelectionToolTipCard(-1, string.Empty);
			View.SetSelectedCard(-1);

			SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_TouchUp"));
			SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_EndDrag"));
		}

		public void DragCardBackIntoHand()
		{
			// Re-entering the hand selects the DragModel card again, the same way a drag start
			// does.
			var selectedCardId = DragModel.CardEntityId;
			SetSelectedCard(selectedCardId);
			var casualTextKey = InGameCardTooltipManager.GetCasualText(selectedCardId);
			View.SetSelectionToolTipCard(selectedCardId, casualTextKey);
			View.RepositionCards();
		}

		private void SetSelectedCard(int cardId)
		{
			// DragModel is updated before the view and signals, so listeners read the new id.
			DragModel.CardEntityId = cardId;
			View.SetSelectedCard(cardId);

			SelectedCardChangedSignal.Dispatch(GameInputStateHolder.GameInputState);
			SoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Game_Card_Click"));
		}
	}
}
