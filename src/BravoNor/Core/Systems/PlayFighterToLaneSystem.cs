using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
	/// <summary>
	/// Puts a fighter played from the hand into the lane it targets, at the place in its owner's
	/// line the play asks for; tricks and environments are left to their own systems.
	/// </summary>
	public class PlayFighterToLaneSystem : EffectSystem
	{
		[Inject]
		public EntityModel Entities { private get; set; }

		[Inject]
		public HandModifier HandModifier { private get; set; }

		[Inject]
		public CardTypeUtils CardTypeUtils { private get; set; }

		[Inject]
		public History History { private get; set; }

		public void RegisterEffectHandlers(EffectRouter router)
		{
			router.RegisterForEffect<PlayCardEffect>(ProcessEffect);
		}

		public void ProcessEffect(PlayCardEffect effect)
		{
			if (!CardTypeUtils.IsFighterCard(effect.TargetId) || effect.SelectedTargetIds.Count == 0)
			{
				return;
			}

			Entity card = Entities.GetEntityById(effect.TargetId);
			int laneId = effect.SelectedTargetIds[0];
			Lane lane = Entities.GetComponentByEntityId<Lane>(laneId);

			// The hand is read while the card is still in it.
			int handId = HandUtils.GetContainingHandId(card);
			HandModifier.RemoveCard(Entities.GetEntityById(handId), card);

			Owner owner = card.GetOrAddComponent<Owner>();
			if (owner.OwnerId == Entity.INVALID_ID)
			{
				owner.OwnerId = effect.PlayerId;
			}
			int ownerId = owner.OwnerId;
			int order = lane.AddFighterForPlayer(new LanePlacementData(card.Id, laneId, ownerId, effect.OrderInTargetLocation));
			card.GetOrAddComponent<LaneElement>().LaneIds.Add(laneId);

			var record = History.AddRecord<PlayCardToLanesRecord>();
			record.CardId = card.Id;
			record.HandId = handId;
			record.OrderInLane = order;
			record.IsFaceDown = card.HasComponent<FaceDown>();
			record.LaneIds.Add(laneId);
		}
	}
}
