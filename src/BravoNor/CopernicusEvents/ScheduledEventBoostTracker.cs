/*
 * Adds the number of colors matched to the shared count of event boosts consumed, treating an
 * unset (null) count as zero before adding.
 */
namespace BravoNor.CopernicusEvents
{
    public class ScheduledEventBoostTracker : IScheduledEventBoostTracker
    {
        public ScheduledEventBoostTracker() { }
        
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }
        
        public void RecordBoostConsumed(int colorsMatched)
        {
            // Without this step, adding to a null nullable count would leave it null.
            if (CopernicusGameplayEventDataHolder.CommonGameplayEventData.EventBoostsConsumed == null)
                CopernicusGameplayEventDataHolder.CommonGameplayEventData.EventBoostsConsumed = 0;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.EventBoostsConsumed += colorsMatched;
        }
    }
}
