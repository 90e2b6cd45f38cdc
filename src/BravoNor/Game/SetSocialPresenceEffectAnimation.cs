using BravoNor.Social;

namespace BravoNor.Game
{
    /// <summary>
    /// An animation that has the ability to set the social presence
    /// for the local Player based on within the context of the animation.
    /// </summary>
    public class SetSocialPresenceEffectAnimation : EffectAnimation
    {
        /// <summary>
        /// Presence status to set when this animation plays in the sequence.
        /// </summary>
        public HeroesPresenceKey HeroesPresenceKey;

        bool IsComplete;

        [Inject]
        public SetPresenceStatusSignal SetPresenceStatusSignal { private get; set; }

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            return IsComplete;
        }

        /// <summary>
        /// Completes synchronously in the same call, so it never delays the queue.
        /// </summary>
        protected override void OnStarted()
        {
            SetPresenceStatusSignal.Dispatch(HeroesPresenceKey);
            IsComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
