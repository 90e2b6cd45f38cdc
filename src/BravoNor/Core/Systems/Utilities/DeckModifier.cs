using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Adds cards to and removes them from a player's deck.
    /// </summary>
    public class DeckModifier : CardPoolModifier
    {
        protected override void MarkAsElement(Entity card)
        {
            card.GetOrAddComponent<DeckElement>();
        }

        protected override void UnmarkAsElement(Entity card)
        {
            card.RemoveComponent<DeckElement>();
        }
    }
}
