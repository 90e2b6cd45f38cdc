/*
 * Builds the overlay list for an inspected card from the container it sits in: the mulligan
 * screen, the ally hand, the opponent hand, or all lanes, tested in that order with the first
 * match winning. Lanes are walked in combat order, keeping only cards that pass
 * InspectabilityChecker and then adding each lane's active environment. Each item carries the card
 * guid, entity id and creation source guid, and the config records which index to show first.
 */
using System;
using System.Collections.Generic;

using BravoNor.CardInspection;
using BravoNor.Core;
using BravoNor.Core.Systems;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public partial class CardInspectionUtilities
	{
		[Inject]
		public EntityModel EntityModel { private get; set; }

		[Inject]
		public NonEntityViewMapper NonEntityViewMapper { private get; set; }

		[Inject]
		public EntityViewMapper EntityViewMapper { private get; set; }

		[Inject]
		public PlayableLocationEntityFinder PlayableLocationEntityFinder { private get; set; }

		[Inject]
		public LocationSorter LocationSorter { private get; set; }

		[Inject]
		public CardInspectabilityChecker InspectabilityChecker { private get; set; }

		[Inject]
		public CreationSourceFinder CreationSourceFinder { private get; set; }

		public CardInspectionOverlayConfig GatherInspectionConfigForEntityAndNeighbors(int entityId)
		{
			var config = new CardInspectionOverlayConfig();
			var cardView = EntityViewMapper.GetViewObject<CardView>(entityId);

			// Filling must come before SetAsFirstCard, because that method searches the filled
			// list for the inspected card.
			AddInspectionItems(cardView, config);
			SetAsFirstCard(cardView, config);

			return config;
		}

		private void AddInspectionItems(CardView cardView, CardInspectionOverlayConfig config)
		{
			// If no container matches, the list stays empty and SetAsFirstCard adds the inspected
			// card alone.
			if (IsCardInMulliganView(cardView))
			{
				FillWithInspectableCardsInMulliganView(config);
			}
			else if (IsCardInHand(cardView, NonEntityViewId.AllyHand))
			{
				FillWithInspectableCardsInHand(config, NonEntityViewId.AllyHand);
			}
			else if (IsCardInHand(cardView, NonEntityViewId.OpponentHand))
			{
				FillWithInspectableCardsInHand(config, NonEntityViewId.OpponentHand);
			}
			else if (InspectabilityChecker.IsCardInLane(cardView))
			{
				FillWithInspectableCardsInLanes(config);
			}
		}

		private void SetAsFirstCard(CardView cardView, CardInspectionOverlayConfig config)
		{
			var entityId = cardView.GetCardEntityId();
			// The initial index is the inspected card's position in the list. For example, items
			// for entities 7, 12 and 15 with card 12 inspected give index 1. An empty list gets
			// the card added and index 0.
			var indexOfItemInView = config.ItemsToBeViewed.FindIndex(arg => arg.EntityId == entityId);
			if (indexOfItemInView == -1)
			{
				AddToConfig(config, cardView);
				indexOfItemInView = 0;
			}

			config.InitiallyViewedItemIndex = indexOfItemInView;
		}

		private bool IsCardInHand(CardView cardView, NonEntityViewId nonEntityViewId)
		{
			var hand = NonEntityViewMapper.GetViewObject<HandView>(nonEntityViewId);
			var cardsInHand = hand.GetCardsInHand();
			return cardsInHand.Contains(cardView);
		}

		/// <summary>
		/// Hand cards, from either hand, are added in hand order with no inspectability filter.
		/// </summary>
		private void FillWithInspectableCardsInHand(CardInspectionOverlayConfig config, NonEntityViewId handId)
		{
			var hand = NonEntityViewMapper.GetViewObject<HandView>(handId);

			var cardsInHand = hand.GetCardsInHand();
			for (var i = 0; i < cardsInHand.Count; i++)
			{
				AddToConfig(config, cardsInHand[i]);
			}
		}

		private void AddToConfig(CardInspectionOverlayConfig config, CardView card)
		{
			var cardGuid = card.GetCardGuid();
			var entityId = card.GetCardEntityId();
			var item = new InspectionItem(cardGuid)
			{
				EntityId = entityId,
				CreationSourceGuid = CreationSourceFinder.FindCreationSourceGuid(entityId)
			};
			config.ItemsToBeViewed.Add(item);
		}

		private bool IsCardInMulliganView(CardView cardView)
		{
			var mulliganView = NonEntityViewMapper.GetViewObject<MulliganView>(NonEntityViewId.LocalMulliganScreen);

			var mulliganCards = mulliganView.GetCards();
			return mulliganCards.Contains(cardView);
		}

		private void FillWithInspectableCardsInMulliganView(CardInspectionOverlayConfig config)
		{
			var mulliganView = NonEntityViewMapper.GetViewObject<MulliganView>(NonEntityViewId.LocalMulliganScreen);

			var mulliganCards = mulliganView.GetCards();
			for (var i = 0; i < mulliganCards.Count; i++)
			{
				AddToConfig(config, mulliganCards[i]);
			}
		}

		private void FillWithInspectableCardsInLanes(CardInspectionOverlayConfig config)
		{
			var cardEntities = FindCardEntitiesInLanes();

			for (var i = 0; i < cardEntities.Count; i++)
			{
				var cardEntity = cardEntities[i];
				// Entities are mapped back to their card views because items are built from views.
				var cardView = EntityViewMapper.GetViewObject<CardView>(cardEntity.Id);
				AddToConfig(config, cardView);
			}
		}

		/// <summary>
		/// Lanes are taken in combat order, each giving its cards and then its environment.
		/// </summary>
		private List<Entity> FindCardEntitiesInLanes()
		{
			var lanes = PlayableLocationEntityFinder.FindLaneEntitiesInCombatOrder();
			var cardEntities = new List<Entity>();
			foreach (var lane in lanes)
			{
				AddEntitiesInLane(lane, cardEntities);
			}
			return cardEntities;
		}

		private void AddEntitiesInLane(Entity lane, ICollection<Entity> cardEntities)
		{
			var laneView = EntityViewMapper.GetViewObject<LaneViewController>(lane.Id);
			AddCards(cardEntities, laneView);
			AddEnvironment(cardEntities, laneView);
		}

		private void AddCards(ICollection<Entity> cardEntities, LaneViewController laneView)
		{
			var cardViews = laneView.GetCardViews();
			foreach (var cardView in cardViews)
			{
				var cardEntityId = cardView.GetCardEntityId();
				// Only cards passing IsInspectableInLane are kept: the local player's cards, plus
				// other cards unless they are gravestones while spying is off.
				var isInspectableInLane = InspectabilityChecker.IsInspectableInLane(cardView);
				if (isInspectableInLane)
				{
					var entity = EntityModel.GetEntityById(cardEntityId);
					cardEntities.Add(entity);
				}
			}
		}

		private void AddEnvironment(ICollection<Entity> cardEntities, LaneViewController laneView)
		{
			// The environment is added after the lane's cards and skips the inspectability filter.
			var environment = laneView.ActiveEnvironment;
			if (environment != null)
			{
				var entityId = environment.GetCardEntityId();
				var entity = EntityModel.GetEntityById(entityId);
				cardEntities.Add(entity);
			}
		}
	}
}
