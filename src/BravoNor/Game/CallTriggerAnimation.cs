/*
 * Provides an animation for ability removal that fires AbilityTwoTrigger on the card's avatar. The
 * factory creates the animation and sets its CardId. When started, the animation looks up the card
 * view, sets the trigger and completes at once, without waiting for the animator to finish.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class CallTriggerRemoveGrantAbilityAnimationFactory : MonoBehaviour, RemoveGrantAbilityAnimationFactory
    {
        public EffectAnimation CreateAnimation(EffectAnimationFactory factory, int cardId, BravoNor.Engine.Components.GrantableAbilityType abilityType)
        {
            CallTriggerAnimation animation = factory.CreateEffectAnimation<CallTriggerAnimation>();
            animation.CardId = cardId;
            return animation;
        }
    }

    public class CallTriggerAnimation : EffectAnimation
    {
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }

        public int CardId;

        bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        /// <summary>
        /// Yielding is allowed only after completion, which happens as soon as the animation
        /// starts.
        /// </summary>
        public override bool CanYield()
        {
            return IsComplete;
        }

        protected override void OnStarted()
        {
            CardView card = ViewMap.GetViewObject<CardView>(CardId);
            card.GetAvatar().SetTrigger(AnimatorParameters.AbilityTwoTrigger);
            // Completion is reported in the same call that fires the trigger.
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
