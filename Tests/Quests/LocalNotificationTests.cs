using System;
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.LocalNotifications;
using BravoNor.Quests;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // The quest note is built from the shipped config (DataAssets/LocalNotes: quest notes fire an
    // hour after their base time) for the time the server gave for the next quest.
    [Collection("EngineLoop")]
    public class LocalNotificationTests : IDisposable
    {
        private readonly QuestsAreaContext Context = QuestsAreaContext.Start(c =>
        {
            // As LocalNotificationsBinder and QuestsBinder bind them.
            c.injectionBinder.Bind<JsonLocalNotificationsConfigDataService>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<QuestNotificationsBuilder>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<LocalNoteSquelcher>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<QuestRefreshTimeKeeper>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<MtRandom>().ToSingleton().CrossContext();
        });

        public void Dispose()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void QuestNoteFiresAnHourAfterTheNextQuestArrives()
        {
            DateTime now = DateTime.UtcNow;
            Context.Clock.Now = now;
            DateTime nextQuest = now.AddHours(5);
            Context.Get<QuestRefreshTimeKeeper>().SetRefreshTime((long)(nextQuest - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);

            List<LocalNoteDetails> notes = Context.Get<QuestNotificationsBuilder>().GetAllPendingNotifications();

            LocalNoteDetails note = Assert.Single(notes);
            Assert.Equal(LocalNotificationManager.NotificationCategory.QuestAvailable, note.Category);
            Assert.Equal("LOCAL_NOTE_QUEST_AVAILABLE", note.LocKey);
            DateTime expected = nextQuest.ToLocalTime().AddHours(1);
            Assert.InRange(note.TimeToFire, expected.AddSeconds(-2), expected.AddSeconds(2));
        }
    }
}
