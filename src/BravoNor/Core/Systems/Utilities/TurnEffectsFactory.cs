using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems.Utilities
{
	/// <summary>
	/// Makes the phases of one turn, in their order: the zombies play, the plants play, the
	/// zombies may play tricks in the surprise phase (unless the game turned it off), the hidden
	/// zombies are revealed, and the lanes fight. A player's phase waits on that player and ends
	/// with a phase end of its own.
	/// </summary>
	public class TurnEffectsFactory
	{
		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EntityFinder Finder { private get; set; }

		public bool SurprisePhaseEnabled = true;

		public virtual PoolableList<Effect> CreateTurnEffects()
		{
			var effects = Instances.Acquire<PoolableList<Effect>>();
			int zombies = FindPlayer(typeof(Zombies));
			int plants = FindPlayer(typeof(Plants));

			AddPlayerPhase<ZombieMainPhaseStartEffect, MainPhaseBlockingEffect>(effects, zombies);
			AddPlayerPhase<PlantMainPhaseStartEffect, MainPhaseBlockingEffect>(effects, plants);
			if (SurprisePhaseEnabled)
			{
				AddPlayerPhase<SurprisePhaseStartEffect, SurprisePhaseBlockingEffect>(effects, zombies);
			}
			effects.Add(Instances.Acquire<RevealPhaseStartEffect>());
			effects.Add(Instances.Acquire<RevealPhaseEndEffect>());
			effects.Add(Instances.Acquire<CombatPhasePreStartEffect>());
			effects.Add(Instances.Acquire<CombatPhaseStartEffect>());
			effects.Add(Instances.Acquire<CombatPhaseEndEffect>());
			return effects;
		}

		private void AddPlayerPhase<TStart, TBlocking>(PoolableList<Effect> effects, int playerId)
			where TStart : Effect where TBlocking : Effect
		{
			if (playerId == Entity.INVALID_ID)
			{
				return;
			}
			effects.Add(ForPlayer(Instances.Acquire<TStart>(), playerId));
			effects.Add(ForPlayer(Instances.Acquire<TBlocking>(), playerId));
			effects.Add(ForPlayer(Instances.Acquire<PlayerPhaseEndEffect>(), playerId));
		}

		private static Effect ForPlayer(Effect effect, int playerId)
		{
			effect.PlayerId = playerId;
			return effect;
		}

		private int FindPlayer(System.Type faction)
		{
			CompositeAllQuery query = new CompositeAllQuery();
			query.AddQuery(new HasComponentQuery(typeof(Player)));
			query.AddQuery(new HasComponentQuery(faction));
			var players = Finder.FindEntities(query);
			return players.Count > 0 ? players[0].Id : Entity.INVALID_ID;
		}
	}
}
