using System;
using Cubic.Quotation;

namespace Cubic.Trade.ViewInterface
{
    /// <summary>
    /// 程序化下单指标监控接口
    /// </summary>
    public interface IGeneralOrderQuotationMonitor
    {
        /// <summary>
        /// 显示状态监控窗口
        /// </summary>
        /// <param name="symbol">标的</param>
        /// <param name="propertyName">属性</param>
        /// <param name="compareRelation">比较关系</param>
        /// <param name="compareValue">比较值</param>
        void ShowStatusWindow(SymbolBase symbol, String propertyName, String compareRelation, Object compareValue);
    }
}
