/*
 * Maps one rarity value to a fancy deck widget style entry.
 */
using BravoNor.Engine.Components;

namespace BravoNor.UI
{
    [System.Serializable]
    public struct DeckWidgetRarityToStyle
    {
        public RarityValue Rarity;
        public FancyDeckWidgetData Style;
    }
}
