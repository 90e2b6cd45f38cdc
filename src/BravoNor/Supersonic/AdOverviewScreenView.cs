/*
 * Provides the rewarded-ad screen's UI: a preview panel with the possible gem range, a reward
 * panel with the obtained amount, and a close button. Button presses are forwarded as signals for
 * the mediator. The mediator calls back to switch panels, set button states and pick labels from
 * the localization strings set on the component.
 */
using BravoNor.GameOver;
using BravoNor.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Supersonic
{
    public class AdOverviewScreenView : View
    {
        /// <summary>
        /// The screen name under which the screen is loaded and popped.
        /// </summary>
        public const string SCREEN_NAME = "AdOverview";

        public AdRewardPreviewScreenView RewardPreviewScreen;
        public AdRewardScreenView RewardScreen;

        public GameObject CloseButton;

        public string WatchAdButtonLocString;
        public string NoAdsAvailableLocString;
        public string TryAgainLocString;
        public string WatchAdRewardTitleLocString;
        public string InternetConnectionRequiredLocString;

        /// <summary>
        /// Reads activeSelf, so the value reflects only this button's own flag, not whether its
        /// parents are active.
        /// </summary>
        public bool IsCloseButtonVisible => CloseButton.activeSelf;

        public readonly Signal CloseButtonPressedSignal = new Signal();
        public readonly Signal WatchAdButtonPressedSignal = new Signal();
        public readonly Signal AdOverviewScreenViewOpenedSignal = new Signal();
        public readonly Signal BackButtonPressedSignal = new Signal();

        public void OnWatchAdButtonPressed()
        {
            WatchAdButtonPressedSignal.Dispatch();
        }

        public void OnCloseButtonPressed()
        {
            CloseButtonPressedSignal.Dispatch();
        }

        public void OnBackButtonPressed()
        {
            BackButtonPressedSignal.Dispatch();
        }

        /// <summary>
        /// Shows the preview panel and hides the reward panel, fills the range label, announces the
        /// opening, then sets the preview's watch button.
        /// </summary>
        public void ShowInitialOverviewScreen(bool isVideoAvailable, int minimumPossibleGemAwardAmount, int maximumPossibleGemAwardAmount)
        {
            RewardPreviewScreen.SetVisible(true);
            RewardScreen.SetVisible(false);
            RewardPreviewScreen.ShowRewardPreviewLabel(minimumPossibleGemAwardAmount, maximumPossibleGemAwardAmount);
            AdOverviewScreenViewOpenedSignal.Dispatch();
            SetWatchAdButtonEnabled(RewardPreviewScreen.WatchAdButton, isVideoAvailable);
        }

        /// <summary>
        /// Hides both panels while an ad plays.
        /// </summary>
        public void HideScreens()
        {
            RewardPreviewScreen.SetVisible(false);
            RewardScreen.SetVisible(false);
        }

        /// <summary>
        /// Swaps the preview panel for the reward panel and writes the amount.
        /// </summary>
        public void ShowObtainedReward(Rewards rewards)
        {
            RewardPreviewScreen.SetVisible(false);
            RewardScreen.SetVisible(true);
            RewardScreen.ShowRewardAmount(rewards);
        }

        public void ShowEnabledWatchAnotherAdButton()
        {
            SetWatchAdButtonEnabled(RewardScreen.WatchAdButton, true);
        }

        public void ShowDisabledWatchAnotherAdButton()
        {
            SetWatchAdButtonEnabled(RewardScreen.WatchAdButton, false);
        }

        public void SetCloseButtonVisible(bool isVisible)
        {
            CloseButton.SetActive(isVisible);
        }

        /// <summary>
        /// Sets interactivity and label together: the watch text when enabled, the no-ads text when
        /// disabled.
        /// </summary>
        private void SetWatchAdButtonEnabled(HeroesButton button, bool isEnabled)
        {
            button.interactable = isEnabled;
            string locString = isEnabled ? WatchAdButtonLocString : NoAdsAvailableLocString;
            button.SetLabel(locString);
        }
    }

    public class AdRewardPreviewScreenView : MonoBehaviour
    {
        public TextMeshProUGUI RewardPreviewLabel;

        public HeroesButton WatchAdButton;

        public void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }

        /// <summary>
        /// Shows a single number when both bounds match, for example "10", otherwise a range such
        /// as "5-20".
        /// </summary>
        public void ShowRewardPreviewLabel(int minimumPossibleGemAwardAmount, int maximumPossibleGemAwardAmount)
        {
            RewardPreviewLabel.gameObject.SetActive(true);

            if (minimumPossibleGemAwardAmount == maximumPossibleGemAwardAmount)
            {
                RewardPreviewLabel.text = minimumPossibleGemAwardAmount.ToString();
            }
            else
            {
                RewardPreviewLabel.text = minimumPossibleGemAwardAmount + "-" + maximumPossibleGemAwardAmount;
            }
        }
    }

    public class AdRewardScreenView : MonoBehaviour
    {
        public TextMeshProUGUI RewardAmountLabel;

        public HeroesButton WatchAdButton;

        public void SetVisible(bool isVisible)
        {
            gameObject.SetActive(isVisible);
        }

        /// <summary>
        /// Writes only the gem amount. Sparks are not displayed, and a missing label is skipped.
        /// </summary>
        public void ShowRewardAmount(Rewards rewards)
        {
            if (RewardAmountLabel != null)
            {
                RewardAmountLabel.text = rewards.Gems.ToString();
            }
        }
    }
}
