/*
 * Tracks a craft as one signed count, NetChange, measured against the quantity and sparks captured
 * at construction. Buys raise the count and sells lower it, each gated by CanBuy or CanSell, and
 * GetResults hands the count out for the commit. The prices flip with the sign of NetChange, so
 * undoing a step moves sparks back by the price that step used.
 */
namespace BravoNor.Crafting
{
    /// <summary>
    /// One in-progress craft for a single card. Only the net change counts: buying back a card
    /// sold in this transaction refunds its sell price, and selling a card bought in it refunds
    /// its buy price, so the player can undo step by step.
    /// </summary>
    public class CraftTransaction
    {
        private readonly int CardId;
        private readonly int StartingQuantity;
        private readonly int StartingSparks;
        private readonly int CraftingBuy;
        private readonly int CraftingSell;
        /// <summary>
        /// A positive value means copies bought and a negative value means copies sold; zero means
        /// there is nothing to commit.
        /// </summary>
        private int NetChange;

        public CraftTransaction(int cardId, int ownedAmount, int sparks, int craftingBuy, int craftingSell)
        {
            CardId = cardId;
            StartingQuantity = ownedAmount;
            StartingSparks = sparks;
            CraftingBuy = craftingBuy;
            CraftingSell = craftingSell;
        }

        public int GetCardId()
        {
            return CardId;
        }

        public bool IsCraftable()
        {
            return CraftingBuy > 0;
        }

        public bool IsNetSell()
        {
            return NetChange < 0;
        }

        public bool IsNetBuy()
        {
            return NetChange > 0;
        }

        public bool NeedsCommit()
        {
            return NetChange != 0;
        }

        public int PostTransactionQuantityOwned()
        {
            return StartingQuantity + NetChange;
        }

        public int GetSparkBalance()
        {
            return SparkBalanceAt(NetChange);
        }

        public int GetBuyPrice()
        {
            return IsNetSell() ? CraftingSell : CraftingBuy;
        }

        public int GetSellPrice()
        {
            return IsNetBuy() ? CraftingBuy : CraftingSell;
        }

        public bool CanBuy()
        {
            // Checks the balance one buy further on; with 100 sparks, a buy price of 40 and
            // NetChange 2, the balance would be 100 - 3*40 = -20, so the third buy is refused.
            return IsCraftable() && SparkBalanceAt(NetChange + 1) >= 0;
        }

        public bool CanSell()
        {
            // Selling needs a copy left after the pending change, plus either a pending buy to
            // undo or a positive sell price.
            return PostTransactionQuantityOwned() > 0 && (IsNetBuy() || CraftingSell > 0);
        }

        public void TryBuy()
        {
            if (CanBuy())
            {
                NetChange++;
            }
        }

        public void TrySell()
        {
            if (CanSell())
            {
                NetChange--;
            }
        }

        public void Reset()
        {
            NetChange = 0;
        }

        public CraftCardDto GetResults()
        {
            return new CraftCardDto { cardId = CardId, amount = NetChange };
        }

        private int SparkBalanceAt(int netChange)
        {
            // Sells add sparks: NetChange -2 with a sell price of 5 gives StartingSparks + 10.
            return netChange >= 0 ? StartingSparks - netChange * CraftingBuy : StartingSparks - netChange * CraftingSell;
        }
    }
}
