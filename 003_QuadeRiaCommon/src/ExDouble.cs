/*
 * Wraps a double so that arithmetic results are rounded to ten decimal places and comparisons
 * treat values closer than 1e-10 as equal. Every implicit conversion and Parse overload ends in a
 * constructor that keeps the raw input in RealValue and a rounded copy in Value. The operators,
 * the formatted ToString and the IConvertible members read RealValue, while ToString() and
 * GetHashCode() read Value. Comparisons that mix in a double first convert it and then defer to
 * the ExDouble overload, and <, >= and <= are built from == and >.
 */
using System;

namespace QuadeRia.Common
{
	/// <summary>
	/// 双精度字节
	/// </summary>
	[Serializable][System.ComponentModel.TypeConverterAttribute(typeof(ExDoubleConverter))]
	public struct ExDouble : System.IComparable, System.IFormattable, System.IConvertible,System.IComparable<ExDouble>,System.IEquatable<ExDouble>
	{
		/// <summary>
		/// Tolerance for ==, != and &gt;. Two values whose RealValue differ by less than 1e-10
		/// count as equal, so 1.00000000001 == 1.0 holds.
		/// </summary>
		static readonly double mindiff = 0.0000000001;
		/// <summary>
		/// Number of digits passed to Math.Round by the constructors and the binary operators.
		/// Math.Round accepts at most 15 here.
		/// </summary>
		static readonly int decimalcount = 10;
		/// <summary>
		/// Raw input as a double, never rounded. A default struct holds 0 here and in Value.
		/// </summary>
		public readonly double RealValue;
		/// <summary>
		/// RealValue rounded to decimalcount places. ToString() and GetHashCode() read this field.
		/// </summary>
		public readonly double Value;
		#region 基本类型转换
        /// <summary>
        /// Implicit, so a double can be passed wherever an ExDouble is expected. The (ExDouble)
        /// casts in the operators below resolve to these conversions.
        /// </summary>
        public static implicit operator ExDouble(double d)
        {
			return Parse(d);
        }
        /// <summary>
        /// Returns RealValue rather than the rounded Value, so a round trip through ExDouble gives
        /// back the exact input.
        /// </summary>
        public static implicit operator double(ExDouble p)
        {
            return p.RealValue;
        }
        public static ExDouble Parse(double v)
        {
            return new ExDouble(v);
        }
        /// <summary>
        /// A float widens exactly to double, so 0.1f is stored as 0.100000001490116... in RealValue
        /// while Value rounds it to 0.1.
        /// </summary>
        public static implicit operator ExDouble(float f)
		{
			return Parse(f);
        }
        public static ExDouble Parse(float v)
        {
            return new ExDouble(v);
        }
        public static implicit operator ExDouble(decimal d)
        {
			return Parse(d);
        }
        public static ExDouble Parse(decimal v)
        {
            return new ExDouble(v);
        }
        public static implicit operator ExDouble(sbyte sb)
        {
			return Parse(sb);
        }
        public static ExDouble Parse(sbyte v)
        {
            return new ExDouble(v);
        }
        public static implicit operator ExDouble(byte b)
        {
			return Parse(b);
        }
        public static ExDouble Parse(byte v)
        {
            return new ExDouble(v);
        }
        /// <summary>
        /// A char converts to its UTF-16 code unit number, so 'A' becomes 65.
        /// </summary>
        public static implicit operator ExDouble(char c)
        {
			return Parse(c);
        }
        public static ExDouble Parse(char v)
        {
            return new ExDouble(v);
        }
        public static implicit operator ExDouble(short s)
        {
			return Parse(s);
        }
        public static ExDouble Parse(short v)
        {
            return new ExDouble(v);
        }
        public static implicit operator ExDouble(ushort us)
        {
			return Parse(us);
        }
        public static ExDouble Parse(ushort v)
        {
            return new ExDouble(v);
        }
        public static implicit operator ExDouble(int i)
        {
			return Parse(i);
        }
        public static ExDouble Parse(int v)
        {
            return new ExDouble(v);
        }
        public static implicit operator ExDouble(uint ui)
        {
			return Parse(ui);
        }
        public static ExDouble Parse(uint v)
        {
            return new ExDouble(v);
        }
        public static implicit operator ExDouble(long l)
        {
			return Parse(l);
        }
        /// <summary>
        /// A long above 2^53 may not be representable exactly, so 9007199254740993 is stored as
        /// 9007199254740992.
        /// </summary>
        public static ExDouble Parse(long v)
        {
            return new ExDouble(v);
        }
        public static implicit operator ExDouble(ulong ul)
        {
			return Parse(ul);
        }
        public static ExDouble Parse(ulong v)
        {
            return new ExDouble(v);
        }
		public static ExDouble Parse(object v)
		{
			if (v != null)
			{
				return (ExDouble)Convert.ToDouble(v);
			}
			return (ExDouble)0.0;
		}
		#endregion
		#region 操作符重载
		/// <summary>
        /// 重载+运算符
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static ExDouble operator +(ExDouble p)
        {
            // Builds a new value from RealValue, so Value is recomputed from the same raw input.
            return (ExDouble)p.RealValue;
        }
		/// <summary>
		/// 重载-运算符
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		public static ExDouble operator -(ExDouble p)
		{
			return (ExDouble)(-p.RealValue);
		}
		public static ExDouble operator ++(ExDouble p)
		{
			// Works on a local copy because the fields are readonly, and the C# ++ operator
			// assigns the returned value back to the variable. Unlike binary +, this sum is not
			// rounded first.
			double v = p.RealValue;
			return (ExDouble)(v += 1);
		}
		public static ExDouble operator --(ExDouble p)
		{
			double v = p.RealValue;
			return (ExDouble)(v -= 1);
		}
		#region 比较运算符==,!=,>,<,>=,<=

		public static bool operator ==(ExDouble left, double right)
		{
			// Each mixed-type comparison converts the double and reuses the ExDouble overload, so
			// the same tolerance applies.
			return left == (ExDouble)right;
		}
		public static bool operator ==(double left, ExDouble right)
		{
			return (ExDouble)left == right;
		}
		public static bool operator ==(ExDouble left, ExDouble right)
		{
			// Compares RealValue, not Value. Because of the tolerance the relation is not
			// transitive: 0 equals 0.6e-10 and 0.6e-10 equals 1.2e-10, yet 0 and 1.2e-10 differ.
			return (Math.Abs(left.RealValue - right.RealValue) < mindiff);
		}

		public static bool operator !=(double left, ExDouble right)
		{
			return (ExDouble)left != right;
		}
		public static bool operator !=(ExDouble left, double right)
		{
			return left != (ExDouble)right;
		}
		public static bool operator !=(ExDouble left, ExDouble right)
		{
			// True only when the difference exceeds mindiff.
			return Math.Abs(left.RealValue - right.RealValue) > mindiff;
		}

		public static bool operator >(double left, ExDouble right)
		{
			return (ExDouble)left > right;
		}
		public static bool operator >(ExDouble left, double right)
		{
			return left > (ExDouble)right;
		}
		public static bool operator >(ExDouble left, ExDouble right)
		{
			// Left counts as greater only by a margin of at least mindiff, so 1.00000000001 > 1.0
			// is false.
			return left.RealValue - right.RealValue >= mindiff;
		}

		public static bool operator <(double left, ExDouble right)
		{
			return (ExDouble)left < right;
		}
		public static bool operator <(ExDouble left, double right)
		{
			return left < (ExDouble)right;
		}
		public static bool operator <(ExDouble left, ExDouble right)
		{
			// Defined through >, so < also needs a margin of at least mindiff.
			return right > left;
		}

		public static bool operator >=(double left, ExDouble right)
		{
			return (ExDouble)left >= right;
		}
		public static bool operator >=(ExDouble left, double right)
		{
			return left >= (ExDouble)right;
		}
		public static bool operator >=(ExDouble left, ExDouble right)
		{
			// Combines the tolerant == with >, so two values within mindiff of each other satisfy
			// both >= and <=.
			return left == right || left > right;
		}

		public static bool operator <=(double left, ExDouble right)
		{
			return (ExDouble)left <= right;
		}
		public static bool operator <=(ExDouble left, double right)
		{
			return left <= (ExDouble)right;
		}
		public static bool operator <=(ExDouble left, ExDouble right)
		{
			return right >= left;
		}
		#endregion
		#region 计算
		/// <summary>
		/// 加
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static ExDouble operator +(ExDouble left, ExDouble right)
		{
			// Rounding the sum removes binary noise. 0.1 + 0.2 gives 0.30000000000000004, which
			// rounds to 0.3 and then matches 0.3 exactly.
			return (ExDouble)Math.Round(left.RealValue + right.RealValue, decimalcount);
		}
		/// <summary>
		/// 减
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static ExDouble operator -(ExDouble left, ExDouble right)
		{
			return (ExDouble)Math.Round(left.RealValue - right.RealValue, decimalcount);
		}
		/// <summary>
		/// 乘
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static ExDouble operator *(ExDouble left, ExDouble right)
		{
			// Products are rounded as well, so 0.1 * 3 yields 0.3 rather than 0.30000000000000004.
			return (ExDouble)Math.Round(left.RealValue * right.RealValue, decimalcount);
		}
		/// <summary>
		///  除
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static ExDouble operator /(ExDouble left, ExDouble right)
		{
			// A zero divisor yields an infinity or NaN from double division. Math.Round passes
			// these through unchanged, so no exception is thrown.
			return (ExDouble)Math.Round(left.RealValue / right.RealValue, decimalcount);
		}
		/// <summary>
		/// 取余
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <returns></returns>
		public static ExDouble operator %(ExDouble left, ExDouble right)
		{
			// This reads RealValue and rounds its result like the other operators. It follows
			// the C# % operator, so 5 % 3 yields 2.
			return (ExDouble)Math.Round(left.RealValue % right.RealValue, decimalcount);
		}
		#endregion
		#endregion
		#region 基础构造
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="v"></param>
		public ExDouble(double v)
		{
			RealValue = v;
			// Value is the copy rounded to decimalcount places. RealValue keeps the input
			// untouched, and the binary operators read RealValue.
			Value = Math.Round(RealValue, decimalcount);
		}
        public ExDouble(float v)
        {
            RealValue = v;
            Value = Math.Round(RealValue, decimalcount); ;
        }
        public ExDouble(decimal v)
        {
            RealValue = Convert.ToDouble(v);
            Value = Math.Round(RealValue, decimalcount);
        }
        public ExDouble(sbyte v)
        {
            RealValue = v;
            Value = Math.Round(RealValue, decimalcount);
        }
        public ExDouble(byte v)
        {
            RealValue = v;
            Value = Math.Round(RealValue, decimalcount);
        }
        public ExDouble(char v)
        {
            RealValue = v;
            Value = Math.Round(RealValue, decimalcount);
        }
        public ExDouble(short v)
        {
            RealValue = v;
            Value = Math.Round(RealValue, decimalcount);
        }
        public ExDouble(ushort v)
        {
            RealValue = v;
            Value = Math.Round(RealValue, decimalcount);
        }
        public ExDouble(int v)
        {
			RealValue = v;
            Value = Math.Round(RealValue, decimalcount);
        }
        public ExDouble(uint v)
        {
            RealValue = v;
            Value = Math.Round(RealValue, decimalcount);
        }
        public ExDouble(long v)
        {
			RealValue = v;
            Value = Math.Round(RealValue, decimalcount);
        }
        public ExDouble(ulong v)
        {
            RealValue = v;
            Value = Math.Round(RealValue, decimalcount);
        }
		#endregion
		#region 对象重写
		public override string ToString()
		{
			// Prints the rounded Value, so 0.30000000000000004 shows as 0.3. The formatted
			// overload further down prints RealValue instead.
			return Value.ToString();
		}
		public override bool Equals(object obj)
		{
			// Uses the same tolerance as ==, so boxed values within mindiff are equal. A null or
			// any other type gives false.
			if(obj!=null && obj is ExDouble && this==(ExDouble)(obj))
			{
				return true;
			}
			return false;
		}
		public override int GetHashCode()
		{
			// Hashes the rounded Value, so values that round to the same ten places share a hash.
			return Value.GetHashCode();
		}
		#endregion
		#region 接口实现
        #region IComparable 成员

        /// <summary>
        /// Throws ArgumentException for null or any non-ExDouble. Values within mindiff of each
        /// other return 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj != null && obj is ExDouble)
            {
            	ExDouble p = (ExDouble)obj;
            	if(this > p)
            	{
            		return 1;
            	}
            	else if(this < p)
            	{
            		return -1;
            	}
            	else
            	{
            		return 0;
            	}
            }
            else
            {
                throw new ArgumentException("Object is not a ExDouble");
            }
        }

        #endregion

        #region IFormattable 成员

        public string ToString(string format, IFormatProvider formatProvider)
        {
			// Formats the raw value, so a format such as "R" shows digits that the rounded
			// ToString() hides.
			return RealValue.ToString(format, formatProvider);
        }

        #endregion

        #region IConvertible 成员

        public TypeCode GetTypeCode()
        {
			// Reports Double, so Convert and other IConvertible callers treat this value as a
			// double.
			return TypeCode.Double;
        }

        public bool ToBoolean(IFormatProvider provider)
        {
            // Any nonzero RealValue converts to true, and NaN also gives true.
            return Convert.ToBoolean(RealValue, provider);
        }

        public byte ToByte(IFormatProvider provider)
        {
            return Convert.ToByte(RealValue, provider);
        }

        public char ToChar(IFormatProvider provider)
        {
            return Convert.ToChar(RealValue, provider);
        }

        public DateTime ToDateTime(IFormatProvider provider)
        {
            // Convert.ToDateTime on a double throws InvalidCastException.
            return Convert.ToDateTime(RealValue, provider);
        }

        public decimal ToDecimal(IFormatProvider provider)
        {
            return Convert.ToDecimal(RealValue, provider);
        }

        public double ToDouble(IFormatProvider provider)
        {
            return Convert.ToDouble(RealValue, provider);
        }

        public short ToInt16(IFormatProvider provider)
        {
            return Convert.ToInt16(RealValue, provider);
        }

        public int ToInt32(IFormatProvider provider)
        {
            // Convert.ToInt32 rounds to the nearest integer with halves going to even, so 2.5
            // gives 2 and 3.5 gives 4. Values out of range throw OverflowException.
            return Convert.ToInt32(RealValue, provider);
        }

        public long ToInt64(IFormatProvider provider)
        {
            return Convert.ToInt64(RealValue, provider);
        }

        public sbyte ToSByte(IFormatProvider provider)
        {
            return Convert.ToSByte(RealValue, provider);
        }

        public float ToSingle(IFormatProvider provider)
        {
            return Convert.ToSingle(RealValue, provider);
        }

        public string ToString(IFormatProvider provider)
        {
            return RealValue.ToString(provider);
        }

        public object ToType(Type conversionType, IFormatProvider provider)
        {
            // Hands RealValue to Convert.ChangeType, so conversion rules are those of a plain
            // double.
            return Convert.ChangeType(RealValue, conversionType, provider);
        }

        public ushort ToUInt16(IFormatProvider provider)
        {
            return Convert.ToUInt16(RealValue, provider);
        }

        public uint ToUInt32(IFormatProvider provider)
        {
            return Convert.ToUInt32(RealValue, provider);
        }

        public ulong ToUInt64(IFormatProvider provider)
        {
            return Convert.ToUInt64(RealValue, provider);
        }

        #endregion

        #region IComparable<ExDouble> 成员

        public int CompareTo(ExDouble other)
        {
            // A NaN compared with a finite value sorts lowest and returns int.MinValue rather than
            // -1, so callers should test only the sign.
            if (double.IsNaN(RealValue) && !double.IsNegativeInfinity(other.RealValue)
                && !double.IsPositiveInfinity(other.RealValue) && !double.IsNaN(other.RealValue))
                return int.MinValue;
            // In the mirror case, a finite value compared with NaN returns int.MaxValue.
            if (double.IsNaN(other.RealValue) && !double.IsNegativeInfinity(RealValue)
                && !double.IsPositiveInfinity(RealValue) && !double.IsNaN(RealValue))
                return int.MaxValue;

            // When both values are infinite or NaN, in any mix, the result is 0. A finite value
            // compared with an infinity falls through to > and <.
            if (double.IsNegativeInfinity(other.RealValue) || double.IsPositiveInfinity(other.RealValue) || double.IsNaN(other.RealValue))
            {
                if (double.IsNegativeInfinity(RealValue) || double.IsPositiveInfinity(RealValue) || double.IsNaN(RealValue))
                    return 0;
            }
			// Otherwise the tolerant operators decide, so values within mindiff of each other
			// compare as 0.
			if(this>other) return 1;
			if(this<other) return -1;
			return 0;
        }

        #endregion

        #region IEquatable<ExDouble> 成员

        public bool Equals(ExDouble other)
        {
            // Uses the tolerant ==, consistent with Equals(object).
            return this==other;
        }

        #endregion

        #endregion
	}
}
