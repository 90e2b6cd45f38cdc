/*
 * Handles a super blocker's meter. A charge amount is picked by a weighted roll over the blocker's
 * table, and the meter can be filled to its maximum or changed by an amount clamped to the range 0
 * to MeterMax.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Core.Utilities;
using System;

namespace BravoNor.Core.Systems.Utilities
{
    public class HeroBlockMeterModifier
    {
        [Inject]
        public MtRandom Rng { private get; set; }

        public virtual int GetChargeAmount(SuperBlocker blocker)
        {
            var superBlockTable = blocker.SuperBlockTable;
            var roll = Rng.Next(0, 100); // rng goes from 0 to 99 (100 entries)
            return CalculateChargeAmount(superBlockTable, roll);
        }

        public virtual int ChargeMeterToMax(SuperBlocker blocker)
        {
            blocker.MeterValue = blocker.MeterMax;
            return blocker.MeterValue;
        }

        /// <summary>
        /// The result is clamped to 0..MeterMax. For example, value 8 with max 10 and charge 5
        /// gives 10, and a charge of -12 gives 0.
        /// </summary>
        public virtual int ChargeMeter(SuperBlocker blocker, int chargeAmount)
        {
            blocker.MeterValue += chargeAmount;
            blocker.MeterValue = Math.Max(Math.Min(blocker.MeterValue, blocker.MeterMax), 0);
            return blocker.MeterValue;
        }

        /// <summary>
        /// Walks the entries with a cumulative window. With weights 50, 30, 20 the windows are
        /// [0,50), [50,80) and [80,100), so roll 65 picks the second entry. A roll past the summed
        /// weights, or an empty table, gives 0.
        /// </summary>
        private int CalculateChargeAmount(SuperBlockTable superBlockTable, int roll)
        {
            int minRandomValue = 0;
            int maxRandomValue = 0;

            foreach(SuperBlockTableEntry entry in superBlockTable.TableEntries)
            {
                maxRandomValue += entry.RngWeight;
                if(minRandomValue <= roll && roll < maxRandomValue)
                {
                    return entry.ChargeAmount;
                }

                minRandomValue += entry.RngWeight;
            }
            return 0;
        }
    }
}
