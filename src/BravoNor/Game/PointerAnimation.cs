/*
 * Effect animation that spawns pointer prefabs aimed at matching cards in the ally hand, at
 * matching cards in lanes, or at a fixed configured position, and it stays incomplete until its
 * dismisser fires. On start it creates the pointers, subscribes to dismissal, positions the
 * pointers, limits which hand cards are playable and then shows them, in that order. Config and
 * Dismisser must be set before it starts, as PointerEventRecordProcessor does. Dismissal destroys
 * the pointers and marks the animation complete, while cancelling destroys them, leaves it
 * incomplete and swaps in a null dismisser.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game
{
    public class PointerAnimation : EffectAnimation
    {
        public PointerEventConfig Config;
        public GameEventDismisser Dismisser;
        /// <summary>
        /// Set only by HandleComplete; cancelling leaves it false.
        /// </summary>
        private bool IsComplete;
        private readonly List<PointerViewStruct> Pointers = new List<PointerViewStruct>();
        /// <summary>
        /// Captured from the ally hand in LoadPrefab and reused by SetTargetHighlights, so the
        /// highlights follow the hand as it was at start.
        /// </summary>
        private List<CardView> CardsInHand;

        [Inject]
        public ObjectLifecycleManager ObjectLifecycleManager { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }
    
        [Inject]
        public EntityModel EntityModel { private get; set; }
    
        [Inject]
        public NonEntityViewMapper NonEntityViewMapper { private get; set; }
    
        [Inject]
        public LaneViewFinder LaneViewFinder { private get; set; }

        [Inject]
        public InstanceManager InstanceManager { private get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { private get; set; }

        /// <summary>
        /// Fills Pointers according to the position type. It creates one pointer per matching hand
        /// card, one per matching card across all lanes, or a single untargeted pointer for any
        /// other type. In Card or LaneSlot mode, no matching card means no pointer is created.
        /// </summary>
        private void LoadPrefab()
        {
            var handView = NonEntityViewMapper.GetViewObject<HandView>(NonEntityViewId.AllyHand);
            CardsInHand = handView.GetCardsInHand();
            switch (Config.PointerPositionType)
            {
                case PointerPositionType.Card:
                {
                        var cardsWithId = new List<PositionedTarget>();
                        FindCardsWithGuid(CardsInHand, cardsWithId);
                    
                        foreach (var cardView in cardsWithId)
                        {
                            LoadPointer(cardView);
                        }
                        break;
                    }

                case PointerPositionType.LaneSlot:
                {
                        var cardsWithId = new List<PositionedTarget>();
                        var laneViews = LaneViewFinder.FindLaneViews();
                    
                        foreach (LaneView laneView in laneViews)
                        {
                            var cardsInLane = laneView.GetCardsInLane();
                            FindCardsWithGuid(cardsInLane, cardsWithId);
                        }

                        foreach (var cardView in cardsWithId)
                        {
                            LoadPointer(cardView);
                        }

                        // The lane view collection goes back to InstanceManager only after every
                        // lane's cards have been read.
                        InstanceManager.Return(laneViews);
                        break;
                    }

                default:
                    // A null target makes GetTargetPosition fall back to the configured X, Y and
                    // Z.
                    LoadPointer(null);
                    break;
            }
        }

        private void LoadPointer(PositionedTarget associatedTarget)
        {
            // The configured Z rotation is applied here and again in the offset inside
            // PositionArrows. The instance stays inactive until Activate, after it has been
            // positioned.
            var instance = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(Config.AssetPath, ContextView);
            instance.transform.Rotate(0f, 0f, Config.R);
            instance.SetActive(false);
            Pointers.Add(new PointerViewStruct(instance, associatedTarget));
        }

        /// <summary>
        /// Matches each card entity's Card Guid against PointedCardGuid, so every card with that
        /// guid gets a pointer. Each entity must have a Card component, and each matching CardView
        /// must also be a PositionedTarget for the cast to succeed.
        /// </summary>
        private void FindCardsWithGuid(IEnumerable<CardView> cardViews, ICollection<PositionedTarget> cardsToPointTo)
        {
            foreach (var cardView in cardViews)
            {
                var cardEntityId = cardView.GetCardEntityId();
                var cardEntity = EntityModel.GetEntityById(cardEntityId);

                var cardGuid = cardEntity.GetComponent<Card>().Guid;
                if (cardGuid == Config.PointedCardGuid)
                {
                    cardsToPointTo.Add((PositionedTarget)cardView);
                }
            }
        }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        /// <summary>
        /// Returns false, so the queue cannot pass over this animation while it waits.
        /// </summary>
        public override bool CanYield()
        {
            return false;
        }

        protected override void OnStarted()
        {
            LoadPrefab();
            SetupInputHandler();
            PositionArrows();
            SetTargetHighlights();
            Activate();
        }

        /// <summary>
        /// The offset is (0, -DistanceFromTarget, -0.1) rotated by R degrees about Z, then added to
        /// the target position. Example: R = 0 and distance 2 place the arrow 2 units below the
        /// target and 0.1 nearer on Z; R = 180 gives (0, 2, -0.1), which places it above.
        /// </summary>
        private void PositionArrows()
        {
            foreach (var pointer in Pointers)
            {
                var arrowRotation = Quaternion.Euler(0f, 0f, Config.R);
                var localPositionOffsetFromBottomOfCard = arrowRotation * new Vector3(0, -Config.DistanceFromTarget, -0.1f);
                var targetPositionWithOffset = GetTargetPosition(pointer.PointedTarget);
                targetPositionWithOffset = targetPositionWithOffset + localPositionOffsetFromBottomOfCard;
                pointer.PointerObject.transform.localPosition = targetPositionWithOffset;
            }
        }

        /// <summary>
        /// Marks every hand card as not playable, then re-enables only the hand cards that have a
        /// pointer. Lane targets and the untargeted pointer enable nothing.
        /// </summary>
        private void SetTargetHighlights()
        {
            foreach (var card in CardsInHand)
            {
                card.SetPlayable(false);
            }

            foreach (var pointer in Pointers)
            {
                var cardView = pointer.PointedTarget as CardView;
                if (cardView != null && CardsInHand.Contains(cardView))
                {
                    cardView.SetPlayable(true);
                }
            }
        }

        /// <summary>
        /// Passes nulls for attacker, location and utils, so the target's own GetTargetPosition
        /// must accept them.
        /// </summary>
        public Vector3 GetTargetPosition(PositionedTarget target)
        {
            return target == null 
                ? new Vector3(Config.X, Config.Y, Config.Z) 
                : target.GetTargetPosition(null, null, null);
        }

        private void Activate()
        {
            foreach(var pointer in Pointers)
            {
                pointer.PointerObject.SetActive(true);
            }
        }

        private void SetupInputHandler()
        {
            Dismisser.DismissSignal.AddListener(HandleDismissal);
            Dismisser.StartWaitingForDismissal();
        }
    
        /// <summary>
        /// Removes the listener first, so later dismissal signals no longer reach this animation
        /// before it completes.
        /// </summary>
        private void HandleDismissal()
        {
            Dismisser.DismissSignal.RemoveListener(HandleDismissal);
            Dismisser.StopWaitingForDismissal();
            HandleComplete();
        }

        private void HandleComplete()
        {
            foreach (var pointer in Pointers)
            {
                ObjectLifecycleManager.Destroy(pointer.PointerObject);
            }
            IsComplete = true;
        }

        /// <summary>
        /// Performs the same cleanup as dismissal but does not set IsComplete. Replacing Dismisser
        /// detaches this instance from the dismisser it was given.
        /// </summary>
        protected override void OnCanceled()
        {
            Dismisser.DismissSignal.RemoveListener(HandleDismissal);
            Dismisser.StopWaitingForDismissal();
            foreach (var pointer in Pointers)
            {
                ObjectLifecycleManager.Destroy(pointer.PointerObject);
            }
            Dismisser = new NullGameEventDismisser();
        }

        /// <summary>
        /// Pairs a spawned pointer with the target it points at; the target is null for a
        /// fixed-position pointer.
        /// </summary>
        private struct PointerViewStruct
        {
            public readonly GameObject PointerObject;
            public readonly PositionedTarget PointedTarget;
            public PointerViewStruct(GameObject pointerObject, PositionedTarget pointedTarget)
            {
                PointerObject = pointerObject;
                PointedTarget = pointedTarget;
            }
        }
    }
}
