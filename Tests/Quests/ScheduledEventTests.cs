using System;
using BravoNor.Core.Services;
using BravoNor.GameOver;
using BravoNor.Progression;
using BravoNor.PVE;
using BravoNor.ScheduledEvents;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // The shipped event (DataAssets/EventsConfig: event 1, 2026-01-01 to 2026-01-08 UTC) locked
    // when a campaign battle starts gives the won battle its event points at game over: five, twice
    // that while a boost is left when the player's bonus colour for the event (player 1033: Kabloom)
    // is one of the hero's (Penelopea: Kabloom and Guardian), which uses up the boost. The program
    // is booted against the game's servers' stand-in.
    [Collection("EngineLoop")]
    public class ScheduledEventTests : IDisposable
    {
        private readonly global::GameServer.GameServer Server = global::GameServer.GameServer.Start();
        private readonly App App;

        public ScheduledEventTests()
        {
            App = new App("1033", Server.BaseUrl);
        }

        public void Dispose()
        {
            App.Dispose();
            Server.Dispose();
        }

        [Fact]
        public void AWonBattleInTheEventEarnsItsPointsDoubledByABoost()
        {
            var boosts = App.Get<ScheduledEventBoostProvider>();
            App.Clock.Now = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc);
            Assert.Equal(10, PointsForAWonBattle());
            Assert.Equal(4, boosts.CurrentBoostCount);

            while (boosts.HasBoostAvailable()) boosts.ConsumeBoost();
            Assert.Equal(5, PointsForAWonBattle());

            App.Clock.Now = new DateTime(2026, 1, 8, 0, 0, 0, DateTimeKind.Utc);
            Assert.Equal(0, PointsForAWonBattle());
        }

        // The event hub's signal, with the event's id, opens the event's hub screen while the event
        // runs, under the events' header; its info button opens the event's info screen, and its
        // close ends it.
        [Fact]
        public void TheEventHubSignalOpensTheEventsHubScreen()
        {
            var screens = App.Get<BravoNor.Common.ScreenLoader>();
            var queue = App.Get<BravoNor.Common.ScreenTransitionQueue>();
            App.Clock.Now = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc);
            var faults = App.ExceptionsLogged(() => App.OnMainThread(() =>
            {
                App.Get<ShowScheduledEventHubSignal>().Dispatch(1);
                App.RunFramesUntil(() => Tests.Common.ScreenOpened.View<ScheduledEventHubScreenView>(screens, queue, "ScheduledEventHub") != null);
            }));
            ScheduledEventHubScreenView view = Tests.Common.ScreenOpened.View<ScheduledEventHubScreenView>(screens, queue, "ScheduledEventHub");
            Assert.NotNull(view);
            Assert.Empty(faults);
            Assert.Equal("SCHEDULED_EVENTS_HEADER", view.EventHeaderLabel.Key);

            // The hub's info button opens the event's info screen over it, which its close ends.
            ScheduledEventInfoScreenView info = null;
            faults = App.ExceptionsLogged(() => App.OnMainThread(() =>
            {
                view.OnInfoButtonTapped();
                App.RunFramesUntil(() => (info = Tests.Common.ScreenOpened.View<ScheduledEventInfoScreenView>(screens, queue, "ScheduledEventInfo")) != null);
                info?.OnDismiss();
                App.RunFramesUntil(() => Tests.Common.ScreenOpened.View<ScheduledEventHubScreenView>(screens, queue, "ScheduledEventHub") != null);
            }));
            Assert.NotNull(info);
            Assert.NotNull(Tests.Common.ScreenOpened.View<ScheduledEventHubScreenView>(screens, queue, "ScheduledEventHub"));
            Assert.Empty(faults);

            // Its close slides the hub out and ends it.
            App.OnMainThread(() =>
            {
                view.Dismiss();
                App.RunFramesUntil(() => screens.GetScreenGrid().FindScreen("ScheduledEventHub") == null);
            });
            Assert.Null(screens.GetScreenGrid().FindScreen("ScheduledEventHub"));
        }

        // As the battle's start locks the event and the boosts, and the game over flow asks for
        // the rewards of the won battle.
        private int PointsForAWonBattle()
        {
            var snapshot = App.Get<ScheduledEventsSnapshotModel>();
            EventConfiguration active = App.Get<ScheduledEventsUtility>().GetEventConfigurationForCurrentUtcTime();
            snapshot.LockedEventIdForCurrentGame = active != null ? active.EventId : -1;
            snapshot.BoostsAvailableWhenGameWasStarted = App.Get<ScheduledEventBoostProvider>().CurrentBoostCount;
            var request = new GameOverCoordinationRequest
            {
                WonGame = true,
                LocalPlayerHeroId = "Penelopea",
                WasPveGame = true,
                PveMode = PveMode.Progression,
                ProgressionNode = new ProgressionNode("Campaign_Plant_001", 2, "PvE_Node_Plants", 0),
                ActiveEventId = snapshot.LockedEventIdForCurrentGame
            };
            return App.Get<GameOverRewardsGenerator>().GenerateRewards(request).Rewards.TotalEventPoints;
        }
    }
}
