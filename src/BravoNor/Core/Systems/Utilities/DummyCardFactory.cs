using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Makes a card that stands for one whose identity is hidden: a card entity with no guid.
    /// </summary>
    public class DummyCardFactory
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public virtual Entity CreateDummyCard()
        {
            Entity card = Model.CreateEntity();
            card.AddComponent<Card>().Guid = Card.INVALID_CARD_GUID;
            return card;
        }
    }
}
