/*
 * Gets the next card entity for a pool entity. A CardPoolOverflow component takes priority when
 * present and its NextCardId is not -1, and that id always yields a newly created card. Otherwise
 * the OrderedCardPool's next entry is used. The entry either reuses the entity it already names or
 * creates a card from its Guid and stores the new entity id in it. Creation throws
 * InvalidCardGuidException when the factory returns null.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Core.Systems.Utilities
{	
	public class PooledCardRetriever
	{
		[Inject]
		public EntityModel Model { private get; set; }

		[Inject]
		public CardEntityFactory CardFactory { private get; set; }

		public virtual Entity GetNextCard (Entity poolEntity)
		{
			int overflowCardId = GetCardIdFromOverflow(poolEntity);
			// -1 covers both a missing overflow component and an overflow that returns -1.
			if (-1 != overflowCardId)
			{
				return CreateNextCard(overflowCardId);
			}

			OrderedCardPool cardPool = poolEntity.GetComponent<OrderedCardPool>();
			return GetNextCard(cardPool);
		}
		
		private Entity GetNextCard (OrderedCardPool cardPool)
		{
			CardPoolEntry nextCard = cardPool.GetNextCard();
			// An EntityId of -1 marks an entry whose card has not been created yet.
			if (nextCard.EntityId != -1)
			{
				return Model.GetEntityById(nextCard.EntityId);
			}
			return CreateNextCard(nextCard);
		}
		
		private Entity CreateNextCard (CardPoolEntry nextCard)
		{
			Entity newCard = CreateNextCard(nextCard.Guid);
			nextCard.EntityId = newCard.Id;
			return newCard;
		}

		private Entity CreateNextCard (int guid)
		{
			Entity newCard = CardFactory.CreateCardEntityWithDefaultOwner(guid);
			if (newCard == null)
			{
				throw new InvalidCardGuidException(guid);
			}
			return newCard;
		}

		private int GetCardIdFromOverflow (Entity entity)
		{
			CardPoolOverflow overflowComponent = entity.GetComponent<CardPoolOverflow>();
			if (overflowComponent != null)
			{
				return overflowComponent.NextCardId();
			}
			return -1;
		}
	}

	public class InvalidCardGuidException : System.Exception
	{
		public InvalidCardGuidException (int guid) :
			base(string.Format("No data for card with guid {0}", guid))
		{
		}
	}
}
