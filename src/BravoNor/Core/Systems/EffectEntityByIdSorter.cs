/*
 * Orders trigger records for the triggered-effect queue. Records are grouped first by the location
 * of their original target. Within one target, records whose source is that target itself come
 * first. Records from the same source then follow the order of that source's EffectEntities list,
 * and records from different sources are ordered by source location.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems
{
    public class EffectEntityByIdSorter : Comparer<TriggerData>
    {
        [Inject]
        public LocationSorter LocationSorter { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }

        public override int Compare(TriggerData data1, TriggerData data2)
        {
            if (data1.OriginalTargetId != data2.OriginalTargetId)
            {
                return CompareByLocation(data1.OriginalTargetId, data2.OriginalTargetId);
            }

            // A source equal to the original target means the entity triggered on itself.
            var sourceIsCard1 = data1.SourceId == data1.OriginalTargetId;
            var sourceIsCard2 = data2.SourceId == data2.OriginalTargetId;

            if (sourceIsCard1 != sourceIsCard2)
            {
                // The comparison is reversed so that true sorts before false; e.g. sourceIsCard1
                // true and sourceIsCard2 false gives false.CompareTo(true) = -1, putting data1
                // first.
                return sourceIsCard2.CompareTo(sourceIsCard1);
            }

            return data1.SourceId == data2.SourceId ?
                CompareByEffectEntityIndexOnSource(data1.SourceId, data1, data2) :
                CompareByLocation(data1.SourceId, data2.SourceId);
        }

        private int CompareByLocation(int entityId1, int entityId2)
        {
            var entity1 = Model.GetEntityById(entityId1);
            var entity2 = Model.GetEntityById(entityId2);
            return LocationSorter.Compare(entity1, entity2);
        }

        private int CompareByEffectEntityIndexOnSource(
            int sourceEntityId,
            TriggerData data1,
            TriggerData data2)
        {
            var sourceEntity = Model.GetEntityById(sourceEntityId);
            // The EffectEntities component is cast to EntityAssociation to read its EntityIds
            // list. FindIndex gives -1 for an id not in the list, and -1 sorts ahead of every
            // listed index.
            var entityAssociation = (EntityAssociation)sourceEntity.GetComponent<EffectEntities>();
            var indexData1 =
                entityAssociation.EntityIds.FindIndex(effectEntityId => effectEntityId == data1.EffectEntityId);
            var indexData2 =
                entityAssociation.EntityIds.FindIndex(effectEntityId => effectEntityId == data2.EffectEntityId);
            // Equal indices fall back to target location when both target entities exist;
            // otherwise the equal indices yield 0.
            if (indexData1 == indexData2)
            {
                var targetEntity1 = Model.GetEntityById(data1.OriginalTargetId);
                var targetEntity2 = Model.GetEntityById(data2.OriginalTargetId);
                if (targetEntity1 != null && targetEntity2 != null)
                {
                    return LocationSorter.Compare(targetEntity1, targetEntity2);
                }
            }
            return indexData1.CompareTo(indexData2);
        }
    }
}
