/*
 * Turns groups of settings options on and off. The view only toggles the objects it is given, and
 * its mediator picks their states once, on registration. Those states come from whether a game is
 * in progress, whether concede is allowed, a platform check, and the identity and age gating. On
 * Windows the accounts info button is hidden and the PC options are shown; on other platforms the
 * accounts button needs both the model flag and age compliance.
 */
using BravoNor.AgeGate;
using UnityEngine;
using UnityEngine.UI;
using BravoNor.Game;
using strange.extensions.mediation.impl;

namespace BravoNor.SettingsScreen
{
    public class SettingsTabView : View
    {
        public GameObject InGameOptions;
        public GameObject PCGameOptions;
        public GameObject OutOfGameOptions;
        public GameObject AndriodOnlyOptions;
        public AccountInfoButtonView AccountsInfoButton;

        /// <summary>
        /// Only OutOfGameOptions depends on game state here; InGameOptions is driven separately by
        /// SetForConcede.
        /// </summary>
        public void SetForInGame(bool isInGame)
        {
            OutOfGameOptions.SetActive(!isInGame);
        }

        public void SetPCOptions(bool visible)
        {
            PCGameOptions.SetActive(visible);
        }

        public void SetForConcede(bool showConcede)
        {
            InGameOptions.SetActive(showConcede);
        }

        public void SetAccountsInfoButtonVisible(bool isVisible)
        {
            AccountsInfoButton.SetButtonState(isVisible);
        }
    }

    public class SettingsTabViewMediator : Mediator
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public GameConfigUtils GameConfigUtils { private get; set; }

        [Inject]
        public SettingsTabView View { private get; set; }

        [Inject]
        public AgeValidationService AgeValidationService { private get; set; }

        [Inject]
        public SettingsScreenModel SettingsScreenModel { private get; set; }        

        public override void OnRegister()
        {
            View.SetForInGame(GameConfig.IsGameInProgress);
            View.SetForConcede(GameConfigUtils.CanConcede());
            if (Application.DefineReader.GetInstance().IsWindows(true))
            {
                View.SetAccountsInfoButtonVisible(false);
                View.SetPCOptions(true);
            }
            else
            {
                // ShowSettingsButtonView sets the model flag to true only when the top screen is
                // named "LandingScreen". Both that flag and age compliance must be true, or the
                // button is hidden.
                View.SetAccountsInfoButtonVisible(SettingsScreenModel.ShowIdentitySettingsButton && AgeValidationService.IsAgeCompliant());
                View.SetPCOptions(false);
            }
        }
    }
}
