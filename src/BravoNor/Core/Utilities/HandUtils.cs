using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    public static class HandUtils
    {
        /// <summary>
        /// A new hand entity holding the hand's size limit and the draw counts it is dealt.
        /// </summary>
        public static Entity CreateHand(EntityModel model, int initialCardsToDrawFromDeck,
            int initialCardsToDrawFromSuperpowerPool, int numCardsToDrawPerTurn, int maxHandSize)
        {
            var hand = model.CreateEntity();
            hand.AddComponent<Hand>().MaxCards = maxHandSize;
            var drawConfig = hand.AddComponent<DrawConfig>();
            drawConfig.InitialDrawsFromDeck = initialCardsToDrawFromDeck;
            drawConfig.InitialDrawsFromSuperpowerPool = initialCardsToDrawFromSuperpowerPool;
            drawConfig.NumToDrawFromDeckPerTurn = numCardsToDrawPerTurn;
            return hand;
        }

        /// <summary>
        /// The id of the hand holding the card, or VirtualEntityIds.INVALID_ID.
        /// </summary>
        public static int GetContainingHandId(Entity card)
        {
            var element = card.GetComponent<HandElement>();
            return element == null ? VirtualEntityIds.INVALID_ID : element.HandEntityId;
        }
    }
}
