/*
 * Keeps every target tied at the best value instead of picking one, so the list can still hold
 * several entries.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Narrows found targets by the filter's scope: a sorted scope keeps only the targets that
    /// share the lowest or highest attack or health.
    /// </summary>
    public class TriggeredEffectTargetScoper
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public virtual void FilterTargets(TargetEntityFilter filter, List<int> targets)
        {
            // With no sort asked for or nothing found, the list is left as given.
            if (filter == null || filter.TargetScopeType != TargetScopeType.Sorted || targets.Count == 0
                || filter.TargetScopeSortValue == TargetScopeSortValue.None || filter.TargetScopeSortMethod == TargetScopeSortMethod.None)
            {
                return;
            }
            // Seeding with the first target keeps the result one of the real values. For example,
            // with Lowest and attacks 3, 1, 1, best ends at 1 and both targets with attack 1 are
            // kept.
            int best = GetValue(filter.TargetScopeSortValue, targets[0]);
            foreach (int target in targets)
            {
                int value = GetValue(filter.TargetScopeSortValue, target);
                best = filter.TargetScopeSortMethod == TargetScopeSortMethod.Lowest ? System.Math.Min(best, value) : System.Math.Max(best, value);
            }
            targets.RemoveAll(target => GetValue(filter.TargetScopeSortValue, target) != best);
        }

        /// <summary>
        /// Any sort value other than Attack reads health, and a missing component counts as 0.
        /// </summary>
        private int GetValue(TargetScopeSortValue sortValue, int entityId)
        {
            if (sortValue == TargetScopeSortValue.Attack)
            {
                var attack = Model.GetComponentByEntityId<Attack>(entityId);
                return attack == null ? 0 : attack.CalculateAttack();
            }
            var health = Model.GetComponentByEntityId<Health>(entityId);
            return health == null ? 0 : health.CalculateHealth();
        }
    }
}
