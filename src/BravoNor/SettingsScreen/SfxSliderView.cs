/*
 * Links the SFX volume slider to stored settings. The view turns slider changes into a float
 * signal. The mediator sets the slider from the persisted local data when it registers. On each
 * later change it applies the value to the mixer and saves it.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{
    public class SfxSliderView : View
    {
        public Signal<float> SliderChangedSignal = new Signal<float>();
        
        public void HandleSliderChanged(float value)
        {
            SliderChangedSignal.Dispatch(value);
        }

        public void SetSliderValue(float newValue)
        {
            GetComponent<Slider>().value = newValue;
        }
    }
    
    public class SfxSliderViewMediator : Mediator
    {
        [Inject]
        public SfxSliderView View { private get; set; }
        
        [Inject]
        public LocalDataStore.LocalDataProvider LocalDataProvider { private get; set; }

        public override void OnRegister()
        {
            View.SliderChangedSignal.AddListener(ChangeSfxVolume);
            // Sets the slider from the stored value, so the control matches the saved volume when
            // the screen opens.
            View.SetSliderValue(LocalDataProvider.GetLocalData().SfxVolume);
        }
        
        public override void OnRemove()
        {
            View.SliderChangedSignal.RemoveListener(ChangeSfxVolume);
        }
        
        /// <summary>
        /// Each change is pushed to the mixer and persisted at once, so dragging the slider saves
        /// once per value change.
        /// </summary>
        private void ChangeSfxVolume(float value)
        {
            MixManager.GetInstance().SetSFXVolume(value);
            LocalDataProvider.GetLocalData().SfxVolume = value;
            LocalDataProvider.PersistLocalData();
        }
    }
}
