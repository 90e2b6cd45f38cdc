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
        public void ASettingsPageSignalOverlaysThePageNamedByItsPrefab()
        {
            using (var app = new AppRun())
            {
                app.Get<ShowScreenSignal>().Dispatch("Prefabs/UI/Settings/HelpScreen");
                app.Frames(3);

                ScreenRequest top = app.Get<ScreenLoader>().GetTopScreen();
                Assert.Equal("HelpScreen", top.Name);
                Assert.True(top.Request.ScreenConfig.UseFade);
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
