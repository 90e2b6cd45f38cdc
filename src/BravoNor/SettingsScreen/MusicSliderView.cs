/*
 * Slider view that forwards user value changes as a float signal and lets code set the Slider's
 * value.
 */
using BravoNor.SettingsScreen;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.SettingsScreen
{
    public class MusicSliderView : View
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
}
