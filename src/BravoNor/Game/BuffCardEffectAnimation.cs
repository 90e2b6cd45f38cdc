/*
 * Applies attack and health changes to one card's frame and plays their stat animations. OnStarted
 * looks up the card view by CardId, writes both deltas to the frame at once, and hands each delta
 * to its own BuffAnimationController with matching animator states and triggers. A delay from the
 * game pace config then marks it complete. IsComplete is the shared state: IsCompleted and
 * CanYield both read it, and only HandleComplete sets it.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Updates a card frame's attack and health by given deltas, plays both stat animations, and
    /// completes after a fixed pace delay.
    /// </summary>
    public class BuffCardEffectAnimation : EffectAnimation, CardViewProvider
    {
        /// <summary>
        /// Nothing here sets these resources; each controller gets its delta, states and triggers
        /// just before it plays, in PlayAttackBuffAnimation or PlayHealthAnimation.
        /// </summary>
        [Inject]
        public BuffAnimationController AttackController { private get; set; }
        [Inject]
        public BuffAnimationController HealthController { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public TweenFactory TweenFactory { private get; set; }
        [Inject]
        public EntityViewMapper ViewMap { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Set before the animation starts: OnStarted reads all three, and nothing here resets them
        /// afterwards.
        /// </summary>
        public int CardId;
        public int AttackDelta;
        public int HealthDelta;

        /// <summary>
        /// Write-only pass-throughs that must be set before OnStarted, because PlayAnimation reads
        /// the controllers' resources then.
        /// </summary>
        public GameObject AttackBuffEffectResource
        {
            set
            {
                AttackController.BuffEffectResource = value;
            }
        }

        public GameObject AttackDebuffEffectResource
        {
            set
            {
                AttackController.DebuffEffectResource = value;
            }
        }

        public GameObject HealthBuffEffectResource
        {
            set
            {
                HealthController.BuffEffectResource = value;
            }
        }

        public GameObject HealthDebuffEffectResource
        {
            set
            {
                HealthController.DebuffEffectResource = value;
            }
        }

        CardView Card;

        /// <summary>
        /// Starts false and only HandleComplete turns it true, so the animation cannot be yielded
        /// past until it has finished or failed.
        /// </summary>
        bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        public CardView CardView
        {
            get
            {
                return Card;
            }
        }

        protected override void OnStarted()
        {
            // Kept in a field so the CardView property can return it; it stays null when the
            // lookup fails.
            Card = ViewMap.GetViewObject<CardView>(CardId);

            // Each early return logs and completes at once, so waiters are still released.
            if (Card == null)
            {
                ChannelLogger.LogError("GAME", "Card object is null");
                HandleComplete();
                return;
            }

            if(Card.GetFrame() == null)
            {
                ChannelLogger.LogError("GAME", "Card.GetFrame() object is null");
                HandleComplete();
                return;
            }

            CardFrameView frame = Card.GetFrame();
            // Frame numbers change at once; the animations below are only visual.
            frame.BuffHealth(HealthDelta);
            frame.BuffAttack(AttackDelta);
            // Runs after both stat changes, so it works from the frame's new values.
            Card.GetDimmer().RecalculateColorValues();

            // This check comes after the stats are applied, so on this failure the card keeps its
            // new numbers but plays no animation.
            if(Card.GetGameObject() == null)
            {
                ChannelLogger.LogError("GAME", "Card.GetGameObject() object is null");
                HandleComplete();
                return;
            }
                

            PlayAttackBuffAnimation(frame, Card.GetGameObject());
            PlayHealthAnimation(frame);
            // Completion comes from the delay alone, not from the controllers' CompleteSignals, so
            // a slow animator clip can outlast it.
            TweenFactory.DelayedCall(GameConfig.GamePaceConfig.BuffDelayTime, HandleComplete);
        }

        /// <summary>
        /// Attack effects are parented to the card's root game object, while health effects are
        /// parented to the frame's own game object.
        /// </summary>
        void PlayAttackBuffAnimation(CardFrameView frame, GameObject parent)
        {
            AttackController.Delta = AttackDelta;
            AttackController.BuffState = AnimatorStates.AttackBuffState;
            AttackController.BuffTrigger = AnimatorParameters.AttackBuffTrigger;
            AttackController.DebuffState = AnimatorStates.AttackDebuffState;
            AttackController.DebuffTrigger = AnimatorParameters.AttackDebuffTrigger;

            AttackController.PlayAnimation(frame, parent);
        }

        void PlayHealthAnimation(CardFrameView frame)
        {
            HealthController.Delta = HealthDelta;
            HealthController.BuffState = AnimatorStates.HealthBuffState;
            HealthController.BuffTrigger = AnimatorParameters.HealthBuffTrigger;
            HealthController.DebuffState = AnimatorStates.HealthDebuffState;
            HealthController.DebuffTrigger = AnimatorParameters.HealthDebuffTrigger;

            HealthController.PlayAnimation(frame, frame.GetGameObject());
        }

        void HandleComplete()
        {
            // Set before dispatch so listeners that call IsCompleted during the signal see true.
            // Each path through OnStarted reaches this once: an early return skips the delayed
            // call.
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }

    }
}
