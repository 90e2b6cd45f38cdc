/*
 * Shows a "new content" badge whose image and label follow inspector settings. Each Show overload
 * stores the count or rarity it is given, then activates the object. Stored values persist between
 * calls, so Show(3) after Show(RarityValue.R2) still uses R2. The badge uses the rarity-specific
 * sprite only when ShowRaritySpecificBadge is set. The label shows the count only when ShowCount
 * is set; otherwise it gets the NEW_CONTENT key.
 */
using System;
using BravoNor.Engine.Components;
using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class NewBadgeRaritySprites : ScriptableObject
    {
        public Sprite GenericSprite;
        public Sprite SilverSprite;
        public Sprite R1Sprite;
        public Sprite R2Sprite;
        public Sprite R3Sprite;
        public Sprite R4Sprite;
        public Sprite EventSprite;

        /// <summary>
        /// Any rarity not listed throws, so a new RarityValue needs a case here before it reaches a
        /// rarity-specific badge. R0 maps to SilverSprite, not to an R sprite.
        /// </summary>
        public Sprite GetSpriteForRarity(RarityValue rarity)
        {
            switch (rarity)
            {
                case RarityValue.R0:
                    return SilverSprite;
                case RarityValue.Event:
                    return EventSprite;
                case RarityValue.R1:
                    return R1Sprite;
                case RarityValue.R2:
                    return R2Sprite;
                case RarityValue.R3:
                    return R3Sprite;
                case RarityValue.R4:
                    return R4Sprite;
                default:
                    throw new ArgumentOutOfRangeException("rarity", rarity, null);
            }
        }
    }
    
    public class NewBadgeView : MonoBehaviour
    {
        public const string NEW_MARKER_DEFAULT_KEY = "NEW_CONTENT";
        
        public NewBadgeRaritySprites NewBadgeSprites;
        public string CounterFormatString;
        public bool ShowRaritySpecificBadge;
        public bool ShowCount;

        public Image NewBadgeImage;
        public LocalizedTextSetter NewBadgeNewLabel;

        /// <summary>
        /// These stay at zero and the enum's default value until a Show overload sets them.
        /// </summary>
        private int SetCount;
        private RarityValue SetRarity;

        public void Hide()
        {
            // Only deactivates the badge; the stored count and rarity are kept for the next Show.
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
            SetVisibilityFromSettings();
        }

        /// <summary>
        /// Passing a count changes nothing visible on the label unless ShowCount is true.
        /// </summary>
        public void Show(int count)
        {
            SetCount = count;
            Show();
        }

        public void Show(RarityValue rarity)
        {
            SetRarity = rarity;
            Show();
        }

        public void Show(int count, RarityValue rarity)
        {
            SetRarity = rarity;
            SetCount = count;
            Show();
        }

        private void SetVisibilityFromSettings()
        {
            SetRaritySprite();
            SetLabelVisibility(ShowCount);
        }

        private void SetRaritySprite()
        {
            // If either reference is missing, the current sprite is left unchanged rather than
            // throwing.
            if (NewBadgeImage == null || NewBadgeSprites == null)
            {
                return;
            }

            // With ShowRaritySpecificBadge set, a rarity without a case makes GetSpriteForRarity
            // throw out of Show, after the object has already been activated.
            NewBadgeImage.sprite = ShowRaritySpecificBadge
                ? NewBadgeSprites.GetSpriteForRarity(SetRarity)
                : NewBadgeSprites.GenericSprite;
        }

        private void SetLabelVisibility(bool showCount)
        {
            if (NewBadgeNewLabel == null)
            {
                return;
            }
            
            if (!showCount)
            {
                NewBadgeNewLabel.SetKey(NEW_MARKER_DEFAULT_KEY);
            }
            else
            {
                // An empty format shows the bare number, so 3 gives "3"; a format such as "+{0}"
                // with 3 gives "+3".
                NewBadgeNewLabel.SetText(string.IsNullOrEmpty(CounterFormatString)
                                             ? SetCount.ToString()
                                             : string.Format(CounterFormatString, SetCount)
                                        );
            }
        }
    }
}
