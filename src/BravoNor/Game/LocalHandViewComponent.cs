/*
 * Touch-driven view for the local player's hand that caches its required gestures and colliders.
 * It decides whether a drag stays over the hand or pulls a card out, and it acts as a target
 * through a 2D collider on the Targeter object. The gestures and the 3D BoxCollider drag zone come
 * from this GameObject, while the 2D target collider comes from Targeter, which must be assigned.
 * It also shows or hides the selected-card tooltip and applies playability to the superblock
 * hand's cards.
 */
using BravoNor.Utilities;
using BravoNor.Engine.Records;
using BravoNor.Engine.Utilities;
using TouchScript.Gestures;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Guarantees that each component fetched in Awake exists on this object.
    /// </summary>
    [RequireComponent(typeof(PanGesture))]
    [RequireComponent(typeof(PressGesture))]
    [RequireComponent(typeof(BoxCollider))]
    [RequireComponent(typeof(ReleaseGesture))]
    [RequireComponent(typeof(TapGesture))]
    [RequireComponent(typeof(LongPressGesture))]
    public class LocalHandViewComponent : HandViewComponent, TargetableViewObject
    {
        [HideInInspector]
        public PressGesture PressGesture;

        [HideInInspector]
        public LongPressGesture LongPressGesture;

        [HideInInspector]
        public PanGesture PanGesture;

        [HideInInspector]
        public TapGesture TapGesture;

        [HideInInspector]
        public ReleaseGesture ReleaseGesture;

        [HideInInspector]
        public BoxCollider HandDragZone;

        public Vector3 DragOffset;
        public Vector3 DragCollisionOffset;
        public float DragYThreshold = 0.6f;

        public float ReturnToHandAnimationTime = .25f;
        public bool AllowPanSelection;

        public GameObject Targeter;
        private BoxCollider2D TargetCollider;

        protected override void Awake()
        {
            base.Awake();
            PressGesture = GetComponent<PressGesture>();
            LongPressGesture = GetComponent<LongPressGesture>();
            PanGesture = GetComponent<PanGesture>();
            TapGesture = GetComponent<TapGesture>();
            ReleaseGesture = GetComponent<ReleaseGesture>();
            HandDragZone = GetComponent<BoxCollider>();
            // Targeter must be assigned, or this line fails.
            TargetCollider = Targeter.GetComponent<BoxCollider2D>();
        }

        public void CancelGestures()
        {
            PressGesture.Cancel();
            LongPressGesture.Cancel();
            PanGesture.Cancel();
            TapGesture.Cancel();
            ReleaseGesture.Cancel();
        }

        public void SetSelectionToolTipCard(int cardId, string text)
        {
            if (SelectedCardToolTip == null)
            {
                return;
            }

            if (ShouldShowToolTipForCard(cardId))
            {
                SelectedCardToolTip.Show(text);
            }
            else
            {
                SelectedCardToolTip.Hide();
            }
        }

        private bool ShouldShowToolTipForCard(int cardId)
        {
            // Any id other than -1 shows the tooltip; -1 hides it.
            return cardId != -1;
        }

        public bool IsPositionInHandZone(Vector3 pos)
        {
            // The point's z is moved to the zone's centre depth, so only x and y decide
            // containment, whatever depth the input point had.
            pos.z = HandDragZone.bounds.center.z;
            return HandDragZone.bounds.Contains(pos);
        }

        /// <summary>
        /// Returns true while the drag point is less than DragYThreshold above the card's target
        /// position in the hand. With the default 0.6, a card at y 1.0 and a drag at y 1.5 give
        /// 0.5, so true; a drag at y 1.7 gives 0.7, so false. An id not found in the hand gives
        /// false.
        /// </summary>
        public bool ShouldDragCardFromHand(int cardId, Vector3 dragPosition)
        {
            CardView cardView = GetCardViewById(cardId);
            if (cardView == null)
            {
                return false;
            }

            Vector3 cardPosition = GetTargetCardPosition(cardView);
            float dragDeltaFromSelectedCard = dragPosition.y - cardPosition.y;

            return dragDeltaFromSelectedCard < DragYThreshold;
        }

        /// <summary>
        /// Linear scan of CardsInHand; returns the first match or null.
        /// </summary>
        private CardView GetCardViewById(int cardId)
        {
            foreach (CardView cardView in CardsInHand)
            {
                if (cardView.GetCardEntityId() == cardId)
                {
                    return cardView;
                }
            }
            return null;
        }

         /// <summary>
         /// Returns false when no BoxCollider2D was found on Targeter.
         /// </summary>
         public override bool Overlaps(Vector2 point)
        {
            return TargetCollider != null && TargetCollider.OverlapPoint(point);
        }

        public void SetSuperblockCardPlayability(CardPlayabilitySetter playabilitySetter)
        {
            var cards = GetSuperblockHand().GetCardsInHand();
            foreach (var card in cards)
            {
                playabilitySetter.SetCardPlayability(card);
            }
        }

        public bool HandleCardHover(Vector2 cardPosition)
        {
            return Overlaps(cardPosition);
        }

        public void SetTargetState(TargetState state)
        {
             
        }
        /// <summary>
        /// The gesture targets this hand's id; the position is not used.
        /// </summary>
        public EntityGestureData CreateGestureData(Vector2 position)
        {
            return new EntityGestureData
            {
                TargetEntity = GetHandId()
            };
        }
    }
}
