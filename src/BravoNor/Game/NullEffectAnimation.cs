/*
 * Does nothing: it dispatches its completion as soon as it starts and always reports complete and
 * yieldable, so a queue passes over it at once.
 */
namespace BravoNor.Game
{
    public class NullEffectAnimation : EffectAnimation
    {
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
            CompleteSignal.Dispatch(this);
        }
    }
}
