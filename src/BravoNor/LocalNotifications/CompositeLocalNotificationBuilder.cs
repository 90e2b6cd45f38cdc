/*
 * Merges the pending notes of five injected builders into one new list, in a fixed order: pack,
 * quest, progression, initial install, then scheduled event. Each builder applies its own checks
 * and may contribute nothing. This class itself derives from LocalNotificationBuilder, so it also
 * loads a config on construction, but only the sub-builders' results reach the list.
 */
using System.Collections.Generic;

namespace BravoNor.LocalNotifications
{
    public class CompositeLocalNotificationBuilder : LocalNotificationBuilder
    {
        [Inject] public PackNotificationsBuilder PackNotificationsBuilder { private get; set; }
        [Inject] public QuestNotificationsBuilder QuestNotificationsBuilder { private get; set; }
        [Inject] public ProgressionNotificationsBuilder ProgressionNotificationsBuilder { private get; set; }
        [Inject] public InitialInstallNotificationsBuilder InitialInstallNotificationsBuilder { private get; set; }
        
        [Inject] public ScheduledEventNotificationsBuilder ScheduledEventNotificationsBuilder { private get; set; }

        public override List<LocalNoteDetails> GetAllPendingNotifications()
        {
            List<LocalNoteDetails> notes = new List<LocalNoteDetails>();
            
                notes.AddRange(PackNotificationsBuilder.GetAllPendingNotifications());
                notes.AddRange(QuestNotificationsBuilder.GetAllPendingNotifications());
                notes.AddRange(ProgressionNotificationsBuilder.GetAllPendingNotifications());
                notes.AddRange(InitialInstallNotificationsBuilder.GetAllPendingNotifications());
                notes.AddRange(ScheduledEventNotificationsBuilder.GetAllPendingNotifications());
                
            return notes;
        }
    }
}
