/*
 * Lowers a target's Health by a DamageEffect's amount, writes a DamageRecord with the effect's
 * fields and the health left, and queues a CheckDeathEffect after the current effect group when a
 * non-player target has just dropped to zero or below.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
	/// <summary>
	/// Damage that was not blocked or redirected comes off the target's health. A fighter brought
	/// to no health is taken off the board once the current group is over.
	/// </summary>
	public class DamageSystem : EffectSystem
	{
		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EffectCollection Effects { private get; set; }

		[Inject]
		public EntityModel Entities { private get; set; }

		[Inject]
		public History History { private get; set; }

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<DamageEffect>(ProcessEffect);
		}

		public void ProcessEffect(DamageEffect effect)
		{
			Entity target = Entities.GetEntityById(effect.TargetId);
			Health health = target == null ? null : target.GetComponent<Health>();
			// A missing target, a target without Health, or an amount of zero or less ends here
			// with no record.
			if (health == null || effect.DamageAmount <= 0)
			{
				return;
			}

			// Health before the hit is kept for the death check below.
			int healthBefore = health.CalculateHealth();
			health.TakeDamage(effect.DamageAmount);

			var record = History.AddRecord<DamageRecord>();
			record.SourceId = effect.SourceId;
			record.TargetId = effect.TargetId;
			record.PlayerId = effect.PlayerId;
			record.EffectGroupId = effect.EffectGroupId;
			record.DamageAmount = effect.DamageAmount;
			record.AbsoluteHealth = health.CalculateHealth();
			record.LaneId = effect.LaneId;
			record.ShowParticleEffect = effect.ShowParticleEffect;
			record.WillKillHero = effect.WillKillHero;
			record.Tags.AddRange(effect.Tags);

			// Players are left out. With 3 health and 5 damage, health is 3 before and -2 after,
			// so one check is queued; a later hit on -2 queues none.
			if (!target.HasComponent<Player>() && healthBefore > 0 && health.CalculateHealth() <= 0)
			{
				Effects.AddAfterCurrentGroup(Instances.Acquire<CheckDeathEffect>());
			}
		}
	}
}
