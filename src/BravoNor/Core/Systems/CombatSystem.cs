using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
	/// <summary>
	/// The fight of a turn: lanes fight one after another in their combat order. In a lane every
	/// fighter of both sides attacks at once, as one group, and the dead are taken off after the
	/// lane's fight, before the next lane fights.
	/// </summary>
	public class CombatSystem : EffectSystem
	{
		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EffectCollection Effects { private get; set; }

		[Inject]
		public EntityFinder Finder { private get; set; }

		[Inject]
		public History History { private get; set; }

		private readonly EntityQuery LaneQuery = new HasComponentQuery(typeof(Lane));

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<CombatPhaseStartEffect>(ProcessEffect);
			router.RegisterForEffect<CombatPhaseEndEffect>(ProcessEffect);
			router.RegisterForEffect<LaneCombatStartEffect>(ProcessEffect);
			router.RegisterForEffect<LaneCombatEndEffect>(ProcessEffect);
		}

		public void ProcessEffect(CombatPhaseStartEffect effect)
		{
			History.AddRecord<CombatPhaseStartRecord>();
			List<Entity> lanes = new List<Entity>(Finder.FindEntities(LaneQuery));
			lanes.Sort((a, b) => a.GetComponent<Lane>().CombatOrderIndex.CompareTo(b.GetComponent<Lane>().CombatOrderIndex));
			foreach (Entity lane in lanes)
			{
				QueueLaneCombat(lane);
			}
		}

		/// <summary>
		/// The groups go right after the combat phase start, ahead of the rest of the turn.
		/// </summary>
		private void QueueLaneCombat(Entity laneEntity)
		{
			var start = Instances.Acquire<LaneCombatStartEffect>();
			start.TargetId = laneEntity.Id;
			Effects.AddAfterCurrentGroup(start);

			var attacks = new List<Effect>();
			foreach (List<int> fighters in laneEntity.GetComponent<Lane>().PlayerToFighterMap.Values)
			{
				foreach (int fighterId in fighters)
				{
					var attack = Instances.Acquire<AttackInLaneEffect>();
					attack.SourceId = fighterId;
					attack.TargetId = laneEntity.Id;
					attack.AttackAsFighter = true;
					attacks.Add(attack);
				}
			}
			if (attacks.Count > 0)
			{
				Effects.AddAfterCurrentGroup(attacks);
				Effects.AddAfterCurrentGroup(Instances.Acquire<CheckDeathEffect>());
			}

			var end = Instances.Acquire<LaneCombatEndEffect>();
			end.TargetId = laneEntity.Id;
			Effects.AddAfterCurrentGroup(end);
		}

		public void ProcessEffect(CombatPhaseEndEffect effect)
		{
			History.AddRecord<CombatPhaseEndRecord>();
		}

		public void ProcessEffect(LaneCombatStartEffect effect)
		{
			History.AddRecord<LaneCombatStartRecord>().LaneId = effect.TargetId;
		}

		public void ProcessEffect(LaneCombatEndEffect effect)
		{
			History.AddRecord<LaneCombatEndRecord>().LaneId = effect.TargetId;
		}
	}
}
