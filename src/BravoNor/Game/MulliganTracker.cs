/*
 * Counts mulligan requests that are still waiting for a reply.
 */
using System;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class MulliganTracker
    {
        readonly public Signal MulligansFinishedSignal = new Signal();
        int NumOutstandingMulligans = 0;

        public bool HasOutstandingMulligans()
        {
            return (NumOutstandingMulligans > 0);
        }

        public void IncrementMulliganCount()
        {
            ++NumOutstandingMulligans;
        }

        public void DecrementMulliganCount()
        {
            // The count never drops below zero, and the signal fires whenever the count is zero
            // after the call, even if it was already zero. From 1 the count goes to 0 and the
            // signal fires; from 0 it stays at 0 and the signal fires again.
            NumOutstandingMulligans = Math.Max(NumOutstandingMulligans - 1, 0);
            if (!HasOutstandingMulligans())
            {
                MulligansFinishedSignal.Dispatch();
            }
        }
    }
}
