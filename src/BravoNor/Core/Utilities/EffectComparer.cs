using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// A test applied to an effect, such as one a quest or a game event waits for.
    /// </summary>
    public interface EffectComparer
    {
        bool Matches(Effect effect);
    }
}
