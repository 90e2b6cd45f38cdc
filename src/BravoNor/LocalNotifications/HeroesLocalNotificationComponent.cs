/*
 * Rebuilds the whole notification schedule whenever the app pauses or quits, using Unity's pause
 * and quit messages on this MonoBehaviour. Scheduling is refused until injection has run Init, and
 * it is skipped on standalone Windows builds. Each run clears the badge, cancels every earlier
 * schedule, gathers pending notes from the injected builder, and passes the list to the organizer.
 * It then dispatches one schedule signal per note, carrying localized text and a seconds-from-now
 * delay.
 */
using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.LocalNotifications
{
    public class HeroesLocalNotificationComponent : LocalNotificationManager
    {
        [Inject]
        public ScheduleLocalNotificationSignal ScheduleLocalNotificationSignal { private get; set; }

        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public GatsClientInterface GatsClient { private get; set; }
        [Inject] public LocalNotificationBuilder LocalNotificationBuilder { private get; set; }
        [Inject] public LocalNotificationOrganizer LocalNotificationOrganizer { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        private bool IsInitialized = false;

        [PostConstruct]
        public void Init()
        {
            ChannelLogger.LogDebug("LOCAL_NOTES", "HeroesLocalNotificationComponent.Init called");
            // ScheduleNotifications checks this flag, so pause or quit messages that arrive before
            // PostConstruct do nothing.
            IsInitialized = true;
        }

        public void OnApplicationQuit()
        {
            ScheduleNotifications();
        }

        public void OnApplicationPause(bool pause)
        {
            // Only the move into the background schedules; resuming (pause false) leaves the
            // existing schedule alone.
            if (pause)
            {
                OnApplicationQuit();
            }
        }

        [ContextMenu("Schedule Notes")]
        public void ScheduleNotifications()
        {
            if (!IsInitialized)
            {
                Debug.LogWarning("ScheduleNotifications called before being initialized");
                return;
            }

            if (DefineReader.GetInstance().IsWindows(true))
            {
                ChannelLogger.LogDebug("LOCAL_NOTES", "ScheduleNotifications called in Standalone Windows Build. Ignored");
                return;
            }
            ChannelLogger.LogDebug("LOCAL_NOTES", "ScheduleNotifications called");
            ClearBadgeNumber();
            
            // Clear out previous note schedules
            CancelAllLocalNotifications();
            List<LocalNoteDetails> notes = LocalNotificationBuilder.GetAllPendingNotifications();
            LocalNotificationOrganizer.OrganizeList(notes);
            ChannelLogger.LogDebug("LOCAL_NOTES", $"{notes.Count} local notes to schedule");

            foreach (LocalNoteDetails note in notes)
            {
                string text = GetLocalizedStringForKey(note.LocKey);

                // Measured against local DateTime.Now, so TimeToFire must be in local time. A note
                // already due gives a negative value, and the int cast truncates, e.g. 90.7
                // seconds becomes 90.
                double secondsUntilFire = (note.TimeToFire - DateTime.Now).TotalSeconds;
                ChannelLogger.LogDebug("LOCAL_NOTES", $"Scheduling {note.Category}:\"{text}\" for {((int)secondsUntilFire)} seconds from now");
                ScheduleLocalNotificationSignal.Dispatch((int)secondsUntilFire, text, note.Category);
            }
        }

        private string GetLocalizedStringForKey(string key)
        {
            // The note's key serves as both the remote property name and its default. If a
            // property with that name exists, its value is the key that gets translated; otherwise
            // the key itself is translated.
            string localizationKey = GatsClient.GetStringProperty(key, key);
            return LocalizationMapper.TranslateString(localizationKey);
        }
    }
}
