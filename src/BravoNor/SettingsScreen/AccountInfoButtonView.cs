/*
 * Button view that turns presses into a signal for its mediator and can hide itself.
 * RequireComponent makes Unity ensure a Button component is present on the same object.
 */
using BravoNor.Social;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;


namespace BravoNor.SettingsScreen
{
    [UnityEngine.RequireComponent(typeof(Button))]
    public class AccountInfoButtonView : View
    {
        internal readonly Signal OnButtonPressedSignal = new Signal();

        public void HandleButtonPress()
        {
            OnButtonPressedSignal.Dispatch();
        }
        /// <summary>
        /// Deactivating the whole game object both hides the button and stops it from receiving
        /// input.
        /// </summary>
        public void SetButtonState(bool visible)
        {
            gameObject.SetActive(visible);
        }
    }
}
