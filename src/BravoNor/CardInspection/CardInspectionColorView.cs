/*
 * Displays a card's color in the inspection UI. The color is a flags value that can combine
 * several colors, and the abstract base declares the one method, SetCardColor. One subclass tints
 * an Image with the color of the first entry from CardColorUtils.GetColors. The other picks one of
 * ten inspector-assigned sprites by a fixed priority order and applies it to an Image, a
 * SpriteRenderer or both, hiding a holder when no sprite is found.
 */
using BravoNor.Common;
using BravoNor.Constants;
using BravoNor.Engine.Components;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.CardInspection
{
    public class CardInspectionColorColorizeImageView : CardInspectionColorView
    {
        public Image ImageToColorize;

        private bool HasColor(CardColor combinedColor, CardColor testColor)
        {
            return (combinedColor & testColor) != CardColor.None;
        }

        public override void SetCardColor(CardColor cardColor)
        {
            System.Collections.Generic.List<CardColor> colorCombination = CardColorUtils.GetColors(cardColor);
            // When GetColors returns no entries, the image keeps its current color. When it
            // returns several, only the first one is used.
            if (colorCombination.Count > 0)
            {
                CardColor singleColor = colorCombination[0];
                Color color = Colors.GetColorForCardColor(singleColor);
                ImageToColorize.color = color;
            }
        }
    }

    
    public class CardInspectionColorSpriteView : CardInspectionColorView
    {
        public Image ColorHolderImage;
        public SpriteRenderer ColorHolderSprite;
        
        public Sprite BrainySprite;
        public Sprite GuardianSprite;
        public Sprite HeartySprite;
        public Sprite HungrySprite;
        public Sprite KabloomSprite;
        public Sprite MadcapSprite;
        public Sprite MegaGroSprite;
        public Sprite SmartySprite;
        public Sprite SneakySprite;
        public Sprite SolarSprite;

        private bool HasColor(CardColor combinedColor, CardColor testColor)
        {
            return (combinedColor & testColor) != CardColor.None;
        }

        /// <summary>
        /// Both holders are optional, and each is updated only if it is assigned.
        /// </summary>
        public override void SetCardColor(CardColor cardColor)
        {
            Sprite spriteForColor = FindSpriteForColor(cardColor);

            SetImage(spriteForColor);
            SetSprite(spriteForColor);
        }

        private void SetImage(Sprite sprite)
        {
            if (ColorHolderImage != null)
            {
                // A null sprite, which comes from no matching color or an unassigned sprite field,
                // hides the holder's object instead of showing a blank.
                if (sprite == null)
                {
                    ColorHolderImage.gameObject.SetActive(false);
                }
                else
                {
                    ColorHolderImage.gameObject.SetActive(true);
                    ColorHolderImage.sprite = sprite;
                }
            }
        }

        private void SetSprite(Sprite sprite)
        {
            if (ColorHolderSprite != null)
            {
                if (sprite == null)
                {
                    ColorHolderSprite.gameObject.SetActive(false);
                }
                else
                {
                    ColorHolderSprite.gameObject.SetActive(true);
                    ColorHolderSprite.sprite = sprite;
                }
            }
        }

        private Sprite FindSpriteForColor(CardColor cardColor)
        {
            // Checks run in this fixed order, and the first set bit wins. Example: a value with
            // both Guardian and Smarty set returns GuardianSprite.
            if (HasColor(cardColor, CardColor.Brainy)) { return BrainySprite; }
            if (HasColor(cardColor, CardColor.Guardian)) { return GuardianSprite; }
            if (HasColor(cardColor, CardColor.Hearty)) { return HeartySprite; }
            if (HasColor(cardColor, CardColor.Hungry)) { return HungrySprite; }
            if (HasColor(cardColor, CardColor.Kabloom)) { return KabloomSprite; }
            if (HasColor(cardColor, CardColor.Madcap)) { return MadcapSprite; }
            if (HasColor(cardColor, CardColor.MegaGro)) { return MegaGroSprite; }
            if (HasColor(cardColor, CardColor.Smarty)) { return SmartySprite; }
            if (HasColor(cardColor, CardColor.Sneaky)) { return SneakySprite; }
            if (HasColor(cardColor, CardColor.Solar)) { return SolarSprite; }

            // Reached when none of the listed bits are set, which hides both holders.
            return null;
        }
    }

    public abstract class CardInspectionColorView : MonoBehaviour
    {
        /// <summary>
        /// Implementations receive the combined flags value and choose how to display it.
        /// </summary>
        public abstract void SetCardColor(CardColor cardColor);
    }
}
