/*
 * Queued animation step that dispatches EnableSurprisePhaseSignal with its Enabled flag when
 * started. It then reports itself completed and yieldable straight away.
 */
namespace BravoNor.Game
{
    public class EnableSurprisePhaseAnimation : EffectAnimation
    {
        /// <summary>
        /// Must be set before the animation starts, because OnStarted dispatches whatever value it
        /// holds at that moment.
        /// </summary>
        public bool Enabled;
        
        [Inject]
        public EnableSurprisePhaseSignal EnableSurprisePhaseSignal { private get; set; }

        private bool IsComplete;

        public EnableSurprisePhaseAnimation() { }
        
        public override bool IsCompleted() { return IsComplete; }

        public override bool CanYield() { return IsComplete; }

        protected override void OnStarted() 
        {
            EnableSurprisePhaseSignal.Dispatch(Enabled);
            IsComplete = true;
        }
    }
}
