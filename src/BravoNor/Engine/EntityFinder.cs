/*
 * Runs an EntityQuery against every entity the model returns and collects the matches into a new
 * list, in the model's order.
 */
using System.Collections.Generic;

namespace BravoNor.Engine {
    
    // Class to populate a list of entities that match a provided query
    public class EntityFinder {
        /// <summary>
        /// A shared default context built once with the model. The one-argument FindEntities always
        /// uses it, so changes made to it carry over between calls.
        /// </summary>
        public readonly EntityQueryContext QueryContext;
        private readonly EntityModel Model;
        
        public EntityFinder(EntityModel model) {
            Model = model;
            QueryContext = new EntityQueryContext { Model = model };
        }

        public virtual List<Entity> FindEntities(EntityQuery query) {
            return RunQuery(query, QueryContext);
        }

        /// <summary>
        /// Uses a context supplied by the caller instead of the shared one.
        /// </summary>
        public virtual List<Entity> FindEntities(EntityQuery query, EntityQueryContext context) {
            return RunQuery(query, context);
        }

        private List<Entity> RunQuery(EntityQuery query, EntityQueryContext context) {
            List<Entity> entities = new List<Entity>();

            foreach (Entity entity in Model.GetAllEntities()) {
                if (query.Matches(entity, context)) {
                    entities.Add(entity);
                }
            }

            return entities;
        }
    }
}
