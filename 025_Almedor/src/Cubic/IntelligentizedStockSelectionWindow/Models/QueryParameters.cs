using System;
using System.Collections.Generic;
using Formula;

namespace Cubic.IntelligentizedStockSelectionWindow.Models
{
    /// <summary>
    /// 选股查询条件：各算法共有的过滤条件
    /// </summary>
    public abstract class QueryParametersBase
    {
        /// <summary>
        /// Algorithm is fixed when the object is built and has no public setter.
        /// </summary>
        protected QueryParametersBase(Algorithm algorithm)
        {
            Algorithm = algorithm;
        }

        public Algorithm Algorithm { get; private set; }
        public Exchange Exchange { get; set; }
        public string StockTypes { get; set; }
        /// <summary>
        /// Each min and max is nullable, so either end of a range can be left unset.
        /// </summary>
        public double? MinPrice { get; set; }
        public double? MaxPrice { get; set; }
        public double? MinTotalMktKnockAmtMillion { get; set; }
        public double? MaxTotalMktKnockAmtMillion { get; set; }
        public long? MinTotalMktKnockQty { get; set; }
        public long? MaxTotalMktKnockQty { get; set; }
    }

    /// <summary>
    /// 日线形态选股
    /// </summary>
    public class QueryParametersDaily : QueryParametersBase
    {
        public QueryParametersDaily(Algorithm algorithm) : base(algorithm) { }

        public DateTime DatumDate { get; set; }
        public int Interval { get; set; }
        /// <summary>
        /// Daily, minute and today samples are plain doubles.
        /// </summary>
        public List<double> SamplePoints { get; set; }
    }

    /// <summary>
    /// 分钟线形态选股
    /// </summary>
    public class QueryParametersMinute : QueryParametersBase
    {
        public QueryParametersMinute(Algorithm algorithm) : base(algorithm) { }

        public DateTime DatumDate { get; set; }
        public int Interval { get; set; }
        public int SearchTarget { get; set; }
        public List<double> SamplePoints { get; set; }
    }

    /// <summary>
    /// 当日走势选股
    /// </summary>
    public class QueryParametersToday : QueryParametersBase
    {
        public QueryParametersToday(Algorithm algorithm) : base(algorithm) { }

        public List<double> SamplePoints { get; set; }
    }

    /// <summary>
    /// K线形态选股：样本为选中的K线
    /// </summary>
    public class QueryParametersKLine : QueryParametersBase
    {
        public QueryParametersKLine(Algorithm algorithm) : base(algorithm) { }

        /// <summary>
        /// Unlike the other kinds, the K-line samples are LineData and the interval is called
        /// SearchInterval.
        /// </summary>
        public DateTime DatumDate { get; set; }
        public int SearchInterval { get; set; }
        public List<LineData> SamplePoints { get; set; }
    }
}
