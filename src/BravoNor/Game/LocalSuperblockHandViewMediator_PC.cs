/*
 * Adapts the hand mediator to mouse input: it reads positions from Input.mousePosition and filters
 * out right-button events. Besides dragging, a left click on a hand card picks it up in a stickied
 * state. While stickied, Update calls PanGestureOnPanned each frame so the card follows the
 * cursor, and the next tap on the hand, or on any entity, releases it through ExecuteRelease.
 * LocalHandleInteractableChangedSignal is dispatched false when a card sticks and true when it is
 * released or returned. Update also dispatches CurrentlyDraggingSignal whenever
 * CardInteractionActive changes between frames.
 */
using BravoNor.Core;
using BravoNor.Core.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
	public class LocalSuperblockHandViewMediator_PC : LocalSuperblockHandViewMediator
	{
		[Inject]
		public LocalHandleInteractableChangedSignal LocalHandleInteractableChangedSignal { private get; set; }

		[Inject]
		public CurrentlyDraggingSignal CurrentlyDraggingSignal { private get; set; }
		
		private bool LeftClickEvent
		{
			get { return Input.GetMouseButton (0) || Input.GetMouseButtonUp (0) || Input.GetMouseButtonDown (0); }
		}
		/// <summary>
		/// True while the right button is held, or was pressed or released this frame; used to keep
		/// right clicks from picking up cards.
		/// </summary>
		private bool RightClickEvent
		{
			get { return Input.GetMouseButton (1) || Input.GetMouseButtonUp (1) || Input.GetMouseButtonDown (1); }
		}

		/// <summary>
		/// Set while a card follows the cursor after a click; ReleaseGestureOnReleased ignores
		/// releases while it is set.
		/// </summary>
		private bool CardStickied;

		private bool LastFrameInteractionActive;
		public override void OnRegister()
		{
			base.OnRegister ();
			ViewComponent.LongPressGesture.LongPressed += LongPressGestureOnLongPressed;
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			ViewComponent.LongPressGesture.LongPressed -= LongPressGestureOnLongPressed;
		}

		private void Update ()
		{
			// Compares against the previous frame, so CurrentlyDraggingSignal fires once per
			// change rather than every frame.
			if (LastFrameInteractionActive != CardInteractionActive)
			{
				LastFrameInteractionActive = CardInteractionActive;
				CurrentlyDraggingSignal.Dispatch(CardInteractionActive);
			}

			if (CardInteractionActive && CardStickied)
			{
				PanGestureOnPanned(null, null);
			}
		}

		protected override void HandleReturnToHand(int cardId)
		{
			base.HandleReturnToHand(cardId);
			CardStickied = false;
			LocalHandleInteractableChangedSignal.Dispatch(true);
		}

		protected override void TapGestureOnTapped(object sender, System.EventArgs args)
		{
			if (RightClickEvent)
			{
				return;
			}

			if (!CardInteractionActive)
			{
				// Reuses the long-press pick-up. CardInteractionActive is checked again because
				// the tap may not have picked up a card.
				LongPressGestureOnLongPressed (null, null);
				if (!CardInteractionActive)
				{
					return;
				}
				CardStickied = true;
				LocalHandleInteractableChangedSignal.Dispatch(false);
				// The listener removes itself on the first entity tap, so each sticky pick-up is
				// released at most once this way.
				EntityTappedSignal.AddListener(OnEntitityTapped);
			}
			// User is stickied but tapped the hand card.
			// Execute the release as if the user dragged and released the hand card.
			else
			{
				ExecuteRelease();
			}
		}

		private void LongPressGestureOnLongPressed(object sender, System.EventArgs args)
		{
			if (!CardInteractionActive && !RightClickEvent)
			{
				var worldPressedPosition = ScreenToWorldPoint(FirstPressScreenPosition);
				PressedCardViewHandler.HandleHandViewPressed(worldPressedPosition, ViewComponent.CardsInHand);
				CardStickied = false;
			}
		}
		
		private void OnEntitityTapped(EntityGestureData data)
		{
			EntityTappedSignal.RemoveListener(OnEntitityTapped);
			ExecuteRelease();
		}
		
		private void ExecuteRelease()
		{
			CardStickied = false;
			LocalHandleInteractableChangedSignal.Dispatch(true);
			ReleaseGestureOnReleased(null, null);
		}

		protected override void PressGestureOnPressed(object sender, System.EventArgs e)
		{
			if (CardInteractionActive)
			{
				return;
			}

			HandleRightClick();
			// Stores the raw mouse point instead of the gesture's screen position; the long-press
			// pick-up reads it later.
			FirstPressScreenPosition = Input.mousePosition;
		}

		protected override void PanGestureOnPanned(object sender, System.EventArgs eventArgs)
		{
			Vector3 worldDragPosition = ScreenToWorldPoint(Input.mousePosition);
			
			CardDraggedSignal.Dispatch(worldDragPosition);
			UpdateDraggedCardPosition();
			DragModel.InHand = false;
		}

		protected override void ReleaseGestureOnReleased(object sender, System.EventArgs args)
		{
			// A stickied card is released only through ExecuteRelease, which clears CardStickied
			// before calling this.
			if (!CardInteractionActive || CardStickied)
			{
				return;
			}

			Vector3 worldReleasePosition = ScreenToWorldPoint(Input.mousePosition);
			CardInHandReleasedSignal.Dispatch(worldReleasePosition);
			ViewComponent.SelectedCardToolTip.Hide();
			CardInteractionActive = false;
		}

		// Right click events not exposed on touch script, but we need right click to examine cards in play on PC
		// Need this work around to make sure that right click does not trigger the Tap or Press events, which would
		// mean playing images.
		private void HandleRightClick()
		{
			if (RightClickEvent)
			{
				Vector3 worldPressedPosition = ScreenToWorldPoint(Input.mousePosition);
				CardView cardTapped = ViewComponent.GetCardTappedAt(worldPressedPosition);

				if (cardTapped != null && cardTapped.GetCardEntityId() != -1)
				{
					this.EntityTappedSignal.Dispatch(new EntityGestureData
					{ TappedEntityId = cardTapped.GetCardEntityId() });
				}
			}
		}
	}
}
