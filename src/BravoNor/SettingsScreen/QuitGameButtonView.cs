/*
 * Quit button that asks before exiting. A press dispatches a yes/no message box built from
 * localization keys, where Yes calls Application.Quit and No runs an empty handler.
 */
using BravoNor.SettingsScreen;
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using BravoNor.Social;
using System;

namespace BravoNor.SettingsScreen
{
    public class QuitGameButtonView : View
    {
        [Inject]
        public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { get; set; }

        public void HandleButtonPress()
        {
            var messageBoxParams = BuildMessageBoxParams(QuitGame,"EXIT_CONFIRM_MESSAGE", "WantToExitConfirmScreen");
            this.ShowGenericYesNoMessageBoxSignal.Dispatch(messageBoxParams);
        }

        /// <summary>
        /// The Yes action, message key and box name vary by caller. The button texts, Busy presence
        /// and the empty No handler are fixed.
        /// </summary>
        private GenericYesNoMessageBoxParameters BuildMessageBoxParams(System.Action handleMessageBoxYes, string messageText, string messageBoxName)
        {
            return new GenericYesNoMessageBoxParameters()
            {
                MessageText = messageText,
                YesButtonText = "BUTTON_TEXT_YES",
                NoButtonText = "BUTTON_TEXT_NO",
                OnYesButtonTapped = handleMessageBoxYes,
                OnNoButtonTapped = NullDelegate,
                MessageBoxName = messageBoxName,
                Presence = HeroesPresenceKey.Busy
            };
        }

        /// <summary>
        /// Empty handler passed for No, so the message box always receives a callable delegate
        /// instead of null.
        /// </summary>
        private void NullDelegate()
        {
            
        }

        private void QuitGame()
        {
            // Unity ignores Application.Quit in the editor, so this only closes a built player.
            UnityEngine.Application.Quit();
        }
    }
}
