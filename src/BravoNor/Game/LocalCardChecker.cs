/*
 * Answers whether a card belongs to the local player by comparing the card entity's Owner
 * component with the local player's entity id. It also answers whether a card view sits in the
 * ally or opponent hand view.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    public class LocalCardChecker
    {
        #pragma warning disable
        [Inject]
		public GameModel GameModel { private get; set; }
		
        [Inject]
		public EntityModel EntityModel { private get; set; }
		
        [Inject]
		public NonEntityViewMapper NonEntityViewMapper { private get; set; }
        #pragma warning restore

 		/// <summary>
 		/// The view overload reads the card's entity id and defers to the id check.
 		/// </summary>
 		public virtual bool IsCardLocal(CardView card)
 		{
 			return IsCardLocal(card.GetCardEntityId());
 		}

 		public virtual bool IsCardLocal(int cardId)
 		{
            Entity localPlayerEntity = EntityModel.GetEntityById(GameModel.LocalPlayerId);
 			Entity cardEntity = EntityModel.GetEntityById(cardId);
 			// Both entities are looked up on each call, and the card entity must carry an Owner
 			// component.
 			return cardEntity.GetComponent<Owner>().OwnerId == localPlayerEntity.Id;
 		}

        public bool IsInLocalHand(CardView card)
        {
            HandView hand = NonEntityViewMapper.GetViewObject<HandView>(NonEntityViewId.AllyHand);
			return hand.GetCardsInHand().Contains(card);
        }

        public bool IsInOpponentHand(CardView card)
        {
            HandView hand = NonEntityViewMapper.GetViewObject<HandView>(NonEntityViewId.OpponentHand);
			return hand.GetCardsInHand().Contains(card);
        }
    }
}
