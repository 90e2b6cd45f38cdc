/*
 * Decides whether a card entity may be opened for inspection. Entities that are not cards never
 * qualify, and the local player's cards always do. Other cards must lie in a lane and must not be
 * gravestones while gravestone spying is off. IsInspectableInLane applies the ownership and
 * gravestone rules without the lane check, for cards already taken from a lane.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
	public class CardInspectabilityChecker
	{
		[Inject]
		public CardTypeUtils CardTypeUtils { private get; set; }

		[Inject]
		public GameModel GameModel { private get; set; }

		[Inject]
		public EntityViewMapper EntityViewMapper { private get; set; }

		[Inject]
		public PlayableLocationEntityFinder PlayableLocationEntityFinder { private get; set; }

		[Inject]
		public GravestoneInspectionModel GravestoneInspectionModel { private get; set; }

		public bool CanInspectEntity(int entityId)
		{
			var isCard = CardTypeUtils.IsType<Card>(entityId);
			if (isCard)
			{
				return CanInspectCard(entityId);
			}
			return false;
		}

		private bool CanInspectCard(int entityId)
		{
			var isLocalPlayersCard = GameModel.IsLocalPlayersCard(entityId);
			if (isLocalPlayersCard)
			{
				return true;
			}

			var cardView = EntityViewMapper.GetViewObject<CardView>(entityId);
			// The gravestone test runs before the lane scan, so a hidden gravestone is refused
			// even if it sits in a lane.
			if (IsUninspectableGravestone(cardView))
			{
				return false;
			}

			return IsCardInLane(cardView);
		}

		private bool IsUninspectableGravestone(CardView cardView)
		{
			// While spying is allowed, no gravestone counts as uninspectable.
			if (GravestoneInspectionModel.CanSpyOnGravestones())
			{
				return false;
			}
			return cardView.IsGravestone();
		}

		/// <summary>
		/// Scans every lane view in turn and returns false when none contains the card.
		/// </summary>
		public bool IsCardInLane(CardView cardView)
		{
			var lanes = PlayableLocationEntityFinder.FindLaneEntities();
			foreach (var laneEntity in lanes)
			{
				var laneView = EntityViewMapper.GetViewObject<LaneViewController>(laneEntity.Id);
				if (laneView.Contains(cardView))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// CardInspectionUtilities uses this to filter the cards it collects from lanes.
		/// </summary>
		public bool IsInspectableInLane(CardView cardView)
		{
			var entityId = cardView.GetCardEntityId();
			var isLocalPlayersCard = GameModel.IsLocalPlayersCard(entityId);
			if (isLocalPlayersCard)
			{
				return true;
			}
			var isUninspectableGravestone = IsUninspectableGravestone(cardView);
			return !isUninspectableGravestone;
		}
	}
}
