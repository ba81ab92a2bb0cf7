
/*
 * Provides a numeric line that yields one fixed number for any bar, stock id or variable set, with
 * implicit conversions so plain ints and doubles can be used where this line type is expected.
 */
namespace Formula
{
    internal sealed class ConstNumericLine : NumericLine
    {
        internal double Value { get; private set; }

        /// <summary>
        /// Passes an empty array of cache lines, so this line depends on no other lines.
        /// </summary>
        public ConstNumericLine()
            : base(new ICacheLine[0])
        {
        }
        public ConstNumericLine(double value) : this()
        {
            this.Value = value;
            this.FormulaDataContext = null;
        }

        /// <summary>
        /// Ignores all arguments.
        /// </summary>
        protected override double OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            return this.Value;
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }

        /// <summary>
        /// The int is widened to double, so 5 becomes 5.0.
        /// </summary>
        public static implicit operator ConstNumericLine(int value)
        {
            return new ConstNumericLine(value);
        }
        public static implicit operator ConstNumericLine(double value)
        {
            return new ConstNumericLine(value);
        }
    }
}
