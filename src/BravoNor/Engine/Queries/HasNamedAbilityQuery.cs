/*
 * Matches entities whose ShowTriggeredIcon component lists the configured Ability among its
 * NamedAbilities.
 */
using System;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class HasNamedAbilityQuery : EntityQuery, Poolable, DeepCopyable
    {
        #region Fields

        /// <summary>
        /// Ability id searched for in NamedAbilities. It is reset to 0 when returned to the pool.
        /// </summary>
        public int Ability;

        #endregion

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var showTriggeredIcon = entity.GetComponent<ShowTriggeredIcon>();
            // Entities without ShowTriggeredIcon never match.
            return showTriggeredIcon != null && showTriggeredIcon.NamedAbilities.Contains(Ability);
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Ability = 0;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            Ability = ((HasNamedAbilityQuery)source).Ability;
        }
    }
}
