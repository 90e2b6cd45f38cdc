using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Judges one condition of an effect entity in the context of the event that may trigger it.
    /// </summary>
    public interface ConditionEvaluator
    {
        bool Evaluate(Condition condition, Entity effectEntity, EntityQueryContext context);
    }
}
