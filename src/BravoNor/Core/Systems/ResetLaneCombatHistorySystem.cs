/*
 * Resets the LaneCombatHistory component on every entity that has one when a
 * ResetLaneCombatHistoryEffect arrives. The entities are first sorted in place by ListSorter with
 * LocationSorter, so the resets happen in a fixed order.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems {
    public class ResetLaneCombatHistorySystem : EffectSystem {
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public EntityFinder Finder { private get; set; }
        [Inject]
        public LocationSorter LocationSorter { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<ResetLaneCombatHistoryEffect>(ProcessEffect);
        }

        private void ProcessEffect(ResetLaneCombatHistoryEffect effect) {
            var entities = FindEntitiesWithLaneCombatHistory();
            foreach (var entity in entities)
            {
                var history = entity.GetComponent<LaneCombatHistory>();

                history.Reset();
            }
        }

        private IEnumerable<Entity> FindEntitiesWithLaneCombatHistory() {
            var query = HasComponentQuery.GetInstance<LaneCombatHistory>(Instances);
            var entities = Finder.FindEntities(query);
            ListSorter.Sort(entities, LocationSorter);
            // The query comes from the instance pool and goes back as soon as FindEntities has
            // run; only the sorted entity list leaves this method.
            Instances.Return(query);
            return entities;
        }
    }
}
