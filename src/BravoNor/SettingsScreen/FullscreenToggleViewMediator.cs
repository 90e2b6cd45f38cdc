/*
 * Keeps the fullscreen toggle and the resolution handler in sync in both directions. User changes
 * go to SetFullscreen, and the handler's state-change signal writes back into the toggle. Both
 * listeners are removed on remove.
 */
using BravoNor.SettingsScreen;
using BravoNor.Application;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.SettingsScreen
{
    public class FullscreenToggleViewMediator : Mediator
    {
        [Inject]
        public FullscreenToggleView View { get; set; }

        [Inject]
        public IResolutionHandler ResolutionHandler { get; set; }

        public override void OnRegister()
        {
            View.ToggleChangedSignal.AddListener(ChangeFullscreenSetting);
            
            // Seeds the toggle from Unity's current Screen.fullScreen before listening for handler
            // changes, so the toggle starts with the real state.
            View.SetToggleValue(Screen.fullScreen);
            ResolutionHandler.FullscreenStateChangedSignal.AddListener(View.SetToggleValue);
        }

        public override void OnRemove()
        {
            View.ToggleChangedSignal.RemoveListener(ChangeFullscreenSetting);
            ResolutionHandler.FullscreenStateChangedSignal.RemoveListener(View.SetToggleValue);
        }

        private void ChangeFullscreenSetting(bool value)
        {
            ResolutionHandler.SetFullscreen(value);
        }
    }
}
