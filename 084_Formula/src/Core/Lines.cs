/*
 * Defines the four series types a formula works with: numbers, booleans, text and script objects,
 * each a CacheLine whose value for a bar comes from its GetDataFunc. An operator returns a new
 * line that lists its operands as referenced lines and computes nothing yet. When a bar is asked
 * for, that line reads each operand at the same bar, stock id and variables and combines the two
 * values. A comparison with null yields a constant BooleanLine, and BooleanLine's true/false
 * operators read only that constant, so `line == null` works as a plain test. NumericLine and
 * BooleanLine convert into each other through explicit casts.
 */
using System;

namespace Formula
{
    /// <summary>
    /// A series of numbers. Its operators build new lazy lines; NaN passes through them.
    /// </summary>
    public class NumericLine : CacheLine<double>
    {
        /// <summary>
        /// Drawing style, set by OnSetParameter from a marker written after the expression, as in
        /// `X:VOL,VOLSTICK;`.
        /// </summary>
        public LineType LineType { get; set; }
        public LineThick Thick { get; set; }

        public NumericLine(params ICacheLine[] refLines)
            : base(refLines)
        {
        }

        public override DataType DataType { get { return DataType.Numeric; } }

        /// <summary>
        /// The default value is NaN, and the arithmetic below carries it on, so NaN + 1 is NaN.
        /// </summary>
        protected internal override double OnGetDefaultValue(int barNum, string stkId = "", Variables variables = null)
        {
            return double.NaN;
        }

        internal override void OnSetParameter(object value)
        {
            // The marker's runtime type picks the setting. For LINETHICK, the suffix of the type
            // name picks the member: a type named LINETHICK2 gives the suffix "2", which is parsed
            // as Thick2. Enum.Parse throws if no such member exists.
            if (value is Functions.VOLSTICK)
                LineType = LineType.VOLSTICK;
            else if (value is Functions.STICK)
                LineType = LineType.STICK;
            else if (value is Functions.COLORSTICK)
                LineType = LineType.COLORSTICK;
            else if (value is Functions.LINETHICK)
                Thick = (LineThick)Enum.Parse(typeof(LineThick), "Thick" + value.GetType().Name.Substring("LINETHICK".Length));
        }

        static NumericLine Calc(NumericLine l1, NumericLine l2, Func<double, double, double> f)
        {
            // Both operands are read at the same bar, stock id and variables, so CLOSE - OPEN at
            // bar 5 uses bar 5 of each.
            return new NumericLine(l1, l2) { GetDataFunc = (barNum, stkId, v) => f(l1[barNum, stkId, v], l2[barNum, stkId, v]) };
        }

        static BooleanLine Compare(NumericLine l1, NumericLine l2, Func<double, double, bool> f)
        {
            // A null operand gives a constant line instead of a per-bar one. For == it is true
            // only when both sides are null, and for != it is true when exactly one side is.
            if ((object)l1 == null || (object)l2 == null)
                return BooleanLine.Const(f == Equal ? l1 == (object)l2 : l1 != (object)l2);
            return new BooleanLine(l1, l2) { GetDataFunc = (barNum, stkId, v) => f(l1[barNum, stkId, v], l2[barNum, stkId, v]) };
        }

        static readonly Func<double, double, bool> Equal = (a, b) => a == b;
        static readonly Func<double, double, bool> NotEqual = (a, b) => a != b;

        public static NumericLine operator +(NumericLine l1, NumericLine l2) { return Calc(l1, l2, (a, b) => a + b); }
        public static NumericLine operator -(NumericLine l1, NumericLine l2) { return Calc(l1, l2, (a, b) => a - b); }
        public static NumericLine operator *(NumericLine l1, NumericLine l2) { return Calc(l1, l2, (a, b) => a * b); }
        /// <summary>
        /// IEEE division never throws: 1 / 0 gives +Infinity and 0 / 0 gives NaN.
        /// </summary>
        public static NumericLine operator /(NumericLine l1, NumericLine l2) { return Calc(l1, l2, (a, b) => a / b); }
        public static NumericLine operator %(NumericLine l1, NumericLine l2) { return Calc(l1, l2, (a, b) => a % b); }
        public static BooleanLine operator ==(NumericLine l1, NumericLine l2) { return Compare(l1, l2, Equal); }
        public static BooleanLine operator !=(NumericLine l1, NumericLine l2) { return Compare(l1, l2, NotEqual); }
        /// <summary>
        /// Any comparison with NaN is false, so a NaN bar yields false for &lt;, &gt;, &lt;=, &gt;=
        /// and ==, and true for !=.
        /// </summary>
        public static BooleanLine operator <(NumericLine l1, NumericLine l2) { return Compare(l1, l2, (a, b) => a < b); }
        public static BooleanLine operator >(NumericLine l1, NumericLine l2) { return Compare(l1, l2, (a, b) => a > b); }
        public static BooleanLine operator <=(NumericLine l1, NumericLine l2) { return Compare(l1, l2, (a, b) => a <= b); }
        public static BooleanLine operator >=(NumericLine l1, NumericLine l2) { return Compare(l1, l2, (a, b) => a >= b); }

        /// <summary>
        /// Non-zero is true.
        /// </summary>
        public static explicit operator BooleanLine(NumericLine l)
        {
            // NaN != 0 holds, so NaN bars read as true.
            return new BooleanLine(l) { GetDataFunc = (barNum, stkId, v) => l[barNum, stkId, v] != 0 };
        }

        public static explicit operator NumericLine(double value)
        {
            return new ConstNumericLine(value);
        }

        public override bool Equals(object obj) { return base.Equals(obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    /// <summary>
    /// A series of true/false. A line built by comparing with null is constant, so `line == null`
    /// tests as usual.
    /// </summary>
    public class BooleanLine : CacheLine<bool>
    {
        /// <summary>
        /// Set only by Const. It lets ! fold a constant and gives operator true/false something to
        /// read.
        /// </summary>
        bool? ConstValue;

        public BooleanLine(params ICacheLine[] refLines)
            : base(refLines)
        {
        }

        public override DataType DataType { get { return DataType.Boolean; } }

        internal static BooleanLine Const(bool value)
        {
            return new BooleanLine() { FormulaDataContext = null, ConstValue = value, GetDataFunc = (barNum, stkId, v) => value };
        }

        static BooleanLine Calc(BooleanLine l1, BooleanLine l2, Func<bool, bool, bool> f)
        {
            // Both operands are read for every bar before f runs, so & and | never skip reading
            // the right line.
            return new BooleanLine(l1, l2) { GetDataFunc = (barNum, stkId, v) => f(l1[barNum, stkId, v], l2[barNum, stkId, v]) };
        }

        public static BooleanLine operator &(BooleanLine l1, BooleanLine l2) { return Calc(l1, l2, (a, b) => a && b); }
        public static BooleanLine operator |(BooleanLine l1, BooleanLine l2) { return Calc(l1, l2, (a, b) => a || b); }
        public static BooleanLine operator !(BooleanLine l)
        {
            // A constant negates to another constant, which keeps `line != null` constant as well.
            if (l.ConstValue.HasValue)
                return Const(!l.ConstValue.Value);
            return new BooleanLine(l) { GetDataFunc = (barNum, stkId, v) => !l[barNum, stkId, v] };
        }
        public static BooleanLine operator ==(BooleanLine l1, BooleanLine l2)
        {
            if ((object)l1 == null || (object)l2 == null)
                return Const(l1 == (object)l2);
            return Calc(l1, l2, (a, b) => a == b);
        }
        public static BooleanLine operator !=(BooleanLine l1, BooleanLine l2)
        {
            return !(l1 == l2);
        }
        /// <summary>
        /// Only a constant true line counts as true; any per-bar line is false here. This is what
        /// lets `if (line == null)` branch on the constant that == builds.
        /// </summary>
        public static bool operator true(BooleanLine l) { return l.ConstValue == true; }
        public static bool operator false(BooleanLine l) { return l.ConstValue != true; }

        public static explicit operator NumericLine(BooleanLine l)
        {
            // A true bar becomes 1 and a false bar becomes 0.
            return new NumericLine(l) { GetDataFunc = (barNum, stkId, v) => l[barNum, stkId, v] ? 1 : 0 };
        }

        public override bool Equals(object obj) { return base.Equals(obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    /// <summary>
    /// A series of text.
    /// </summary>
    public class StringLine : CacheLine<string>
    {
        public StringLine(params ICacheLine[] refLines)
            : base(refLines)
        {
        }

        public override DataType DataType { get { return DataType.String; } }

        internal static StringLine Const(string value)
        {
            return new StringLine() { GetDataFunc = (barNum, stkId, v) => value };
        }

        public static StringLine operator +(StringLine l1, StringLine l2)
        {
            // C# concatenation treats null as empty, so "a" + null gives "a".
            return new StringLine(l1, l2) { GetDataFunc = (barNum, stkId, v) => l1[barNum, stkId, v] + l2[barNum, stkId, v] };
        }
        public static BooleanLine operator ==(StringLine l1, StringLine l2)
        {
            if ((object)l1 == null || (object)l2 == null)
                return BooleanLine.Const(l1 == (object)l2);
            // Ordinal, case-sensitive comparison per bar; two null values compare equal.
            return new BooleanLine(l1, l2) { GetDataFunc = (barNum, stkId, v) => l1[barNum, stkId, v] == l2[barNum, stkId, v] };
        }
        public static BooleanLine operator !=(StringLine l1, StringLine l2)
        {
            return !(l1 == l2);
        }

        public override bool Equals(object obj) { return base.Equals(obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    /// <summary>
    /// A series of script objects.
    /// </summary>
    public class ObjectLine : CacheLine<object>
    {
        public ObjectLine(params ICacheLine[] refLines)
            : base(refLines)
        {
        }

        public override DataType DataType { get { return DataType.Object; } }

        public static BooleanLine operator ==(ObjectLine l1, ObjectLine l2)
        {
            if ((object)l1 == null || (object)l2 == null)
                return BooleanLine.Const(l1 == (object)l2);
            // object.Equals is true for two nulls and otherwise calls the left value's Equals, so
            // boxed numbers compare by value.
            return new BooleanLine(l1, l2) { GetDataFunc = (barNum, stkId, v) => Equals(l1[barNum, stkId, v], l2[barNum, stkId, v]) };
        }
        public static BooleanLine operator !=(ObjectLine l1, ObjectLine l2)
        {
            return !(l1 == l2);
        }

        public override bool Equals(object obj) { return base.Equals(obj); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    /// <summary>
    /// A live-quote value of the line's symbol (BuyPrice1 ...); never cached.
    /// </summary>
    public abstract class NumericProperty : NumericLine
    {
    }
}
