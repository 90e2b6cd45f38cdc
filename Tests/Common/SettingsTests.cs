using BravoNor.Common;
using BravoNor.LocalDataStore;
using BravoNor.SettingsScreen;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace BravoNor.Tests.Common
{
    // Job 27, settings, in the client's own context.
    [Collection("EngineLoop")]
    public class SettingsTests
    {
        [Fact]
        public void TheSettingsMenuOpensOnceOverTheLandingScreenUntilShownAndItsPagesOpenOverIt()
        {
            using (var app = new AppRun())
            {
                app.Booted();
                var loader = app.Get<ScreenLoader>();
                int below = loader.GetScreenGrid().GetNumberOfActiveLayers();
                var landing = app.Get<PrefabListLoadableScreen>();
                landing.Name = "LandingScreen";
                loader.OverlayScreenAsync(landing);
                // The settings button as the top HUD holds it.
                var button = new GameObject("SettingsButton");
                button.transform.SetParent(app.Root.transform);
                button.AddComponent<Image>();
                button.AddComponent<ShowSettingsButtonView>().PrefabLocation = "Prefabs/UI/SettingsScreen";
                app.Frames(1);

                app.Get<ShowSettingsMenuSignal>().Dispatch();
                app.Get<ShowSettingsMenuSignal>().Dispatch();
                Assert.Equal("SettingsScreen", loader.GetTopScreen().Name);
                Assert.Equal(below + 2, loader.GetScreenGrid().GetNumberOfActiveLayers());
                Assert.True(app.Get<SettingsScreenModel>().ShowIdentitySettingsButton);
                bool visible = false;
                app.Get<ScreenIsVisibleSignal>().AddListener(() => visible = true);
                app.Frames(30);
                Assert.True(visible);

                app.Get<ShowScreenSignal>().Dispatch("Prefabs/UI/Settings/HelpScreen");
                app.Frames(3);
                Assert.Equal("HelpScreen", loader.GetTopScreen().Name);
                Assert.True(loader.GetTopScreen().Request.ScreenConfig.UseFade);
                Assert.Equal(below + 3, loader.GetScreenGrid().GetNumberOfActiveLayers());
            }
        }

        [Fact]
        public void AVolumeSliderMovedOnTheSettingsScreenIsSavedToLocalData()
        {
            using (var app = new AppRun())
            {
                app.SignedIn();
                var slider = new GameObject("MusicSlider");
                slider.transform.SetParent(app.Root.transform);
                slider.AddComponent<Slider>();
                var view = slider.AddComponent<MusicSliderView>();
                app.Frames(1);

                view.HandleSliderChanged(0.25f);

                Assert.Equal(0.25f, app.Get<LocalDataPersister>().LoadOrCreate().MusicVolume);
            }
        }
    }
}
