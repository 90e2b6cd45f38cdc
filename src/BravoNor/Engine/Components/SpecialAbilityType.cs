/*
 * Matches GrantableAbilityType value for value up to MinHealth; later names differ, so convert
 * between the two by name past that point.
 */
namespace BravoNor.Engine.Components
{
    public enum SpecialAbilityType
    {
        None,
        Unhurtable,
        Deadly,
        Frenzy,
        Truestrike,
        Strikethrough,
        Afterlife,
        MinHealth,
        Armor,
        Ambush,
        AttackOverride,
        SetAttackToOwnHealth
    }
}
