using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Makes the card entities of a deck list, in the list's order; unknown guids are skipped.
    /// </summary>
    public class DeckFactory
    {
        [Inject]
        public CardEntityFactory CardEntityFactory { private get; set; }

        public virtual List<Entity> InitializeEntitiesFromDeckList(IEnumerable<int> cardGuids)
        {
            var entities = new List<Entity>();
            foreach (int guid in cardGuids)
            {
                Entity entity = CardEntityFactory.CreateCardEntity(guid);
                if (entity != null)
                {
                    entities.Add(entity);
                }
            }
            return entities;
        }
    }
}
