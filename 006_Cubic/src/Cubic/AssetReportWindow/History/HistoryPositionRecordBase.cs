using System;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.History.Quotation;

namespace Cubic.AssetReportWindow.History
{
    /// <summary>
    /// 通用的历史持仓记录
    /// </summary>
    public abstract class HistoryPositionRecordBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="date"></param>
        /// <param name="exchID"></param>
        /// <param name="code"></param>
        /// <param name="name"></param>
        protected HistoryPositionRecordBase(DateTime date, char exchID, string code, string name)
        {
            Date = date;
            ExchID = exchID;
            Code = code;
            Name = name;
            // Identical exchange and code pairs share one symbol, which makes Distinct and the
            // code filter work across records.
            Symbol = SymbolItemCenter.CreateOrGetSymbol(ExchID, Code, Name);
        }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Date { private set; get; }

        /// <summary>
        /// 市场
        /// </summary>
        public char ExchID { private set; get; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code { private set; get; }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string Name { private set; get; }

        /// <summary>
        /// 证券
        /// </summary>
        public SymbolItem Symbol { private set; get; }
    }
}
