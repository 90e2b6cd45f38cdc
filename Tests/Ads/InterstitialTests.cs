using System;
using System.Collections;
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
    // Interstitials, in the program's context: the ad client the first scene holds is
    // started by the boot's step; with interstitials turned on by the remote settings, the splash
    // screen being ready resets the session's win counts and asks the ad server for the session
    // start interstitial; with none to be had, the coordinator shows nothing. The landing screen
    // asks for its own.
    [Collection("EngineLoop")]
    public class InterstitialTests
    {
        private static bool Frames(System.Func<bool> done, int frames)
        {
            for (int frame = 0; frame < frames && !done(); frame++) EngineLoop.Step();
            return done();
        }

        // The ad client the first scene holds (inactive, under the root object) and the feature's
        // throttle on in the device's remote settings, until the boot's ad client step starts it.
        private static GameObject StartAdClient(App app, string throttle)
        {
            GameObject draper = app.Context.injectionBinder.GetInstance<GameObject>(ContextKeys.CONTEXT_VIEW).GetComponentInChildren<LanroNix.Draper>(true).gameObject;
            string settings = app.Get<GatsClientInterface>().GetLocalFilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(settings));
            File.WriteAllText(settings, "{ \"properties\": {}, \"throttles\": { \"" + throttle + "\": { \"value\": 100 } } }");
            Assert.True(Frames(() => app.Get<ThrottleLookup>().IsThrottleEnabled((GatsFeatureToggleKeys)Enum.Parse(typeof(GatsFeatureToggleKeys), throttle)), 200));
            // The boot reaches its ad client step.
            Assert.True(Frames(() => LanroNix.Draper.Base != null, 600));
            Frames(() => false, 2);
            return draper;
        }

        [Fact]
        public void TheSessionStartInterstitialIsAskedForAndWithNoneLoadedNothingIsShown()
        {
            using (var app = new App())
            {
                StartAdClient(app, "DraperInterstitials");
                var events = new List<DraperAdEvent>();
                LanroNix.Draper.Base.AdEvents += events.Add;
                bool shown = false;
                app.Get<DraperAdShownSignal>().AddListener(() => shown = true);
                app.Get<LocalDataProvider>().GetLocalData().PlantWinsSinceSessionStart = 3;

                app.Get<SplashScreenIsReadySignal>().Dispatch();

                Assert.Equal(0, app.Get<LocalDataProvider>().GetLocalData().PlantWinsSinceSessionStart);
                Assert.Contains(events, e => e.Placement == DraperPlacementNames.SessionStartInterstitial && e.EventType == DraperAdEventType.NOT_AVAILABLE);
                Assert.False(shown);

                // The landing screen loaded asks for the interstitial shown over it.
                events.Clear();
                var landing = app.Get<PrefabListLoadableScreen>();
                landing.Name = "LandingScreen";
                app.Get<ScreenLoader>().ReplaceScreenAsync(landing);
                Frames(() => events.Count > 0, 30);
                Assert.Contains(events, e => e.Placement == DraperPlacementNames.LandingScreenInterstitial);
            }
        }

        // A promotion's action, as the ad client hands it to the handler the boot's step set: an
        // "OpenScreen" action opens the screen it names, whether or not the client handled it; an
        // action without a type is left to the client's own handling.
        [Fact]
        public void APromotionsOpenScreenActionOpensTheScreenItNames()
        {
            using (var app = new App())
            {
                var provider = StartAdClient(app, "DraperInterstitials").GetComponent<LanroNix.DraperClient.DraperNativeCanvasAdProvider>();
                int questScreens = 0;
                app.Get<ShowQuestScreenSignal>().AddListener(() => questScreens++);

                provider.HandleAction(new Hashtable { { "action", "OpenScreen:quests" } }, false);
                provider.HandleAction(new Hashtable { { "action", "OpenScreen:nowhere" } }, true);
                provider.HandleAction(new Hashtable { { "action", ":quests" } }, true);

                Assert.Equal(1, questScreens);
            }
        }
    }
}
