/*
 * Pseudo-random generator whose output depends only on a seed and a call count. The seed fills a
 * table of N+1 words, and each call tempers one word with shifts and masks. After every N calls,
 * MutateInternalState rewrites the table. GetSeed and GetCallCount, fed back into
 * SetFromSeedAndCallCount, restore a generator to the same point in its sequence.
 */
using System;

namespace BravoNor.Core.Utilities
{
    public class MtRandom
    {
        private readonly ulong[] State = new ulong[N+1];
        private ulong CallCount = 0;
        private ulong SeedValue;

        private const int N = 624;
        private const int M = 397;
        private const uint K = 0x9908b0df;

        public MtRandom()
            : this((ulong) DateTime.Now.Ticks) {}

        public MtRandom(ulong seed)
        {
            SetSeed(seed);
        }

        public void ResetWithNewSeed(ulong seed)
        {
            SetSeed(seed);
        }

        public ulong GetSeed()
        {
            return SeedValue;
        }

        public ulong GetCallCount()
        {
            return CallCount;
        }

        public virtual void SetFromSeedAndCallCount(ulong initialSeed, ulong callCount)
        {
            SetSeed(initialSeed);
            if (callCount > 0)
            {
                // Replays the table rewrites those calls would have caused. callCount 625 gives
                // 624/624 = 1 rewrite, and the next call then reads index 1 with no rewrite,
                // matching an uninterrupted run. callCount 624 gives 0, leaving the rewrite to the
                // next call.
                ulong num = (callCount-1)/N;
                for (ulong i = 0; i < num; i++)
                {
                    MutateInternalState();
                }
            }
            CallCount = callCount;
        }

        private ulong InternalNext()
        {
            // The first N calls read the freshly seeded table directly; rewrites happen on call
            // N+1, 2N+1 and so on.
            uint k = (uint) (CallCount % N);

            // Mutate the state when you've used all the current values
            if (k == 0 && CallCount > 0)
            {
                MutateInternalState(); // Compute new bit-mixes
            }
            CallCount++;

            ulong entropy = State[k];

            entropy = entropy ^ (entropy >> 11);
            entropy ^= (entropy << 7) & 0x9d2c5680;
            entropy ^= (entropy << 15) & 0xefc60000;
            entropy ^= (entropy >> 18);

            return entropy;
        }

        public virtual int Next()
        {
            return Next(0, int.MaxValue);
        }

        public virtual int Next(int hi)
        {
            return Next(0, hi);
        }

        // Get in the range [lo, hi)
        public virtual int Next(int lo, int hi)
        {
            // The cast keeps the low 32 bits, so raw values of 2^31 or more turn negative and
            // Math.Abs folds them back. For example, raw 0x80000005 with a range of 6 gives
            // -2147483643 % 6 = -3, so the result is 3 above lo. hi must exceed lo, since equal
            // bounds divide by zero.
            return Math.Abs((int)InternalNext() % (hi - lo)) + lo;
        }

        private void SetSeed(ulong seed)
        {
            ulong x; // The current state of the RNG. See Knuth's "Art of Computer Programming Vol 2, sec. 3.2".
            // Only the low 32 bits of the seed are used, with bit 0 forced on, so the multiplier
            // sequence always starts from an odd value.
            ulong s = (seed | 1U) & 0xFFFFFFFF;
            for (int i = N; i >= 0; i--)
            {
                State[i] = x = (s *= 69069) & 0xFFFFFFFF;
            }
            SeedValue = seed;
            CallCount = 0;
        }

        private void MutateInternalState()
        {
            ulong[] p0 = State;
            int p0pos = 0;
            ulong[] p2 = State;
            int p2pos = 2;
            ulong[] pM = State;
            int pMpos = M;
            ulong y;
            ulong qq;
            int k = N-M; //228
            y = State[0];
            qq = State[1];
            while ((k = k-1) > 0)
            {
                p0[p0pos++] = pM[pMpos++] ^ (MixBits(y,qq)>>1) ^ (LowBit(qq) != 0 ? K : 0);
                y = qq;
                qq = p2[p2pos++];
            }
            pM[0] = State[0];
            pMpos = 0;
            k = M;
            while ((k = k-1) > 0)
            {
                p0[p0pos++] = pM[pMpos++] ^ (MixBits(y,qq)>>1) ^ (LowBit(qq) != 0 ? K : 0);
                y = qq;
                qq = p2[p2pos++];
            }
            p0[p0pos] = pM[pMpos] ^ (MixBits(y,qq)>>1) ^ (LowBit(qq) != 0 ? K : 0);
        }

        private ulong HiBit(ulong u) { return  (u) & 0x80000000; }
        private ulong LowBit(ulong u) { return (u) & 0x00000001; }
        private ulong LoBits(ulong u) { return (u) & 0x7fffffff; }
        private ulong MixBits(ulong u, ulong v) { return HiBit(u) | LoBits(v); }
    }
}
