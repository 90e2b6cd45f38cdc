/*
 * Finishes a card drag at the injected release position. Work happens only while DragModel reports
 * an active drag; the gesture is sent first and the drag state is cleared afterwards, so a stop
 * with no drag in progress does nothing. The gesture is built for the top dragged entity found
 * under the release point. After EntityDraggedSignal runs, the Handled flag on that gesture
 * chooses between the success signal and sending the card back.
 */
using strange.extensions.command.impl;
using BravoNor.Application;
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Game
{
    public class StopCardDragCommand : HeroesCommand
    {
        [Inject]
        public Vector3 ReleasePosition { private get; set; }

        [Inject]
        public DragModel DragModel { private get; set; }

        [Inject]
        public EntityDraggedSignal EntityDraggedSignal { private get; set; }

        [Inject]
        public EntityDraggedToPlaySuccessSignal EntityDraggedSuccessSignal {private get;set;}

        [Inject]
        public ViewEntityOverlapFinder ViewEntityOverlapFinder { private get; set; }

        [Inject]
        public ReturnCardToCurrentLocationSignal ReturnCardToCurrentLocationSignal { private get; set; }
        
        [Inject]
        public EntityGestureDataFactory GestureDataFactory { private get; set; }


        public override void Execute()
        {
            if (DragModel.IsDragging())
            {
                SendCardReleasedNotification();
                // Cleared only after the notification, because SendCardReleasedNotification still
                // reads CardEntityId from the model.
                DragModel.ClearDragState();
            }
        }

        private void SendCardReleasedNotification()
        {
            // Overlaps are found at the release position, not at the point where the drag started.
            var overlappedEntities = this.ViewEntityOverlapFinder.GetOverlappedEntityIds(ReleasePosition);
            var draggedEntity = this.ViewEntityOverlapFinder.GetTopDraggedEntityId(overlappedEntities, this.DragModel.CardEntityId);

            var gestureData = GestureDataFactory.CreateGestureDataForEntity(draggedEntity, ReleasePosition);

            // An order of -1 ends the method without any signal, so the card is neither played nor
            // sent back here.
            if (gestureData.OrderInTargetLocation != -1)
            {
                gestureData.SourceEntity = this.DragModel.CardEntityId;
                // Handled is read from this same gestureData right after dispatch, so whatever the
                // listeners set on it decides which branch follows.
                this.EntityDraggedSignal.Dispatch(gestureData);

                if (!gestureData.Handled)
                {
                    // Unhandled drops return the card to its current location, keyed by the
                    // dragged card's id.
                    ReturnCardToPreviousLocation();
                }
                else
                {
                    EntityDraggedSuccessSignal.Dispatch(gestureData);
                }
            }
        }

        private void ReturnCardToPreviousLocation()
        {
            this.ReturnCardToCurrentLocationSignal.Dispatch(this.DragModel.CardEntityId);
        }
    }
}
