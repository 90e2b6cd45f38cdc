/*
 * Holds editor-set colors for card frame backgrounds per card color and for stat text in its
 * normal, buffed and debuffed states. GetVisualColorForCardColor maps a CardColor value to its
 * frame color field.
 */
using BravoNor.Engine.Components;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Stores game colors that can be defined via the editor.
    /// </summary>
    public class ScriptableObjectColorScheme : ScriptableObject
    {
        /// <summary>
        /// Every color defaults to white, so an asset left unedited draws all frames and stat text
        /// in white.
        /// </summary>
        [Header("Card frame backgrounds")]
        public Color Colorless = Color.white;
        public Color Kabloom = Color.white;
        public Color MegaGro = Color.white;
        public Color Guardian = Color.white;
        public Color Smarty = Color.white;
        public Color Solar = Color.white;
        public Color Brainy = Color.white;
        public Color Hearty = Color.white;
        public Color Sneaky = Color.white;
        public Color Hungry = Color.white;
        public Color Madcap = Color.white;

        [Header("Card text colors")]
        public Color AttackColor = Color.white;
        public Color AttackColorBuffed = Color.white;
        public Color AttackColorDebuffed = Color.white;

        public Color HealthColor = Color.white;
        public Color HealthColorBuffed = Color.white;
        public Color HealthColorDebuffed = Color.white;
        public Color HealthColorLessThanMax = Color.white;

        public Color SunCostColor = Color.white;
        public Color SunCostColorBuffed = Color.white;
        public Color SunCostColorDebuffed = Color.white;

        /// <summary>
        /// Ten named card colors return their own field. There is no case for the Colorless field
        /// itself.
        /// </summary>
        public Color GetVisualColorForCardColor(CardColor cardColor)
        {
            switch (cardColor)
            {
                case CardColor.Kabloom:
                    return Kabloom;
                case CardColor.MegaGro:
                    return MegaGro;
                case CardColor.Guardian:
                    return Guardian;
                case CardColor.Smarty:
                    return Smarty;
                case CardColor.Solar:
                    return Solar;
                case CardColor.Brainy:
                    return Brainy;
                case CardColor.Hearty:
                    return Hearty;
                case CardColor.Sneaky:
                    return Sneaky;
                case CardColor.Hungry:
                    return Hungry;
                case CardColor.Madcap:
                    return Madcap;
                // Every CardColor value without a case lands here, so an added enum member gets
                // the colorless frame until a case is written for it.
                default:
                    return Colorless;
            }
        }
    }
}
