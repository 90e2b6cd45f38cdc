/*
 * Settings screen view with two tabs of which exactly one is active, starting on the settings tab.
 * It also hides the non-settings buttons during a game, toggles the concede button, and fills the
 * player-id and build-version labels.
 */
using BravoNor.SettingsScreen;
using TMPro;
using UnityEngine;
using System.Collections.Generic;
using BravoNor.UI;

namespace BravoNor.SettingsScreen
{

    public class SettingsScreenView : strange.extensions.mediation.impl.View
    {

        public UnityEngine.GameObject SettingsTab;

        public UnityEngine.GameObject HelpTab;

        public UnityEngine.GameObject ConcedeButton;

        public List<UnityEngine.GameObject> NotSettingsTabButtons;

        private List<UnityEngine.GameObject> Tabs;

        public TextMeshProUGUI PlayerIdText;
        public TextMeshProUGUI BuildVersionText;

        /// <summary>
        /// Builds the tab list before calling OnSettingsButtonTapped, because ShowOnlyTab iterates
        /// that list and would fail if it were still null.
        /// </summary>
        protected override void Awake()
        {
            Tabs = new List<UnityEngine.GameObject>() { SettingsTab, HelpTab };
            OnSettingsButtonTapped();
        }

        public void OnSettingsButtonTapped()
        {
            ShowOnlyTab(SettingsTab);
        }

        public void OnHelpButtonTapped()
        {
            ShowOnlyTab(HelpTab);
        }

        /// <summary>
        /// Activates only the tab equal to the argument. Passing an object that is not in the list
        /// hides both tabs.
        /// </summary>
        private void ShowOnlyTab(UnityEngine.GameObject activeTab)
        {
            foreach (var tab in Tabs)
            {
                tab.SetActive(activeTab == tab);
            }
        }

        /// <summary>
        /// True hides every listed non-settings button and false shows them all again.
        /// </summary>
        public void SetForInGame(bool isInGame)
        {
            foreach (var button in NotSettingsTabButtons)
            {
                button.SetActive(!isInGame);
            }
        }

        public void SetConcedeVisibility(bool shouldShow)
        {
            ConcedeButton.SetActive(shouldShow);
        }

        public void SetPlayerIdText(string id)
        {
            // The label text is built here, so "abc" is shown as "Player ID: abc".
            PlayerIdText.text = $"Player ID: {id}";
        }

        public void SetBuildVersionText(string version)
        {
            BuildVersionText.text = $"v {version}";
        }
    }
}
