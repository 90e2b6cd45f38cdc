/*
 * Contract for per-card inventory ceilings and PVE award checks, plus the per-card record behind
 * them.
 */
namespace ValidationAndParsing {
    
    public interface ICardDataProvider{
        int GetMaxForCard(string cardId);
        bool IsPveAwardable(string cardId);
    }

    public struct CardData {
        public bool IsInSilverSet;
        public int MaxCountInInventory;
    }
}
