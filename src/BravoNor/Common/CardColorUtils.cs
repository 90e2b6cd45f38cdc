/*
 * Extension and helper methods for the CardColor flags enum. GetColors and GetAllColors enumerate
 * the defined members and filter them by bit tests, and IsMulticolor decides whether a value has
 * more than one bit set. The switch-based methods map each of the ten single colours to a sort
 * order, a faction or a display colour. Those switches know only single colours, so None or a
 * combined value throws ArgumentOutOfRangeException; callers must split a combined value with
 * GetColors first.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using UnityEngine;
using Color = UnityEngine.Color;

namespace BravoNor.Common
{
    public static class CardColorUtils
    {
        /// <summary>
        /// Returns every enum value whose bits are all set in the input, but not None (x &amp; 0 == 0
        /// would match it for every input), which the callers would take for one more colour.
        /// </summary>
        public static List<BravoNor.Engine.Components.CardColor> GetColors(this BravoNor.Engine.Components.CardColor input)
        {
            List<BravoNor.Engine.Components.CardColor> retVal = new List<BravoNor.Engine.Components.CardColor>();
            // Enum.GetValues lists every defined member, including any combined members, sorted by
            // underlying value. A combined member whose bits are all present in input is therefore
            // returned along with its single colours.
            foreach (BravoNor.Engine.Components.CardColor x in Enum.GetValues(input.GetType()))
            {
                if (x != 0 && HasFlag(input, x))
                {
                    retVal.Add(x);
                }
            }
            return retVal;
        }

        public static BravoNor.Engine.Components.CardColor[] GetAllColors()
        {
            // Keeps only members with exactly one bit set, which gives the single colours in
            // ascending value order.
            return Array.FindAll((BravoNor.Engine.Components.CardColor[])Enum.GetValues(typeof(BravoNor.Engine.Components.CardColor)), color => color != 0 && !color.IsMulticolor());
        }
        public static bool HasFlag(BravoNor.Engine.Components.CardColor flags, BravoNor.Engine.Components.CardColor flag)
        {
            // A static two-argument test rather than Enum.HasFlag; it is true when every bit of
            // flag is also set in flags.
            return (flags & flag) == flag;
        }

        public static bool IsMulticolor(this BravoNor.Engine.Components.CardColor color)
        {
            // x & (x - 1) clears the lowest set bit, so the result is non-zero only when a second
            // bit remains. For example, 6 (binary 110) & 5 (101) = 4, which is multicolour, while
            // 4 (100) & 3 (011) = 0, which is a single colour. Zero is checked first and counts as
            // not multicolour.
            return (int)color != 0 && ((int)color & ((int)color - 1)) != 0;
        }

        public static string GetLocString(BravoNor.Engine.Components.CardColor color)
        {
            // The key is built from the enum name, for example "Color_Kabloom", so renaming a member
            // changes its key.
            return "Color_" + color;
        }

        public static int GetSortingOrder(BravoNor.Engine.Components.CardColor color)
        {
            // Each slot from 0 to 4 holds one plant colour and one zombie colour, so sorting by
            // this value alone leaves the order within each pair to the sort being used.
            switch (color)
            {
                case BravoNor.Engine.Components.CardColor.Guardian:
                case BravoNor.Engine.Components.CardColor.Hungry:
                    return 0;
                case BravoNor.Engine.Components.CardColor.Kabloom:
                case BravoNor.Engine.Components.CardColor.Brainy:
                    return 1;
                case BravoNor.Engine.Components.CardColor.MegaGro:
                case BravoNor.Engine.Components.CardColor.Madcap:
                    return 2;
                case BravoNor.Engine.Components.CardColor.Smarty:
                case BravoNor.Engine.Components.CardColor.Hearty:
                    return 3;
                case BravoNor.Engine.Components.CardColor.Solar:
                case BravoNor.Engine.Components.CardColor.Sneaky:
                    return 4;
                default:
                    throw new ArgumentOutOfRangeException("color", color, null);
            }
        }

        public static FactionType GetFactionForColor(this Engine.Components.CardColor color)
        {
            // Five colours map to Plants and five to Zombies; when a colour is added, this switch
            // must be kept in step with the other switches here.
            switch (color)
            {
                case BravoNor.Engine.Components.CardColor.Kabloom:
                case BravoNor.Engine.Components.CardColor.MegaGro:
                case BravoNor.Engine.Components.CardColor.Guardian:
                case BravoNor.Engine.Components.CardColor.Smarty:
                case BravoNor.Engine.Components.CardColor.Solar:
                    return FactionType.Plants;
                case BravoNor.Engine.Components.CardColor.Brainy:
                case BravoNor.Engine.Components.CardColor.Hearty:
                case BravoNor.Engine.Components.CardColor.Sneaky:
                case BravoNor.Engine.Components.CardColor.Hungry:
                case BravoNor.Engine.Components.CardColor.Madcap:
                    return FactionType.Zombies;
                default:
                    throw new ArgumentOutOfRangeException("color", color, null);
            }
        }

        public static Color GetUnityColorForCardColor(this BravoNor.Engine.Components.CardColor color)
        {
            // Each channel is a 0–255 value divided by 255 to fit Unity's 0–1 range, and alpha
            // keeps Unity's default of 1. For example, Kabloom's red of 201 becomes about 0.788.
            switch (color)
            {
                case BravoNor.Engine.Components.CardColor.Kabloom:
                    return new Color(201f / 255f, 50f / 255f, 50f / 255f);
                case BravoNor.Engine.Components.CardColor.MegaGro:
                    return new Color(53f / 255f, 174f / 255f, 69f / 255f);
                case BravoNor.Engine.Components.CardColor.Guardian:
                    return new Color(111f / 255f, 65f / 255f, 36f / 255f);
                case BravoNor.Engine.Components.CardColor.Smarty:
                    return new Color(188f / 255f, 187f / 255f, 189f / 255f);
                case BravoNor.Engine.Components.CardColor.Solar:
                    return new Color(246f / 255f, 249f / 255f, 17f / 255f);
                case BravoNor.Engine.Components.CardColor.Brainy:
                    return new Color(182f / 255f, 58f / 255f, 168f / 255f);
                case BravoNor.Engine.Components.CardColor.Hearty:
                    return new Color(223f / 255f, 162f / 255f, 30f / 255f);
                case BravoNor.Engine.Components.CardColor.Sneaky:
                    return new Color(68f / 255f, 67f / 255f, 67f / 255f);
                case BravoNor.Engine.Components.CardColor.Hungry:
                    return new Color(67f / 255f, 132f / 255f, 197f / 255f);
                case BravoNor.Engine.Components.CardColor.Madcap:
                    return new Color(127f / 255f, 55f / 255f, 233f / 255f);
                default:
                    throw new ArgumentOutOfRangeException("color", color, null);
            }
        }
    }
}
