using System.Collections.Generic;
using System.IO;
using BravoNor.Common;
using BravoNor.Draper;
using BravoNor.LocalDataStore;
using BravoNor.SplashScreen;
using BravoNor.Tests.Quests;
using strange.extensions.context.api;
using PopCap.DraperClient.DraperBase;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Ads
{
    // Job 25, interstitials, in the program's context: the ad client the first scene holds is
    // started by the boot's step; with interstitials turned on by the remote settings, the splash
    // screen being ready resets the session's win counts and asks the ad server for the session
    // start interstitial; with none to be had, the coordinator shows nothing.
    [Collection("EngineLoop")]
    public class InterstitialTests
    {
        private static bool Frames(System.Func<bool> done, int frames)
        {
            for (int frame = 0; frame < frames && !done(); frame++) EngineLoop.Step();
            return done();
        }

        [Fact]
        public void TheSessionStartInterstitialIsAskedForAndWithNoneLoadedNothingIsShown()
        {
            using (var app = new App())
            {
                var draper = new GameObject("Draper");
                draper.SetActive(false);
                draper.AddComponent<LanroNix.Draper>();
                draper.AddComponent<LanroNix.DraperClient.DraperNativeCanvasAdProvider>();
                draper.transform.SetParent(app.Context.injectionBinder.GetInstance<GameObject>(ContextKeys.CONTEXT_VIEW).transform);
                string settings = app.Get<GatsClientInterface>().GetLocalFilePath();
                Directory.CreateDirectory(Path.GetDirectoryName(settings));
                File.WriteAllText(settings, "{ \"properties\": {}, \"throttles\": { \"DraperInterstitials\": { \"value\": 100 } } }");
                Assert.True(Frames(() => app.Get<ThrottleLookup>().IsThrottleEnabled(GatsFeatureToggleKeys.DraperInterstitials), 200));
                // The boot's ad client step.
                var start = new DraperInitializerCommand();
                app.Context.injectionBinder.injector.Inject(start);
                start.Execute();
                Assert.True(Frames(() => LanroNix.Draper.Base != null, 10));
                Frames(() => false, 2);
                var events = new List<DraperAdEvent>();
                LanroNix.Draper.Base.AdEvents += events.Add;
                bool shown = false;
                app.Get<DraperAdShownSignal>().AddListener(() => shown = true);
                app.Get<LocalDataProvider>().GetLocalData().PlantWinsSinceSessionStart = 3;

                app.Get<SplashScreenIsReadySignal>().Dispatch();

                Assert.Equal(0, app.Get<LocalDataProvider>().GetLocalData().PlantWinsSinceSessionStart);
                Assert.Contains(events, e => e.Placement == DraperPlacementNames.SessionStartInterstitial && e.EventType == DraperAdEventType.NOT_AVAILABLE);
                Assert.False(shown);
            }
        }
    }
}
