/*
 * Holds ownership counts for one named set; the name is fixed at construction and the four
 * counters are public mutable fields with no logic.
 */
namespace BravoNor.Inventory
{
    public class PlayerCardsSetInfo
    {
        public readonly string SetName;
        
        public int TotalCardsOwnedInSet;
        public int PlayableCardsOwnedInSet;
        public int NumberOfDistinctCardsInSet;
        public int TotalNumberOfCardsInCompleteSet;

        public PlayerCardsSetInfo(string setName)
        {
            SetName = setName;
        }
    }
}
