/*
 * Holds the rewards of one game for the reward flow. Each Has check counts a reward as present
 * only when its field is positive, non-empty or not -1. RewardsCoordinator uses these checks to
 * decide which reward screens to show.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.ScheduledEvents;

namespace BravoNor.GameOver
{
    public class RewardPresentation
    {
        public string TitleLocKey;

        /// <summary>
        /// Not read by any of the checks below.
        /// </summary>
        public bool MaxSilverAcquired = false;
        public int Gems = 0;
        public int Sparks = 0;
        public int OriginalEventBoostsCount = 0;
        public int OriginalEventPoints = 0;
        public int BaseEventPoints = 0;
        public float EventPointMultiplier = 0;
        public CardColor EventPointBonusColors;
        public Dictionary<Currency, int> Currencies = new Dictionary<Currency, int>();
        public List<UnopenedBoosterPack> FtuePackContents = new List<UnopenedBoosterPack>();
        /// <summary>
        /// -1 means no card; HasCard tests against exactly this value.
        /// </summary>
        public int CardId = -1;
        /// <summary>
        /// An empty string means no pack, matching HasPack's null-or-empty test.
        /// </summary>
        public string PackId = string.Empty;

        #region Checkers

        public bool HasGems()
        {
            return Gems > 0;
        }

        public bool HasSparks()
        {
            return Sparks > 0;
        }

        public bool HasEventPoints()
        {
            // Tests BaseEventPoints only; the Original event fields play no part in this check.
            return BaseEventPoints > 0;
        }

        public bool HasEventPointMultiplier()
        {
            // The default of 0 counts as no multiplier.
            return EventPointMultiplier > 0;
        }

        public bool HasFtuePacks()
        {
            return FtuePackContents.Count > 0;
        }

        public bool HasPack()
        {
            return !string.IsNullOrEmpty(PackId);
        }

        public bool HasCard()
        {
            return CardId != -1;
        }

        public int GetMultipliedEventPoints()
        {
            // Combines BaseEventPoints with EventPointMultiplier through ScheduledEventsUtility;
            // the rounding of the result is left to that helper.
            return ScheduledEventsUtility.MultiplyEventPoints(BaseEventPoints, EventPointMultiplier);
        }
        #endregion

    }
}
