/*
 * Thins a list of pending local notes in place so that few of them fire close together. It drops
 * notes already due and moves fire times out of the night window set by remote min and max hour
 * properties. It then sorts by time, groups the notes into cooldown-length windows counted from
 * now, and keeps one note per window chosen by CategoryComparer. OrganizeList writes the MinHour
 * and MaxHour fields and AdjustForBlackoutTimes reads them, so that method only works after
 * OrganizeList has loaded them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.LocalNotifications
{
    public class LocalNotificationOrganizer
    {
        public const string GATS_NOTE_MIN_HOUR_PROPERTY = "LocalNoteMinHour";
        public const float GATS_NOTE_MIN_HOUR_DEFAULT = 9f;
        public const string GATS_NOTE_MAX_HOUR_PROPERTY = "LocalNoteMaxHour";
        public const float GATS_NOTE_MAX_HOUR_DEFAULT = 22f;
        public const string GATS_NOTE_COOLDOWN_PROPERTY = "LocalNoteCooldown";
        public const float GATS_NOTE_COOLDOWN_DEFAULT = 24f;

        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        private float MinHour;
        private float MaxHour;

        public void OrganizeList(List<LocalNoteDetails> noteList)
        {
            //remove past notes
            noteList.RemoveAll((note) => note.TimeToFire < this.DateTimeFactory.UtcNow().ToLocalTime());

            //adjust notes to fit within blackout times
            MinHour = GatsClient.GetFloatProperty(GATS_NOTE_MIN_HOUR_PROPERTY, GATS_NOTE_MIN_HOUR_DEFAULT);
            MaxHour = GatsClient.GetFloatProperty(GATS_NOTE_MAX_HOUR_PROPERTY, GATS_NOTE_MAX_HOUR_DEFAULT);
            for(int i = 0; i < noteList.Count; i++)
            {
                LocalNoteDetails note = noteList[i];
                // The adjusted value is written back into the list slot rather than relying on the
                // call to change the note in place.
                noteList[i] = AdjustForBlackoutTimes(note);
            }

            //sort notes by date
            noteList.Sort(DateComparer);

            // Clamped to at least one hour so the threshold loop below always moves forward. A
            // zero or negative cooldown would never pass a note's time.
            float cooldown = Mathf.Max(1, GatsClient.GetFloatProperty(GATS_NOTE_COOLDOWN_PROPERTY, GATS_NOTE_COOLDOWN_DEFAULT));

            //find chunks of notes close to eachother in the schedule
            DateTime cooldownThreshold = this.DateTimeFactory.UtcNow().ToLocalTime().AddHours(cooldown);
            // Chunk 0 is the window from now to now plus cooldown. It stays empty if the first
            // note is already past it, and the Count check below skips it.
            List<List<LocalNoteDetails>> chunks = new List<List<LocalNoteDetails>>();
            chunks.Add(new List<LocalNoteDetails>());
            int chunkIndex = 0;
            foreach (LocalNoteDetails note in noteList)
            {
                // Notes arrive in time order, so each one either joins the current window or opens
                // a new one. Example with now 10:00 and cooldown 24: the threshold is tomorrow
                // 10:00, and notes at today 15:00 and tomorrow 09:00 join chunk 0. A note at
                // tomorrow 12:00 pushes the threshold to the day after at 10:00 and opens chunk 1,
                // which a note at 09:00 that day also joins.
                if (note.TimeToFire < cooldownThreshold)
                {
                    chunks[chunkIndex].Add(note);
                }
                else
                {
                    //find the right cooldownThreshold for this note
                    while (note.TimeToFire >= cooldownThreshold)
                    {
                        // The threshold steps by whole cooldowns, so windows stay aligned to now
                        // rather than to the note that opened them. Stretches with no notes are
                        // simply stepped over.
                        cooldownThreshold = cooldownThreshold.AddHours(cooldown);
                    }

                    //keep this note for a separate chunk on it's own
                    chunks.Add(new List<LocalNoteDetails>());
                    chunkIndex++;
                    chunks[chunkIndex].Add(note);
                }
            }

            //clean out notes and select only one per chunk based on category
            noteList.Clear();
            foreach (List<LocalNoteDetails> chunk in chunks)
            {
                if (chunk.Count <= 0)
                {
                    continue;
                }

                // After sorting, index 0 holds the highest-priority category and, within it, the
                // earliest note.
                chunk.Sort(CategoryComparer);

                //choose highest priority note from chunk
                noteList.Add(chunk[0]);
            }
        }

        /// <summary>
        /// Hour is an integer compared with float bounds. A note at 06:30 with MinHour 9 moves to
        /// 09:00 the same day. A note at 23:15 with MaxHour 22 moves to its date plus 24 plus
        /// MinHour hours, which is 09:00 the next day. A note at 22:45 keeps its time because Hour
        /// 22 is not above 22. The next-day shift uses the constant 24, not the remote cooldown.
        /// </summary>
        private LocalNoteDetails AdjustForBlackoutTimes(LocalNoteDetails noteDetails)
        {
            if (noteDetails.TimeToFire.Hour < MinHour)
            {
                noteDetails.TimeToFire = noteDetails.TimeToFire.Date.AddHours(MinHour);
            }

            if (noteDetails.TimeToFire.Hour > MaxHour)
            {
                noteDetails.TimeToFire = noteDetails.TimeToFire.Date.AddHours(GATS_NOTE_COOLDOWN_DEFAULT + MinHour);
            }

            return noteDetails;
        }

        private int DateComparer(LocalNoteDetails note1, LocalNoteDetails note2)
        {
            return note1.TimeToFire.CompareTo(note2.TimeToFire);
        }

        /// <summary>
        /// Pack notes sort first, quest notes second and everything else last. Within each of these
        /// groups, notes sort by earliest fire time.
        /// </summary>
        private int CategoryComparer(LocalNoteDetails note1, LocalNoteDetails note2)
        {
            // Equal notes compare as 0 before any category check, so a note always compares equal
            // to itself.
            if (note1.Equals(note2))
            {
                return 0;
            }

            if (note1.Category == note2.Category)
            {
                return note1.TimeToFire.CompareTo(note2.TimeToFire);
            }

            // Returning 1 puts note1 after note2. PackExpiring and PackAvailable both count as the
            // pack group, so two pack notes with different categories still order by time.
            if (note2.Category == LocalNotificationManager.NotificationCategory.PackExpiring
                || note2.Category == LocalNotificationManager.NotificationCategory.PackAvailable)
            {
                if (note1.Category == LocalNotificationManager.NotificationCategory.PackExpiring
                    || note1.Category == LocalNotificationManager.NotificationCategory.PackAvailable)
                {
                    return note1.TimeToFire.CompareTo(note2.TimeToFire);
                }

                return 1;
            }

            // At this point note2 is not a pack note. A non-pack note1 sorts after a quest note2,
            // and because equal categories returned above, note1 must belong to the other group.
            if (note1.Category != LocalNotificationManager.NotificationCategory.PackExpiring
                && note1.Category != LocalNotificationManager.NotificationCategory.PackAvailable
                && note2.Category == LocalNotificationManager.NotificationCategory.QuestAvailable)
            {
                return 1;
            }

            // Both notes lie outside the pack and quest groups but have different categories, so
            // they order by time.
            if (note1.Category != LocalNotificationManager.NotificationCategory.PackExpiring
                && note1.Category != LocalNotificationManager.NotificationCategory.PackAvailable
                && note1.Category != LocalNotificationManager.NotificationCategory.QuestAvailable)
            {
                return note1.TimeToFire.CompareTo(note2.TimeToFire);
            }

            // The remaining cases are a pack note1 against a non-pack note2, or a quest note1
            // against an other-group note2; in both, note1 sorts first.
            return -1;
        }
    }
}
