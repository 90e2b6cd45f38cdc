/*
 * Unity view that shows a currency count with its sprite and dims both when faded.
 */
using BravoNor.Inventory;
using BravoNor.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class FancyHeroShardWidgetView : MonoBehaviour
    {
        public TextMeshProUGUI AmountLabel;
        public HeroesImage ShardSprite;
        public CurrencySprites CurrencySprites;

        public string QuantityFormat;
        public Color RegularTextColor;
        public Color FadedTextColor;
        public Color RegularIconColor;
        public Color FadedIconColor;

        public Signal OnTappedSignal = new Signal();
        public Signal OnLongPressSignal = new Signal();
        public Signal OnDeleteButtonTappedSignal = new Signal();
        public Signal OnTopButtonTappedSignal = new Signal();
        public Signal OnBottomButtonTappedSignal = new Signal();
        
        /// <summary>
        /// Shrinks to zero scale and tweens back to full scale over 0.3 seconds, but only when an
        /// inactive object becomes visible. Calls while already active, or calls that hide the
        /// object, skip the tween.
        /// </summary>
        public void SetVisible(bool isVisible)
        {
            // Animate button showing:
            if (!gameObject.activeSelf && isVisible)
            {
                gameObject.transform.localScale = Vector3.zero;
                TweenFactory.GetInstance().Scale(gameObject, Vector3.one, 0.3f);
            }
            gameObject.SetActive(isVisible);
        }

        /// <summary>
        /// QuantityFormat is a composite format string that receives the count as its first
        /// argument.
        /// </summary>
        public void SetText(int count)
        {
            AmountLabel.text = string.Format(QuantityFormat, count);
        }

        public void SetSpriteForCurrency(Currency currency)
        {
            ShardSprite.sprite = CurrencySprites.GetSpriteForCurrency(currency);
        }

        /// <summary>
        /// Text and icon use separate faded and regular colors.
        /// </summary>
        public void SetFaded(bool isFaded)
        {
            AmountLabel.color = isFaded ? FadedTextColor : RegularTextColor;
            ShardSprite.color = isFaded ? FadedIconColor : RegularIconColor;
        }
    }
}
