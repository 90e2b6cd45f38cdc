/*
 * Serializable settings for local notes: default scheduling per category plus individual note
 * entries. The lookups return the stored entry objects themselves. Before returning, they copy the
 * category default's SchedulingDetail reference onto each entry that does not set
 * OverrideDefaults, so a caller that changes a returned entry changes the configuration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Common;

namespace BravoNor.LocalNotifications
{
    [Serializable]
    public class LocalNotificationsConfig
    {
        [Serializable]
        public class SchedulingDetail
        {
            [Tooltip("Hour of day to fire note, in 24hr time")]
            public float FireTime;
            [Tooltip("Hours from scheduling time to attempt to schedule")]
            public float DelayTime;
            [Tooltip("Retry the note if it did not get scheduled")]
            public bool Retry;
            [Tooltip("Hours from session end to attempt to schedule")]
            public float RetryDelayTime;
        }

        [Serializable]
        public class CategoryDefault
        {
            public LocalNotificationManager.NotificationCategory Category;
            public SchedulingDetail SchedulingDetails;
        }

        [Serializable]
        public class LocalNoteEntry
        {
            public string NoteId;
            public LocalNotificationManager.NotificationCategory Category;
            public string GatsKey;
            public string TextLocKey;
            public bool OverrideDefaults;
            public SchedulingDetail SchedulingDetails;
        }

        public List<CategoryDefault> CategoryDefaults;
        public List<LocalNoteEntry> LocalNoteEntries;

        /// <summary>
        /// Finds the first entry whose NoteId equals configKey and returns null when none exists.
        /// The category argument, not the entry's own Category, chooses which default is applied.
        /// Asking for the same key under two categories can therefore leave the entry with
        /// different scheduling details after each call.
        /// </summary>
        public virtual LocalNoteEntry ConfigForKey(string configKey, LocalNotificationManager.NotificationCategory category)
        {
            LocalNoteEntry entry = LocalNoteEntries.Find((LocalNoteEntry noteEntry) => noteEntry.NoteId == configKey);
            if (entry == null)
            {
                return null;
            }

            if (entry.OverrideDefaults)
            {
                return entry;
            }

            CategoryDefault categoryDefaultEntry = CategoryDefaults.Find((CategoryDefault defaultEntry) => defaultEntry.Category == category);
            if (categoryDefaultEntry == null)
            {
                return entry;
            }

            // Overwrites the stored entry's details with the default's object. SchedulingDetail is
            // a class, so both now share one instance. Without a matching default, the entry keeps
            // its own details.
            entry.SchedulingDetails = categoryDefaultEntry.SchedulingDetails;

            return entry;
        }

        /// <summary>
        /// Filters by each entry's own Category. The returned list is new, but its elements are the
        /// stored entries, and the category default is written into those that do not override it.
        /// </summary>
        public virtual List<LocalNoteEntry> ConfigsForCategory(LocalNotificationManager.NotificationCategory category)
        {
            List<LocalNoteEntry> entries = LocalNoteEntries.FindAll((LocalNoteEntry entry) => entry.Category == category);
            CategoryDefault categoryDefaultEntry = CategoryDefaults.Find((CategoryDefault entry) => entry.Category == category);
            if (categoryDefaultEntry == null)
            {
                return entries;
            }

            foreach(LocalNoteEntry entry in entries)
            {
                if(entry.OverrideDefaults)
                {
                    continue;
                }

                entry.SchedulingDetails = categoryDefaultEntry.SchedulingDetails;
            }

            return entries;
        }
    }
}
