using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
	/// <summary>
	/// A fighter's attack in a lane becomes the damage it deals there: a fighter attacking as
	/// itself strikes with its own attack, an ability's attack with the amount it names.
	/// </summary>
	public class AttackInLaneSystem : EffectSystem
	{
		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EffectCollection Effects { private get; set; }

		[Inject]
		public EntityModel Entities { private get; set; }

		[Inject]
		public FighterDamageEffectCreator DamageEffectCreator { private get; set; }

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<AttackInLaneEffect>(ProcessEffect);
		}

		public void ProcessEffect(AttackInLaneEffect effect)
		{
			Entity fighter = Entities.GetEntityById(effect.SourceId);
			if (fighter == null)
			{
				return;
			}

			PoolableList<Effect> damage = effect.AttackAsFighter
				? DamageEffectCreator.CreateEffectsForFighterInLane(fighter, effect.TargetId)
				: DamageEffectCreator.CreateEffectsForAttackingInLane(effect.SourceId, effect.TargetId, effect.DamageAmount);
			if (damage.Count > 0)
			{
				Effects.AddToCurrentGroup(damage);
			}
			Instances.Return(damage);
		}
	}
}
