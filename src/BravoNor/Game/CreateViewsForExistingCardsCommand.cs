/*
 * Timed command that creates card views for every card entity already in a lane and places them on
 * the board. It retains itself, queries for entities that have a Card component and are in a lane,
 * and starts a load task for their ids. It releases itself once the load callback has positioned
 * each view, or at once when no such cards exist. The list passed as the callback argument is the
 * same list given to the load task, so the callback walks exactly the cards that were requested.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Game
{
    public class CreateViewsForExistingCardsCommand : TimedCommand
    {
        [Inject]
        public EntityViewMapper EntityMap { private get; set; }

        [Inject]
        public EntityFinder Finder { private get; set; }

        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }

        [Inject]
        public EntityUtils EntityUtils { private get; set; }

        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public LoadCardsTaskFactory LoadCardsTaskFactory { private get; set; }

        [Inject]
        public CardViewStateFactory ViewStateFactory { private get; set; }

        private LoadCardsTask ActiveLoadTask;
        /// <summary>
        /// Built once per command instance from two queries that must both match.
        /// </summary>
        private readonly EntityQuery CardsInLaneQuery = CreateCardsInLaneQuery();

        protected override void OnExecute()
		{
            // Keeps the command alive across the asynchronous load; each path below must end in
            // Release.
            Retain();
			{
				List<Entity> entities = Finder.FindEntities(CardsInLaneQuery);
				if (entities.Count == 0)
				{
					// Nothing to load, so the command finishes immediately.
					Release();
				}
				else
				{
					List<CardIdData> cardsToLoad = GetCardsToLoad(entities);
					// cardsToLoad is passed both as the list to load and as the callback state,
					// which HandleCardViewsCreated casts back.
					ActiveLoadTask = LoadCardsTaskFactory.CreateLoadCardsTask(cardsToLoad, HandleCardViewsCreated, cardsToLoad);
					ActiveLoadTask.Start();
				}
			}
		}

		private static List<CardIdData> GetCardsToLoad(IList<Entity> existingCards)
		{
			var existingCardData = new List<CardIdData>(existingCards.Count);

			for (var i = 0; i < existingCards.Count; i++)
			{
				var cardData = CardIdData.CreateFromEntity(existingCards[i]);
				existingCardData.Add(cardData);
			}

			return existingCardData;
		}

		private void HandleCardViewsCreated(object obj)
		{
			// This cast matches the state object passed when the load task was created.
			var cardLoadData = (List<CardIdData>) obj;

			for (var i = 0; i < cardLoadData.Count; i++)
			{
				var cardId = cardLoadData[i].EntityId;
				HandleCardViewCreated(cardId, (CardView) EntityMap.GetViewObject(cardId));
			}

			// Cleared before Release, so the finished task is no longer referenced.
			ActiveLoadTask = null;
			Release();
		}

		/// <summary>
		/// Moves the view to its slot position in the fighter's lane and registers it with the lane
		/// at that index. It then applies a board view state built from the card's face-down status
		/// and the lane's type.
		/// </summary>
		private void HandleCardViewCreated(int cardId, CardView cardView)
		{
			var laneId = EntityUtils.GetLaneIdForFighter(cardId);
			var lane = EntityMap.GetViewObject<LaneViewController>(laneId);
			var positionIndex = EntityUtils.GetPositionInLane(cardId);
			var position = lane.GetLanePositionForCard(cardId, positionIndex);
			var isFacedown = CardTypeUtils.IsType<FaceDown>(cardId);

			// The position is set before AddToLane, so the view starts at its slot.
			cardView.GetGameObject().transform.position = position;

			lane.AddToLane(cardView, positionIndex);

            var laneEntity = EntityModel.GetEntityById(laneId);
            var laneType = LaneUtils.GetLaneTypeFromEntity(laneEntity);
            var viewState = ViewStateFactory.Create(isFacedown, laneType);
            cardView.TransformOnBoard(viewState);
		}

		private static EntityQuery CreateCardsInLaneQuery()
		{
			var query = new CompositeAllQuery();
			query.AddQuery(new HasComponentQuery(typeof(Card)));
			query.AddQuery(new InLaneQuery());
			return query;
		}
    }
}
