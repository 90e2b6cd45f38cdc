/*
 * Moves the superblock card into a hand view as an effect animation and stays incomplete for
 * MINIMUM_TIME seconds. OnStarted first dispatches MoveSuperblockCardIntoHandSignal. When HandView
 * is the local hand, it then clears any drag and sets the superblock card's playability. After
 * that it moves the card into the hand and hides the tooltip.
 */
using BravoNor.Engine;
using BravoNor.Utilities;
using BravoNor.Core.Services;

namespace BravoNor.Game
{
    public class MoveSuperblockToHandEffectAnimation : EffectAnimation
    {
        const float MINIMUM_TIME = 0.3f;

        [Inject]
        public TweenFactory TweenFactory { private get; set; }

        [Inject]
        public DragModel DragModel { private get; set; }

        [Inject]
        public CardPlayabilitySetter PlayabilitySetter { private get; set; }

        [Inject]
        public MoveSuperblockCardIntoHandSignal MoveSuperblockCardIntoHandSignal { private get; set; }


        /// <summary>
        /// HandView must be assigned before the animation starts, since OnStarted calls into it.
        /// </summary>
        public HandView HandView;
        public SuperblockHandView SuperBlockHandView;

        private bool IsComplete;
		
        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            // Always false, unlike IsCompleted, which turns true after the delay.
            return false;
        }

        protected override void OnStarted()
        {
            MoveSuperblockCardIntoHandSignal.Dispatch();

            // this arguably should be in a command or something, but I don't feel like making a new Service to set
            // the superblock card playability in the local hand
            LocalHandViewComponent localHand = HandView as LocalHandViewComponent;
            if (localHand != null)
            {
                DragModel.ClearDragState();
                localHand.SetSuperblockCardPlayability(PlayabilitySetter);
            }

            HandView.MoveSuperblockIntoHand();
            HandView.GetToolTip().Hide();
            // IsComplete turns true 0.3 seconds later; this class dispatches no completion signal
            // itself.
            TweenFactory.DelayedCall(MINIMUM_TIME, HandleDelayComplete);
        }

        private void HandleDelayComplete()
        {
            IsComplete = true;
        }
    }
}
