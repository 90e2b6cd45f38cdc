/*
 * Brings a continuous effect's ActiveTargets in line with the targets TargetEntityFinder currently
 * finds, and queues effects for the difference. Ids found now but not yet active are added to
 * ActiveTargets. They get application effects from each EffectDescriptor, queued after the current
 * group. Active ids that are no longer found are removed from ActiveTargets. They get removal
 * effects from each RemovableEffectDescriptor, added to the current group. ApplyEffects returns
 * every pooled list to the InstanceManager before it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems.Utilities
{
	public class ContinuousEffectApplier
	{
		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EffectDescriptorConverter DescriptorConverter { private get; set; }

		[Inject]
		public EffectCollection Effects { private get; set; }

		[Inject]
		public TargetEntityFinder TargetFinder { protected get; set; }

		/// <summary>
		/// Example: with ActiveTargets {1, 2} and current targets {2, 3}, the new ids are {3}, so
		/// ActiveTargets becomes {1, 2, 3}. The ids to remove are then {1}, which leaves {2, 3}.
		/// Effects are made to apply to 3 and to remove from 1.
		/// </summary>
		public void ApplyEffects (Entity continuousEffect, EntityQueryContext context, int sourceId)
		{
			PoolableList<int> newTargetIds = FindNewTargetIds(continuousEffect, context);
			AddActiveTargets(continuousEffect, newTargetIds);

			// This runs after the additions, so the updated ActiveTargets is compared against a
			// second call to TargetFinder.
			PoolableList<int> targetsToRemove = FindTargetIdsToRemove(continuousEffect, context);
			RemoveActiveTargets(continuousEffect, targetsToRemove);

			CreateAndAddEffects(continuousEffect, newTargetIds, sourceId, targetsToRemove);

			Instances.Return(newTargetIds);
			Instances.Return(targetsToRemove);
		}

		private void AddActiveTargets (Entity continuousEffect, IEnumerable<int> targetIds)
		{
			ActiveTargets activeTargetList = continuousEffect.GetComponent<ActiveTargets>();
			foreach (int targetId in targetIds)
			{
				// Ids already present are skipped, so this method adds no duplicates.
				if (!activeTargetList.TargetIds.Contains(targetId))
				{
					activeTargetList.TargetIds.Add(targetId);
				}
			}
		}

		private void RemoveActiveTargets (Entity continuousEffect, IEnumerable<int> targetIds)
		{
			ActiveTargets activeTargetList = continuousEffect.GetComponent<ActiveTargets>();
			foreach (int targetId in targetIds)
			{
				if (activeTargetList.TargetIds.Contains(targetId))
				{
					activeTargetList.TargetIds.Remove(targetId);
				}
			}
		}

		private void CreateAndAddEffects (Entity continuousEffect, PoolableList<int> targetIds, int sourceId, PoolableList<int> toRemove)
		{
			AddApplicationEffects(continuousEffect, targetIds, sourceId);
			AddRemovalEffects(continuousEffect, sourceId, toRemove);
		}

		private void AddApplicationEffects (Entity continuousEffect, PoolableList<int> targetIds, int sourceId)
		{
			PoolableList<Component> effectDescriptorComponents = continuousEffect.GetComponents<EffectDescriptor>();
			foreach (EffectDescriptor descriptor in effectDescriptorComponents)
			{
				// There is one converter call per descriptor, covering all new target ids. Each
				// batch goes back to the pool as soon as its effects are queued.
				PoolableList<Engine.Effect> effects = DescriptorConverter.CreateEffectsForTargets(descriptor, targetIds, sourceId, continuousEffect);
				QueueApplicationEffects(effects);
				Instances.Return(effects);
			}
			// The component list is returned only after the loop over it finishes.
			Instances.Return(effectDescriptorComponents);
		}

		private void AddRemovalEffects (Entity continuousEffect, int sourceId, PoolableList<int> targetIds)
		{
			PoolableList<Component> removableEffectDescriptorComponents = continuousEffect.GetComponents<RemovableEffectDescriptor>();
			foreach (RemovableEffectDescriptor descriptor in removableEffectDescriptorComponents)
			{
				PoolableList<Engine.Effect> effects = CreateRemovalEffects(continuousEffect, sourceId, targetIds, descriptor);
				// Removal effects join the current group, while application effects are queued
				// after it.
				Effects.AddToCurrentGroup(effects);
				Instances.Return(effects);
			}
			Instances.Return(removableEffectDescriptorComponents);
		}

		private PoolableList<Engine.Effect> CreateRemovalEffects (Entity continuousEffect, int sourceId, IEnumerable<int> targetIds, RemovableEffectDescriptor descriptor)
		{
			PoolableList<Engine.Effect> effects = DescriptorConverter.CreateRemovalEffectsForTargets(descriptor, targetIds, sourceId, continuousEffect);
			// Target validation is switched off on every removal effect before it is queued.
			for (int i = 0; i < effects.Count; ++i)
			{
				effects[i].RequiresTargetValidation = false;
			}
			return effects;
		}

		private PoolableList<int> FindNewTargetIds (Entity continuousEffect, EntityQueryContext context)
		{
			ActiveTargets activeTargets = continuousEffect.GetComponent<ActiveTargets>();
			// The finder's pooled list becomes the result and is filtered in place, so
			// ApplyEffects returns it to the pool.
			PoolableList<int> newTargets = TargetFinder.FindTargets(continuousEffect, context);
			foreach (int activeTargetId in activeTargets.TargetIds)
			{
				newTargets.Remove(activeTargetId);
			}
			return newTargets;
		}

		private PoolableList<int> FindTargetIdsToRemove (Entity continuousEffect, EntityQueryContext context)
		{
			// Acquired here and returned by ApplyEffects together with the new-id list.
			PoolableList<int> toRemove = Instances.Acquire<PoolableList<int>>();
			ActiveTargets activeTargets = continuousEffect.GetComponent<ActiveTargets>();
			PoolableList<int> targets = TargetFinder.FindTargets(continuousEffect, context);
			foreach (int activeTargetId in activeTargets.TargetIds)
			{
				if (!targets.Contains(activeTargetId))
				{
					toRemove.Add(activeTargetId);
				}
			}
			// Only the search list is returned here, because toRemove still belongs to the caller.
			Instances.Return(targets);
			return toRemove;
		}

		private void QueueApplicationEffects (IEnumerable<Engine.Effect> effects)
		{
			foreach (Engine.Effect effect in effects)
			{
				// Each effect is queued with its own call, in the converter's order.
				Effects.AddAfterCurrentGroup(effect);
			}
		}
	}
}
