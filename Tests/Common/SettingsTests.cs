/*
 * Checks two things: the settings screen opening over the landing screen after a full boot, and a
 * volume slider saving its value. LandingTests.Land must return before the first test's signals
 * are sent. The second test needs only a signed-in app.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.LocalDataStore;
using BravoNor.SettingsScreen;
using BravoNor.Tests.GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace BravoNor.Tests.Common
{
    // Settings: after the real boot against the servers' stand-in, the top HUD's settings
    // button opens the settings screen over the landing screen.
    [Collection("EngineLoop")]
    public class SettingsTests
    {
        [Fact]
        public void TheSettingsMenuOpensOnceOverTheLandingScreenUntilShownAndItsPagesOpenOverIt()
        {
            using (var exceptions = new LoggedExceptions())
            using (var standIn = new StandIn())
            using (var player = new GameServer.Program(standIn, "alice"))
            {
                LandingTests.Land(player);
                var loader = player.Get<ScreenLoader>();
                var queue = player.Get<ScreenTransitionQueue>();
                // Counted with the landing screen open, so each later overlay adds exactly one.
                int below = loader.GetScreenGrid().GetNumberOfActiveLayers();
                bool visible = false;
                // Set by ScreenIsVisibleSignal; the wait below needs it as well as the opened
                // view.
                player.Get<ScreenIsVisibleSignal>().AddListener(() => visible = true);

                // The button listens once it has started on the HUD: the player taps until the
                // screen is asked for, and once more while it opens.
                StandIn.RunFramesUntil(() =>
                {
                    player.Get<ShowSettingsMenuSignal>().Dispatch();
                    return loader.GetTopScreen().Name == "SettingsScreen";
                });
                // The extra tap while the screen opens must not stack a second settings screen,
                // which the check of below + 1 layers confirms.
                player.Get<ShowSettingsMenuSignal>().Dispatch();
                // Waits until the visible signal has fired and the screen is on top with its view
                // mediated and no transition running.
                StandIn.RunFramesUntil(() => visible && ScreenOpened.View<SettingsScreenView>(loader, queue, "SettingsScreen") != null);

                Assert.NotNull(ScreenOpened.View<SettingsScreenView>(loader, queue, "SettingsScreen"));
                // The settings loadable lists exactly one prefab, the launcher's settings path.
                Assert.Equal(new[] { BravoNor.Launcher.Prefabs.SettingsScreenPath }, player.Get<SettingsLoadableScreen>().PrefabPaths);
                Assert.Equal(below + 1, loader.GetScreenGrid().GetNumberOfActiveLayers());
                Assert.True(player.Get<SettingsScreenModel>().ShowIdentitySettingsButton);
                Assert.Empty(exceptions.All);

                // The screen is asked for by its full prefab path, and it appears on top under its
                // last path segment, HelpScreen. It opens on a fresh layer, giving below + 2, with
                // the fade set in its request's config.
                player.Get<ShowScreenSignal>().Dispatch("Prefabs/UI/Settings/HelpScreen");
                StandIn.RunFramesUntil(() => loader.GetTopScreen().Name == "HelpScreen");
                Assert.Equal("HelpScreen", loader.GetTopScreen().Name);
                Assert.True(loader.GetTopScreen().Request.ScreenConfig.UseFade);
                Assert.Equal(below + 2, loader.GetScreenGrid().GetNumberOfActiveLayers());
            }
        }

        [Fact]
        public void AVolumeSliderMovedOnTheSettingsScreenIsSavedToLocalData()
        {
            using (var app = new AppRun())
            {
                app.SignedIn();
                var slider = new GameObject("MusicSlider");
                // Parented under the app's root so the view sits inside the running app.
                slider.transform.SetParent(app.Root.transform);
                slider.AddComponent<Slider>();
                var view = slider.AddComponent<MusicSliderView>();
                // One frame runs so the newly added view has started before its handler is called.
                app.Frames(1);

                view.HandleSliderChanged(0.25f);

                // The value is read back through the persister's LoadOrCreate, so the check is on
                // the saved local data and not on live state.
                Assert.Equal(0.25f, app.Get<LocalDataPersister>().LoadOrCreate().MusicVolume);
            }
        }
    }
}
