/*
 * Holds the inspector references for the landing screen's daily battle entry and exposes setters
 * that the mediator calls to change them. Each setter checks its reference for null first, so an
 * unassigned field makes that call do nothing rather than throw. Button clicks reach the mediator
 * through ButtonClickedSignal.
 */
using TMPro;

using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.DailyBattle
{
    public class LandingScreenDailyBattleView : View
    {
        [Header("Asset References")]
        public DailyBattleIconMap DailyBattleIconMap;

        [Header("Plumbing")]
        public GameObject ContentRoot;
        public TextMeshProUGUI BattleName;
        public Image BattleIcon;
        public GameObject OfflineMode;
        public RewardsComponent Reward;
        public Image RewardBackground;
        public TextMeshProUGUI TodayText;
        public Button BattleButton;

        /// <summary>
        /// Created at field initialization so the mediator can add listeners as soon as it
        /// registers.
        /// </summary>
        public Signal ButtonClickedSignal = new Signal();

        public void HandleButtonClicked()
        {
            ButtonClickedSignal.Dispatch();
        }

        public void SetBattleName(string battleName)
        {
            if (BattleName != null)
            {
                BattleName.text = battleName;
            }
        }

        public void SetIcon(string iconKey)
        {
            if (DailyBattleIconMap != null && BattleIcon != null)
            {
                // The sprite comes from the icon map's GetIconOrDefault lookup for the key; both
                // the map and the image must be assigned.
                var icon = DailyBattleIconMap.GetIconOrDefault(iconKey);
                BattleIcon.sprite = icon;
            }
        }

        /// <summary>
        /// Only ever activates the root; nothing in this view deactivates it.
        /// </summary>
        public void SetContentRootActive()
        {
            if (ContentRoot != null)
            {
                ContentRoot.SetActive(true);
            }
        }

        public void SetDailyBattleButtonInteractableState(bool isInteractable)
        {
            if (BattleButton != null)
            {
                BattleButton.interactable = isInteractable;
            }
        }

        public void SetBattleIconVisible(bool isVisible)
        {
            if (BattleIcon != null)
            {
                BattleIcon.gameObject.SetActive(isVisible);
            }
        }

        public void SetBattleNameVisible(bool isVisible)
        {
            if (BattleName != null)
            {
                BattleName.gameObject.SetActive(isVisible);
            }
        }

        public void SetOfflineModeVisible(bool isVisible)
        {
            if (OfflineMode != null)
            {
                OfflineMode.gameObject.SetActive(isVisible);
            }
        }

        /// <summary>
        /// Toggles the today label, the background and the reward widget together, so the reward
        /// area is shown or hidden as one unit.
        /// </summary>
        public void SetActiveStateOnDailyBattleRewardsComponents(bool isVisible)
        {
            if (TodayText != null)
            {
                TodayText.gameObject.SetActive(isVisible);
            }
            if (RewardBackground != null)
            {
                RewardBackground.gameObject.SetActive(isVisible);
            }
            if (Reward != null)
            {
                Reward.gameObject.SetActive(isVisible);
            }
        }
    }
}
