/*
 * Maps ten CardColor values to fixed Unity colours. Each colour is held in a public static field,
 * so callers can read a field directly or look one up with GetColorForCardColor. That method
 * switches on the colour and returns the matching field's current value.
 */
using System;
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Constants
{
    /// <summary>
    /// The static fields are not readonly, so any code can reassign them, and GetColorForCardColor
    /// then returns the new value.
    /// </summary>
    public class Colors
    {
        /// <summary>
        /// Channels are 0 to 1 values, e.g. .98039215686 is 250 out of 255.
        /// </summary>
        public static Color KabloomColor = new Color(.98039215686f, .23529411686f, .23529411686f);
        /// <summary>
        /// The three-argument Color constructor sets alpha to 1, so every colour here is fully
        /// opaque.
        /// </summary>
        public static Color MegaGroColor = new Color(.39215686274f, .78431372549f, .0f);
        public static Color SmartyColor = new Color(.84313725490f, .84313725490f, .84313725490f);
        public static Color SolarColor = new Color(.98039215686f, .88235294118f, .19607843137f);

        public static Color GuardianColor = new Color(.58823529411f, .31372549019f, .19607843137f);
        public static Color BrainyColor = new Color(.94117647058f, .35294117647f, .82352941176f);
        public static Color SneakyColor = new Color(.23529411686f, .23529411686f, .23529411686f);

        public static Color HeartyColor = new Color(.98039215686f, .62745098039f, .03921568627f);
        public static Color HungryColor = new Color(.17647058823f, .78431372549f, .90196078431f);
        public static Color MadcapColor = new Color(.41176470588f, .11764705882f, .84313725490f);

        /// <summary>
        /// Takes a single colour flag only; None, combined flags and unknown values throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Color GetColorForCardColor(CardColor color)
        {
            switch (color)
            {
                case CardColor.Kabloom: return KabloomColor;
                case CardColor.MegaGro: return MegaGroColor;
                case CardColor.Guardian: return GuardianColor;
                case CardColor.Smarty: return SmartyColor;
                case CardColor.Solar: return SolarColor;
                case CardColor.Brainy: return BrainyColor;
                case CardColor.Hearty: return HeartyColor;
                case CardColor.Sneaky: return SneakyColor;
                case CardColor.Hungry: return HungryColor;
                case CardColor.Madcap: return MadcapColor;

                // Zero shares the default branch, so an unset CardColor fails the same way as any
                // value outside the ten named cases.
                case 0:
                default:
                    throw new ArgumentOutOfRangeException("color", color, null);
            }
        }
    }
}
