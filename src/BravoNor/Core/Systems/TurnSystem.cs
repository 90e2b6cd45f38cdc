/*
 * Schedules a whole turn as effect groups when the game starts or a turn ends. In order, it queues
 * a TurnStartEffect carrying the current turn count, whatever StateCheckEffectAdder adds, a
 * TurnStartCompleteEffect, each phase effect from TurnEffectsFactory, and finally a TurnEndEffect.
 * This system also handles that final TurnEndEffect, so the end of each turn queues the next one.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
	public class TurnSystem : EffectSystem
	{
		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EffectCollection Effects { private get; set; }

		[Inject]
		public TurnEffectsFactory EffectsFactory { private get; set; }

		[Inject]
		public TurnCountGetter TurnCountGetter { private get; set; }

		[Inject]
		public StateCheckEffectAdder StateCheckEffectAdder { private get; set; }

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<StartGameEffect>(ProcessEffect);
			router.RegisterForEffect<TurnEndEffect>(ProcessEffect);
		}

		public void ProcessEffect(Effect effect)
		{
			AddTurnStartEffect();
			AddEffect<TurnStartCompleteEffect>();
			AddPhaseEffects();
			AddEffect<TurnEndEffect>();
		}

		private void AddTurnStartEffect()
		{
			AddEffect<TurnStartEffect>().TurnCount = TurnCountGetter.GetTurnCount();
			StateCheckEffectAdder.AddStateCheckEffects();
		}

		private void AddPhaseEffects()
		{
			PoolableList<Effect> effects = EffectsFactory.CreateTurnEffects();
			foreach (Effect effect in effects)
			{
				Effects.AddGroup(effect);
			}
			// The factory's pooled list goes back to the pool once each of its effects has been
			// added as a group.
			Instances.Return(effects);
		}

		private T AddEffect<T>() where T : Effect
		{
			T effect = Instances.Acquire<T>();
			Effects.AddGroup(effect);
			return effect;
		}
	}
}
