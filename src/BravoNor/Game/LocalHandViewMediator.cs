/*
 * Turns TouchScript gestures on the local hand view into card inspection, drag, tap and release
 * actions. OnRegister hooks app, drag and return signals and every gesture event, gives the view
 * to HandController, initializes the state machine with that controller and the release factory
 * with the view and state machine; OnRemove unhooks the same signals and gestures. A press records
 * its screen position, and a long press or pan start converts that position to world space for
 * PressedCardViewHandler. StartCardDragSignal then marks the interaction active, pans feed drag
 * positions and hand or playfield events to the state machine, and a release runs the factory's
 * behavior. Returning a card, pausing or losing focus ends the interaction.
 */
using BravoNor.Core.Utilities;
using BravoNor.Application;
using BravoNor.Network;
using BravoNor.Utilities;
using BravoNor.Common;
using System;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using TouchScript;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

namespace BravoNor.Game
{
	public class LocalHandViewMediator : Mediator
	{
		[Inject]
		public LocalHandViewComponent View { protected get; set; }

		[Inject] public PressedCardViewHandler PressedCardViewHandler { protected get; set; }
		[Inject] public DragModel DragModel { protected get; set; }

		
		[Inject] public HandController HandController { protected get; set; }
		[Inject] public NonEntityViewMapper NonEntityViewMapper { protected get; set; }
		[Inject] public ScreenLoader ScreenLoader { protected get; set; }
		[Inject] public StartCardDragSignal StartCardDragSignal { protected get; set; }
		[Inject] public EntityTappedSignal EntityTappedSignal { protected get; set; }	      
		[Inject] public CardDraggedSignal CardDraggedSignal { protected get; set; }
		[Inject] public ReturnCardToCurrentLocationSignal ReturnCardToHandSignal { protected get; set; }
		[Inject] public AppLostFocusSignal AppLostFocusSignal { protected get; set; }
		[Inject] public AppPauseStatusChangedSignal AppPausedSignal { protected get; set; }
		[Inject] public CardReleaseBehaviorFactory ReleaseFactory { protected get; set; }

		/// <summary>
		/// True from HandleStartCardDrag until a release or a return to hand; while true, presses,
		/// long presses, pan starts and taps are ignored, so a second gesture cannot begin another
		/// drag.
		/// </summary>
		protected bool CardInteractionActive;
		/// <summary>
		/// Built with the mediator and initialized with HandController in OnRegister; it receives
		/// OnDragStarted and then one hand or playfield event per pan update.
		/// </summary>
		protected readonly CardInHandStateMachine StateMachine = new CardInHandStateMachine();

		/// <summary>
		/// Screen position of the last press made while no drag was active; long press and pan
		/// start use it instead of their own position, so the card looked up is the one under the
		/// initial press.
		/// </summary>
		protected Vector3 FirstPressScreenPosition = Vector3.zero;
		
		public override void OnRegister()
		{
			base.OnRegister();
			AppLostFocusSignal.AddListener(HandleAppLostFocus);
			AppPausedSignal.AddListener(HandleAppPaused);
			NonEntityViewMapper.AddViewObject(View.ViewId, View);
			HandController.SetView(View);
			StateMachine.Initialize(HandController);

			StartCardDragSignal.AddListener(HandleStartCardDrag);
			ReturnCardToHandSignal.AddListener(HandleReturnCardToHand);
			

			// These casts throw InvalidCastException if the view's pan gesture is not a
			// SimplePanGesture.
			View.PressGesture.Pressed += PressGestureOnPressed;
			View.LongPressGesture.LongPressed += LongPressGestureOnLongPressed;
			((SimplePanGesture) View.PanGesture).PanStarted += PanGestureOnPanStarted;
			((SimplePanGesture) View.PanGesture).Panned += PanGestureOnPanned;
			View.TapGesture.Tapped += TapGestureOnTapped;
			View.ReleaseGesture.Released += ReleaseGestureOnReleased;

			// The factory keeps the view and state machine, and ReleaseGestureOnReleased later
			// asks it for a fresh behavior on each release.
			ReleaseFactory.Initialize(View, StateMachine);
		}

		public override void OnRemove()
		{
			base.OnRemove();
			AppLostFocusSignal.RemoveListener(HandleAppLostFocus);
			AppPausedSignal.RemoveListener(HandleAppPaused);
			StartCardDragSignal.RemoveListener(HandleStartCardDrag);
			ReturnCardToHandSignal.RemoveListener(HandleReturnCardToHand);

			View.PressGesture.Pressed -= PressGestureOnPressed;
			View.LongPressGesture.LongPressed -= LongPressGestureOnLongPressed;
			((SimplePanGesture) View.PanGesture).PanStarted -= PanGestureOnPanStarted;
			((SimplePanGesture) View.PanGesture).Panned -= PanGestureOnPanned;
			View.TapGesture.Tapped -= TapGestureOnTapped;
			View.ReleaseGesture.Released -= ReleaseGestureOnReleased;
		}

		protected virtual void HandleMessageBoxDismissed()
		{
			ScreenLoader.PopScreen();
		}

		protected virtual void PressGestureOnPressed(object sender, EventArgs e)
		{
			if (!CardInteractionActive)
			{
				FirstPressScreenPosition = View.PressGesture.ScreenPosition;
			}
		}

		/// <summary>
		/// Long press and pan start share this path; whichever fires first asks
		/// PressedCardViewHandler to pick a card at the first press point.
		/// </summary>
		protected virtual void LongPressGestureOnLongPressed(object sender, EventArgs args)
		{
			if (!CardInteractionActive)
			{
				var worldPressPosition = VectorUtils.ScreenToWorldPoint(FirstPressScreenPosition);

				PressedCardViewHandler.HandleHandViewPressed(worldPressPosition, View.CardsInHand);
			}
		}

		protected virtual void PanGestureOnPanStarted(object sender, EventArgs eventArgs)
		{
			if (!CardInteractionActive)
			{
				var worldPressPosition = VectorUtils.ScreenToWorldPoint(FirstPressScreenPosition);

				PressedCardViewHandler.HandleHandViewPressed(worldPressPosition, View.CardsInHand);
			}
		}

		/// <summary>
		/// Not gated on CardInteractionActive; it dispatches the pan point plus
		/// DragCollisionOffset, recomputes DragModel.InHand from DragModel.DragPosition, and tells
		/// the state machine whether the card is over the hand or the playfield.
		/// </summary>
		protected virtual void PanGestureOnPanned(object sender, EventArgs eventArgs)
		{
			var finalWorldPosition = VectorUtils.ScreenToWorldPoint(View.PanGesture.ScreenPosition);

			CardDraggedSignal.Dispatch(finalWorldPosition + View.DragCollisionOffset);

			DragModel.InHand = View.ShouldDragCardFromHand(DragModel.CardEntityId, DragModel.DragPosition);
			
			StateMachine.Event(DragModel.InHand
				? CardInHandStateMachine.DragEvent.OnDragOverHand
				: CardInHandStateMachine.DragEvent.OnDragOverPlayfield);
		}

		protected virtual void TapGestureOnTapped(object sender, EventArgs args)
		{
			if (!CardInteractionActive)
			{
				var worldTapPosition = VectorUtils.ScreenToWorldPoint(View.TapGesture.ScreenPosition);
				var cardView = View.GetCardTappedAt(worldTapPosition);
				// A tap only dispatches when a card is found and its entity id is initialized.
				if (cardView != null &&
					cardView.GetCardEntityId() != EntityUtils.UNINITIALIZED_ENTITY_ID)
				{
					EntityTappedSignal.Dispatch(new EntityGestureData
					{
						TappedEntityId = cardView.GetCardEntityId()
					});
				}
			}
		}

		protected virtual void ReleaseGestureOnReleased(object sender, EventArgs args)
		{
			// The flag is cleared before the behavior runs, so a repeated release event does
			// nothing.
			if (CardInteractionActive)
			{
				CardInteractionActive = false;
				var screenPosition = View.ReleaseGesture.ScreenPosition;
				var worldPosition = VectorUtils.ScreenToWorldPoint(screenPosition);

				VectorExecutable releaseBehavior = ReleaseFactory.Create();
				releaseBehavior.Execute(worldPosition);
			}
		}

		protected virtual void HandleStartCardDrag()
		{
			// A drag starts only if the view reports a dragged card; InHand starts true because
			// the card begins in the hand.
			if (View.GetDraggedCardId() != EntityUtils.UNINITIALIZED_ENTITY_ID)
			{
				DragModel.InHand = true;

				CardInteractionActive = true;
				StateMachine.Event(CardInHandStateMachine.DragEvent.OnDragStarted);
			}
		}

		/// <summary>
		/// Ends the interaction, clears the card's active-target flag, resets the drag model and
		/// lays the hand out again.
		/// </summary>
		protected virtual void HandleReturnCardToHand(int cardId)
		{
			CardInteractionActive = false;

			SetCardNotOverActiveTarget(cardId);

			DragModel.ClearDragState();
			View.RepositionCards();
		}

		protected virtual void SetCardNotOverActiveTarget(int cardId)
		{
			CardView card = View.FindCardInHand(cardId);

			// FindCardInHand may return null, and then only the target flag is skipped.
			if (card != null)
			{
				card.SetIsOverActiveTarget(false);
			}
		}

		protected virtual void HandleAppPaused(bool isPaused)
		{
			// Only pausing cancels; resuming does nothing.
			if (isPaused)
			{
				CancelInteraction();
			}
		}

		protected virtual void HandleAppLostFocus()
		{
			CancelInteraction();
		}

		protected virtual void CancelInteraction()
		{
			// Gestures are cancelled in every case; an active drag is sent back through
			// ReturnCardToHandSignal, which reaches HandleReturnCardToHand through the listener
			// added in OnRegister.
			View.CancelGestures();
			if (CardInteractionActive)
			{
				ReturnCardToHandSignal.Dispatch(DragModel.CardEntityId);
			}
		}
	}
}
