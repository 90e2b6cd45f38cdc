/*
 * Routes each back-button press that the view detects through a fixed chain of handlers, then
 * dispatches the back-button signal whether or not any handler acted. The chain tries, in order, a
 * handler under the "Draper Client" object, the social service, an expanded picker under the top
 * screen's root (or the scene's ApplicationRoot when no screen is on top), and finally the first
 * back-button handler under that root. That handler's configured behaviour decides whether to
 * minimize, pop screens or prompt a concede dialog. Each step ends the chain once it reports
 * handling the press.
 */
using BravoNor.SettingsScreen;
using BravoNor.Social;
using BravoNor.Game;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;
using UnityEngine;
using System;

namespace BravoNor.Common
{
    public class AndroidBackButtonViewMediator : Mediator
    {
        public AndroidBackButtonViewMediator()
        {
        }
        
        [Inject]
        public AndroidBackButtonView View { private get; set; }
        
        [Inject]
        public BackButtonSignal BbSignal { private get; set; }
        
        [Inject]
        public MinimizeAndroidAppSignal MinimizeAndroidAppSignal { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        
        [Inject]
        public SocialService SocialService { private get; set; }
        
        [Inject]
        public ConcedForPlayerSignal ConcedeSignal { private get; set; }

        [Inject]
        public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { private get; set; }

        public override void OnRegister()
        {
            // The same method is added here and removed in OnRemove, so the two must stay matched.
            View.BackButtonDetector.AddListener(ButtonLaunchDetected);
        }

        private void ButtonLaunchDetected()
        {
            // The legacy chain runs before BbSignal, and BbSignal is dispatched even when a step
            // of the chain handled the press.
            HandledByLegacyChainOfResponsibility();
            
            BbSignal.Dispatch();
        }

        public override void OnRemove()
        {
            View.BackButtonDetector.RemoveListener(ButtonLaunchDetected);
        }

        private void HandledByLegacyChainOfResponsibility()
        {
            // A handler under "Draper Client" takes precedence over everything else, including the
            // social service.
            if (HandleDraperClient())
            {
                return;
            }
            
            if (SocialService.HandleAndroidBackButton())
            {
                return;
            }

            ScreenRequest request = this.ScreenLoader.GetTopScreen();
            // With no screen on top, the search falls back to the scene's ApplicationRoot; if
            // neither exists the press goes unhandled apart from BbSignal.
            GameObject rootGameObject = request == null ? GameObject.Find("ApplicationRoot") : request.RootGameObject;

            if (rootGameObject == null)
            {
                return;
            }

            // An expanded picker is collapsed instead of running the screen's handler, so one
            // press closes the picker and a second press acts on the screen.
            if (HandleExpanderView(rootGameObject))
            {
                return;
            }

            // Only the first handler found under the root is used.
            var bbHandler = rootGameObject.GetComponentInChildren<AndroidBackButtonHandler>();
            if (bbHandler == null)
            {
                return;
            }

            HandleBackButtonHandler(bbHandler);
        }

        private void PromptConcedeDialog()
        {
            // The concede prompt always searches ApplicationRoot, not the top screen's root.
            GameObject rootGameObject = GameObject.Find("ApplicationRoot");
            if (rootGameObject == null)
            {
                return;
            }

            var settingsView = rootGameObject.GetComponentInChildren<ShowSettingsButtonView>();
            if (settingsView == null)
            {
                return;
            }
            // Exit-confirmation parameters are built even when the concede dialog is chosen; Yes
            // in that dialog minimizes the app.
            GenericYesNoMessageBoxParameters fallBackDialogParams = BuildMessageBoxParams(MinimizeApp, "EXIT_CONFIRM_MESSAGE",
                "WantToExitConfirmScreen");
            // GetCanConcede chooses concede confirmation, whose Yes dispatches the concede signal,
            // or falls back to exit confirmation.
            GenericYesNoMessageBoxParameters parameters = settingsView.GetCanConcede() 
                ? BuildMessageBoxParams(HandleMessageBoxYes, "CONCEDE_CONFIRM_MESSAGE", "MatchConcedeConfirmScreen") 
                : fallBackDialogParams;

            ShowGenericYesNoMessageBoxSignal.Dispatch(parameters);
        }

        private GenericYesNoMessageBoxParameters BuildMessageBoxParams(Action handleMessageBoxYes, string messageText, string messageBoxName)
        {
            // No is wired to an empty delegate rather than left null.
            var parameters = new GenericYesNoMessageBoxParameters
            {
                MessageText = messageText,
                YesButtonText = "BUTTON_TEXT_YES",
                NoButtonText = "BUTTON_TEXT_NO",
                OnYesButtonTapped = handleMessageBoxYes,
                OnNoButtonTapped = NullDelegate,
                MessageBoxName = messageBoxName,
                Presence = HeroesPresenceKey.Busy
            };
            return parameters;
        }

        private void HandleMessageBoxYes()
        {
            ConcedeSignal.Dispatch();
        }

        private void NullDelegate()
        {
        }

        private bool HandleExpanderView(GameObject rootGameObject)
        {
            var expander = rootGameObject.GetComponentInChildren<ExpandingPickerView>();
            if (expander == null)
            {
                return false;
            }

            // A collapsed picker does not consume the press, so the chain moves on to the screen's
            // handler.
            if (!expander.GetIsExpanded())
            {
                return false;
            }

            expander.Collapse();

            return true;
        }

        private bool HandleDraperClient()
        {
            var draperClient = GameObject.Find("Draper Client");
            if (draperClient != null)
            {
                var bbHandler = draperClient.GetComponentInChildren<AndroidBackButtonHandler>();
                if (bbHandler != null)
                {
                    HandleBackButtonHandler(bbHandler);
                    return true;
                }
            }

            return false;
        }

        protected virtual void HandleBackButtonHandler(AndroidBackButtonHandler bbHandler)
        {
            // OnBackButtonPressed fires for every behaviour before the switch, including
            // PromptDeleteDialog, which does nothing further here.
            bbHandler.OnBackButtonPressed.Invoke();
            switch (bbHandler.BackButtonBehaviour)
            {
                case BackButtonBehaviour.MinimizeApp:
                    MinimizeApp();
                    break;

                case BackButtonBehaviour.ClosePopUp:
                    // The close action runs before the screen is popped.
                    bbHandler.OnCloseAction.Invoke();
                    this.ScreenLoader.PopScreen();
                    break;

                case BackButtonBehaviour.GoToPreviousScreen:
                    this.ScreenLoader.PopScreen();
                    break;

                case BackButtonBehaviour.PromptDeleteDialog:
                    break;

                // Pops down to the screen named on the handler itself.
                case BackButtonBehaviour.PopToScreenName:
                    this.ScreenLoader.PopToScreen(bbHandler.ScreenName);
                    break;
                case BackButtonBehaviour.ConcedeGame:
                    this.PromptConcedeDialog();
                    break;
            }
        }
        
        private void MinimizeApp()
        {
            this.MinimizeAndroidAppSignal.Dispatch();
        }
    }
}
