using System;

namespace QuadeRia.Common
{
    /// <summary>
    /// 提供 <see cref="ExDouble"/> 的扩展方法。
    /// </summary>
    public static class ExDoubleHelper
    {
        #region 二元运算符的重载。
        /// <summary>
        /// 判断两个数值类型的数是否相等。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果指定的数相等，为true；否则 false。</returns>
        public static bool Equality(this ExDouble p1, ExDouble p2)
        {
            // The nullable overloads below use this operator-based comparison once any missing
            // value has been replaced.
            return p1 == p2;
        }

        /// <summary>
        /// 判断两个数值类型的数是否相等。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果指定的数相等，为true；否则 false。</returns>
        public static bool Equality(this ExDouble? p1, ExDouble? p2)
        {
            // Two missing values count as equal.
            if (p1 == null && p2 == null)
            {
                return true;
            }

            // A single missing value is replaced by Double.MinValue, so a null compares equal to a
            // value holding Double.MinValue and unequal to any other value.
            if (p1 == null)
            {
                p1 = Double.MinValue.ToExDouble();
            }

            if (p2 == null)
            {
                p2 = Double.MinValue.ToExDouble();
            }

            // Both values are present at this point, either given or substituted.
            return p1.Value.Equality(p2.Value);
        }

        /// <summary>
        /// 判断第一个数值类型的数是否大于第二个数值类型的数。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果第一个数大于第二个数，为true；否则 false。</returns>
        public static bool GreaterThan(this ExDouble p1, ExDouble p2)
        {
            return p1 > p2;
        }

        /// <summary>
        /// 判断第一个数值类型的数是否大于第二个数值类型的数。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果第一个数大于第二个数，为true；否则 false。</returns>
        public static bool GreaterThan(this ExDouble? p1, ExDouble? p2)
        {
            // A present value is always greater than a missing one, and a missing one is never
            // greater than a present one, whatever the number.
            if (p1 != null && p2 == null)
            {
                return true;
            }

            if (p1 == null && p2 != null)
            {
                return false;
            }

            // Only reached when both are missing; both become Double.MinValue, so the result is
            // false.
            if (p1 == null)
            {
                p1 = Double.MinValue.ToExDouble();
            }

            if (p2 == null)
            {
                p2 = Double.MinValue.ToExDouble();
            }

            return p1.Value.GreaterThan(p2.Value);
        }

        /// <summary>
        /// 判断第一个数值类型的数是否大于或等于第二个数值类型的数。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果第一个数大于或等于第二个数，为true；否则 false。</returns>
        public static bool GreaterThanOrEqual(this ExDouble p1, ExDouble p2)
        {
            return p1 >= p2;
        }

        /// <summary>
        /// 判断第一个数值类型的数是否大于或等于第二个数值类型的数。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果第一个数大于或等于第二个数，为true；否则 false。</returns>
        public static bool GreaterThanOrEqual(this ExDouble? p1, ExDouble? p2)
        {
            // No early returns here: a missing value simply acts as Double.MinValue. For example,
            // null >= 5 is false, 5 >= null is true, and null >= null is true.
            if (p1 == null)
            {
                p1 = Double.MinValue.ToExDouble();
            }

            if (p2 == null)
            {
                p2 = Double.MinValue.ToExDouble();
            }

            return p1.Value.GreaterThanOrEqual(p2.Value);
        }

        /// <summary>
        /// 判断两个数值类型的数是否相等。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果指定的数不相等，为true；否则 false。</returns>
        public static bool Inequality(this ExDouble p1, ExDouble p2)
        {
            return p1 != p2;
        }

        /// <summary>
        /// 判断两个数值类型的数是否相等。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果指定的数不相等，为true；否则 false。</returns>
        public static bool Inequality(this ExDouble? p1, ExDouble? p2)
        {
            // Exactly one missing value always counts as unequal, even when the other holds
            // Double.MinValue.
            if ((p1 != null && p2 == null) || (p1 == null && p2 != null))
            {
                return true;
            }

            // Only reached when both are missing, so the comparison below sees Double.MinValue
            // twice and returns false.
            if (p1 == null)
            {
                p1 = Double.MinValue.ToExDouble();
            }

            if (p2 == null)
            {
                p2 = Double.MinValue.ToExDouble();
            }

            return p1.Value.Inequality(p2.Value);
        }

        /// <summary>
        /// 判断第一个数值类型的数是否小于第二个数值类型的数。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果第一个数小于第二个数，为true；否则 false。</returns>
        public static bool LessThan(this ExDouble p1, ExDouble p2)
        {
            return p1 < p2;
        }

        /// <summary>
        /// 判断第一个数值类型的数是否小于第二个数值类型的数。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果第一个数小于第二个数，为true；否则 false。</returns>
        public static bool LessThan(this ExDouble? p1, ExDouble? p2)
        {
            // Mirror of GreaterThan: a missing value is always less than a present one, and a
            // present one is never less than a missing one.
            if (p1 != null && p2 == null)
            {
                return false;
            }

            if (p1 == null && p2 != null)
            {
                return true;
            }

            // Only reached when both are missing; Double.MinValue against itself gives false.
            if (p1 == null)
            {
                p1 = Double.MinValue.ToExDouble();
            }

            if (p2 == null)
            {
                p2 = Double.MinValue.ToExDouble();
            }

            return p1.Value.LessThan(p2.Value);
        }

        /// <summary>
        /// 判断第一个数值类型的数是否小于或等于第二个数值类型的数。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果第一个数小于或等于第二个数，为true；否则 false。</returns>
        public static bool LessThanOrEqual(this ExDouble p1, ExDouble p2)
        {
            return p1 <= p2;
        }

        /// <summary>
        /// 判断第一个数值类型的数是否小于或等于第二个数值类型的数。
        /// </summary>
        /// <param name="p1">进行比较的第一个数。</param>
        /// <param name="p2">进行比较的第二个数。</param>
        /// <returns>如果第一个数小于或等于第二个数，为true；否则 false。</returns>
        public static bool LessThanOrEqual(this ExDouble? p1, ExDouble? p2)
        {
            // As in GreaterThanOrEqual, a missing value acts as Double.MinValue with no early
            // returns: null <= 5 is true, 5 <= null is false, null <= null is true.
            if (p1 == null)
            {
                p1 = Double.MinValue.ToExDouble();
            }

            if (p2 == null)
            {
                p2 = Double.MinValue.ToExDouble();
            }

            return p1.Value.LessThanOrEqual(p2.Value);
        }
        #endregion

        #region 一元运算符的重载。
        /// <summary>
        /// 转换double类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this double p1)
        {
            // Each ToExDouble overload wraps the value in a new ExDouble through the constructor
            // for its source type; the nullable comparisons use this double overload to build the
            // Double.MinValue substitute for missing values.
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换decimal类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this decimal p1)
        {
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换float类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this float p1)
        {
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换char类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this char p1)
        {
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换sbyte类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this sbyte p1)
        {
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换byte类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this byte p1)
        {
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换short类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this short p1)
        {
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换ushort类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this ushort p1)
        {
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换int类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this int p1)
        {
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换uint类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this uint p1)
        {
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换long类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this long p1)
        {
            return new ExDouble(p1);
        }

        /// <summary>
        /// 转换ulong类型的数为<see cref="ExDouble"/>类型。
        /// </summary>
        /// <param name="p1">需要转换的数字。</param>
        /// <returns>转换完成的<see cref="ExDouble"/>类型的数字。</returns>
        public static ExDouble ToExDouble(this ulong p1)
        {
            return new ExDouble(p1);
        }
        #endregion
    }
}
