/*
 * Effect that records chosen target ids, a targeting phase and an order value, and resets or
 * copies them when instances are pooled or duplicated.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Effects
{
	public class SelectTargetEffect : NonBlockingEffect
	{
		public readonly List<int> SelectedTargetIds = new List<int>();
		public TargetingPhase Phase = TargetingPhase.Primary;
		public int OrderInLane = 0;

		public void AddTarget(int targetId)
		{
			SelectedTargetIds.Add(targetId);
		}

		public List<int> GetTargetsAsList()
		{
			// Returns the live list, not a copy, so a caller's changes alter the effect.
			return SelectedTargetIds;
		}

		public override void HandleReturnToPool(InstanceManager instanceManager)
		{
			// EffectEntityId is reset to -1 together with this class's own fields before the base
			// cleanup runs.
			EffectEntityId = -1;
			SelectedTargetIds.Clear();
			Phase = TargetingPhase.Primary;
			OrderInLane = 0;
			base.HandleReturnToPool(instanceManager);
		}

		public override void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			// The list is cleared first, so copying into a reused instance does not keep its old
			// targets.
			SelectedTargetIds.Clear();
			SelectedTargetIds.AddRange(((SelectTargetEffect) source).SelectedTargetIds);
			Phase = ((SelectTargetEffect) source).Phase;
			OrderInLane = ((SelectTargetEffect)source).OrderInLane;
			base.DeepCopyFrom(source, instanceManager);
		}
	}
}
