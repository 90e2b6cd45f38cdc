/*
 * Groups damage records by the lane id stored in each record and builds one composite event action
 * per distinct lane. Each group is created through the injection binder and marked as a damage
 * event that applies the target reaction. It receives the actions made from its records in the
 * order the records are enumerated. An empty record sequence returns an empty collection.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public class DamageAnimationGroupFactory
    {
    	[Inject]
    	public IInjectionBinder InstanceFactory { private get; set; }

    	[Inject]
    	public AnimationEventActionFactory ActionFactory { private get; set; }

    	public IEnumerable<CompositeEventAction> CreateDamageAnimations(IEnumerable<EffectRecord> records, RecordDataProvider dataProvider)
    	{
    		var animationMap = new Dictionary<int, CompositeEventAction>();

            foreach (var record in records)
            {
    			int laneId = record.GetEntityId(RecordKey.LaneId);
    			var group = GetAnimationGroup(animationMap, laneId);
    			AnimationEventAction animation = ActionFactory.CreateCommand(record, dataProvider);
    			group.AddAnimation(animation);
            }

    		return animationMap.Values;
    	}

    	private CompositeEventAction GetAnimationGroup(IDictionary<int, CompositeEventAction> animationMap, int laneId)
    	{
    		CompositeEventAction animationGroup;
    		// TryGetValue leaves the out value null when the lane has no group yet, which the
    		// check below relies on.
    		animationMap.TryGetValue(laneId, out animationGroup);

    		if (animationGroup == null)
    		{
    			animationGroup = InstanceFactory.GetInstance<CompositeEventAction>();
    			animationGroup.EventData = new AnimationEventData
    			{
    				EventType = AnimationEventType.Damage,
    				ApplyTargetReaction = true
    			};
    			animationMap[laneId] = animationGroup;
    		}

    		return animationGroup;
    	}
    }
}
