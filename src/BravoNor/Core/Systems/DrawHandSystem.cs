/*
 * On StartGameEffect it records the start of the draw-hand phase and gives every entity with a
 * Player component one effect group. The group holds draws from that player's deck to their hand,
 * followed by a MarkInitialDrawEffect. When the mark runs, every card then in the targeted hand
 * gets an InitialDraw component, and a DrawPlayerHandRecord names the player.
 */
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
	/// At game start every player draws the opening hand its hand's draw config asks for; the
	/// cards drawn are then marked as the opening hand, which the mulligan may send back.
	/// </summary>
	public class DrawHandSystem : EffectSystem
	{
		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EffectCollection Effects { private get; set; }

		[Inject]
		public EntityFinder Finder { private get; set; }

		[Inject]
		public EntityModel Model { private get; set; }

		[Inject]
		public History History { private get; set; }

		private readonly EntityQuery PlayerQuery = new HasComponentQuery(typeof(Player));

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<StartGameEffect>(ProcessEffect);
			router.RegisterForEffect<MarkInitialDrawEffect>(ProcessEffect);
		}

		public void ProcessEffect(StartGameEffect effect)
		{
			History.AddRecord<DrawHandPhaseStartRecord>();
			foreach (Entity player in Finder.FindEntities(PlayerQuery))
			{
				QueueOpeningHand(player);
			}
		}

		private void QueueOpeningHand(Entity player)
		{
			Entity hand = PlayerUtils.GetHandEntityFromPlayer(player, Model);
			Entity deck = PlayerUtils.GetDeckEntityFromPlayer(player, Model);
			DrawConfig config = hand.GetComponent<DrawConfig>();
			var effects = new List<Effect>();
			// InitialDrawsFromDeck of 4 gives a group of five effects: four draws, then the mark.
			// At 0 the group holds only the mark.
			for (int i = 0; i < config.InitialDrawsFromDeck; i++)
			{
				var draw = Instances.Acquire<DrawCardEffect>();
				draw.PlayerId = player.Id;
				draw.DeckId = deck.Id;
				draw.HandId = hand.Id;
				effects.Add(draw);
			}
			var mark = Instances.Acquire<MarkInitialDrawEffect>();
			mark.PlayerId = player.Id;
			mark.TargetId = hand.Id;
			effects.Add(mark);
			// Each player gets a separate group.
			Effects.AddGroup(effects);
		}

		public void ProcessEffect(MarkInitialDrawEffect effect)
		{
			Hand hand = Model.GetComponentByEntityId<Hand>(effect.TargetId);
			// Cards that were already in the hand before the draws are marked too.
			foreach (int cardId in hand.CardIds)
			{
				// GetOrAdd leaves an already marked card as it is.
				Model.GetEntityById(cardId).GetOrAddComponent<InitialDraw>();
			}
			History.AddRecord<DrawPlayerHandRecord>().SetValue(RecordKey.PlayerId, effect.PlayerId);
		}
	}
}
