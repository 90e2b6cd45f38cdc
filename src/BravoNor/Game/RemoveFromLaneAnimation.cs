/*
 * Removes a card from its lane by dispatching the discard-from-play signal with CardId when
 * started; it reports completed and yieldable from the start.
 */
namespace BravoNor.Game
{
    public class RemoveFromLaneAnimation : EffectAnimation
    {
        public int CardId;

        [Inject]
        public DiscardFromPlaySignal DiscardSignal { private get; set; }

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
            DiscardSignal.Dispatch(CardId);
        }
    }
}
