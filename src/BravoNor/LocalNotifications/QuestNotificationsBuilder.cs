/*
 * Schedules one quest note for the moment the next quest refresh is due. The entry is picked at
 * random from the QuestAvailable entries whose NoteIds are not squelched. An empty list is
 * returned when the "quests" campaign is squelched or no such entry remains.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.Quests;

namespace BravoNor.LocalNotifications
{
    public class QuestNotificationsBuilder : LocalNotificationBuilder
    {
        public const string CAMPAIGN_ID = "quests";

        [Inject]
        public LocalNoteSquelcher LocalNoteSquelcher { private get; set; }
        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }
        [Inject]
        public QuestRefreshTimeKeeper QuestRefreshTimeKeeper { private get; set; }
        [Inject]
        public MtRandom Random { private get; set; }

        public override List<LocalNoteDetails> GetAllPendingNotifications()
        {
            List<LocalNoteDetails> notes = new List<LocalNoteDetails>();

            if (LocalNoteSquelcher.IsSquelched(CAMPAIGN_ID))
            {
                return notes;
            }
            
            List<LocalNotificationsConfig.LocalNoteEntry> entries = Config.ConfigsForCategory(LocalNotificationManager.NotificationCategory.QuestAvailable);
            List<LocalNotificationsConfig.LocalNoteEntry> goodEntries = new List<LocalNotificationsConfig.LocalNoteEntry>();
            foreach (LocalNotificationsConfig.LocalNoteEntry entry in entries)
            {
                if (!LocalNoteSquelcher.IsSquelched(entry.NoteId))
                {
                    goodEntries.Add(entry);
                }
            }
            if (goodEntries.Count <= 0)
            {
                return notes;
            }
            
            // The pick is random, so repeated builds may use a different entry each time.
            LocalNotificationsConfig.LocalNoteEntry randomEntry = goodEntries[Random.Next(goodEntries.Count)];

            TimeSpan questTimeSpan = QuestRefreshTimeKeeper.NextQuestTime();
            DateTime dateTime;
            
            // Holds the fallback value. If adding the span to the current local time leaves the
            // DateTime range, the addition throws ArgumentOutOfRangeException. dateTime then keeps
            // this default, DateTime.MinValue, and that value is still passed to GetNoteDetails.
            dateTime = new DateTime();
            
            try
            {
                dateTime = DateTimeFactory.UtcNow().ToLocalTime() + questTimeSpan;
            }
            catch (ArgumentOutOfRangeException)
            {
                /* Safe to ignore, just default to a new date_time */
            }

            notes.Add(GetNoteDetails(randomEntry, dateTime));

            return notes;
        }
    }
}
