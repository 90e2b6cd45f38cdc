/*
 * Defines the note record that builders return and the abstract base for the notification
 * builders. After injection the base loads the shared notification config once. Subclasses read
 * entries from that config and turn one into a LocalNoteDetails with GetNoteDetails.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.LocalNotifications
{
    public struct LocalNoteDetails
    {
        public DateTime TimeToFire;
        public string LocKey;
        public LocalNotificationManager.NotificationCategory Category;

        public override string ToString()
        {
            return $"{{ Category={Category}, TimeToFire={TimeToFire}, LocKey=={LocKey} }}";
        }
    }

    public abstract class LocalNotificationBuilder
    {
        [Inject] public JsonLocalNotificationsConfigDataService JsonLocalNotificationsConfigDataService { private get; set; }

        public LocalNotificationsConfig Config;

        [PostConstruct]
        public void PostConstruct()
        {
            Config = JsonLocalNotificationsConfigDataService.GetData("LocalNotificationsConfig");
        }
        public abstract List<LocalNoteDetails> GetAllPendingNotifications();

        protected LocalNoteDetails GetNoteDetails(LocalNotificationsConfig.LocalNoteEntry config, DateTime schedulingBase)
        {
            // Fire time is schedulingBase plus DelayTime plus FireTime hours, with a non-positive
            // FireTime counted as zero. DelayTime 24 with FireTime 2 gives 26 hours after the
            // base, while FireTime -3 gives 24.
            var note = new LocalNoteDetails
            {
                LocKey = config.TextLocKey,
                Category = config.Category,
                TimeToFire = schedulingBase.AddHours(config.SchedulingDetails.DelayTime +  (config.SchedulingDetails.FireTime>0 ? config.SchedulingDetails.FireTime : 0))
            };

            return note;
        }

    }
}
