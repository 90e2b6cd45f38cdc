/*
 * Clears superblock cards from the hand when started: it dispatches the removal signal, then tells
 * the assigned HandView to remove them, and finishes immediately.
 */
namespace BravoNor.Game
{
    public class RemoveSuperblockFromHandAnimation : EffectAnimation
    {
        /// <summary>
        /// Must be set before start, because OnStarted calls it directly.
        /// </summary>
        public HandView HandView;

        [Inject]
        public RemoveSuperblockCardFromHandSignal RemoveSuperblockCardFromHandSignal { private get; set; }

        public override bool IsCompleted()
        {
            return true;
        }

        public override bool CanYield()
        {
            return true;
        }

        protected override void OnStarted()
        {
            RemoveSuperblockCardFromHandSignal.Dispatch();
            HandView.RemoveSuperblockCards();
        }
    }
}
