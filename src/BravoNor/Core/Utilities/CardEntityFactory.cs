using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Makes a game's card entities from the card database: a copy of the card's backing entity,
    /// with its effect entities, stamped with the card's guid.
    /// </summary>
    public class CardEntityFactory
    {
        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }
        [Inject]
        public CardDatabase CardDatabase { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public DefaultOwnerAssigner OwnerAssigner { private get; set; }

        /// <summary>
        /// Null for a guid the card data does not know.
        /// </summary>
        public virtual Entity CreateCardEntity(int cardGuid)
        {
            CardData data = CardDataProvider.GetCardData(cardGuid);
            if (data == null)
            {
                return null;
            }
            Entity entity = CardDatabase.CreateEntity(data.EntityId, Model, Instances);
            if (entity != null)
            {
                entity.GetOrAddComponent<Card>().Guid = cardGuid;
            }
            return entity;
        }

        public virtual Entity CreateCardEntityWithDefaultOwner(int cardGuid)
        {
            Entity entity = CreateCardEntity(cardGuid);
            if (entity != null)
            {
                OwnerAssigner.AssignDefaultOwner(entity);
            }
            return entity;
        }

        public virtual Entity GetBackingEntity(int cardGuid)
        {
            CardData data = CardDataProvider.GetCardData(cardGuid);
            return data == null ? null : CardDatabase.GetBackingEntity(data.EntityId);
        }
    }
}
