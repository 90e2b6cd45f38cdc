using System;

namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Each colour is its own bit, so colours can be combined; None is the empty set.
    /// </summary>
    [Flags]
    public enum CardColor
    {
        None = 0,
        Kabloom = 1 << 0,
        MegaGro = 1 << 1,
        Guardian = 1 << 2,
        Smarty = 1 << 3,
        Solar = 1 << 4,
        Brainy = 1 << 5,
        Hearty = 1 << 6,
        Sneaky = 1 << 7,
        Hungry = 1 << 8,
        Madcap = 1 << 9,
        /// <summary>
        /// Every colour at once: the one key under which multicolour cards share their card face.
        /// </summary>
        GOLD_AND_RAINBOW = Kabloom | MegaGro | Guardian | Smarty | Solar | Brainy | Hearty | Sneaky | Hungry | Madcap
    }
}
