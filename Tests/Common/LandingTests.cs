using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.LandingScreen;
using BravoNor.Progression;
using Xunit;

namespace BravoNor.Tests.Common
{
    // Job 8, the landing screen, in the client's own context: its signal clears the screen stack
    // and shows the landing screen alone (up to where its prefab's view is asked for), and the
    // first landing is recorded as the funnel's step.
    [Collection("EngineLoop")]
    public class LandingTests
    {
        [Fact]
        public void TheLandingSignalShowsTheLandingScreenAloneAndRecordsItsFunnelStep()
        {
            using (var app = new AppRun())
            {
                app.Booted();
                var loader = app.Get<ScreenLoader>();
                app.Get<ShowGenericMessageBoxSignal>().Dispatch(new GenericMessageBoxParameters());

                app.Get<ShowLandingScreenSignal>().Dispatch();
                app.Frames(3);

                Assert.Equal("LandingScreen", loader.GetTopScreen().Name);
                Assert.Equal(1, loader.GetScreenGrid().GetNumberOfActiveLayers());
                Assert.Null(loader.GetScreenGrid().FindScreen("GenericMessageBox"));
                Assert.Equal((int)CopernicusFunnelEventsVersionThree.LandingScreenAppears, app.Get<FunnelProgressPersister>().LoadOrCreate().LastCompletedFunnelEvent);
            }
        }
    }
}
