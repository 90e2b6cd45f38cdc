using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.LandingScreen;
using BravoNor.Progression;
using Xunit;

namespace BravoNor.Tests.Common
{
    // Job 8, landing and navigation, in the client's own context: the signal the program sends
    // after the splash screen runs the landing chain; for a player whose content is downloaded it
    // clears the screen stack, shows the landing screen (its prefabs are blanks) and records the
    // first landing as the funnel's step. The landing screen's headquarters button then takes the
    // player to the plant campaign with the last deck played.
    [Collection("EngineLoop")]
    public class LandingTests
    {
        [Fact]
        public void AfterTheSplashTheLandingScreenReplacesTheStackAndLeadsToThePlantHeadquarters()
        {
            using (var app = new AppRun())
            {
                app.Booted();
                app.Get<BravoNor.Utilities.PlayerPrefsProvider>().SetBool("PassedDownloadAllBundlesMark", true);
                PlayerDeck deck = app.Get<PlayerDeckProvider>().CreateNewCustomDeck("Penelopea");
                app.Get<RecentDeckHelper>().SaveRecentDeck(FactionType.Plants, "Penelopea", deck.Id);
                var loader = app.Get<ScreenLoader>();
                var store = app.Get<PrefabListLoadableScreen>();
                store.Name = "PersistentStore";
                loader.OverlayScreenAsync(store);

                app.Get<LoadAssetsAndShowLandingScreenSignal>().Dispatch();
                app.Frames(30);

                // The landing screen's own events (a first tutorial) may open over it.
                Assert.Equal("LandingScreen", loader.GetScreenGrid().GetVisibleScreenOnLayer(0).Name);
                Assert.Null(loader.GetScreenGrid().FindScreen("PersistentStore"));
                Assert.Equal((int)CopernicusFunnelEventsVersionThree.LandingScreenAppears, app.Get<FunnelProgressPersister>().LoadOrCreate().LastCompletedFunnelEvent);

                app.Get<NavigateToScreenSignal>().Dispatch(NavigationType.PlantHq);

                Assert.Equal("PlantProgression", loader.GetTopScreen().Name);
                Assert.NotNull(loader.GetScreenGrid().FindScreen("LandingScreen"));
                Assert.Equal(FactionType.Plants, app.Get<GameConfig>().PlayerSelectionData.Faction);
                Assert.Equal(deck.Id, app.Get<PreGamePlayerSelectionModel>().DeckId);
            }
        }
    }
}
