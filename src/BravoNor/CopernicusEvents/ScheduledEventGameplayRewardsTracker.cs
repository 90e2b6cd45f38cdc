/*
 * Writes scheduled-event reward figures into the shared common gameplay event data. Point rewards
 * set the event id, the points earned, the event's points balance and the lifetime points. The
 * last two add the new points to the local inventory values as read now, so they are correct only
 * if this runs before the inventory counts these points.
 */
using BravoNor.Engine.Data;
using BravoNor.Inventory;

namespace BravoNor.CopernicusEvents
{
    public class ScheduledEventGameplayRewardsTracker : IScheduledEventGameplayRewardsTracker
    {
        public ScheduledEventGameplayRewardsTracker() { }
        
        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }
        
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public void RecordEventPointRewards(int activeEventId, int eventPointsEarned)
        {
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.ActiveEventId = activeEventId;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.EventPointsEarned = eventPointsEarned;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.EventPointsBalanceAfterEvent = GetTotalEventPointsEarnedForThisEvent(activeEventId, eventPointsEarned);
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.LifetimeEventPointsEarned = GetLifetimeEventPointsAfterEvent(eventPointsEarned);
        }

        public void RecordCardGuidEarned(int cardGuidEarned)
        {
            // -1 marks that no card was earned and is stored as null. Any other value, including
            // 0, is stored as the GUID.
            bool hasEarnedCardGuid = cardGuidEarned != -1;
            CopernicusGameplayEventDataHolder.CommonGameplayEventData.CardGuidAwardedForEvent = hasEarnedCardGuid ? (int?)cardGuidEarned : null;
        }

        private int GetLifetimeEventPointsAfterEvent(int eventPointsEarned)
        {
            return PlayerInventoryHolder.GetLocalPlayerInventory().EventPoints + eventPointsEarned;
        }

        private int GetTotalEventPointsEarnedForThisEvent(int activeEventId, int eventPointsEarned)
        {
            PlayerInventory localPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            
            // Inventory events are keyed by the event id as a string, and an event with no
            // progress yet counts from zero. For example, 30 points earned give 30, while existing
            // progress of 120 gives 150.
            if (!localPlayerInventory.Events.ContainsKey(activeEventId.ToString()))
            {
                return eventPointsEarned;
            }
            
            EventProgress eventProgressForThisEvent = localPlayerInventory.Events[activeEventId.ToString()];
            return eventProgressForThisEvent.Points + eventPointsEarned;
        }
    }
}
