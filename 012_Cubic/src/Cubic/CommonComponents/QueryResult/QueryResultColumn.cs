using QUABETRO;

namespace QueryResult
{
    /// <summary>
    /// One column of a common-query result, as the column layout answer (result "02") describes it.
    /// </summary>
    public class QueryResultColumn
    {
        public string DictName { get; set; }
        public string DisplayName { get; set; }
        public string DisplayFormat { get; set; }
        public string StyleCondition { get; set; }
        public int ColumnWidth { get; set; }
        public int SortSerial { get; set; }
        public DisplayFlag DisplayFlag { get; set; }
        public AlignMode AlignMode { get; set; }
        public SumMode SumMode { get; set; }
        public ValueType ValueType { get; set; }
        public string GlobalConstName { get; set; }
        public string Operation { get; set; }
        /// <summary>The field the column's values are read from; null when DictName names none.</summary>
        public Tag Tag { get; set; }
    }

    /// <summary>
    /// Stored as its number: RiskDataGridHelper hides a column whose flag reads "1".
    /// </summary>
    public enum DisplayFlag
    {
    }

    /// <summary>
    /// Stored by name: RiskDataGridHelper reads LEFT and CENTER, anything else aligns right.
    /// </summary>
    public enum AlignMode
    {
        Left,
        Center,
        Right
    }

    public enum SumMode
    {
    }

    /// <summary>
    /// Only Numeric columns get a numeric DataTable column; every other value is text.
    /// </summary>
    public enum ValueType
    {
        Numeric = 1
    }
}
