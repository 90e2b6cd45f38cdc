/*
 * Draws cards into several hands at once by grouping them per hand and running one
 * DrawCardsForHandAnimation per hand. AddCardToDraw must be called before Start: it looks up the
 * card and hand views by entity id, moves the card to the hand's pre-draw position and appends it
 * to that hand's list. OnStarted creates, starts and tracks one child per hand, choosing the child
 * kind from the draw type. The whole animation completes, and can yield, only after it has started
 * and every child reports the same; IdleSignal fires once the idle notifications reach the number
 * of children.
 */
namespace BravoNor.Game
{
    using System;
    using System.Collections.Generic;
    using BravoNor.Engine.Records;
    using strange.extensions.signal.impl;

    
    public class DrawAllCardsAnimation : EffectAnimation
    {
        private readonly Dictionary<HandView, List<CardView>> HandToCardsMap = new Dictionary<HandView, List<CardView>>();
        private readonly List<DrawCardsForHandAnimation> Animations = new List<DrawCardsForHandAnimation>();
        private readonly EntityViewMapper ViewMapper;
        private readonly EffectAnimationFactory AnimationFactory;

        /// <summary>
        /// Needed because an empty Animations list would otherwise report completed and yieldable
        /// before Start.
        /// </summary>
        private bool HasStartedAnimations;
        
        private DrawAnimationType DrawAnimationType = DrawAnimationType.DirectlyToHand;

        public readonly Signal IdleSignal = new Signal();

        private int NumAnimationsIdle = 0;

        [Construct]
        public DrawAllCardsAnimation(EntityViewMapper viewMapper, EffectAnimationFactory animationFactory)
        {
            ViewMapper = viewMapper;
            AnimationFactory = animationFactory;
        }

        public virtual void AddCardToDraw(CardIdData cardData, int handId)
        {
            var card = ViewMapper.GetViewObject<CardView>(cardData.EntityId);
            // The hand is looked up as a HandViewComponent but used through HandView.
            var hand = ViewMapper.GetViewObject<HandViewComponent>(handId);

            hand.SetToPredrawPosition(card);

            // Cards for the same hand share one list; for example records with hand ids 1, 1, 2
            // give two entries, with cards [c1, c2] and [c3].
            List<CardView> cardList = GetListForHand(hand);
            cardList.Add(card);
        }


        public virtual void SetAnimationType(DrawAnimationType drawAnimationType)
        {
            DrawAnimationType = drawAnimationType;
        }

        private List<CardView> GetListForHand(HandView hand)
        {
            List<CardView> cardList;
            // TryGetValue leaves cardList null for a hand not seen yet, so a new list is stored
            // for it.
            HandToCardsMap.TryGetValue(hand, out cardList);

            if(cardList != null)
            {
                return cardList;
            }

            cardList = new List<CardView>();
            HandToCardsMap[hand] = cardList;
            return cardList;
        }

        public override bool IsCompleted()
        {
            foreach(DrawCardsForHandAnimation animation in Animations)
            {
                if(!animation.IsCompleted())
                {
                    return false;
                }
            }
            // With no children the loop finds nothing unfinished, so the result is just whether
            // Start has run.
            return HasStartedAnimations;
        }

        public override bool CanYield()
        {
            foreach(DrawCardsForHandAnimation animation in Animations)
            {
                if(!animation.CanYield())
                {
                    return false;
                }
            }
            return HasStartedAnimations;
        }

        protected override void OnStarted()
        {
            foreach(KeyValuePair<HandView, List<CardView>> pair in HandToCardsMap)
            {
                AnimateCardsToHand(pair.Key, pair.Value);
            }

            HasStartedAnimations = true;

            // Child completions during the loop find HasStartedAnimations still false and dispatch
            // nothing, so this check covers children that finish during their own Start, and the
            // case of no hands at all.
            TryDispatchCompleteSignal();
        }

        private void AnimateCardsToHand(HandView hand, List<CardView> cards)
        {
            hand.CancelRunningCardAnimationForCards(cards);

            DrawCardsForHandAnimation animation = CreateDrawCardAnimation(DrawAnimationType, hand, cards);
            // The draw type is also handed to the child animation.
            animation.SetAnimationType(DrawAnimationType);

            animation.CompleteSignal.AddListener(HandleChildAnimationComplete);
            animation.IdleSignal.AddListener(HandleChildAnimationIdle);

            animation.Start();
            Animations.Add(animation);
        }

        private void HandleChildAnimationIdle()
        {
            // Counts notifications, not distinct children, and is never reset; with two hands, two
            // idle notifications make 2 == 2 and fire IdleSignal, and any later ones exceed the
            // count and do not fire it again.
            NumAnimationsIdle += 1;

            if(NumAnimationsIdle == Animations.Count)
            {
                IdleSignal.Dispatch();
            }
        }

        private void HandleChildAnimationComplete(EffectAnimation animation)
        {
            TryDispatchCompleteSignal();
        }

        private void TryDispatchCompleteSignal()
        {
            if(IsCompleted())
            {
                CompleteSignal.Dispatch(this);
            }
        }

        private DrawCardsForHandAnimation CreateDrawCardAnimation(DrawAnimationType animationType, HandView hand, List<CardView> cards)
        {   
            // Herald uses the regular draw animation paused on idle, DirectlyToHand the regular
            // one as is, and every other value the mulligan animation.
            switch(animationType)
            {
                case DrawAnimationType.Herald:
                    DrawCardsForHandAnimation animation = hand.CreateDrawCardAnimation(cards, AnimationFactory);
                    animation.PauseOnIdle();
                    return animation;
                case DrawAnimationType.DirectlyToHand:
                    return hand.CreateDrawCardAnimation(cards, AnimationFactory);                
                default:
                    return hand.CreateDrawCardForMulliganAnimation(cards, AnimationFactory);
            }
        }

        /// <summary>
        /// Forwards Finish to each child started so far; before Start there are none.
        /// </summary>
        public void Finish()
        {
            foreach(DrawCardsForHandAnimation animation in Animations)
            {
                animation.Finish();
            }
        }
    }
}
