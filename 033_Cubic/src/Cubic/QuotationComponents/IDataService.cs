using System;
using System.Collections.Generic;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// 数据源接口，外部可由此接口注入主项目的数据源
    /// </summary>
    internal interface IDataService
    {
        /// <summary>
        /// 查询当前品种的数量
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="stkType"></param>
        /// <param name="tradeType"></param>
        /// <returns></returns>
        int GetSymbolsCount(Exchange exchange, QuotationListStkType stkType, QuotationListTradeType tradeType);

        /// <summary>
        /// 排序查询，实际是对当前市场所有周期内，上一次的品种记录，按关键字做个排序
        /// </summary>
        /// <param name="queryParameter"> 查询参数 </param>
        /// <param name="token"> 当前的上下文标签 </param>
        /// <param name="callback"> 结果回调函数 </param>
        void QuerySymbols(RankQueryParameter queryParameter, Guid token, Action<IList<Cubic.Quotation.SymbolBase>, Guid> callback);
    }
}
