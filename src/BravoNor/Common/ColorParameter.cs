/*
 * Serializable holder of one value of type T per card colour; ColorSpriteParameter fixes T to
 * Sprite so that a sprite can be assigned to each colour. GetForCardColor returns the field that
 * matches a single colour. None or a combined value throws ArgumentOutOfRangeException, so
 * combined colours have to be split first, for example with CardColorUtils.GetColors.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using System;
using UnityEngine;

namespace BravoNor.Common
{
    [Serializable]
    public class ColorParameter<T>
    {
        public T Brainy;
        public T Guardian;
        public T Hearty;
        public T Hungry;
        public T Kabloom;
        public T Madcap;
        public T MegaGro;
        public T Smarty;
        public T Sneaky;
        public T Solar;

        public T GetForCardColor(BravoNor.Engine.Components.CardColor color)
        {
            // The mapping is made by name in this switch, not by field order, so the order of the
            // fields does not matter; a new colour needs both a field and a case.
            switch (color)
            {
                case BravoNor.Engine.Components.CardColor.Kabloom:
                    return Kabloom;
                case BravoNor.Engine.Components.CardColor.MegaGro:
                    return MegaGro;
                case BravoNor.Engine.Components.CardColor.Guardian:
                    return Guardian;
                case BravoNor.Engine.Components.CardColor.Smarty:
                    return Smarty;
                case BravoNor.Engine.Components.CardColor.Solar:
                    return Solar;
                case BravoNor.Engine.Components.CardColor.Brainy:
                    return Brainy;
                case BravoNor.Engine.Components.CardColor.Hearty:
                    return Hearty;
                case BravoNor.Engine.Components.CardColor.Sneaky:
                    return Sneaky;
                case BravoNor.Engine.Components.CardColor.Hungry:
                    return Hungry;
                case BravoNor.Engine.Components.CardColor.Madcap:
                    return Madcap;
                default:
                    throw new ArgumentOutOfRangeException("color", color, null);
            }
        }
    }

    [Serializable]
    public class ColorSpriteParameter : ColorParameter<Sprite>
    {
    }
}
