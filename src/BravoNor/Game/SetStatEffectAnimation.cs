using BravoNor.Engine.Components;
using BravoNor.Utilities;


namespace BravoNor.Game
{
    /// <summary>
    /// This animation is created in cases where there are no animatable events associated with a SetStatRecord.
    /// All this animation really does is make sure that the visuals have been set accordingly -
    /// we wait .1 second for that to happen.
    /// </summary>
    public class SetStatEffectAnimation : EffectAnimation
    {
        /// <summary>
        /// Gives the frame tweens time to start before the animation reports completion.
        /// </summary>
        const float TIME_TO_WAIT_FOR_VISUALS = .1f;

        [Inject]
        public EntityViewMapper EntityViewMapper { private get; set; }

        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        // Animation data
        public int TargetId;
        /// <summary>
        /// Only Health, Attack and SunCost update the frame; any other stat just waits and
        /// completes.
        /// </summary>
        public CardStat StatType;
        public int Value;
        public int Buff;

        bool IsComplete;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsCompleted();
        }

        protected override void OnStarted()
        {
            // Update the stat visuals
            var cardView = EntityViewMapper.GetViewObject(TargetId) as CardView;
            // A missing or non-card view skips the visual update, but the delay and completion
            // still happen.
            if (cardView != null)
            {
                UpdateRelevantStat(cardView.GetFrame());
            }

            // Wait for tweeeeen
            TweenFactory.DelayedCall(TIME_TO_WAIT_FOR_VISUALS, Complete);
        }

        void Complete()
        {
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
        
        /// <summary>
        /// Updates a stat on a frame based on the animation desceriptor's data
        /// </summary>
        /// <param name="cardFrameView"></param>
        void UpdateRelevantStat(CardFrameView cardFrameView)
        {
            switch (StatType)
            {
                case CardStat.Health:
                    // The base value is set before the buff so that the buff colours are worked
                    // out against that base.
                    cardFrameView.SetInitialHealth(Value);
                    cardFrameView.BuffHealth(Buff);
                    break;
                case CardStat.Attack:
                    cardFrameView.SetInitialAttack(Value);
                    cardFrameView.BuffAttack(Buff);
                    break;
                case CardStat.SunCost:
                    cardFrameView.SetSunCost(Value);
                    cardFrameView.ModifySunCost(Buff);
                    break;
            }
        }
    }
}
