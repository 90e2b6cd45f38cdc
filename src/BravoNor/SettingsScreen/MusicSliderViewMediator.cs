/*
 * Binds the music slider to stored settings. On register the slider starts from the saved volume.
 * Each change is applied to the mixer, written to local data and persisted immediately.
 */
using BravoNor.SettingsScreen;
using BravoNor.LocalDataStore;
using strange.extensions.mediation.impl;

namespace BravoNor.SettingsScreen
{
    public class MusicSliderViewMediator : Mediator
    {
        [Inject]
        public MusicSliderView View { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public override void OnRegister()
        {
            View.SliderChangedSignal.AddListener(ChangeMusicVolume);
            View.SetSliderValue(LocalDataProvider.GetLocalData().MusicVolume);
        }

        public override void OnRemove()
        {
            View.SliderChangedSignal.RemoveListener(ChangeMusicVolume);
        }

        /// <summary>
        /// Runs on every slider change event, so dragging the slider persists local data once per
        /// reported value.
        /// </summary>
        private void ChangeMusicVolume(float value)
        {
            MixManager.GetInstance().SetMusicVolume(value);
            LocalDataProvider.GetLocalData().MusicVolume = value;
            LocalDataProvider.PersistLocalData();
        }
    }
}
