/*
 * Runs herald abilities when a card is drawn or returned to hand from play. For the two draw
 * effects the affected card is read from the effect's drawn-card data; for returns it comes from
 * TargetId. If the effect came from an effect entity carrying HeraldEntities, each listed herald
 * entity gets that card as a primary target, and its effects are created and added to the current
 * group. One pooled query context built from the triggering effect is shared by all heralds and
 * returned afterwards.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
    public class HeraldSystem : EffectSystem
    {
        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<DrawCardEffect>(ProcessEffectWithDrawnCard);
            router.RegisterForEffect<DrawCardFromSubsetEffect>(ProcessEffectWithDrawnCard);
            router.RegisterForEffect<ReturnToHandFromPlayEffect>(ProcessEffectWithTarget);
        }

        [Inject]
        public InstanceManager Instances { private get; set; }

        [Inject]
        public EntityModel Model { private get; set; }

        [Inject]
        public EffectCreator EffectCreator { private get; set; }

        [Inject]
        public EffectCollection Effects { private get; set; }

        void ProcessEffectWithDrawnCard(Effect effect)
        {
            int targetId = effect.Data.GetEntityId(EffectValue.DrawnCardId);
            CheckForHeraldAbilities(effect, targetId);
        }

        void ProcessEffectWithTarget(Effect effect)
        {
            CheckForHeraldAbilities(effect, effect.TargetId);
        }

        void CheckForHeraldAbilities(Effect effect, int targetId)
        {
            int effectEntityId = effect.EffectEntityId;

            // Effects with no effect entity (-1) cannot carry heralds.
            if (-1 != effectEntityId)
            {
                CheckForHeraldAbilities(effect, effectEntityId, targetId);
            }
        }

        void CheckForHeraldAbilities(Effect effect, int effectEntityId, int targetId)
        {
            Entity effectEntity = Model.GetEntityById(effectEntityId);
            HeraldEntities heraldEntityIds = effectEntity.GetComponent<HeraldEntities>();

            // An effect entity without a HeraldEntities component triggers nothing.
            if (heraldEntityIds != null)
            {
                AddHeraldAbilities(targetId, effect, heraldEntityIds);
            }
        }

        void AddHeraldAbilities(int targetId, Effect effect, EntityAssociation heraldEntityIds)
        {
            EntityQueryContext context = effect.ToEntityQueryContext(Instances);

            foreach (int heraldEntityId in heraldEntityIds.EntityIds)
            {
                AddHeraldAbilities(targetId, context, heraldEntityId);
            }

            Instances.Return(context);
        }

        void AddHeraldAbilities(int targetId, EntityQueryContext context, int heraldEntityId)
        {
            Entity heraldEntity = Model.GetEntityById(heraldEntityId);
            // The target is added to the herald entity's primary targets before effects are
            // created from that entity.
            heraldEntity.AddComponent<PrimaryTargets>().TargetEntityIds.Add(targetId);
            AddEffects(context, heraldEntity);
        }

        void AddEffects(EntityQueryContext context, Entity heraldEntity)
        {
            PoolableList<Effect> effects = EffectCreator.CreateEffects(heraldEntity, context);
            Effects.AddToCurrentGroup(effects);
        }
    }
}
