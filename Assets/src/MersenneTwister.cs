using System;

namespace TorlaNex.AppUtilities
{
    /// <summary>
    /// The MT19937 Mersenne Twister: the same seed always gives the same sequence, on every
    /// platform, so peers that share a seed generate the same level.
    /// </summary>
    public class MersenneTwister : Random
    {
        const int N = 624;
        const int M = 397;
        const uint MatrixA = 0x9908b0dfU;
        const uint UpperMask = 0x80000000U;
        const uint LowerMask = 0x7fffffffU;

        readonly uint[] mt = new uint[N];
        int mti;

        public MersenneTwister() : this(Environment.TickCount)
        {
        }

        public MersenneTwister(int seed)
        {
            mt[0] = (uint)seed;
            for (mti = 1; mti < N; mti++)
            {
                mt[mti] = 1812433253U * (mt[mti - 1] ^ (mt[mti - 1] >> 30)) + (uint)mti;
            }
        }

        /// <summary>
        /// The next 32 random bits.
        /// </summary>
        uint NextUInt32()
        {
            uint y;
            if (mti >= N)
            {
                int k;
                for (k = 0; k < N - M; k++)
                {
                    y = (mt[k] & UpperMask) | (mt[k + 1] & LowerMask);
                    mt[k] = mt[k + M] ^ (y >> 1) ^ ((y & 1U) * MatrixA);
                }
                for (; k < N - 1; k++)
                {
                    y = (mt[k] & UpperMask) | (mt[k + 1] & LowerMask);
                    mt[k] = mt[k + (M - N)] ^ (y >> 1) ^ ((y & 1U) * MatrixA);
                }
                y = (mt[N - 1] & UpperMask) | (mt[0] & LowerMask);
                mt[N - 1] = mt[M - 1] ^ (y >> 1) ^ ((y & 1U) * MatrixA);
                mti = 0;
            }

            y = mt[mti++];
            y ^= y >> 11;
            y ^= (y << 7) & 0x9d2c5680U;
            y ^= (y << 15) & 0xefc60000U;
            y ^= y >> 18;
            return y;
        }

        /// <summary>
        /// A number in [0, 1).
        /// </summary>
        protected override double Sample()
        {
            return NextUInt32() * (1.0 / 4294967296.0);
        }

        public override double NextDouble()
        {
            return Sample();
        }

        public override int Next()
        {
            return (int)(NextUInt32() >> 1);
        }

        public override int Next(int maxValue)
        {
            return Next(0, maxValue);
        }

        /// <summary>
        /// A number from minValue up to but not including maxValue (minValue when they are equal).
        /// </summary>
        public override int Next(int minValue, int maxValue)
        {
            if (minValue > maxValue)
            {
                throw new ArgumentOutOfRangeException("minValue");
            }
            long range = (long)maxValue - minValue;
            return (int)(minValue + (long)(Sample() * range));
        }

        /// <summary>
        /// A float in [0, 1).
        /// </summary>
        public float NextSingle()
        {
            return (float)((NextUInt32() >> 8) * (1.0 / 16777216.0));
        }

        /// <summary>
        /// Like UnityEngine.Random.Range for ints: min up to but not including max.
        /// </summary>
        public int Range(int min, int max)
        {
            return Next(min, max);
        }
    }
}
