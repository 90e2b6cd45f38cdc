/*
 * Unity view for the deck selector screen. It spawns the scrollable selector under AttachPoint and
 * turns close and delete taps into outgoing signals. It also has setters for the delete button,
 * background fade, deck counter and delete-mode panels, and most of them do nothing when their
 * object is unassigned. Delete mode has no separate flag: IsDeleteModeEnabled reads it back from
 * whether ShowWhenDeleteModeEnabled is active, so that object is the state shared with
 * SetDeleteMode.
 */
using BravoNor.Common;
using BravoNor.Engine;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI.FancyDeckSelector
{
    public class FancyDeckSelectorScreenView : ScreenView<FancyDeckSelectorScreenContext>
    {
        [Header("Plumbing")]
        public FancyDeckSelectorView DeckSelectorPrefab;
        public DeckHeaderHeroSelectionPanelView HeroQuickJumpBar;

        public RectTransform AttachPoint;
        public GameObject DeleteButton;
        public GameObject BackgroundFade;

        public GameObject ShowWhenDeleteModeDisabled;
        public GameObject ShowWhenDeleteModeEnabled;

        public TextMeshProUGUI DeckCounterLabel;
        public Color DeckCounterUnderLimitColor;
        public Color DeckCounterOverLimitColor;
        public int ShowDeckCounterWhenThisCloseToLimit;

        [Header("Assets")]
        public FancyDeckSelectorAssets SelectorAssets;
        public FancyDeckWidgetAssets DeckWidgetAssets;
        public Color DeleteDisableColor = Color.gray;

        [Header("Config")]
        public float BottomSpacerAmount = 200;
        public float VerticalOffsetForQuickJump = -75;
        public string TooManyDecksLocKey = "DECK_SELECT_TOO_MANY_CUSTOM_DECKS";

        // Outgoing Signals
        public Signal OnCloseButtonTappedSignal = new Signal();
        public Signal OnDeleteButtonTappedSignal = new Signal();

        /// <summary>
        /// Each call creates a new selector instance, so callers keep the returned view and fill it
        /// themselves.
        /// </summary>
        public FancyDeckSelectorView InstantiateAndAttachSelector()
        {
            FancyDeckSelectorView selectorView = Instantiate(DeckSelectorPrefab);
            // Passing false for worldPositionStays keeps the prefab's local layout values, so the
            // selector is placed relative to AttachPoint instead of keeping its world position.
            selectorView.transform.SetParent(AttachPoint, false);
            return selectorView;
        }

        public void SignalCloseTapped()
        {
            OnCloseButtonTappedSignal.Dispatch();
        }

        public void SignalDeleteTapped()
        {
            OnDeleteButtonTappedSignal.Dispatch();
        }

        public void SetDeleteButtonVisibility(bool isVisible)
        {
            if (DeleteButton != null)
            {
                DeleteButton.SetActive(isVisible);
            }
        }

        public void SetDeleteButtonInteractable(bool isInteractable)
        {
            // A delete button without a HeroesButton component is left unchanged. Otherwise its
            // interactable state and tint change together: white when enabled and
            // DeleteDisableColor when disabled.
            HeroesButton button = DeleteButton.GetComponent<HeroesButton>();
            if (button == null)
            {
                return;
            }
            button.interactable = isInteractable;
            button.SetColor(isInteractable ? Color.white : DeleteDisableColor);
        }

        public void SetBackgroundFadeVisibility(bool showBackgroundFade)
        {
            if (BackgroundFade != null)
            {
                BackgroundFade.SetActive(showBackgroundFade);
            }
        }

        public void SetDeckCounterLabel(string newLabel)
        {
            if (DeckCounterLabel != null)
            {
                DeckCounterLabel.text = newLabel;
            }
        }

        public void SetDeckCounterVisibility(bool isVisible)
        {
            if (DeckCounterLabel != null)
            {
                DeckCounterLabel.gameObject.SetActive(isVisible);
            }
        }

        public void SetDeckCounterColor(Color newColor)
        {
			// Only the label's colour changes; the text and visibility are set separately.
			if (DeckCounterLabel != null)
            {
                DeckCounterLabel.color = newColor;
            }
        }

        /// <summary>
        /// The two panel sets are switched opposite to each other, so exactly one of them shows
        /// when both are assigned.
        /// </summary>
        public void SetDeleteMode(bool isEnabled)
        {
            if (ShowWhenDeleteModeEnabled != null)
            {
                ShowWhenDeleteModeEnabled.SetActive(isEnabled);
            }
            if (ShowWhenDeleteModeDisabled != null)
            {
                ShowWhenDeleteModeDisabled.SetActive(!isEnabled);
            }
        }

        public bool IsDeleteModeEnabled()
        {
            // Returns false when the enabled-mode object is unassigned, even after
            // SetDeleteMode(true), because that object is the only record of the mode.
            return ShowWhenDeleteModeEnabled != null && ShowWhenDeleteModeEnabled.activeSelf;
        }
    }
}
