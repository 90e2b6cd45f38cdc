/*
 * Shows a single stat: Hide and ShowAndSetText toggle Holder, and SetIconSprite creates a
 * SpriteSetter for Icon on first use and reuses it for every later sprite.
 */
using UnityEngine;
using BravoNor.Game;

namespace BravoNor.CardInspection
{
    public class CardInspectionStatView : strange.extensions.mediation.impl.View
    {
        public GameObject Holder;
        public GameObject Icon;
        public TMPro.TextMeshPro Text;
        private SpriteSetter IconSetter;

        public void Hide()
        {
            Holder.SetActive(false);
        }

        public void ShowAndSetText(string text)
        {
            Holder.SetActive(true);
            Text.text = text;
        }

        public void SetIconSprite(Sprite sprite)
        {
            IconSetter = IconSetter ?? SpriteSetterFactory.CreateSpriteSetter(Icon);
            IconSetter.sprite = sprite;
        }
    }
}
