/*
 * Matches only int modifiers whose duration is EndOfTurn; every other duration fails.
 */
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Utilities
{
    public class ExpiredIntModifierMatcher : IntModifierMatcher
    {
        public bool Matches(IntModifier modifier)
        {
            return EffectDuration.EndOfTurn == modifier.Duration;
        }
    }
}
