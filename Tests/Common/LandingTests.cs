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
    // clears the screen stack and shows the landing screen alone (up to where its prefab's view is
    // asked for) and records the first landing as the funnel's step. The landing screen's
    // headquarters button then takes the player to the plant campaign with the last deck played.
    [Collection("EngineLoop")]
    public class LandingTests
    {
        [Fact]
        public void AfterTheSplashTheLandingScreenShowsAloneAndLeadsToThePlantHeadquarters()
        {
            using (var app = new AppRun())
            {
                app.Booted();
                app.Get<BravoNor.Utilities.PlayerPrefsProvider>().SetBool("PassedDownloadAllBundlesMark", true);
                PlayerDeck deck = app.Get<PlayerDeckProvider>().CreateNewCustomDeck("Penelopea");
                app.Get<RecentDeckHelper>().SaveRecentDeck(FactionType.Plants, "Penelopea", deck.Id);
                var loader = app.Get<ScreenLoader>();
                app.Get<ShowGenericMessageBoxSignal>().Dispatch(new GenericMessageBoxParameters());

                app.Get<LoadAssetsAndShowLandingScreenSignal>().Dispatch();
                app.Frames(3);

                Assert.Equal("LandingScreen", loader.GetTopScreen().Name);
                Assert.Equal(1, loader.GetScreenGrid().GetNumberOfActiveLayers());
                Assert.Null(loader.GetScreenGrid().FindScreen("GenericMessageBox"));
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
