/*
 * Keeps card data in memory keyed by card guid and serves as both the setter and the provider.
 * Setting an existing guid replaces its data, and unknown guids return null. The bulk getters
 * append to caller-supplied lists without clearing them, in dictionary enumeration order.
 */
using System.Collections.Generic;

namespace BravoNor.Core.Utilities
{
    public class CardDataMapper : CardDataProvider, CardDataSetter
    {
        private readonly Dictionary<int,CardData> CardDataMap = new Dictionary<int, CardData>();

        public virtual void SetCardData(int cardGuid, CardData cardData)
        {
            CardDataMap[cardGuid] = cardData;
        }

        public virtual CardData GetCardData(int cardGuid)
        {
            CardData cardData;
            CardDataMap.TryGetValue(cardGuid, out cardData);
            return cardData;
        }

        public void GetAllCardIds(List<int> cardIds)
        {
            cardIds.AddRange(CardDataMap.Keys);
        }

        public void GetAllCards(List<CardData> cards)
        {
            cards.AddRange(CardDataMap.Values);
        }

        public void GetAllCardsInSet(List<CardData> cards, string set)
        {
            foreach (var dataPair in CardDataMap)
            {
                // Set names are matched by exact string equality, so differing case counts as a
                // different set.
                if (set == dataPair.Value.Set)
                {
                    cards.Add(dataPair.Value);
                }
            }
        }
    }
}
