/*
 * Maps a special ability to the card frame icon of the same name, returning the caller's default
 * for abilities without their own icon. The attack decider passes BasicAttack as that default, and
 * the health decider passes BasicHealth.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    public static class SpecialAbilityTypeToCardFrameIconTypeConverter
    {
        public static CardFrameIconType Convert(SpecialAbilityType abilityType, CardFrameIconType defaultType)
        {
            switch (abilityType)
            {
                case SpecialAbilityType.Unhurtable: return CardFrameIconType.Unhurtable;
                case SpecialAbilityType.Deadly: return CardFrameIconType.Deadly;
                case SpecialAbilityType.Frenzy: return CardFrameIconType.Frenzy;
                case SpecialAbilityType.Truestrike: return CardFrameIconType.Truestrike;
                case SpecialAbilityType.Strikethrough: return CardFrameIconType.Strikethrough;
                case SpecialAbilityType.Armor: return CardFrameIconType.Armor;
                case SpecialAbilityType.Ambush: return CardFrameIconType.Ambush;
                case SpecialAbilityType.AttackOverride: return CardFrameIconType.AttackOverride;
                // A default result tells the deciders nothing changed, so such an ability neither
                // sets an icon nor counts toward Multi or Unhurtable.
                default: return defaultType;
            }
        }
    }
}
