/*
 * Named values an effect can carry, such as amounts and ids; None is the zero default.
 */
namespace BravoNor.Engine.Effects
{
    public enum EffectValue
    {
        None,
        DamageAmount,
        HealAmount,
        AttackBuffAmount,
        HealthBuffAmount,
        TotalBuffAmount,
        DrawnCardId,
        HandId,
        DeckId,
        AbilityValue,
        SetStatValue
    }
}
