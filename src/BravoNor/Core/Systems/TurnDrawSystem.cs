using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems
{
	/// <summary>
	/// From the second turn on, every player draws at the start of a turn as many cards as the
	/// hand's draw config gives for a turn; the first turn is played with the opening hand.
	/// </summary>
	public class TurnDrawSystem : EffectSystem
	{
		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EffectCollection Effects { private get; set; }

		[Inject]
		public EntityFinder Finder { private get; set; }

		[Inject]
		public EntityModel Model { private get; set; }

		private readonly EntityQuery PlayerQuery = new HasComponentQuery(typeof(Player));

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<TurnStartEffect>(ProcessEffect);
		}

		public void ProcessEffect(TurnStartEffect effect)
		{
			foreach (Entity player in Finder.FindEntities(PlayerQuery))
			{
				TurnCounter counter = player.GetComponent<TurnCounter>();
				if (counter != null && counter.Count > 0)
				{
					QueueTurnDraws(player);
				}
			}
		}

		private void QueueTurnDraws(Entity player)
		{
			Entity hand = PlayerUtils.GetHandEntityFromPlayer(player, Model);
			Entity deck = PlayerUtils.GetDeckEntityFromPlayer(player, Model);
			int draws = hand.GetComponent<DrawConfig>().NumToDrawFromDeckPerTurn;
			for (int i = 0; i < draws; i++)
			{
				var draw = Instances.Acquire<DrawCardEffect>();
				draw.PlayerId = player.Id;
				draw.DeckId = deck.Id;
				draw.HandId = hand.Id;
				Effects.AddToCurrentGroup(draw);
			}
		}
	}
}
