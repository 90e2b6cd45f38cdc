/*
 * Holds serialized references to a sell button and two localized labels, with no logic of its own.
 */
using BravoNor.Common;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.UI
{
    public class CollectionScreenSellAllExcessCardsWidgetView : MonoBehaviour
    {
        public HeroesButton SellButton;
        public LocalizedTextSetter SellButtonLabel;
        public LocalizedTextSetter SparkAmountLabel;
    }
}
