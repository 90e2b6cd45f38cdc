/*
 * Matches only GrantAbilityEffect instances whose granted ability type equals Abilitytype; every
 * other effect type fails.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Utilities
{
    public class GrantedAbilityEffectComparer : EffectComparer
    {
        public GrantableAbilityType Abilitytype;

        public bool Matches(Effect effect)
        {
            var granted = effect as GrantAbilityEffect;
            return null != granted && granted.GrantableAbilityType == Abilitytype;
        }
    }
}
