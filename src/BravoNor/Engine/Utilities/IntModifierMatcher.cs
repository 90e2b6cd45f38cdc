/*
 * Decides whether a given IntModifier matches.
 */
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Utilities
{
    public interface IntModifierMatcher
    {
        bool Matches(IntModifier modifier);
    }
}
