using System.Collections.Generic;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Read access to the card catalogue. The Get-all methods append to the caller's list.
    /// </summary>
    public interface CardDataProvider
    {
        CardData GetCardData(int cardGuid);
        void GetAllCardIds(List<int> cardIds);
        void GetAllCards(List<CardData> cards);
        void GetAllCardsInSet(List<CardData> cards, string set);
    }
}
