/*
 * Tags an effect can carry; None is zero, and inserting a name renumbers every name after it.
 */
namespace BravoNor.Engine
{
    public enum EffectTagType
    {
        None,
        Armored,
        Deadly,
        ExtraAttack,
        FrenzyAttack,
        Truestrike,
        DiedNormally,
        Unhurtable,
        ExtraAttackCancelled,
        Mustached,
        AttackOverride,
        Buffed,
        Weakened
    }
}
