using BravoNor.Engine;
using BravoNor.Engine.Components;
using System;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Holds one value per faction name and picks the value that matches a card colour.
    /// </summary>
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

        /// <summary>
        /// The mapping matches GetFactionForColor's grouping of colours. Combined flags throw.
        /// </summary>
        public T GetForCardColor(BravoNor.Engine.Components.CardColor color)
        {
            switch (color)
            {
                case BravoNor.Engine.Components.CardColor.Red:
                    return Kabloom;
                case BravoNor.Engine.Components.CardColor.Green:
                    return MegaGro;
                case BravoNor.Engine.Components.CardColor.Silver:
                    return Guardian;
                case BravoNor.Engine.Components.CardColor.Gold:
                    return Smarty;
                case BravoNor.Engine.Components.CardColor.Yellow:
                    return Solar;
                case BravoNor.Engine.Components.CardColor.Navy:
                    return Brainy;
                case BravoNor.Engine.Components.CardColor.Coffee:
                    return Hearty;
                case BravoNor.Engine.Components.CardColor.Crimson:
                    return Sneaky;
                case BravoNor.Engine.Components.CardColor.Mint:
                    return Hungry;
                case BravoNor.Engine.Components.CardColor.Plum:
                    return Madcap;
                default:
                    throw new ArgumentOutOfRangeException("color", color, null);
            }
        }
    }

    /// <summary>
    /// A non-generic subclass, so that Unity can serialize it in the inspector.
    /// </summary>
    [Serializable]
    public class ColorSpriteParameter : ColorParameter<Sprite>
    {
    }
}
