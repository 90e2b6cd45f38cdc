/*
 * Turns a concede-button press into a confirmation flow. A click shows a yes/no message box built
 * from localization keys. Yes returns the screen stack to the Game screen and then dispatches the
 * concede signal, while No does nothing. The click listener is added on register and removed on
 * remove to match the view's lifetime.
 */
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using BravoNor.SettingsScreen;
using BravoNor.Social;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.SettingsScreen
{
    public class ConcedeButtonViewMediator : Mediator
    {
        /// <summary>
        /// Public constant naming the confirmation box, so other code can refer to the same box by
        /// name.
        /// </summary>
        public const string MATCH_CONFIRMED_BOX_NAME = "MatchConcedeConfirmScreen";
        #region Injections

        [Inject]
        public ConcedForPlayerSignal ConcedeSignal { private get; set; }

        [Inject]
        public ConcedeButtonView View { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { private get; set; }
        #endregion

        #region Lifecycle

        public override void OnRegister()
        {
            View.ButtonClickedSignal.AddListener(HandleButtonClick);
        }

        public override void OnRemove()
        {
            View.ButtonClickedSignal.RemoveListener(HandleButtonClick);
        }

        #endregion

        private void HandleButtonClick()
        {
            // Text fields are localization keys rather than display strings, and Busy presence is
            // set while the box is shown.
            var messageBoxParams = new GenericYesNoMessageBoxParameters()
            {
                MessageText = "CONCEDE_CONFIRM_MESSAGE",
                YesButtonText = "BUTTON_TEXT_YES",
                NoButtonText = "BUTTON_TEXT_NO",
                OnYesButtonTapped = HandleMessageBoxYes,
                OnNoButtonTapped = HandleMessageBoxNo,
                MessageBoxName = MATCH_CONFIRMED_BOX_NAME,
                Presence = HeroesPresenceKey.Busy
            };
            this.ShowGenericYesNoMessageBoxSignal.Dispatch(messageBoxParams);
        }

        private void HandleMessageBoxYes()
        {
            // The call to return to the Game screen is made before the concede signal is
            // dispatched, so concede listeners run after that navigation request.
            ScreenLoader.PopToScreen("Game");
            ConcedeSignal.Dispatch();
        }

        /// <summary>
        /// Declining takes no action in this mediator.
        /// </summary>
        private void HandleMessageBoxNo()
        {
        }
    }
}
