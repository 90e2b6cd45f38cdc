/*
 * Holds the values for one e-commerce analytics event: player progress figures and purchase
 * details.
 */
using System;

namespace BravoNor.CopernicusEvents
{
    public class CopernicusEcommEvent
    {
        /// <summary>
        /// These three are ints, so an unset value reads as zero rather than as absent.
        /// </summary>
        public int LifetimeGames;
        public int PvPElo;
        public int PvEElo;

        public string Sku;
        public string Type;
        public float DollarAmount;
        public string TransactionID;
        public int TransactionResult;
        public string WherePurchasedFrom;
        public string LastNodePlayed;
    }
}
