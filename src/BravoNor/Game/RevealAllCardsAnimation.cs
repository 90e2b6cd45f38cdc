/*
 * Reveals several cards as one group animation with staggered starts. Callers add card ids with
 * AddCardToReveal before the group starts, and each id becomes a RevealCardAnimation from the
 * factory. OnStarted schedules the children with increasing delays. The group counts as completed,
 * and yieldable, only when every child is.
 */
using System.Collections.Generic;
using BravoNor.Utilities;

namespace BravoNor.Game
{
    public class RevealAllCardsAnimation : EffectAnimation
    {
        private readonly List<EffectAnimation> RevealAnimations = new List<EffectAnimation>();

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public TweenFactory TweenFactory { private get; set; }
        
        public override bool IsCompleted()
        {
            // With no cards added, the loop is empty and the group is completed immediately.
            foreach (var animation in RevealAnimations)
            {
                if (animation.IsCompleted() == false)
                    return false;
            }
            return true;
        }

        public override bool CanYield()
        {
            return IsCompleted();
        }

        /// <summary>
        /// Only cards added before Start are scheduled, because OnStarted walks the list once.
        /// </summary>
        public virtual void AddCardToReveal(int cardId)
        {
            var revealCardAnimation = AnimationFactory.CreateEffectAnimation<RevealCardAnimation>();
            revealCardAnimation.CardId = cardId;
            RevealAnimations.Add(revealCardAnimation);
        }

        protected override void OnStarted()
        {
            var delay = 0.0f;
            foreach (var animation in RevealAnimations)
            {
                // Each child starts RevealDelay after the previous one; with RevealDelay 0.3 and
                // three cards, they start at 0, 0.3 and 0.6 seconds.
                TweenFactory.DelayedCall(delay, animation.Start);
                delay += GameConfig.GamePaceConfig.RevealDelay;
            }
        }
    }
}
