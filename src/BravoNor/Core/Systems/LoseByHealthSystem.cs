/*
 * Checks for a losing player each time a DamageEffect is handled. The fixed query picks entities
 * that have a Player component and match ZeroHealthQuery. LossProccessor sorts those matches with
 * PlayerByHealthComparer and processes the first one. When several players match, one with a
 * Zombies component is ordered ahead of one without.
 */
using System.Collections;
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems
{
	public class PlayerByHealthComparer : Comparer<Entity>
	{
		/// <summary>
		/// Returns 0 when both players have Zombies and 1 when player1 lacks it. It returns -1 only
		/// when player1 has Zombies and player2 does not.
		/// </summary>
		public override int Compare (Entity player1, Entity player2)
		{
			bool player1HasZombies = player1.HasComponent<Zombies>();
			bool player2HasZombies = player2.HasComponent<Zombies>();
			if (player1HasZombies && player2HasZombies)
			{
				return 0;
			}
			if (!player1HasZombies)
			{
				return 1;
			}
			return -1;
		}
	}

	public class LoseByHealthSystem : EffectSystem
	{		
		[Inject]
		public LossProccessor LossProccessor { private get; set; }

		private readonly IComparer PlayerComparer = new PlayerByHealthComparer();
		private readonly EntityQuery PlayerQuery = CreatePlayerHealthQuery();

		public void RegisterEffectHandlers (EffectRouter router)
		{
			router.RegisterForEffect<DamageEffect>(ProcessEffect);
		}

		public void ProcessEffect (DamageEffect effect)
		{
			// When no player matches, FindLosingPlayer returns null and ProcessPotentialLoss then
			// does nothing.
			Entity losingPlayerEntity = LossProccessor.FindLosingPlayer(PlayerQuery, PlayerComparer);
			LossProccessor.ProcessPotentialLoss(losingPlayerEntity);
		}

		private static EntityQuery CreatePlayerHealthQuery()
		{
			CompositeAllQuery playerQuery = new CompositeAllQuery();
			playerQuery.AddQuery(new HasComponentQuery(typeof(Player)));
			playerQuery.AddQuery(new ZeroHealthQuery());
			return playerQuery;
		}
	}
}
