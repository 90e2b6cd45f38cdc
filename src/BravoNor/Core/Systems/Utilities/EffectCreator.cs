using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Turns an effect entity's descriptors into effects. An entity with a target filter makes one
    /// effect a descriptor for each target: those chosen with the play that triggered it, else
    /// those the filter picks (or one choice for the player when the selection is manual); one
    /// without a filter makes one untargeted effect a descriptor. The effects come
    /// from the entity's source card and its owner.
    /// </summary>
    public class EffectCreator
    {
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public TargetEntityFinder TargetFinder { private get; set; }
        [Inject]
        public TriggeredEffectTargetScoper TargetScoper { private get; set; }
        [Inject]
        public TriggeredEffectTargetChooser TargetChooser { private get; set; }

        /// <summary>
        /// The list comes from the pool; the caller returns it.
        /// </summary>
        public virtual PoolableList<Effect> CreateEffects(Entity effectEntity, EntityQueryContext context)
        {
            var effects = Instances.Acquire<PoolableList<Effect>>(false);
            var filter = effectEntity.GetComponent<PrimaryTargetFilter>();
            if (filter == null)
            {
                AddEffects(effects, effectEntity, context, Entity.INVALID_ID);
                return effects;
            }

            var chosen = effectEntity.GetComponent<PrimaryTargets>();
            if (chosen != null)
            {
                // Targets chosen with the play are used once, by the effects of that play.
                foreach (int target in chosen.TargetEntityIds)
                {
                    AddEffects(effects, effectEntity, context, target);
                }
                effectEntity.RemoveComponent<PrimaryTargets>();
                return effects;
            }

            PoolableList<int> targets = TargetFinder.FindValidPrimaryTargets(effectEntity, context);
            TargetScoper.FilterTargets(filter, targets);
            if (filter.SelectionType == TargetSelectionType.Manual)
            {
                if (targets.Count > 0)
                {
                    var choice = Instances.Acquire<ChooseTargetBlockingEffect>();
                    SetOrigin(choice, effectEntity, context);
                    effects.Add(choice);
                }
            }
            else
            {
                TargetChooser.ChooseTargets(filter, targets);
                foreach (int target in targets)
                {
                    AddEffects(effects, effectEntity, context, target);
                }
            }
            Instances.Return(targets);
            return effects;
        }

        /// <summary>
        /// A redirecting entity starts its ability with a redirect marker, any other with a
        /// triggered ability marker.
        /// </summary>
        public virtual Effect CreateAbilityStartEffect(int effectEntityId)
        {
            Entity effectEntity = Model.GetEntityById(effectEntityId);
            var grouping = effectEntity.GetComponent<EffectEntityGrouping>();
            int groupId = grouping == null ? VirtualEntityIds.INVALID_ID : grouping.AbilityGroupId;
            Effect start;
            if (effectEntity.HasComponent<DamageEffectRedirector>())
            {
                var redirect = Instances.Acquire<RedirectAbilityStartEffect>();
                redirect.AbilityGroupId = groupId;
                start = redirect;
            }
            else
            {
                var triggered = Instances.Acquire<TriggeredAbilityStartEffect>();
                triggered.AbilityGroupId = groupId;
                start = triggered;
            }
            start.EffectEntityId = effectEntityId;
            start.SourceId = EffectEntity.GetSource(effectEntity);
            start.PlayerId = GetOwnerId(start.SourceId);
            return start;
        }

        private void AddEffects(PoolableList<Effect> effects, Entity effectEntity, EntityQueryContext context, int targetId)
        {
            foreach (Component component in effectEntity.Components)
            {
                var descriptor = component as EffectDescriptor;
                if (descriptor == null)
                {
                    continue;
                }
                Effect effect = descriptor.ToEffect(Instances, effectEntity);
                SetOrigin(effect, effectEntity, context);
                effect.TargetId = targetId;
                effects.Add(effect);
            }
        }

        private void SetOrigin(Effect effect, Entity effectEntity, EntityQueryContext context)
        {
            effect.EffectEntityId = effectEntity.Id;
            effect.SourceId = context.SelfId;
            effect.PlayerId = GetOwnerId(context.SelfId);
        }

        private int GetOwnerId(int entityId)
        {
            var owner = Model.GetComponentByEntityId<Owner>(entityId);
            return owner == null ? Entity.INVALID_ID : owner.OwnerId;
        }
    }
}
