/*
 * Card component carrying a card guid; -1 marks no card, and ValidId accepts only positive ids, so
 * zero is rejected as well.
 */
namespace BravoNor.Engine.Components
{
    public class Card : Component, Poolable, DeepCopyable
    {
        public const int INVALID_CARD_GUID = -1;
        public int Guid;

        public static int GetGuid(Entity entity)
        {
            Card card = entity.GetComponent<Card>();
            // An entity without a Card component yields INVALID_CARD_GUID instead of failing,
            // which ValidId then reports as invalid.
            if (card == null)
            {
                return INVALID_CARD_GUID;
            }

            return card.Guid;
        }

        public static bool ValidId(int cardGuid)
        {
            return cardGuid > 0;
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Guid = INVALID_CARD_GUID;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            Guid = ((Card)source).Guid;
        }

        public override string ToString()
        {
            return "Card: " + Guid;
        }
    }
}
