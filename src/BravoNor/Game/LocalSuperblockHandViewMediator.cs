/*
 * Turns touch gestures on the local player's superblock hand into game signals and dragged-card
 * movement. OnRegister maps the view, subscribes to signals and gesture events, and disables the
 * hand's collider until the phase-start signal; OnRemove undoes each subscription. A drag runs
 * press, pan start, pans, then release. The press stores the screen point, pan start has the
 * pressed-card handler pick a card from it and shows its tooltip, each pan moves that card from
 * DragModel, and release dispatches the drop point. CardInteractionActive records a drag in
 * progress and is cleared on release or return to hand.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using strange.extensions.mediation.impl;
using TouchScript.Gestures;
using UnityEngine;

namespace BravoNor.Game
{
	public class LocalSuperblockHandViewMediator : Mediator
	{
		[Inject] 
		public LocalSuperblockHandViewComponent ViewComponent
		{ 
			protected get; 
			set; 
		}
		
		[Inject] 
		public PressedCardViewHandler PressedCardViewHandler
		{ 
			protected get; 
			set; 
		}

		[Inject] 
		public CardDraggedSignal CardDraggedSignal
		{ 
			protected get; 
			set; 
		}

		[Inject] 
		public CardInHandReleasedSignal CardInHandReleasedSignal
		{ 
			protected get; 
			set; 
		}

		[Inject] 
		public DragModel DragModel
		{ 
			protected get; 
			set; 
		}

		[Inject] 
		public StartCardDragSignal StartCardDragSignal
		{ 
			protected get; 
			set; 
		}
		
		[Inject] 
		public NonEntityViewMapper NonEntityViewMapper
		{ 
			protected get; 
			set; 
		}

		[Inject]
		public EntityTappedSignal EntityTappedSignal
		{
			protected get;
			set;
		}
		
		[Inject]
		public ReturnCardToCurrentLocationSignal ReturnCardToHandSignal
		{
			protected get;
			set;
		}

		[Inject]
		public PlaySuperblockPhaseStartSignal PlaySuperblockPhaseStartSignal { protected get; set; }

		[Inject]
		public PlaySuperblockPhaseEndSignal PlaySuperblockPhaseEndSignal { protected get; set; }

		[Inject]
		public AppLostFocusSignal AppLostFocusSignal { protected get; set; }

		[Inject]
		public InGameCardTooltipManager InGameCardTooltipManager { protected get; set; }

		/// <summary>
		/// Set by a drag start that has a dragged card, and cleared on release or return to hand; a
		/// focus loss uses it to decide whether to send the card back.
		/// </summary>
		protected bool CardInteractionActive;
		
		/// <summary>
		/// Screen point of the last press, kept because pan start needs where the gesture began
		/// rather than where the pan is now.
		/// </summary>
		protected Vector3 FirstPressScreenPosition = Vector3.zero;

		public override void OnRegister()
		{
			base.OnRegister ();
			NonEntityViewMapper.AddViewObject (NonEntityViewId.AllySuperblockHand, ViewComponent);
			ReturnCardToHandSignal.AddListener(HandleReturnToHand);

			PlaySuperblockPhaseStartSignal.AddListener(EnableGestures);
			PlaySuperblockPhaseEndSignal.AddListener(DisableGestures);
			StartCardDragSignal.AddListener (HandleStartCardDrag);

			ViewComponent.TapGesture.Tapped += TapGestureOnTapped;
			ViewComponent.PressGesture.Pressed += PressGestureOnPressed;
			((TouchScript.Gestures.Simple.SimplePanGesture) ViewComponent.PanGesture).PanStarted += PanGestureOnPanStarted;
			((TouchScript.Gestures.Simple.SimplePanGesture) ViewComponent.PanGesture).Panned += PanGestureOnPanned;
			ViewComponent.ReleaseGesture.Released += ReleaseGestureOnReleased;

			AppLostFocusSignal.AddListener(HandleAppLostFocus);

			// The hand starts with its collider disabled, so it takes no input until
			// PlaySuperblockPhaseStartSignal enables it.
			DisableGestures();
		}

		public override void OnRemove()
		{
			base.OnRemove ();
			ReturnCardToHandSignal.RemoveListener(HandleReturnToHand);

			PlaySuperblockPhaseStartSignal.RemoveListener(EnableGestures);
			PlaySuperblockPhaseEndSignal.RemoveListener(DisableGestures);
			StartCardDragSignal.RemoveListener (HandleStartCardDrag);

			ViewComponent.TapGesture.Tapped -= TapGestureOnTapped;
			ViewComponent.PressGesture.Pressed -= PressGestureOnPressed;
			((TouchScript.Gestures.Simple.SimplePanGesture) ViewComponent.PanGesture).PanStarted -= PanGestureOnPanStarted;
			((TouchScript.Gestures.Simple.SimplePanGesture) ViewComponent.PanGesture).Panned -= PanGestureOnPanned;
			ViewComponent.ReleaseGesture.Released -= ReleaseGestureOnReleased;

			AppLostFocusSignal.RemoveListener(HandleAppLostFocus);
		}

		protected virtual void HandleStartCardDrag()
		{
			// -1 means no dragged card, so a drag start with nothing picked up leaves interaction
			// inactive.
			if (ViewComponent.GetDraggedCardId() != -1)
			{
				CardInteractionActive = true;
			}
		}

		protected virtual void HandleAppLostFocus()
		{
			// Gestures are cancelled first. A card caught mid-drag is sent back through the same
			// signal this mediator listens to, so HandleReturnToHand clears the drag state.
			ViewComponent.CancelGestures();

			if (CardInteractionActive)
			{
				ReturnCardToHandSignal.Dispatch(DragModel.CardEntityId);
			}

		}

		protected virtual void HandleReturnToHand(int cardId)
		{
			// Runs for every return-to-hand dispatch, including the one from HandleAppLostFocus;
			// cardId is not used.
			DragModel.ClearDragState();
			ViewComponent.RepositionCards();
			CardInteractionActive = false;
		}

		private void EnableGestures()
		{
			ViewComponent.BoxCollider.enabled = true;
		}

		private void DisableGestures()
		{
			ViewComponent.BoxCollider.enabled = false;
		}

		protected virtual void TapGestureOnTapped(object sender, System.EventArgs args)
		{
			// Taps are resolved in world space, and only a card with an entity id other than -1
			// raises EntityTappedSignal.
			Vector3 worldPosition = ScreenToWorldPoint(ViewComponent.TapGesture.ScreenPosition);
			CardView cardTapped = ViewComponent.GetCardTappedAt(worldPosition);
			if (cardTapped != null && cardTapped.GetCardEntityId() != -1)
			{
				this.EntityTappedSignal.Dispatch(new EntityGestureData
					{ TappedEntityId = cardTapped.GetCardEntityId() });
			}
		}

		protected virtual void PressGestureOnPressed(object sender, System.EventArgs e)
		{
			FirstPressScreenPosition = ViewComponent.PressGesture.ScreenPosition;
		}

		protected virtual void PanGestureOnPanStarted(object sender, System.EventArgs eventArgs)
		{
			var worldPressedPosition = ScreenToWorldPoint(FirstPressScreenPosition);
			PressedCardViewHandler.HandleHandViewPressed(worldPressedPosition, ViewComponent.CardsInHand);

			// After the handler runs, DragModel.CardEntityId is checked; the tooltip appears only
			// when it holds a card id other than -1.
			if (DragModel.CardEntityId != -1)
			{
				string toolTipString = InGameCardTooltipManager.GetCasualText(DragModel.CardEntityId);
				ViewComponent.SelectedCardToolTip.Show(toolTipString);
				ViewComponent.SelectedCardToolTip.UpdatePosition(DragModel.DragPosition, ToolTipPositionType.Card);
			}
		}

		protected virtual void PanGestureOnPanned(object sender, System.EventArgs eventArgs)
		{
			Vector3 worldDragPosition = ScreenToWorldPoint(ViewComponent.PanGesture.ScreenPosition);
			// The card is moved from DragModel.DragPosition after this dispatch, so it follows
			// whatever position the model holds once listeners have run; InHand is then set false.
			CardDraggedSignal.Dispatch(worldDragPosition);
			UpdateDraggedCardPosition();
			DragModel.InHand = false;
		}

		protected virtual void ReleaseGestureOnReleased(object sender, System.EventArgs args)
		{
			Vector3 worldReleasePosition = ScreenToWorldPoint(ViewComponent.ReleaseGesture.ScreenPosition);
			CardInHandReleasedSignal.Dispatch(worldReleasePosition);
			ViewComponent.SelectedCardToolTip.Hide();

			// Interaction ends here even if listeners send the card back, so a later focus loss
			// does not return it a second time.
			CardInteractionActive = false;
		}

		protected Vector3 ScreenToWorldPoint(Vector2 screenPosition)
		{
			// The Vector2 is widened to a Vector3 with z 0 before Camera.main converts it, so the
			// result is taken at zero depth from the camera.
			return Camera.main.ScreenToWorldPoint(screenPosition);
		}

		public void UpdateDraggedCardPosition()
		{
			CardView draggedCard = GetDraggedCard();
			if (draggedCard != null)
			{
				Vector3 position = DragModel.DragPosition;
				// z is forced to 0 so the card is placed at world z 0 whatever depth the drag
				// position carries; the tooltip follows the same point.
				position.z = 0;
				draggedCard.GetGameObject().transform.position = position;
				draggedCard.GetGameObject().transform.localScale = draggedCard.GetDesiredScale();
				ViewComponent.SelectedCardToolTip.UpdatePosition(position, ToolTipPositionType.Card);
			}
		}

		public CardView GetDraggedCard()
		{
			// Linear search of the hand by entity id; returns null when no card matches, for
			// example when the id is -1 and no hand card has that id.
			int cardId = DragModel.CardEntityId;
			CardView result = null;
			foreach (CardView view in ViewComponent.CardsInHand)
			{
				if (view.GetCardEntityId() == cardId)
				{
					result = view;
					break;
				}
			}
			return result;
		}
	}
}
