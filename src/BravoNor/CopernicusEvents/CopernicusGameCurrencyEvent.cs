/*
 * Holds one in-game currency analytics event whose fields may each be unset, plus a readable dump
 * of them.
 */
using System;

namespace BravoNor.CopernicusEvents
{
    public class CopernicusGameCurrencyEvent
    {
        /// <summary>
        /// Nullable, so a field that was never set can be told apart from zero or the first enum
        /// value.
        /// </summary>
        public CopernicusGameCurrencySource? Source;
        public CopernicusGameCurrencyType? Type;
        public string SubType;
        public int? Amount;
        public int? TotalGrindGemsBalanceAfterEvent;
        public int? TotalPurchasedGemsBalanceAfterEvent;
        public int? CurrentBalanceAfterEvent;
        public int? PlayerRank;

        /// <summary>
        /// All eight fields are written in declaration order. An unset nullable is passed to
        /// string.Format as null and prints as empty text, so "Amount=" means no value was set.
        /// </summary>
        public override string ToString()
        {
            var s = string.Format("CopernicusGameCurrencyEvent [Source={0}, Type={1}, SubType={2}, Amount={3}, TotalGrindGemsBalanceAfterEvent={4}, " +
            "TotalPurchasedGemsBalanceAfterEvent={5}, CurrentBalanceAfterEvent={6}, PlayerRank={7}]",
                    Source,
                    Type,
                    SubType,
                    Amount,
                    TotalGrindGemsBalanceAfterEvent,
                    TotalPurchasedGemsBalanceAfterEvent,
                    CurrentBalanceAfterEvent,
                    PlayerRank);

            return s;
        }
    }
}
