/*
 * Names the two directions of a craft transaction: buying or selling.
 */
namespace BravoNor.Quests
{
    public enum CraftTransactionType
    {
        Buy,
        Sell
    }
}
