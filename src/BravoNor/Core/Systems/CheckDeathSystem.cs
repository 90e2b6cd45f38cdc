/*
 * Death is handled in two steps. A CheckDeathEffect scans the board and adds one DestroyCardEffect
 * for each dead fighter to the current group, all in one batch. The same system's
 * DestroyCardEffect handler then takes each card off its lanes, keeps those lanes in InLimbo,
 * records the destruction in History and queues the card's move to its owner's discard pile.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
	/// <summary>
	/// Fighters on the board with no health left are destroyed: each leaves its lanes and goes to
	/// its owner's discard pile.
	/// </summary>
	public class CheckDeathSystem : EffectSystem
	{
		[Inject]
		public InstanceManager Instances { private get; set; }

		[Inject]
		public EffectCollection Effects { private get; set; }

		[Inject]
		public EntityFinder Finder { private get; set; }

		[Inject]
		public EntityModel Entities { private get; set; }

		[Inject]
		public History History { private get; set; }

		private readonly EntityQuery OnBoardQuery = new HasComponentQuery(typeof(LaneElement));

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<CheckDeathEffect>(ProcessEffect);
			router.RegisterForEffect<DestroyCardEffect>(ProcessEffect);
		}

		public void ProcessEffect(CheckDeathEffect effect)
		{
			var destroyed = new List<Effect>();
			foreach (Entity card in Finder.FindEntities(OnBoardQuery))
			{
				Health health = card.GetComponent<Health>();
				// Health at or below zero counts, so a fighter at -3 dies just like one at 0;
				// entities with a Player component are never destroyed here.
				if (health != null && !card.HasComponent<Player>() && health.CalculateHealth() <= 0)
				{
					var destroy = Instances.Acquire<DestroyCardEffect>();
					destroy.TargetId = card.Id;
					destroyed.Add(destroy);
				}
			}
			if (destroyed.Count > 0)
			{
				Effects.AddToCurrentGroup(destroyed);
			}
		}

		public void ProcessEffect(DestroyCardEffect effect)
		{
			Entity card = Entities.GetEntityById(effect.TargetId);
			LaneElement laneElement = card == null ? null : card.GetComponent<LaneElement>();
			// Cards already off the board are skipped, so a second DestroyCardEffect for the same
			// card does nothing once its LaneElement is gone.
			if (laneElement == null)
			{
				return;
			}

			InLimbo limbo = card.GetOrAddComponent<InLimbo>();
			foreach (int laneId in laneElement.LaneIds)
			{
				Entities.GetComponentByEntityId<Lane>(laneId).RemoveFighter(card.Id);
				limbo.AddLastLocation(laneId);
			}
			card.RemoveComponent<LaneElement>();

			var record = History.AddRecord<DestroyCardRecord>();
			record.TargetId = card.Id;
			record.SourceId = effect.SourceId;

			Owner owner = card.GetComponent<Owner>();
			Entity player = owner == null ? null : Entities.GetEntityById(owner.OwnerId);
			// A card with no Owner, or whose owner entity is not found, stays in limbo with no
			// discard move.
			if (player != null)
			{
				var discard = Instances.Acquire<MoveToDiscardPileEffect>();
				discard.TargetId = card.Id;
				discard.DiscardPileId = PlayerUtils.GetDiscardPileEntityFromPlayer(player, Entities).Id;
				Effects.AddToCurrentGroup(discard);
			}
		}
	}
}
