/*
 * Fills the settings screen view when the mediator registers: whether a game is in progress,
 * whether concede is shown, the player identity and the build version. It also turns touch
 * detection off for as long as the screen is registered. OnRegister and OnRemove are paired, so
 * the close listener and the touch flag set in one are undone in the other. Closing goes through
 * the screen's own PopScreensButtonView, so the usual pop path runs.
 */
using BravoNor.Application;
using BravoNor.Game;
using BravoNor.Identity;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.SettingsScreen
{
    public class SettingsScreenViewMediator : Mediator
    {
        [Inject]
        public SettingsScreenView View { private get; set; }
        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }
        [Inject]
        public CloseSettingsScreenSignal CloseSettingsScreenSignal { private get; set; }
        [Inject]
        public InputNotifierState InputNotifierState { private get; set; }
        [Inject]
        public ConcedeButtonVisibilityController ConcedeButtonController { private get; set; }
        [Inject]
        public GameConfig GameConfig { private get; set; }

        public override void OnRegister()
        {
            View.SetForInGame(GameConfig.IsGameInProgress);
            View.SetConcedeVisibility(ConcedeButtonController.CanCurrentlyConcede());
            View.SetPlayerIdText(this.IdentityProvider.GetIdentity());
            View.SetBuildVersionText(CurrentBundleVersion.Version);
            CloseSettingsScreenSignal.AddListener(HandleCloseScreen);
            // Touch detection stays off until OnRemove sets it back to true.
            InputNotifierState.AllowTouchDetection = false;
        }

        public override void OnRemove()
        {
            CloseSettingsScreenSignal.RemoveListener(HandleCloseScreen);
            InputNotifierState.AllowTouchDetection = true;
        }

        private void HandleCloseScreen()
        {
            // Unity's overloaded null check is also true for a destroyed object, so a close signal
            // that arrives after the screen is gone is ignored.
            if (gameObject == null)
            {
                return;
            }

            // The pop button is searched for under this screen; if there is none, the close signal
            // has no effect.
            PopScreensButtonView popScreensButton = gameObject.GetComponentInChildren<PopScreensButtonView>();
            if (popScreensButton != null)
            {
                popScreensButton.HandleButtonPressed();
            }
        }
    }
}
