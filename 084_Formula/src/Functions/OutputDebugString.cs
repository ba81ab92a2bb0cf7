namespace Formula.Functions
{
    /// <summary>
    /// Represents the calculation function OutputDebugString.
    /// </summary>
    public class OutputDebugString : StringLine
    {
        /// <summary>
        /// The saved debug value.
        /// </summary>
        public StringLine Line;

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputDebugString"/> class.
        /// </summary>
        /// <param name="line">The line value.</param>
        public OutputDebugString(StringLine line)
            : base(new ICacheLine[] { line })
        {
            // The same line is also handed to the base constructor as the only cache dependency,
            // keeping it computed before this one.
            this.Line = line;
        }

        /// <summary>
        /// Computes the give bar's value.
        /// </summary>
        /// <param name="barNum">The bar's index number in the Bars.</param>
        /// <param name="stkId">A <see cref="System.String"/> object representing the current stock.</param>
        /// <param name="variables">A <see cref="Formula.Variables"/> object containing the variables.</param>
        /// <returns>A <see cref="System.String"/> object representing the calculation result.</returns>
        protected override string OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // The value comes from the wrapped line for the same bar, stock and variables, so this
            // calculation never alters it; any change here alters every script that reads it.
            return this.Line[barNum, stkId, variables];
        }
    }
}
