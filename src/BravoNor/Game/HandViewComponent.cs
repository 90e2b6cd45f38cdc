/*
 * Keeps one hand of card views laid out and animated. Cards take a layout slot through
 * AddCardToBeDrawn, but they are moved only after OwnCard marks them. RepositionCards asks the
 * HandPositioner to recompute slots, cancels tweens still running through the HandAnimationRunner,
 * then queues a tween for each owned card on the injected EffectAnimationQueue. The positioner is
 * built in Awake with this object as its source of layout settings, so any call that reaches it
 * needs Awake to have run first. The injected DragModel decides which card gets the selected
 * offset and upscale, and draw or reveal animations come from factory components on the same
 * GameObject.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A Unity/StrangeIoC view that owns one hand's layout and supplies the layout values
    /// HandPositioner reads from inspector fields.
    /// </summary>
    public abstract class HandViewComponent : View,
        HandView,
        HandViewPositioningInfoProvider,
        ViewObject
    {
        public CardToolTipViewComponent SelectedCardToolTip;
        /// <summary>
        /// Optional. When it is set, Awake caches its SuperblockHandView. When it is not set,
        /// GetSuperblockHand returns null, so MoveSuperblockIntoHand and RemoveSuperblockCards need
        /// this field to be assigned.
        /// </summary>
        public GameObject SuperblockHandObject;
        public NonEntityViewId ViewId = NonEntityViewId.AllyHand;
        public LeanTweenType TweenEasing = LeanTweenType.easeOutCubic;
        /// <summary>
        /// An offset from the hand's own position, used by SetToPredrawPosition. For example, a
        /// hand at (0,-4,0) with a spawn point of (5,0,0) places the card at (5,-4,0).
        /// </summary>
        public Vector3 CardSpawnPoint;
        /// <summary>
        /// Copied into every reposition tween. It is a plain float field, so it is 0 unless the
        /// inspector sets it.
        /// </summary>
        public float TweenAnimationTime;
        /// <summary>
        /// Replaces the row scale only for the card whose entity id matches the drag model; see
        /// GetScaleForCard.
        /// </summary>
        public Vector3 SelectedCardUpscale;
        public Vector3 SelectedCardOffset;
        /// <summary>
        /// These row scales reach the positioner through the getters at the end of the class.
        /// GetScaleForCard then uses whatever scale the positioner reports for non-dragged cards.
        /// </summary>
        public Vector3 SingleRowScale = new Vector3(.3f, .3f, .3f);
        public Vector3 MultiRowScale = new Vector3(.2f, .2f, .2f);
        public Vector3 SmallMultiRowScale = new Vector3(.23f, .23f, .23f);
        public Vector3 SingleRowDistanceBetweenCards;
        public Vector3 MultiRowDistanceBetweenCards;
        public Vector3 SmallMultiRowDistanceBetweenCards;
        public float ScreenEdgeThreshold = 2f;
        public float ScreenEdgeOffsetX = 1f;
        /// <summary>
        /// These thresholds are read by the positioner through GetMaxCardsInSingleRow and
        /// GetMaxCardsBeforeSmallerScale.
        /// </summary>
        public int MaxCardsInSingleRow = 4;
        public int MaxCardsBeforeSmallerScale = 8;
        public bool CenterSecondRow = true;
        /// <summary>
        /// Hidden from the inspector, so these defaults are not edited there. They still reach the
        /// positioner through their getters.
        /// </summary>
        [HideInInspector] public float CardMidpointOffset = .45f;
        [HideInInspector] public float SingleRowCardHeight = 2f;
        [HideInInspector] public float MultiRowCardHeight = 1.6f;
        public float RowHeight;
        public float SmallRowHeight;
        public float MultiRowYOffset;
        /// <summary>
        /// Filled by injection and readable only inside this class. AnimateCardIntoPosition and the
        /// drag lookups use them, so they must be injected before a reposition or a drag query.
        /// </summary>
        [Inject] public EffectAnimationFactory EffectAnimationFactory { private get; set; }
        [Inject] public EffectAnimationQueue EffectAnimationQueue { private get; set; }
        [Inject] public DragModel DragModel { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Protected so subclasses can reach the layout directly. It stays null until Awake runs.
        /// </summary>
        protected HandPositioner HandPositioner;

        /// <summary>
        /// Set only by SetData, and 0 until then.
        /// </summary>
        private int HandId;
        private SuperblockHandView SuperblockHand;

        /// <summary>
        /// Holds the tweens started here, so they can be cancelled together or per card, and so
        /// CallWhenIdle can wait on them.
        /// </summary>
        private readonly HandAnimationRunner AnimationRunner = new HandAnimationRunner();

        /// <summary>
        /// OwnedCards is separate from the positioner's Cards. Only owned cards are animated on
        /// reposition, so a card can be laid out before it is owned.
        /// </summary>
        private readonly List<CardView> OwnedCards = new List<CardView>();

        protected override void Awake()
        {
            // The base View setup runs before this class reads its own components.
            base.Awake();

            if (SuperblockHandObject != null)
            {
                SuperblockHand = SuperblockHandObject.GetComponent<SuperblockHandView>();
            }

            // The positioner is only created here. OnDrawGizmos guards against null because it can
            // run before Awake.
            HandPositioner = new HandPositioner(this);
        }

        /// <summary>
        /// Reads through to the positioner's Cards. It is therefore the layout order, which can
        /// include cards that are not yet owned.
        /// </summary>
        public List<CardView> CardsInHand 
        {
            get { return HandPositioner.Cards; }
        }

        public void SetData(Entity handEntity)
        {
            HandId = handEntity.Id;
        }

        public int GetHandId()
        {
            return HandId;
        }

        public void AddCardToBeDrawn(CardView card)
        {
            // Duplicate adds are ignored so the same view never takes two layout slots.
            var cardAlreadyExists = CardsInHand.Contains(card);
            if (cardAlreadyExists)
            {
                return;
            }
            // The card now has a layout slot but does not move until OwnCard adds it and
            // RepositionCards runs.
            HandPositioner.AddCard(card);
        }

        public int GetCardIdClosestToDragPosition(Vector3 dragPosition)
        {
            return HandPositioner.GetCardIdClosestToPosition(dragPosition);
        }

        public void SetToPredrawPosition(CardView card)
        {
            // Only the position is set. Scale and rotation are left as they are until a later
            // tween changes them.
            var cardTransform = card.GetGameObject().GetComponent<Transform>();
            cardTransform.position = transform.position + CardSpawnPoint;
        }

        public void SetSelectedCard(int cardId)
        {
            HandPositioner.SetSelectedCard(cardId);
        }

        public void RemoveFromHand(CardView card)
        {
            HandPositioner.RemoveCard(card);
            OwnedCards.Remove(card);
            // The layout is already updated by RemoveCard; this call also re-animates the
            // remaining owned cards.
            RepositionCards();
        }

        /// <summary>
        /// Unlike RemoveFromHand, no reposition follows and running tweens are not cancelled here.
        /// </summary>
        public void RemoveAllCards()
        {
            HandPositioner.RemoveAllCards();
            OwnedCards.Clear();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public void RepositionCards()
        {
            HandPositioner.UpdatePositioning();
            // Tweens still in flight are cancelled before new ones are queued, so old and new
            // tweens for a card do not compete.
            AnimationRunner.CancelRunningCardAnimations();

            // Iterates in ownership order. Cards that are laid out but not owned keep their
            // current transform.
            foreach (var card in OwnedCards)
            {
                AnimateCardIntoPosition(card);
            }
        }

        private void AnimateCardIntoPosition(CardView card)
        {
            // This only logs. Execution continues, and a null card will still fail further down.
            if (card == null || card.GetGameObject() == null)
            {
                ChannelLogger.LogError("GAME", "HandViewComponent attempting to start a TweenCardEffectAnimation with an empty card!");
            }

            var animation = EffectAnimationFactory.CreateEffectAnimation<TweenCardEffectAnimation>();
            // The target includes the selected-card offset when this card is the one being
            // dragged.
            var cardPosition = GetPositionForCardIncludingSelectedCardOffset(card);
            animation.MoveCardView = card;
            animation.TargetPosition = cardPosition;
            animation.TargetScale = GetScaleForCard(card);
            animation.TweenAnimationTime = TweenAnimationTime;
            animation.AlwaysYield = true;
            animation.Easing = TweenEasing;

            // The tween goes to the front of the queue so repositioning is not held behind pending
            // effects.
            EffectAnimationQueue.AddAnimationToFrontOfQueue(animation);
            // Registering the tween lets a later RepositionCards or
            // CancelRunningCardAnimationForCard stop it, and lets CallWhenIdle wait for it.
            AnimationRunner.Add(animation);
        }

        public Vector3 GetPositionForCardIncludingSelectedCardOffset(CardView card)
        {
            // A card counts as selected when its entity id equals the drag model's. Unlike
            // GetDraggedCard, this check does not confirm that the card is in this hand.
            var isSelected = card.GetCardEntityId() == DragModel.CardEntityId;
            return HandPositioner.GetPositionForCardIncludingSelectedCardOffset(card, isSelected);
        }

        /// <summary>
        /// Ownership only controls animation. It does not add a layout slot, and duplicate calls
        /// are ignored.
        /// </summary>
        public void OwnCard(CardView card)
        {
            if (OwnedCards.Contains(card))
            {
                return;
            }
            OwnedCards.Add(card);
        }

        public List<CardView> GetCardsInHand()
        {
            return CardsInHand;
        }

        public virtual SuperblockHandView GetSuperblockHand()
        {
            return SuperblockHand;
        }

        public void CallWhenIdle(Action callback)
        {
            // The runner's coroutine decides when the callback fires. It runs on this
            // MonoBehaviour, so deactivating the GameObject stops it.
            StartCoroutine(AnimationRunner.CallWhenIdle(callback));
        }

        public DrawCardsForHandAnimation CreateDrawCardAnimation(List<CardView> cards, EffectAnimationFactory animationFactory)
        {
            // Each factory is looked up with GetComponent on every call. The component must sit on
            // the same GameObject, because GetComponent returns null when it is missing.
            var drawCardFactory = GetComponent<DrawCardForHandAnimationFactory>();
            return drawCardFactory.CreateAnimation(animationFactory, cards, this);
        }

        public DrawCardCalloutAnimation CreateDrawCardCalloutAnimation(CardView card, EffectAnimationFactory animationFactory)
        {
            DrawCardForHandAnimationFactory factory = GetComponent<DrawCardForHandAnimationFactory>();
            return factory.CreateCalloutAnimation(animationFactory, card, this);
        }

        public DrawCardsForHandAnimation CreateDrawCardForMulliganAnimation(List<CardView> cards, EffectAnimationFactory animationFactory)
        {
            var factory = GetComponent<DrawCardForMulliganAnimationFactory>();
            return factory.CreateAnimation(animationFactory, cards, this);
        }

        public RevealOneTimeEffectAnimation CreateRevealOneTimeEffectAnimation(EffectAnimationFactory animationFactory)
        {
            var factory = GetComponent<RevealOneTimeEffectAnimationFactory>();
            return factory.CreateAnimation(animationFactory);
        }

        public EffectAnimation CreateRevealEnvironmentEffectAnimation(EffectAnimationFactory animationFactory, RevealEnvironmentParameters parameters)
        {
            var factory = GetComponent<RevealEnvironmentEffectAnimationFactory>();
            return factory.CreateAnimation(animationFactory, parameters);
        }

        public CardToolTipViewComponent GetToolTip()
        {
            return SelectedCardToolTip;
        }

        public Vector3 GetScaleForCard(CardView card)
        {
            // The dragged card uses the upscale instead of the row scale.
            var cardIsDragged = card == GetDraggedCard();
            // Any card that is not dragged uses the single scale the positioner currently reports.
            return cardIsDragged ? SelectedCardUpscale : HandPositioner.GetCardScale();
        }

        public CardView FindCardInHand(int cardId)
        {
            CardView cardView = null;
            // A linear scan that returns the first card whose entity id matches, or null when none
            // does.
            foreach (var card in CardsInHand)
            {
                if (card.GetCardEntityId() == cardId)
                {
                    cardView = card;
                    break;
                }
            }

            return cardView;
        }

        public CardView GetDraggedCard()
        {
            // The drag model holds an id, not a view. The view is found only if that card is in
            // this hand.
            var draggedId = DragModel.CardEntityId;
            return FindCardInHand(draggedId);
        }

        public int GetDraggedCardId()
        {
            var card = GetDraggedCard();
            // Returns -1 when no card in this hand is being dragged, including when the dragged
            // card belongs to another hand.
            return card != null ? card.GetCardEntityId() : -1;
        }

        public void CancelRunningCardAnimationForCards(IEnumerable<CardView> cards)
        {
            // Each card's tween is cancelled independently. Cards with no running tween go to the
            // runner like any other.
            foreach (var card in cards)
            {
                CancelRunningCardAnimationForCard(card);
            }
        }

        public void CancelRunningCardAnimationForCard(CardView card)
        {
            AnimationRunner.CancelRunningCardAnimationForCard(card);
        }

        public CardView GetCardTappedAt(Vector3 pos)
        {
            // Later cards in the hand win when cards overlap, so the last overlapping card is
            // returned.
            CardView lastCardTapped = null;
            foreach (var card in CardsInHand)
            {
                if (card.Overlaps(pos))
                {
                    lastCardTapped = card;
                }
            }
            return lastCardTapped;
        }

        public Vector3 GetTargetCardPosition(CardView card)
        {
            // IndexOf gives -1 for a card not in the hand, and that index is passed on unchanged.
            var cardIndex = CardsInHand.IndexOf(card);
            return GetTargetCardPositionAt(cardIndex);
        }

        public Vector3 GetTargetCardPositionAt(int index)
        {
            return HandPositioner.GetTargetCardPositionAt(index);
        }

        public virtual bool Overlaps(Vector2 point)
        {
            // The base hand never reports a hit, so a subclass must override this to take part in
            // hit tests.
            return false;
        }

        public void MoveSuperblockIntoHand()
        {
            var cards = new List<CardView>();
            var superblock = GetSuperblockHand();
            // The cards are copied first because superblock.RemoveFromHand changes the list being
            // iterated.
            cards.AddRange(superblock.GetCardsInHand());
            foreach (var card in cards)
            {
                // Each card first gets a layout slot and is owned, and only then leaves the
                // superblock, so it is never left without a hand.
                AddCardToBeDrawn(card);
                OwnCard(card);
                superblock.RemoveFromHand(card);
            }

            // A single reposition after the loop animates every moved card together, instead of
            // once per card.
            RepositionCards();
        }

        public void RemoveSuperblockCards()
        {
            // Only the superblock's layout and ownership are cleared. This hand is not
            // repositioned.
            GetSuperblockHand().RemoveAllCards();
        }

        public void OnDrawGizmos()
        {
            if (HandPositioner == null) return;

            // The colour is set before the positioner draws, so its gizmos appear red.
            Gizmos.color = Color.red;
            HandPositioner.DrawGizmos();
        }

        /// <summary>
        /// The getters from here on expose the inspector fields to HandPositioner through
        /// HandViewPositioningInfoProvider.
        /// </summary>
        public int GetMaxCardsInSingleRow()
        {
            return MaxCardsInSingleRow;
        }

        public Vector3 GetPosition()
        {
            // The hand's world position, which the positioner can use as its origin.
            return transform.position;
        }

        public float GetMultiRowYOffset()
        {
            return MultiRowYOffset;
        }

        public Vector3 GetSelectedCardOffset()
        {
            return SelectedCardOffset;
        }

        public float GetScreenEdgeThreshold()
        {
            return ScreenEdgeThreshold;
        }

        public float GetScreenEdgeOffsetX()
        {
            return ScreenEdgeOffsetX;
        }

        /// <summary>
        /// With the default of 8, this value and MaxCardsInSingleRow (default 4) are the two card
        /// counts handed to the positioner.
        /// </summary>
        public int GetMaxCardsBeforeSmallerScale()
        {
            return MaxCardsBeforeSmallerScale;
        }

        public Vector3 GetSmallMultiRowScale()
        {
            return SmallMultiRowScale;
        }

        public Vector3 GetSingleRowScale()
        {
            return SingleRowScale;
        }

        public Vector3 GetSmallMultiRowDistanceBetweenCards()
        {
            return SmallMultiRowDistanceBetweenCards;
        }

        public Vector3 GetMultiRowDistanceBetweenCards()
        {
            return MultiRowDistanceBetweenCards;
        }

        public float GetMultiRowCardHeight()
        {
            return MultiRowCardHeight;
        }

        public float GetCardMidpointOffset()
        {
            return CardMidpointOffset;
        }

        public float GetSmallRowHeight()
        {
            return SmallRowHeight;
        }

        public float GetRowHeight()
        {
            return RowHeight;
        }

        public Vector3 GetSingleRowDistanceBetweenCards()
        {
            return SingleRowDistanceBetweenCards;
        }

        public float GetSingleRowCardHeight()
        {
            return SingleRowCardHeight;
        }

        /// <summary>
        /// Defaults to 0.2 on each axis, smaller than the 0.3 single-row default and the 0.23 small
        /// multi-row default.
        /// </summary>
        public Vector3 GetMultiRowScale()
        {
            return MultiRowScale;
        }
    }
}
