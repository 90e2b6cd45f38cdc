/*
 * Copies a card entity from the model given to the constructor into a destination model. First the
 * card's own data is deep-copied onto a target entity that keeps its own id. Then each effect
 * entity listed in the source's EffectEntities is recreated in the destination model, pointed back
 * at the new card, and stored in the same slot of the target's list. Finally, each new effect's
 * herald list, which holds indexes into that effect list, is rewritten to the new effect ids.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core
{
    public class CardCopier
    {
        private readonly EntityModel Model;

        public CardCopier(EntityModel model)
        {
            this.Model = model;
        }

        public void Copy(Entity source, Entity target, EntityModel model, InstanceManager instances)
        {
            CopyEntity(source, target, instances);
            CopyEffectEntities(source, target, model, instances);
        }

        private void CopyEffectEntities(Entity source, Entity target, EntityModel model, InstanceManager instances)
        {
            var sourceEffectEntities = source.GetComponent<EffectEntities>();
            if (sourceEffectEntities != null)
            {
                var targetEffectEntities = target.GetComponent<EffectEntities>();
                CopyEffectEntities(sourceEffectEntities, targetEffectEntities, target.Id, model, instances);
            }
        }

        private void CopyEffectEntities(EntityAssociation source, EntityAssociation target, int cardEntityId, EntityModel destinationModel, InstanceManager instances)
        {
            for(var i = 0; i < source.EntityIds.Count; i++)
            {
                var sourceEntityId = source.EntityIds[i];
                // Effect ids are resolved in the constructor's model, not in destinationModel, so
                // the source card must come from that model.
                var sourceEntity = this.Model.GetEntityById(sourceEntityId);
                var targetEntity = destinationModel.CreateEntity();

                CopyEntity(sourceEntity, targetEntity, instances);
                targetEntity.GetComponent<EffectEntity>().SourceId = cardEntityId;
                // Slot i of the target list is overwritten in place, so the target list needs at
                // least as many slots as the source list.
                target.EntityIds[i] = targetEntity.Id;
            }

            // Heralds are resolved in a second pass because a herald index can point at a later
            // effect. For example, effect 0 with herald index 1 needs slot 1, which the first loop
            // rewrites only on its second iteration.
            for (var i = 0; i < source.EntityIds.Count; i++)
            {
                AssociateHeralds(target, destinationModel.GetEntityById(target.EntityIds[i]));
            }
        }

        private static void AssociateHeralds(EntityAssociation effectEntities, Entity targetEntity)
        {
            HeraldEntities heralds = targetEntity.GetComponent<HeraldEntities>();
            if (heralds != null)
            {
                for (var j = 0; j < heralds.EntityIds.Count; j++)
                {
                    var heraldId = heralds.EntityIds[j];
                    // An index is read from the target list, whose slots have all been rewritten
                    // with new ids before heralds are resolved.
                    heralds.EntityIds[j] = effectEntities.EntityIds[heraldId];
                }
            }
        }

        private static void CopyEntity(Entity source, Entity target, InstanceManager instances)
        {
            // The deep copy may change Id, so the target's original id is saved here and restored
            // afterwards, keeping the id its model assigned.
            var oldId = target.Id;
            target.DeepCopyFrom(source, instances);
            target.Id = oldId;
        }
    }
}
