/*
 * Toggle view that forwards user changes as a bool signal, lets code set the Toggle's state, and
 * can hide itself by deactivating its game object.
 */
using BravoNor.SettingsScreen;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{
    public class NotificationsToggleView : View
    {
        public Signal<bool> ToggleChangedSignal = new Signal<bool>();

        public void HandleToggleChanged(bool value)
        {
            ToggleChangedSignal.Dispatch(value);
        }
        public void SetToggleValue(bool newValue)
        {
            GetComponent<Toggle>().isOn = newValue;
        }

        public void SetEnabled(bool newValue) {
            gameObject.SetActive(newValue);
        }
    }
}
