/*
 * Turns Unity's application focus, pause and quit messages into Strange signals, so the mediator
 * bound to this view in AppContext can react to them. Each message dispatches its matching signal,
 * passing Unity's flag unchanged where there is one.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Application
{
    public class AppEventCatcherView : View
    {
        public Signal<bool> OnAppFocus = new Signal<bool>();

        public Signal<bool> OnAppPause = new Signal<bool>();

        public Signal OnAppQuit = new Signal();

        public void OnApplicationFocus(bool hasFocus)
        {
            this.OnAppFocus.Dispatch(hasFocus);
        }

        public void OnApplicationPause(bool isPaused)
        {
            this.OnAppPause.Dispatch(isPaused);
        }

        public void OnApplicationQuit()
        {
            this.OnAppQuit.Dispatch();
        }
    }
}
