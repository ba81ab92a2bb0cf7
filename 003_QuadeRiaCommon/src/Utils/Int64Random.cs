using System;
using System.Linq;

namespace QuadeRia.Common.Utils
{
    /// <summary>
    /// 表示生成Int64数字的随机数。
    /// </summary>
    public sealed class Int64Random
    {
        #region 第一定律。

        private readonly Random MyRandom;

        /// <summary>
        /// 初始化 Int64Random 类的新实例。
        /// </summary>
        public Int64Random()
        {
            // Seeded from the system clock, so instances created in quick succession can produce
            // the same sequence.
            MyRandom = new Random();
        }

        /// <summary>
        /// 使用指定的种子值初始化 Int64Random 类的新实例。
        /// </summary>
        /// <param name="seed">用于计算伪随机数序列起始值的数字。如果指定的是一个负数，则使用其绝对值。</param>
        public Int64Random(int seed)
        {
            MyRandom = new Random(seed);
        }

        #endregion

        /// <summary>
        /// 返回一个大于或等于0且小于<see cref="Int64.MaxValue"/>的随机Int64数字。
        /// </summary>
        /// <returns>一个大于或等于0且小于<see cref="Int64.MaxValue"/>的随机Int64数字。</returns>
        public long Next()
        {
            return Next(0L, Int64.MaxValue);
        }

        /// <summary>
        /// 返回一个大于或等于0且小于<paramref name="maxValue"/>的随机Int64数字。
        /// </summary>
        /// <param name="maxValue">返回的随机数字的上限，它必须大于或等于0。</param>
        /// <returns>一个大于或等于0且小于<paramref name="maxValue"/>的随机Int64数字。</returns>
        public long Next(long maxValue)
        {
            return Next(0L, maxValue);
        }

        /// <summary>
        /// 返回一个大于或等于<paramref name="minValue"/>且小于<paramref name="maxValue"/>的随机Int64数字。
        /// </summary>
        /// <param name="minValue">返回的随机数字的下限，它必须大于或等于0。</param>
        /// <param name="maxValue">返回的随机数字的上限，它必须大于或等于<paramref name="minValue"/>。</param>
        /// <returns>一个大于或等于<paramref name="minValue"/>且小于<paramref name="maxValue"/>的随机Int64数字。</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="minValue"/> 大于<paramref name="maxValue"/>。</exception>
        /// <remarks>该算法的原理是在指定的下限与上限的区间范围内产生一个随机数，从而达到获得指定范围的随机数的目的。</remarks>
        public long Next(long minValue, long maxValue)
        {
            if (minValue > maxValue)
            {
                throw new ArgumentOutOfRangeException("minValue", "maxValue 必须大于或等于 minValue。");
            }

            // An empty range returns minValue instead of throwing, even though the upper bound is
            // otherwise exclusive.
            if (minValue == maxValue)
            {
                return minValue;
            }

            // With minValue and maxValue both non-negative as documented, this difference cannot
            // overflow. Example: 10 and 20 give pRange 10, a product in [0, 10), truncated to 0 to
            // 9, so results run from 10 to 19.
            long pRange = maxValue - minValue;

            // 先计算 0.0 到 1.0 、pRange 大于或等于0.0且小于1.0的随机数，然后乘以<paramref name="pRange"> 
            // 再+ minValue 最终得到 minValue 到 maxValue 的随机数
            // 因为 (int)返回时是截除小数取整数，故在大于或等于minValue且小于maxValue
            if (pRange > (1L << 53))
            {
                return NextInt64Below(pRange) + minValue;
            }
            return (long)(MyRandom.NextDouble() * pRange) + minValue;
        }

        /// <summary>
        /// 返回一个大于或等于<paramref name="minValue"/>且小于或等于<paramref name="maxValue"/>的随机Int64数字。
        /// </summary>
        /// <param name="minValue">返回的随机数字的下限，它必须大于或等于0。</param>
        /// <param name="maxValue">返回的随机数字的上限，它必须大于或等于<paramref name="minValue"/>。</param>
        /// <returns>一个大于或等于<paramref name="minValue"/>且小于或等于<paramref name="maxValue"/>的随机Int64数字。</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="minValue"/> 大于<paramref name="maxValue"/>。</exception>
        /// <remarks>该算法的原理是在指定的下限与上限的区间范围内产生一个随机数，从而达到获得指定范围的随机数的目的。</remarks>
        public long NextContainsMaxValue(long minValue, long maxValue)
        {
            if (minValue > maxValue)
            {
                throw new ArgumentOutOfRangeException("minValue", "maxValue 必须大于或等于 minValue。");
            }

            if (minValue == maxValue)
            {
                return minValue;
            }

            // Scaling by pRange + 1 makes maxValue reachable: 1 and 3 give pRange 2, a product in
            // [0, 3), truncated to 0 to 2, so results run from 1 to 3. Math.Min keeps the result
            // at or below maxValue if the product rounds up to pRange + 1.
            long pRange = maxValue - minValue;

            // Ranges wider than the double mantissa take all their bits from 64-bit samples.
            if (pRange > (1L << 53))
            {
                if (pRange < Int64.MaxValue)
                {
                    return NextInt64Below(pRange + 1) + minValue;
                }
                byte[] pBuffer = new byte[8];
                MyRandom.NextBytes(pBuffer);
                return (BitConverter.ToInt64(pBuffer, 0) & Int64.MaxValue) + minValue;
            }

            // Math.Min(maxValue - minValue, Random.Next() * (maxValue - minValue + 1)) + minValue
            return (Int64)Math.Min(pRange, this.MyRandom.NextDouble() * (pRange + 1d)) + minValue;
        }

        /// <summary>
        /// 返回一个大于或等于0且小于<paramref name="range"/>的随机Int64数字，使用完整的64位随机数。
        /// </summary>
        private long NextInt64Below(long range)
        {
            ulong pLimit = (ulong)range;
            ulong pRemainder = (ulong.MaxValue % pLimit + 1) % pLimit;
            byte[] pBuffer = new byte[8];
            ulong pSample;
            do
            {
                MyRandom.NextBytes(pBuffer);
                pSample = BitConverter.ToUInt64(pBuffer, 0);
            }
            while (pSample > ulong.MaxValue - pRemainder);
            return (long)(pSample % pLimit);
        }
    }
}
