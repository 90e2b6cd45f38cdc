/*
 * Orders effects by their target. Effects on the same target keep their SortingIndex order, and
 * effects on different targets are ordered by where the target entities sit on the board, as
 * LocationSorter judges it.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Core.Systems
{
    public class EffectByTargetSorter : Comparer<Effect>
    {
        [Inject]
        public LocationSorter LocationSorter { private get; set; }
        [Inject]
        public EntityModel Model { private get; set; }

        public override int Compare(Effect effect1, Effect effect2)
        {
            // When both effects share a target id, only SortingIndex breaks the tie and the model
            // is never consulted.
            if (effect1.TargetId == effect2.TargetId)
            {
                return effect1.SortingIndex.CompareTo(effect2.SortingIndex);
            }

            // A target that is missing from the model sorts ahead of the other effect, before any
            // location comparison is made.
            var target1 = Model.GetEntityById(effect1.TargetId);
            if (target1 == null)
            {
                return -1;
            }

            var target2 = Model.GetEntityById(effect2.TargetId);
            if (target2 == null)
            {
                return 1;
            }

            return LocationSorter.Compare(target1, target2);
        }
    }
}
