/*
 * Builds reactivation notes for quests named in a remote semicolon-separated property when the
 * player is close to reaching them. Nothing is built if the "progression" campaign is squelched or
 * no Reactivation entry exists. For each quest within the remote games threshold, the first
 * Reactivation entry is scheduled from now and again from now shifted by its retry offset. The
 * first ReactivationFollowUp entry, if any, is scheduled the same two ways.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.Progression;
using BravoNor.Quests;

namespace BravoNor.LocalNotifications
{
    public class ProgressionNotificationsBuilder : LocalNotificationBuilder
    {
        public const string CAMPAIGN_ID = "progression";

        public const string GATS_QUEST_LIST_PROPERTY = "QuestsWithNotes";
        public const string GATS_QUEST_LIST_DEFAULT = "";

        public const string GATS_GAMES_THRESHOLD_PROPERTY = "QuestsGamesAwayThreshold";
        public const int GATS_GAMES_THRESHOLD_DEFAULT = 2;

        [Inject]
        public LocalNoteSquelcher LocalNoteSquelcher { private get; set; }
        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }
        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }
        [Inject]
        public GatsClientInterface GatsClient { private get; set; }
        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }
        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

        public override List<LocalNoteDetails> GetAllPendingNotifications()
        {
            List<LocalNoteDetails> notes = new List<LocalNoteDetails>();

            if(LocalNoteSquelcher.IsSquelched(CAMPAIGN_ID))
            {
                return notes;
            }

            List<LocalNotificationsConfig.LocalNoteEntry> entries = Config.ConfigsForCategory(LocalNotificationManager.NotificationCategory.Reactivation);

            if(entries.Count <= 0)
            {
                return notes;
            }

            List<LocalNotificationsConfig.LocalNoteEntry> secondarEntries = Config.ConfigsForCategory(LocalNotificationManager.NotificationCategory.ReactivationFollowUp);
            // Only the first follow-up entry is used; any others are ignored.
            LocalNotificationsConfig.LocalNoteEntry secondaryEntry = (secondarEntries.Count > 0) ? secondarEntries[0] : null;

            // With the empty default, Split returns one empty string, so the loop still runs once
            // with an empty id.
            string[] questIds = GatsClient.GetStringProperty(GATS_QUEST_LIST_PROPERTY, string.Empty).Split(';');

            foreach(string id in questIds)
            {
                int gamesToShow = FeatureUnlockUtils.GetGamesPlayedToShowForQuest(id);
                int totalQuestGoal = QuestDefinitionUtils.GetTotalQuestGoal(id);

                // Games to show plus the quest goal, minus games already completed. Example:
                // gamesToShow 5, goal 3 and 6 completed give 2, which qualifies under the default
                // threshold of 2. With 8 completed the value is 0, and with 3 completed it is 5;
                // both are skipped.
                int progression = gamesToShow + totalQuestGoal - ProgressionUtility.GetCompletedGameCount();
                int threshold = GatsClient.GetIntegerProperty(GATS_GAMES_THRESHOLD_PROPERTY, GATS_GAMES_THRESHOLD_DEFAULT);

                if (progression <= 0 || progression > threshold)
                {
                    continue;
                }
                
                notes.Add(GetNoteDetails(entries[0], DateTimeFactory.UtcNow().ToLocalTime()));

                // The second note's base time is moved by RetryDelayTime minus DelayTime; with 48
                // and 24, it is based 24 hours later. Several qualifying quests each add their own
                // copies of the same entries.
                float hoursOffset = entries[0].SchedulingDetails.RetryDelayTime - entries[0].SchedulingDetails.DelayTime;
                notes.Add(GetNoteDetails(entries[0], DateTimeFactory.UtcNow().ToLocalTime().AddHours(hoursOffset)));

                if(secondaryEntry != null)
                {
                    notes.Add(GetNoteDetails(secondaryEntry, DateTimeFactory.UtcNow().ToLocalTime()));
                    
                    hoursOffset = secondaryEntry.SchedulingDetails.RetryDelayTime - secondaryEntry.SchedulingDetails.DelayTime;
                    notes.Add(GetNoteDetails(secondaryEntry, DateTimeFactory.UtcNow().ToLocalTime().AddHours(hoursOffset)));
                }
            }
            return notes;
        }
    }
}
