/*
 * Unity view for one daily battle reward tile: a row of completion markers, a reward icon, an
 * optional card view, and title and amount text. Markers are pooled in CompletedIcons and reused
 * by position across SetupMarkers calls. The animators of the reward icon and of the last
 * completed marker are gathered in ScalePropertyAnimators. Each gets a fallback controller when it
 * has none, and AnimateCompleted plays them together. Sprites, colors, formats and the animation
 * state come from the RewardsWidgetData asset.
 */
using JetBrains.Annotations;
using BravoNor.UI;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace BravoNor.DailyBattle
{
    [SelectionBase]
    public class RewardsComponent : MonoBehaviour
    {
        [SerializeField] 
        public RectTransform CompleteMarkerContainer;
        
        /// <summary>
        /// Pool of marker instances, created lazily and indexed by position relative to the start
        /// index; the shown code never removes entries.
        /// </summary>
        private List<HeroesImage> CompletedIcons;

        [Header("Reward")]
        [SerializeField] 
        public HeroesImage RewardIcon;

        [SerializeField]
        [Header("Card View")]
        public RectTransform CardViewHolder;

        [SerializeField] 
        public HeroesButton CollectButton;

        [SerializeField]
        [Header("Title")]
        public TextMeshProUGUI Title;

        [SerializeField]
        [Header("Amount")]
        public TextMeshProUGUI Amount;

        [SerializeField]
        [Header("Completed")]
        public HeroesImage CompletedIconTemplate;

        [SerializeField]
        public RewardsWidgetData WidgetData;

        /// <summary>
        /// Animators played by AnimateCompleted; they are added through AppendScaleAnimators, which
        /// skips duplicates.
        /// </summary>
        public IList<Animator> ScalePropertyAnimators;
        /// <summary>
        /// Assigned by RewardComponentAdapter once it instantiates the card prefab, then reused on
        /// later applies.
        /// </summary>
        internal CollectionCardFrameView CardView { get; set; }

        private void Awake()
        {
            // The template exists only to be cloned, so it is hidden; clones are reactivated in
            // SetupCompletedImage.
            if (CompletedIconTemplate != null)
            {
                CompletedIconTemplate.gameObject.SetActive(false);
            }
        }

        public void SetupMarkers(int index, int completedCount, int count)
        {
            // A count of zero hides the whole marker container instead of building markers.
            if (count == 0)
            {
                if (CompleteMarkerContainer != null)
                {
                    CompleteMarkerContainer.gameObject.SetActive(false);
                }

                return;
            }

            // Builds one marker for each day from index up to count - 1, at pool position i -
            // index. Example: index 2, completedCount 4, count 5 gives days 2, 3 and 4 at
            // positions 0, 1 and 2. Days 2 and 3 are complete and day 4 is not. Day 3 satisfies i
            // + 1 == 4, so as the last completed day its animator is collected.
            for (var i = index; i < count; i++)
            {
                // A day counts as complete when its index is below completedCount, so a
                // completedCount of zero marks every day incomplete.
                var isComplete = completedCount > 0 && i <= completedCount - 1;
                var completedView = CreateCompletionIcon(i - index, isComplete);

                if (completedView != null && i + 1 == completedCount)
                {
                    AppendScaleAnimators(completedView.GetComponent<Animator>());
                }
            }
        }
        
        private HeroesImage CreateCompletionIcon(int index, bool isCompleted)
        {
            // Without a template no marker is created and null is returned.
            if (CompletedIconTemplate == null)
            {
                return null;
            }

            var heroesImage = GetCompletedImageAt(index);
            SetupCompletedImage(heroesImage, isCompleted);
            return heroesImage;
        }

        private HeroesImage GetCompletedImageAt(int index)
        {
            CompletedIcons = CompletedIcons ?? new List<HeroesImage>();
            HeroesImage image;
            // An index past the end of the pool clones the template and appends it. SetupMarkers
            // asks for positions in ascending order from 0, so each append lands at the requested
            // index.
            if (index >= CompletedIcons.Count)
            {
                image = Instantiate(CompletedIconTemplate);
                CompletedIcons.Add(image);
            }
            else
            {
                image = CompletedIcons[index];
            }

            return image;
        }

        private void SetupCompletedImage(UnityEngine.UI.Image heroesImage, bool isCompleted)
        {
            if (heroesImage == null)
            {
                return;
            }

            heroesImage.gameObject.SetActive(true);
            // The clone is reparented under the marker container on each call, without keeping its
            // world position.
            heroesImage.transform.SetParent(CompleteMarkerContainer, false);
                
            // Completed markers only swap the sprite; only the not-completed branch also sets a
            // tint.
            if (isCompleted)
            {
                heroesImage.sprite = WidgetData.CompletedIcon;
                return;
            }

            heroesImage.sprite = WidgetData.NotCompletedIcon;
            heroesImage.color = WidgetData.NotCompletedIconColor;
        }

        public void SetRewardIcon([CanBeNull] Sprite icon)
        {
            if (RewardIcon == null)
            {
                return;
            }
                
            // The icon's animator is collected even when a null sprite then hides the icon.
            AppendScaleAnimators(RewardIcon.GetComponent<Animator>());

            if (icon == null)
            {
                RewardIcon.gameObject.SetActive(false);

                return;
            }
            
            RewardIcon.gameObject.SetActive(true);
            RewardIcon.sprite = icon;
        }

        public void SetAmount(int amount)
        {
            // A zero amount passes an empty string instead of a formatted one; otherwise, for
            // example, AmountFormat "x{0}" with 50 gives "x50".
            UIUtilities.SetTextDisableIfEmpty(Amount, amount == 0 ? string.Empty : string.Format(WidgetData.AmountFormat, amount));
        }

        public void SetTitle(string title)
        {
            UIUtilities.SetTextDisableIfEmpty(Title, title);
        }
        
        public void SetCardViewVisible(bool isVisible)
        {
            if (CardViewHolder == null)
            {
                return;
            }
            
            CardViewHolder.gameObject.SetActive(isVisible);
        }

        private void AppendScaleAnimators(Animator anim)
        {
            if (anim == null)
            {
                return;
            }
            
            ScalePropertyAnimators = ScalePropertyAnimators ?? new List<Animator>();

            if (ScalePropertyAnimators.Contains(anim)) return;
            
            // An animator with no controller gets the widget data's TodaysRewardAnimator, so
            // AnimateCompleted has a state to play.
            if (anim.runtimeAnimatorController == null)
            {
                anim.runtimeAnimatorController = WidgetData.TodaysRewardAnimator;
            }

            ScalePropertyAnimators.Add(anim);
        }

        public void AnimateCompleted()
        {
            if (ScalePropertyAnimators == null) return;
            
            foreach (var a in ScalePropertyAnimators)
            {
                // Plays by the integer hash that RewardsWidgetData computes in its Awake.
                a.Play(WidgetData.CompletedAnimKeyHash);
            }
        }
    }
}
