/*
 * Answers questions about effect entities by reading their components from the injected model.
 * IsOnPlayTargetedEffect is reused by the per-card scan, and target lookup wraps the target finder
 * in a pooled query context built around the effect's source card.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Reads what an effect entity is: whose it is, its ability group, whether it lasts, and what
    /// it may target.
    /// </summary>
    public class EffectEntityUtils
    {
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public TargetEntityFinder TargetFinder { private get; set; }

        public virtual int GetSourceCardId(Entity effectEntity)
        {
            return EffectEntity.GetSource(effectEntity);
        }

        public virtual int GetAbilityGroupId(int effectEntityId)
        {
            var grouping = Model.GetComponentByEntityId<EffectEntityGrouping>(effectEntityId);
            // An effect with no grouping component belongs to no ability group and yields
            // INVALID_ID.
            return grouping == null ? VirtualEntityIds.INVALID_ID : grouping.AbilityGroupId;
        }

        public virtual bool IsContinuousEffect(int effectEntityId)
        {
            return Model.GetComponentByEntityId<Continuous>(effectEntityId) != null;
        }

        /// <summary>
        /// An effect that fires when its card is played and whose targets are chosen.
        /// </summary>
        public virtual bool IsOnPlayTargetedEffect(int effectEntityId)
        {
            Entity effectEntity = Model.GetEntityById(effectEntityId);
            // A missing entity or one without a PlayTrigger is rejected before the filter is read.
            if (effectEntity == null || !effectEntity.HasComponent<PlayTrigger>())
            {
                return false;
            }
            var filter = effectEntity.GetComponent<PrimaryTargetFilter>();
            // Only a Manual primary filter counts, so an on-play effect whose targets are picked
            // automatically gives false.
            return filter != null && filter.SelectionType == TargetSelectionType.Manual;
        }

        public virtual Entity GetFirstOnPlayTriggeredAndTargetedEffectEntity(int cardId)
        {
            var effectEntities = Model.GetComponentByEntityId<EffectEntities>(cardId);
            if (effectEntities == null)
            {
                return null;
            }
            // Ids are checked in their stored order and the first match wins; null comes back when
            // the card has no EffectEntities component or nothing matches.
            foreach (int id in effectEntities.EntityIds)
            {
                if (IsOnPlayTargetedEffect(id))
                {
                    return Model.GetEntityById(id);
                }
            }
            return null;
        }

        /// <summary>
        /// Judged from the effect entity's source card; the list comes from the pool.
        /// </summary>
        public virtual PoolableList<int> GetValidTargetsForEffectEntity(int effectEntityId)
        {
            Entity effectEntity = Model.GetEntityById(effectEntityId);
            var context = Instances.Acquire<EntityQueryContext>();
            context.SelfId = GetSourceCardId(effectEntity);
            // Self and source are both the effect's card, so the filter is judged from that card.
            context.SourceId = context.SelfId;
            context.EffectEntityId = effectEntityId;
            var targets = TargetFinder.FindValidPrimaryTargets(effectEntity, context);
            // The context goes back to the pool once the search is done, but the targets list is
            // handed to the caller.
            Instances.Return(context);
            return targets;
        }
    }
}
