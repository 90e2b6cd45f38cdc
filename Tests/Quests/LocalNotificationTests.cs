using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.LocalNotifications;
using BravoNor.Quests;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // When the app goes to the background the notification component rebuilds the schedule: the
    // quest note is built from the shipped config (DataAssets/LocalNotes: quest notes fire an hour
    // after their base time) for the time the server gave for the next quest, kept out of the
    // night hours, and scheduled through the schedule signal's command that many seconds from now.
    [Collection("EngineLoop")]
    public class LocalNotificationTests : IDisposable
    {
        private readonly App App = new App();

        public void Dispose()
        {
            App.Dispose();
        }

        [Fact]
        public void QuestNoteIsScheduledAnHourAfterTheNextQuestArrivesOutsideTheNight()
        {
            App.Clock.Now = DateTime.UtcNow;
            var scheduled = new List<(int Seconds, LocalNotificationManager.NotificationCategory Category)>();
            App.Get<ScheduleLocalNotificationSignal>().AddListener((seconds, text, category) => scheduled.Add((seconds, category)));
            // The boot's badge clearing is the component's first use; the engine tells it of each pause.
            var notes = App.Get<HeroesLocalNotificationComponent>();

            // The next quest tomorrow at 11:00 local time: the note fires at noon.
            NextQuestAt(DateTime.Today.AddDays(1).AddHours(11));
            notes.OnApplicationPause(true);
            AssertQuestNoteAt(scheduled, DateTime.Today.AddDays(1).AddHours(12));
            // The device's notification plugin holds each note under the id asked for, its category's.
            Assert.Equal(scheduled.Select(s => s.Category).Distinct().Count(), notes.GetLocalNotificationCount());

            // At 01:00 the note would fire at 02:00, in the night: it is moved to 09:00.
            scheduled.Clear();
            NextQuestAt(DateTime.Today.AddDays(2).AddHours(1));
            notes.OnApplicationPause(true);
            AssertQuestNoteAt(scheduled, DateTime.Today.AddDays(2).AddHours(9));
            // The earlier schedule was cancelled before this one was made.
            Assert.Equal(scheduled.Select(s => s.Category).Distinct().Count(), notes.GetLocalNotificationCount());
        }

        // Of the notes in one cooldown window the preferred category's earliest is kept: of two
        // pack notes the earlier, and of notes all of other categories the earliest.
        [Fact]
        public void OfTheNotesInOneWindowTheEarliestOfThePreferredCategoryIsKept()
        {
            App.Clock.Now = DateTime.Today.AddHours(10).ToUniversalTime();
            DateTime noon = DateTime.Today.AddDays(1).AddHours(12);
            var packs = new List<LocalNoteDetails>
            {
                new LocalNoteDetails { TimeToFire = noon, Category = LocalNotificationManager.NotificationCategory.PackAvailable },
                new LocalNoteDetails { TimeToFire = noon.AddHours(1), Category = LocalNotificationManager.NotificationCategory.PackExpiring }
            };
            App.Get<LocalNotificationOrganizer>().OrganizeList(packs);
            Assert.Equal(noon, Assert.Single(packs).TimeToFire);

            var others = new List<LocalNoteDetails>();
            foreach (var category in new[] { LocalNotificationManager.NotificationCategory.EventBoostAvailable, LocalNotificationManager.NotificationCategory.InitialInstall,
                LocalNotificationManager.NotificationCategory.Reactivation, LocalNotificationManager.NotificationCategory.ReactivationFollowUp })
                others.Add(new LocalNoteDetails { TimeToFire = noon.AddHours(others.Count), Category = category });
            App.Get<LocalNotificationOrganizer>().OrganizeList(others);
            Assert.Equal(noon, Assert.Single(others).TimeToFire);
        }

        private void NextQuestAt(DateTime local)
        {
            App.Get<QuestRefreshTimeKeeper>().SetRefreshTime(new DateTimeOffset(local).ToUnixTimeMilliseconds());
        }

        private static void AssertQuestNoteAt(List<(int Seconds, LocalNotificationManager.NotificationCategory Category)> scheduled, DateTime local)
        {
            var note = Assert.Single(scheduled, s => s.Category == LocalNotificationManager.NotificationCategory.QuestAvailable);
            // The program read the clock a moment earlier and dropped the fraction: up to one second more.
            int expected = (int)(local - DateTime.Now).TotalSeconds;
            Assert.InRange(note.Seconds, expected - 5, expected + 1);
        }
    }
}
