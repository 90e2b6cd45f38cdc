/*
 * Unity component for one deck widget. It exposes setters for images, labels, progress bars, lock,
 * buttons, badge and desaturation, and each setter skips elements left unassigned. The Signal*
 * methods are public entry points that turn UI input into strange signals, which
 * FancyDeckWidgetItem relays outward. Animator is cached in Awake and used by the two animator
 * methods.
 */
using static AnimatorStates;
using BravoNor.Engine.Components;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    /// <summary>
    /// The attribute guarantees an Animator on the same object, which Awake caches.
    /// </summary>
    [RequireComponent(typeof(Animator))]
    public class FancyDeckWidgetView : MonoBehaviour
    {
        [Header("Images")]
        public Image DeckImage;
        public Image BorderImage;
        public Image BackgroundImage;
        /// <summary>
        /// DefaultMaterial is shared by the background, border and deck images when they are not
        /// desaturated. Each image has its own desaturated material.
        /// </summary>
        public Material DefaultMaterial;
        public Material BackgroundDesaturatedMaterial;
        public Material DeckImageDesaturatedMaterial;
        public Material BorderDesaturatedMaterial;
        
        [Header("Labels")]
        public Text DeckNameLabel;
        public TMPro.TextMeshProUGUI InvalidDeckInfoLabel;

        [Header("Selection")]
        public GameObject SelectedIndicator;

        [Header("New Marker")]
        public NewBadgeView NewBadgeView;

        [Header("Recipe Stuff")]
        public HeroesProgressBar RecipeProgressBar;
        /// <summary>
        /// The second bar is drawn to the unlock threshold behind the owned-card bar.
        /// </summary>
        public HeroesProgressBar RecipeProgressBackgroundBar;
        public TMPro.TextMeshProUGUI RecipeProgressCompleteLabel;
        public GameObject LockIcon;
        public TMPro.TextMeshProUGUI LockCounter;

        [Header("Custom Deck Stuff")]
        public GameObject DeleteButton;
        
        [Header("Button Panel")]
        public GameObject ButtonPanel;
        public HeroesButton TopButton;
        public HeroesButton BottomButton;
        
        /// <summary>
        /// These fire from the Signal* methods. FancyDeckWidgetItem subscribes to them while bound.
        /// </summary>
        public Signal OnTappedSignal = new Signal();
        public Signal OnLongPressSignal = new Signal();
        public Signal OnDeleteButtonTappedSignal = new Signal();
        public Signal OnTopButtonTappedSignal = new Signal();
        public Signal OnBottomButtonTappedSignal = new Signal();
        
        /// <summary>
        /// Stays null until Awake runs. The animator methods depend on it.
        /// </summary>
        private Animator Animator;

        public void Awake()
        {
            Animator = GetComponent<Animator>();
        }

        public void SignalTap()
        {
            OnTappedSignal.Dispatch();
        }

        public void SignalLongPress()
        {
            OnLongPressSignal.Dispatch();
        }

        public void SignalDeleteTap()
        {
            OnDeleteButtonTappedSignal.Dispatch();
        }

        public void SignalTopButtonTap()
        {
            OnTopButtonTappedSignal.Dispatch();
        }

        public void SignalBottomButtonTap()
        {
            OnBottomButtonTappedSignal.Dispatch();
        }

        /// <summary>
        /// Each setter in this group leaves the widget unchanged when its target element is
        /// unassigned.
        /// </summary>
        public void SetDeckImage(Sprite sprite)
        {
            if (DeckImage != null)
            {
                DeckImage.sprite = sprite;
            }
        }

        public void SetBorderImage(Sprite sprite)
        {
            if (BorderImage != null)
            {
                BorderImage.sprite = sprite;
            }
        }

        public void SetBackgroundImage(Sprite sprite)
        {
            if (BackgroundImage != null)
            {
                BackgroundImage.sprite = sprite;
            }
        }

        public void SetBorderColor(Color color)
        {
            if (BorderImage != null)
            {
                BorderImage.color = color;
            }
        }

        public void SetDeckName(string deckNameLabel)
        {
            if (DeckNameLabel != null)
            {
                DeckNameLabel.text = deckNameLabel;
            }
        }

        public void SetInvalidDeckInfo(string invalidDeckInfo)
        {
            if (InvalidDeckInfoLabel != null)
            {
                InvalidDeckInfoLabel.text = invalidDeckInfo;
            }
        }
        
        /// <summary>
        /// Both bars are activated and share the same goal. For example, 25 owned cards, a
        /// threshold of 30 and a goal of 40 fill the front bar to 25/40 and the back bar to 30/40.
        /// </summary>
        public void ShowProgressBar(int progress, int unlockThreshold, int goal)
        {
            if (RecipeProgressBar != null)
            {
                RecipeProgressBar.gameObject.SetActive(true);
                RecipeProgressBar.SetProgress(progress, goal);
            }

            if (RecipeProgressBackgroundBar != null)
            {
                RecipeProgressBackgroundBar.gameObject.SetActive(true);
                RecipeProgressBackgroundBar.SetProgress(unlockThreshold, goal);
            }

        }

        public void SetProgressBarColors(Color foregroundColor, Color backgroundColor)
        {
            if (RecipeProgressBar != null)
            {
                RecipeProgressBar.SetProgressColor(foregroundColor);
            }
            
            // Uses Unity's implicit bool conversion on the bar, unlike the explicit null checks
            // elsewhere in this class.
            if (RecipeProgressBackgroundBar)
            {
                RecipeProgressBackgroundBar.SetProgressColor(backgroundColor);
            }
            
        }

        public void HideProgressBar()
        {
            if (RecipeProgressBar != null)
            {
                RecipeProgressBar.gameObject.SetActive(false);
            }

            if (RecipeProgressBackgroundBar != null)
            {
                RecipeProgressBackgroundBar.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the lock icon when locked and hides it otherwise. The counter text is set
        /// separately.
        /// </summary>
        public void ShowLock(bool isLocked)
        {
            if (LockIcon != null)
            {
                LockIcon.SetActive(isLocked);
            }
        }

        public void SetLockCounter(string lockCounter)
        {
            if (LockCounter != null)
            {
                LockCounter.text = lockCounter;
            }
        }

        public void ShowButtonPanel(bool shown)
        {
            if (ButtonPanel != null)
            {
                ButtonPanel.SetActive(shown);
            }
        }

        public void ShowDeleteButton(bool shown)
        {
            if (DeleteButton != null)
            {
                DeleteButton.SetActive(shown);
            }
        }

        public void SetTopButtonConfig(FancyDeckWidgetButtonConfig buttonConfig)
        {
            SetButtonConfig(TopButton, buttonConfig);
        }

        public void SetBottomButtonConfig(FancyDeckWidgetButtonConfig buttonConfig)
        {
            SetButtonConfig(BottomButton, buttonConfig);
        }

        /// <summary>
        /// HiddenState.Id comes from the statically imported AnimatorStates.
        /// </summary>
        public void SetHiddenAnimParameter(bool isHidden)
        {
            Animator.SetBool(HiddenState.Id, isHidden);
        }

        public void SetAnimatorTrigger(string animatorTrigger)
        {
            Animator.SetTrigger(animatorTrigger);
        }

        /// <summary>
        /// Passing false restores DefaultMaterial on all three images.
        /// </summary>
        public void SetIsDesaturated(bool isDesaturated)
        {
            if (BackgroundImage != null)
            {
                BackgroundImage.material = isDesaturated ? BackgroundDesaturatedMaterial : DefaultMaterial;             
            }
            
            if (BorderImage != null)
            {
                BorderImage.material = isDesaturated ? BorderDesaturatedMaterial : DefaultMaterial;             
            }

            if (DeckImage != null)
            {
                DeckImage.material = isDesaturated ? DeckImageDesaturatedMaterial : DefaultMaterial;             
            }
            
        }

        /// <summary>
        /// The button's active state follows Visible. Label, color and interactable are updated
        /// only for a visible button, so a hidden button keeps its last settings.
        /// </summary>
        private void SetButtonConfig(HeroesButton button, FancyDeckWidgetButtonConfig buttonConfig)
        {
            if (button != null)
            {
                button.gameObject.SetActive(buttonConfig.Visible);
                if (buttonConfig.Visible)
                {
                    button.SetLabel(buttonConfig.Label);
                    button.SetColor(buttonConfig.Color);
                    button.interactable = buttonConfig.Enabled;
                }
            }
        }
        
        public void SetShowSelectionIndicator(bool showIt)
        {
            if (SelectedIndicator != null)
            {
                SelectedIndicator.SetActive(showIt);
            }
        }
        
        public void HideNewBadging()
        {
            if (NewBadgeView != null)
            {
                NewBadgeView.Hide();
            }
        }

        /// <summary>
        /// Shows a badge with no count and no rarity-specific art.
        /// </summary>
        public void ShowGenericNewBadging()
        {
            if (NewBadgeView != null)
            {
                NewBadgeView.ShowCount = false;
                NewBadgeView.ShowRaritySpecificBadge = false;
                NewBadgeView.Show();
            }
        }

        /// <summary>
        /// The rarity-specific art and the count are both turned on before the badge is shown with
        /// those values.
        /// </summary>
        public void ShowRarityAndCountNewBadging(RarityValue rarity, int count)
        {
            if (NewBadgeView != null)
            {
                NewBadgeView.ShowRaritySpecificBadge = true;
                NewBadgeView.ShowCount = true;
                NewBadgeView.Show(count, rarity);
            }
        }

        /// <summary>
        /// Hides only the progress bar's own label, which the adapter does when the recipe is
        /// complete.
        /// </summary>
        public void SetProgressBarTextVisibility(bool isVisible)
        {
            if (RecipeProgressBar != null && RecipeProgressBar.ProgressLabel != null)
            {
                RecipeProgressBar.ProgressLabel.gameObject.SetActive(isVisible);
            }
        }

        public void SetCompleteLabelVisibility(bool isVisible)
        {
            if (RecipeProgressCompleteLabel != null)
            {
                RecipeProgressCompleteLabel.gameObject.SetActive(isVisible);
            }
        }
    }
}
