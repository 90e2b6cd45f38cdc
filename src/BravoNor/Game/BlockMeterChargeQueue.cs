/*
 * A first-in, first-out queue of block meter charges, each pairing a meter value with the amount
 * it was charged. Callers should check HasNext before Dequeue.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
    public class BlockMeterChargeQueue
    {
        private readonly Queue<BlockMeterCharge> Charges = new Queue<BlockMeterCharge>();

        public void Enqueue(int meterValue, int chargeAmount)
        {
            Charges.Enqueue(new BlockMeterCharge(meterValue, chargeAmount));
        }

        public BlockMeterCharge Dequeue()
        {
            if (HasNext())
            {
                return Charges.Dequeue();
            }

            // An empty queue returns a zeroed charge, with MeterValue 0 and ChargeAmount 0, which
            // ChargedTheMeter reports as false.
            return default(BlockMeterCharge);
        }

        public bool HasNext()
        {
            return Charges.Count > 0;
        }
    }

    public struct BlockMeterCharge
    {
        public readonly int MeterValue;
        public readonly int ChargeAmount;

        public BlockMeterCharge(int meterValue, int chargeAmount)
        {
            MeterValue = meterValue;
            ChargeAmount = chargeAmount;
        }

        /// <summary>
        /// A zero or negative amount counts as not charged.
        /// </summary>
        public bool ChargedTheMeter()
        {
            return ChargeAmount > 0;
        }
    }
}
