/*
 * Holds one retry flag rather than a count. Increment clears it, Reset sets it again and
 * ShouldRetry reports it. After a single Increment, ShouldRetry is false until Reset is called.
 */
namespace BravoNor.Multiplayer.Networking
{
    public class DeckValidationFailCounter
    {
        private bool ShouldRetryAgain = true;

        [Inject]
        public DeckValidationServerSyncResponseHolder DeckValidationServerSyncResponseHolder { private get; set; }

        public void Increment()
        {
            ShouldRetryAgain = false;
        }

        public virtual bool ShouldRetry()
        {
            return ShouldRetryAgain;
        }

        public virtual void Reset()
        {
            ShouldRetryAgain = true;
        }
    }
}
