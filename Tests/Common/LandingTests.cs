using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.LandingScreen;
using BravoNor.Progression;
using Xunit;

namespace BravoNor.Tests.Common
{
    // Job 8, the landing screen, in the client's own context: the signal the program sends after
    // the splash screen runs the landing chain; for a player whose content is downloaded it clears
    // the screen stack and shows the landing screen alone (up to where its prefab's view is asked
    // for), and the first landing is recorded as the funnel's step.
    [Collection("EngineLoop")]
    public class LandingTests
    {
        [Fact]
        public void TheSignalAfterTheSplashShowsTheLandingScreenAloneAndRecordsItsFunnelStep()
        {
            using (var app = new AppRun())
            {
                app.Booted();
                app.Get<BravoNor.Utilities.PlayerPrefsProvider>().SetBool("PassedDownloadAllBundlesMark", true);
                var loader = app.Get<ScreenLoader>();
                app.Get<ShowGenericMessageBoxSignal>().Dispatch(new GenericMessageBoxParameters());

                app.Get<LoadAssetsAndShowLandingScreenSignal>().Dispatch();
                app.Frames(3);

                Assert.Equal("LandingScreen", loader.GetTopScreen().Name);
                Assert.Equal(1, loader.GetScreenGrid().GetNumberOfActiveLayers());
                Assert.Null(loader.GetScreenGrid().FindScreen("GenericMessageBox"));
                Assert.Equal((int)CopernicusFunnelEventsVersionThree.LandingScreenAppears, app.Get<FunnelProgressPersister>().LoadOrCreate().LastCompletedFunnelEvent);
            }
        }
    }
}
