/*
 * Mouse version of the hand mediator. It adds click-to-stick dragging: a left click on a card
 * takes the same path as a long press, and if a drag starts the card is marked stuck and follows
 * the mouse each frame, because Update calls PanGestureOnPanned. The card is let go by another
 * left click, by any entity tap, by DropStickiedCardSignal, or when
 * LocalHandleInteractableChangedSignal makes the hand non-interactable. Right clicks inspect a
 * card through EntityTappedSignal and never start a drag. Positions come from Input.mousePosition,
 * and Update reports each change of CardInteractionActive through CurrentlyDraggingSignal.
 */
using BravoNor.Core.Utilities;
using BravoNor.Network;
using BravoNor.PC;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;
using EventArgs = System.EventArgs;

namespace BravoNor.Game
{
    public class LocalHandViewMediator_PC : LocalHandViewMediator
    {
        [Inject]
        public LocalHandleInteractableChangedSignal LocalHandleInteractableChangedSignal { private get; set; }
        
        [Inject]
        public CurrentlyDraggingSignal CurrentlyDraggingSignal { private get; set; }
        
        [Inject]
        public DropStickiedCardSignal DropStickiedCardSignal { private get; set; }

        /// <summary>
        /// Set by LocalHandleInteractableChangedSignal; while false, presses, long presses, pans
        /// and left-click drags are ignored, and a tap on a card only dispatches an entity tap.
        /// </summary>
        private bool Interactable = true;
        /// <summary>
        /// True while a click-started drag follows the mouse with no button held;
        /// ReleaseGestureOnReleased does nothing while it is set, so the button-up of the sticking
        /// click does not drop the card.
        /// </summary>
        private bool CardStickied;
        /// <summary>
        /// Entity id of the card under the click that stuck it; DropCard acts only while this is
        /// initialized.
        /// </summary>
        private int StickedCardId;
        /// <summary>
        /// Value of CardInteractionActive seen on the previous frame; for example a change from
        /// false to true dispatches true once, and later frames send nothing until it changes
        /// again.
        /// </summary>
        private bool LastFrameInteractionActive;

        public override void OnRegister()
        {
            base.OnRegister();
            LocalHandleInteractableChangedSignal.AddListener(LocalHandInteractableChanged);
            DropStickiedCardSignal.AddListener(DropCard);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            LocalHandleInteractableChangedSignal.RemoveListener(LocalHandInteractableChanged);
            DropStickiedCardSignal.RemoveListener(DropCard);
        }

        private void Update()
        {
            if (LastFrameInteractionActive != CardInteractionActive)
            {
                LastFrameInteractionActive = CardInteractionActive;
                CurrentlyDraggingSignal.Dispatch(CardInteractionActive);
            }
            
            // No pan gesture fires while no button is held, so the stuck card is moved here every
            // frame with null gesture arguments.
            if (CardInteractionActive && CardStickied)
            {
                PanGestureOnPanned(null, null);
            }
        }

        private void DropCard()
        {
            if (CardStickied &&
                StickedCardId != EntityUtils.UNINITIALIZED_ENTITY_ID)
            {
                HandleReturnCardToHand(StickedCardId);
            }
        }

        /// <summary>
        /// A card returned to the hand (dropped, or on pause or lost focus) is no longer stuck.
        /// </summary>
        protected override void HandleReturnCardToHand(int cardId)
        {
            CardStickied = false;
            StickedCardId = EntityUtils.UNINITIALIZED_ENTITY_ID;
            base.HandleReturnCardToHand(cardId);
        }

        private void LocalHandInteractableChanged(bool newVal)
        {
            Interactable = newVal;
            // Turning interaction off mid-drag clears the stuck state first, because
            // ReleaseGestureOnReleased ignores stuck cards; the card is then released at the mouse
            // position.
            if (!Interactable &&
                CardInteractionActive)
            {
                CardStickied = false;
                StickedCardId = EntityUtils.UNINITIALIZED_ENTITY_ID;
                ReleaseGestureOnReleased(null, null);
            }
        }

        private bool LeftClickEvent
        {
            get
            {
                return
                    Input.GetMouseButton(0)
                    || Input.GetMouseButtonUp(0)
                    || Input.GetMouseButtonDown(0);
            }
        }

        /// <summary>
        /// True on the frame the right button goes down, each frame it is held, and the frame it
        /// comes up.
        /// </summary>
        private bool RightClickEvent
        {
            get
            {
                return
                    Input.GetMouseButton(1)
                    || Input.GetMouseButtonUp(1)
                    || Input.GetMouseButtonDown(1);
            }
        }

        protected override void PressGestureOnPressed(object sender, EventArgs e)
        {
            // A right click also records the press position, but HandleRightClick has already
            // dispatched the inspect tap.
            if (!CardInteractionActive && Interactable)
			{
                if(RightClickEvent)
                {
                    HandleRightClick();
                }

				FirstPressScreenPosition = View.PressGesture.ScreenPosition;
			}
        }

        protected override void LongPressGestureOnLongPressed(object sender, EventArgs args)
        {
            // Right clicks never pick up a card; a drag started by holding the button is a normal
            // drag, so any stuck state is cleared and the button-up will release it.
            if (!CardInteractionActive && 
                !RightClickEvent &&
                Interactable)
			{
				var worldPressPosition = VectorUtils.ScreenToWorldPoint(FirstPressScreenPosition);

				PressedCardViewHandler.HandleHandViewPressed(worldPressPosition, View.CardsInHand);
                CardStickied = false;
                StickedCardId = EntityUtils.UNINITIALIZED_ENTITY_ID;
			}
        }

        protected override void PanGestureOnPanStarted(object sender, EventArgs eventArgs)
		{
			if (!CardInteractionActive && Interactable)
			{
				var worldPressPosition = VectorUtils.ScreenToWorldPoint(FirstPressScreenPosition);

				PressedCardViewHandler.HandleHandViewPressed(worldPressPosition, View.CardsInHand);
			}
		}

		protected override void PanGestureOnPanned(object sender, EventArgs eventArgs)
		{
            // Also called from Update with null arguments; it reads the mouse position, not the
            // gesture position.
            if(Interactable)
            {
                var mousePosition = Input.mousePosition;
                var finalWorldPosition = VectorUtils.ScreenToWorldPoint(mousePosition);

                CardDraggedSignal.Dispatch(finalWorldPosition + View.DragCollisionOffset);

                DragModel.InHand = View.ShouldDragCardFromHand(DragModel.CardEntityId, DragModel.DragPosition);
                
                StateMachine.Event(DragModel.InHand
                    ? CardInHandStateMachine.DragEvent.OnDragOverHand
                    : CardInHandStateMachine.DragEvent.OnDragOverPlayfield);
            }
		}

        protected override void TapGestureOnTapped(object sender, EventArgs args)
		{
            var mousePosition = Input.mousePosition;
            var worldTapPosition = VectorUtils.ScreenToWorldPoint(mousePosition);
            var cardView = View.GetCardTappedAt(worldTapPosition);
            // While the hand is not interactable, a tap on a card only dispatches an entity tap.
            if (!Interactable &&
                cardView != null &&
                cardView.GetCardEntityId() != EntityUtils.UNINITIALIZED_ENTITY_ID)
            {
                EntityTappedSignal.Dispatch(new EntityGestureData
                {
                    TappedEntityId = cardView.GetCardEntityId()
                });
            }
            
            if (!RightClickEvent &&
                Interactable)
            {
                if (!CardInteractionActive)
                {
                    // Reuses the long-press path to pick up the card under the first press;
                    // CardInteractionActive is checked again to see whether that call started a
                    // drag.
                    LongPressGestureOnLongPressed(sender, args);
                    // A click that starts no drag (no card under it) leaves nothing stuck.
                    if (!CardInteractionActive)
                    {
                        return;
                    }
                    CardStickied = true;
                    // OnEntitityTapped removes this listener, so it handles one tap only.
                    EntityTappedSignal.AddListener(OnEntitityTapped);
                    // If no card view was under the click, StickedCardId keeps its old value.
                    if (cardView != null)
                    {
                        StickedCardId = cardView.GetCardEntityId();
                    }
                }
                else
                {
                    // A second left click while dragging unsticks the card and releases it at the
                    // mouse position.
                    CardStickied = false;
                    StickedCardId = EntityUtils.UNINITIALIZED_ENTITY_ID;
                    ReleaseGestureOnReleased(sender, args);
                }
            }
		}

        /// <summary>
        /// Dispatches an entity tap for a card with an initialized id under the mouse; nothing
        /// happens over empty space.
        /// </summary>
        private void HandleRightClick()
        {
            var mousePosition = Input.mousePosition;
            var worldTapPosition = VectorUtils.ScreenToWorldPoint(mousePosition);
            var cardView = View.GetCardTappedAt(worldTapPosition);
            if (cardView != null &&
                cardView.GetCardEntityId() != EntityUtils.UNINITIALIZED_ENTITY_ID)
            {
                EntityTappedSignal.Dispatch(new EntityGestureData
                {
                    TappedEntityId = cardView.GetCardEntityId()
                });
            }
        }

        /// <summary>
        /// Any entity tap while a card is stuck unsticks it and releases it at the mouse position.
        /// </summary>
        private void OnEntitityTapped(EntityGestureData data)
        {
            EntityTappedSignal.RemoveListener(OnEntitityTapped);
            CardStickied = false;
            StickedCardId = EntityUtils.UNINITIALIZED_ENTITY_ID;
            ReleaseGestureOnReleased(null, null);
        }

        protected override void ReleaseGestureOnReleased(object sender, EventArgs args)
		{
            // Callers clear CardStickied first when they mean to force a release.
            if (CardInteractionActive &&
                !CardStickied)
			{
				CardInteractionActive = false;
                var mousePosition = Input.mousePosition;
				var worldPosition = VectorUtils.ScreenToWorldPoint(mousePosition);

				VectorExecutable releaseBehavior = ReleaseFactory.Create();
				releaseBehavior.Execute(worldPosition);
			}
		}
	}
}
