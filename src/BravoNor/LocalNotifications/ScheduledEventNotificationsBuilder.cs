/*
 * Produces at most one note, for when the scheduled-event boost next refreshes. It does so only
 * while no boost is available and the "events" campaign is not squelched.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;
using BravoNor.ScheduledEvents;

namespace BravoNor.LocalNotifications
{
    public class ScheduledEventNotificationsBuilder : LocalNotificationBuilder
    {
        public const string EVENTS_CAMPAIGN_ID = "events";

		public const string BOOST_RECHARGED_LOC_KEY = "SCHEDULED_EVENTS_BOOST_READY_MESSAGE";

        [Inject]
        public LocalNoteSquelcher LocalNoteSquelcher { private get; set; }
        [Inject]
        public ScheduledEventBoostProvider ScheduledEventBoostProvider { private get; set; }

		public override List<LocalNoteDetails> GetAllPendingNotifications()
        {
            List<LocalNoteDetails> list = new List<LocalNoteDetails>();

            if (LocalNoteSquelcher.IsSquelched(EVENTS_CAMPAIGN_ID))
            {
                return list;
            }

			if(!ScheduledEventBoostProvider.HasBoostAvailable())
			{
				// Built directly rather than from config entries, so no scheduling details or
				// per-note squelch keys apply. The refresh time is converted from UTC to local
				// time.
				list.Add(new LocalNoteDetails()
				{
					TimeToFire = ScheduledEventBoostProvider.GetNextRefreshTimeUtc().ToLocalTime(),
					LocKey = BOOST_RECHARGED_LOC_KEY,
					Category = LocalNotificationManager.NotificationCategory.EventBoostAvailable
				});
			}

            return list;
        }
    }
}
