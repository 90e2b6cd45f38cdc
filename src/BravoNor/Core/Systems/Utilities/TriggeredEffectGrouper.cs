/*
 * Frames a triggered ability's effects between a start effect from EffectCreator and a pooled end
 * effect, giving the order start, the effects in their given order, then end.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Adds one triggered ability's effects to a group, between the ability's start and end
    /// markers.
    /// </summary>
    public class TriggeredEffectGrouper
    {
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public EffectCreator EffectCreator { private get; set; }

        public virtual void AddGroup(List<Effect> group, List<Effect> effects, int effectEntityId)
        {
            Effect start = EffectCreator.CreateAbilityStartEffect(effectEntityId);
            group.Add(start);
            group.AddRange(effects);
            var end = Instances.Acquire<TriggeredAbilityEndEffect>();
            end.EffectEntityId = effectEntityId;
            // The end marker copies the start's source and player, so both markers name the same
            // owner.
            end.SourceId = start.SourceId;
            end.PlayerId = start.PlayerId;
            group.Add(end);
        }
    }
}
