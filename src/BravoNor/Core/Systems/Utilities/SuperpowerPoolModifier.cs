using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Adds cards to and removes them from a player's superpower pool.
    /// </summary>
    public class SuperpowerPoolModifier : CardPoolModifier
    {
        protected override void MarkAsElement(Entity card)
        {
            card.GetOrAddComponent<SuperpowerPoolElement>();
        }

        protected override void UnmarkAsElement(Entity card)
        {
            card.RemoveComponent<SuperpowerPoolElement>();
        }
    }
}
