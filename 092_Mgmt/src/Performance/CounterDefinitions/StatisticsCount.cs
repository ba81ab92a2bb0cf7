/*
 * Declares a performance-counter category entirely through attributes, with one public
 * PerformanceCounter field per counter and no logic. Each CounterUnit gives the counter name
 * (equal to its field name), a description, the counter type and a numeric ID. The IDs are unique
 * and grouped by field prefix: 1001–1024 for Main_, 1101–1121 for RTNT_ and 1201–1213 for SFIT_.
 * NumberOfItems32 and NumberOfItems64 counters report their current raw value.
 * RateOfCountsPerSecond64 counters report the change per second between two samples, so they must
 * be incremented rather than set. Nothing in the class assigns the fields, so they start as null.
 */
using System.Diagnostics;
using Mgmt.Models;

namespace Performance.CounterDefinitions
{
    /// <summary>
    /// The category name starts with "GateWay", the prefix GlobalConst maps to ServerType.Gateway,
    /// and the ServerType argument here is also Gateway. MultiInstance means every counter in the
    /// category is kept separately for each named instance, not once per machine.
    /// </summary>
    [CounterCategory("GateWay.StatisticsCount", "计数器集", PerformanceCounterCategoryType.MultiInstance, ServerType.Gateway, true)]
    public class StatisticsCount
    {
        #region 网关主框架
        /// <summary>
        /// CBS连接数
        /// </summary>
        [CounterUnit("Main_CBSConnectCount", "CBS连接数", PerformanceCounterType.NumberOfItems32, 1001)]
        public PerformanceCounter Main_CBSConnectCount;

        /// <summary>
        /// 主框架接收消息总数
        /// </summary>
        [CounterUnit("Main_ReceiveCount", "主框架接收消息总数", PerformanceCounterType.NumberOfItems64, 1002)]
        public PerformanceCounter Main_ReceiveCount;

        /// <summary>
        /// 主框架现货委托确认消息总数
        /// </summary>
        [CounterUnit("Main_StockConfirmCount", "主框架现货委托确认消息总数", PerformanceCounterType.NumberOfItems64, 1003)]
        public PerformanceCounter Main_StockConfirmCount;

        /// <summary>
        /// 主框架现货撤单消息总数
        /// </summary>
        [CounterUnit("Main_StockRevokeCount", "主框架现货撤单消息总数", PerformanceCounterType.NumberOfItems64, 1004)]
        public PerformanceCounter Main_StockRevokeCount;

        /// <summary>
        /// 主框架现货成交消息总数
        /// </summary>
        [CounterUnit("Main_StockTurnoverCount", "主框架现货成交消息总数", PerformanceCounterType.NumberOfItems64, 1005)]
        public PerformanceCounter Main_StockTurnoverCount;

        /// <summary>
        /// 主框架期货委托确认消息总数
        /// </summary>
        [CounterUnit("Main_FutureConfirmCount", "主框架期货委托确认消息总数", PerformanceCounterType.NumberOfItems64, 1006)]
        public PerformanceCounter Main_FutureConfirmCount;

        /// <summary>
        /// 主框架期货撤单消息总数
        /// </summary>
        [CounterUnit("Main_FutureRevokeCount", "主框架期货撤单消息总数", PerformanceCounterType.NumberOfItems64, 1007)]
        public PerformanceCounter Main_FutureRevokeCount;

        /// <summary>
        /// 主框架期货成交消息总数
        /// </summary>
        [CounterUnit("Main_FutureTurnoverCount", "主框架期货成交消息总数", PerformanceCounterType.NumberOfItems64, 1008)]
        public PerformanceCounter Main_FutureTurnoverCount;

        /// <summary>
        /// 主框架非交易请求结果消息总数
        /// </summary>
        [CounterUnit("Main_NonTradeResultCount", "主框架非交易请求结果消息总数", PerformanceCounterType.NumberOfItems64, 1009)]
        public PerformanceCounter Main_NonTradeResultCount;

        /// <summary>
        /// 主框架消息分发处理队列记录数
        /// </summary>
        [CounterUnit("Main_ReceiveQueueCount", "主框架消息分发处理队列记录数", PerformanceCounterType.NumberOfItems32, 1010)]
        public PerformanceCounter Main_ReceiveQueueCount;

        /// <summary>
        /// 主框架消息分发处理队列接收效率
        /// </summary>
        [CounterUnit("Main_ReceiveQueueReceiveEfficiency", "主框架消息分发处理队列接收效率", PerformanceCounterType.RateOfCountsPerSecond64, 1011)]
        public PerformanceCounter Main_ReceiveQueueReceiveEfficiency;

        /// <summary>
        /// 主框架消息分发处理队列分发效率
        /// </summary>
        [CounterUnit("Main_ReceiveQueueSendEfficiency", "主框架消息分发处理队列分发效率", PerformanceCounterType.RateOfCountsPerSecond64, 1012)]
        public PerformanceCounter Main_ReceiveQueueSendEfficiency;

        /// <summary>
        /// 主框架非交易请求结果处理队列记录数
        /// </summary>
        [CounterUnit("Main_NonTradeResultQueueCount", "主框架非交易请求结果处理队列记录数", PerformanceCounterType.NumberOfItems32, 1013)]
        public PerformanceCounter Main_NonTradeResultQueueCount;

        /// <summary>
        /// 主框架非交易请求结果处理队列接收效率
        /// </summary>
        [CounterUnit("Main_NonTradeResultQueueReceiveEfficiency", "主框架非交易请求结果处理队列接收效率", PerformanceCounterType.RateOfCountsPerSecond64, 1014)]
        public PerformanceCounter Main_NonTradeResultQueueReceiveEfficiency;

        /// <summary>
        /// 主框架非交易请求结果处理队列发送效率
        /// </summary>
        [CounterUnit("Main_NonTradeResultQueueSendEfficiency", "主框架非交易请求结果处理队列发送效率", PerformanceCounterType.RateOfCountsPerSecond64, 1015)]
        public PerformanceCounter Main_NonTradeResultQueueSendEfficiency;

        /// <summary>
        /// 主框架繁忙线程数
        /// </summary>
        [CounterUnit("Main_BusyThreadCount", "主框架繁忙线程数", PerformanceCounterType.NumberOfItems32, 1016)]
        public PerformanceCounter Main_BusyThreadCount;

        /// <summary>
        /// 主框架空闲线程数
        /// </summary>
        [CounterUnit("Main_FreeThreadCount", "主框架空闲线程数", PerformanceCounterType.NumberOfItems32, 1017)]
        public PerformanceCounter Main_FreeThreadCount;

        /// <summary>
        /// 现货确认消息归档效率
        /// </summary>
        [CounterUnit("Main_StockOrderConfirm", "现货确认消息归档效率", PerformanceCounterType.RateOfCountsPerSecond64, 1018)]
        public PerformanceCounter Main_StockOrderConfirm;

        /// <summary>
        /// 现货撤单消息归档效率
        /// </summary>
        [CounterUnit("Main_StockOrderRevoke", "现货撤单消息归档效率", PerformanceCounterType.RateOfCountsPerSecond64, 1019)]
        public PerformanceCounter Main_StockOrderRevoke;

        /// <summary>
        /// 现货成交消息归档效率
        /// </summary>
        [CounterUnit("Main_StockOrderTurnover", "现货成交消息归档效率", PerformanceCounterType.RateOfCountsPerSecond64, 1020)]
        public PerformanceCounter Main_StockOrderTurnover;

        /// <summary>
        /// 期货确认消息归档效率
        /// </summary>
        [CounterUnit("Main_FutureOrderConfirm", "期货确认消息归档效率", PerformanceCounterType.RateOfCountsPerSecond64, 1021)]
        public PerformanceCounter Main_FutureOrderConfirm;

        /// <summary>
        /// 期货撤单消息归档效率
        /// </summary>
        [CounterUnit("Main_FutureOrderRevoke", "期货撤单消息归档效率", PerformanceCounterType.RateOfCountsPerSecond64, 1022)]
        public PerformanceCounter Main_FutureOrderRevoke;

        /// <summary>
        /// 期货成交消息归档效率
        /// </summary>
        [CounterUnit("Main_FutureOrderTurnover", "期货成交消息归档效率", PerformanceCounterType.RateOfCountsPerSecond64, 1023)]
        public PerformanceCounter Main_FutureOrderTurnover;

        /// <summary>
        /// 向TRP消息发送效率
        /// </summary>
        [CounterUnit("Main_SendOrderEfficiency", "向TRP消息发送效率", PerformanceCounterType.RateOfCountsPerSecond64, 1024)]
        public PerformanceCounter Main_SendOrderEfficiency;
        #endregion

        #region 根网前置插件

        /// <summary>
        /// 根网插件繁忙线程数
        /// </summary>
        [CounterUnit("RTNT_BusyThreadCount", "根网插件繁忙线程数", PerformanceCounterType.NumberOfItems32, 1101)]
        public PerformanceCounter RTNT_BusyThreadCount;

        /// <summary>
        /// 根网插件空闲线程数
        /// </summary>
        [CounterUnit("RTNT_FreeThreadCount", "根网插件空闲线程数", PerformanceCounterType.NumberOfItems32, 1102)]
        public PerformanceCounter RTNT_FreeThreadCount;

        /// <summary>
        /// 根网插件交易委托请求总数
        /// </summary>
        [CounterUnit("RTNT_TradeRequestCount", "根网插件交易委托请求总数", PerformanceCounterType.NumberOfItems64, 1103)]
        public PerformanceCounter RTNT_TradeRequestCount;

        /// <summary>
        /// 根网插件交易确认和成交总数
        /// </summary>
        [CounterUnit("RTNT_TradeConfirmAndTurnoverCount", "根网插件交易确认和成交总数", PerformanceCounterType.NumberOfItems64, 1104)]
        public PerformanceCounter RTNT_TradeConfirmAndTurnoverCount;

        /// <summary>
        /// 根网插件非交易委托请求总数
        /// </summary>
        [CounterUnit("RTNT_NonTradeRequestCount", "根网插件非交易委托请求总数", PerformanceCounterType.NumberOfItems64, 1105)]
        public PerformanceCounter RTNT_NonTradeRequestCount;

        /// <summary>
        /// 根网插件非交易结果总数
        /// </summary>
        [CounterUnit("RTNT_NonTradeResultCount", "根网插件非交易结果总数", PerformanceCounterType.NumberOfItems64, 1106)]
        public PerformanceCounter RTNT_NonTradeResultCount;

        /// <summary>
        /// 根网插件消息分发处理队列记录数
        /// </summary>
        [CounterUnit("RTNT_ReceiveQueueCount", "根网插件消息分发处理队列记录数", PerformanceCounterType.NumberOfItems32, 1107)]
        public PerformanceCounter RTNT_ReceiveQueueCount;

        /// <summary>
        /// 根网插件消息分发处理队列接收效率
        /// </summary>
        [CounterUnit("RTNT_ReceiveQueueReceiveEfficiency", "根网插件消息分发处理队列接收效率", PerformanceCounterType.RateOfCountsPerSecond64, 1108)]
        public PerformanceCounter RTNT_ReceiveQueueReceiveEfficiency;

        /// <summary>
        /// 根网插件消息分发处理队列分发效率
        /// </summary>
        [CounterUnit("RTNT_ReceiveQueueSendEfficiency", "根网插件消息分发处理队列分发效率", PerformanceCounterType.RateOfCountsPerSecond64, 1109)]
        public PerformanceCounter RTNT_ReceiveQueueSendEfficiency;

        /// <summary>
        /// 根网插件委托请求队列记录数
        /// </summary>
        [CounterUnit("RTNT_RequestQueueCount", "根网插件委托请求队列记录数", PerformanceCounterType.NumberOfItems32, 1110)]
        public PerformanceCounter RTNT_RequestQueueCount;

        /// <summary>
        /// 根网插件委托请求队列接收效率
        /// </summary>
        [CounterUnit("RTNT_RequestQueueReceiveEfficiency", "根网插件委托请求队列接收效率", PerformanceCounterType.RateOfCountsPerSecond64, 1111)]
        public PerformanceCounter RTNT_RequestQueueReceiveEfficiency;

        /// <summary>
        /// 根网插件委托请求队列分发效率
        /// </summary>
        [CounterUnit("RTNT_RequestQueueSendEfficiency", "根网插件委托请求队列分发效率", PerformanceCounterType.RateOfCountsPerSecond64, 1112)]
        public PerformanceCounter RTNT_RequestQueueSendEfficiency;

        /// <summary>
        /// 根网插件委托确认、成交回报队列记录数
        /// </summary>
        [CounterUnit("RTNT_KnockResultQueueCount", "根网插件委托确认、成交回报队列记录数", PerformanceCounterType.NumberOfItems32, 1113)]
        public PerformanceCounter RTNT_KnockResultQueueCount;

        /// <summary>
        /// 根网插件委托确认、成交回报队列接收效率
        /// </summary>
        [CounterUnit("RTNT_KnockResultQueueReceiveEfficiency", "根网插件委托确认、成交回报队列接收效率", PerformanceCounterType.RateOfCountsPerSecond64, 1114)]
        public PerformanceCounter RTNT_KnockResultQueueReceiveEfficiency;

        /// <summary>
        /// 根网插件委托确认、成交回报队列分发效率
        /// </summary>
        [CounterUnit("RTNT_KnockResultQueueSendEfficiency", "根网插件委托确认、成交回报队列分发效率", PerformanceCounterType.RateOfCountsPerSecond64, 1115)]
        public PerformanceCounter RTNT_KnockResultQueueSendEfficiency;

        /// <summary>
        /// 根网插件非交易委托请求队列记录数
        /// </summary>
        [CounterUnit("RTNT_NonTradeRequestQueueCount", "根网插件非交易委托请求队列记录数", PerformanceCounterType.NumberOfItems32, 1116)]
        public PerformanceCounter RTNT_NonTradeRequestQueueCount;

        /// <summary>
        /// 根网插件非交易委托请求队列接收效率
        /// </summary>
        [CounterUnit("RTNT_NonTradeRequestQueueReceiveEfficiency", "根网插件非交易委托请求队列接收效率", PerformanceCounterType.RateOfCountsPerSecond64, 1117)]
        public PerformanceCounter RTNT_NonTradeRequestQueueReceiveEfficiency;

        /// <summary>
        /// 根网插件非交易委托请求队列分发效率
        /// </summary>
        [CounterUnit("RTNT_NonTradeRequestQueueSendEfficiency", "根网插件非交易委托请求队列分发效率", PerformanceCounterType.RateOfCountsPerSecond64, 1118)]
        public PerformanceCounter RTNT_NonTradeRequestQueueSendEfficiency;

        /// <summary>
        /// 根网插件非交易结果队列记录数
        /// </summary>
        [CounterUnit("RTNT_NonTradeResultQueueCount", "根网插件非交易结果队列记录数", PerformanceCounterType.NumberOfItems32, 1119)]
        public PerformanceCounter RTNT_NonTradeResultQueueCount;

        /// <summary>
        /// 根网插件非交易结果队列接收效率
        /// </summary>
        [CounterUnit("RTNT_NonTradeResultQueueReceiveEfficiency", "根网插件非交易结果队列接收效率", PerformanceCounterType.RateOfCountsPerSecond64, 1120)]
        public PerformanceCounter RTNT_NonTradeResultQueueReceiveEfficiency;

        /// <summary>
        /// 根网插件非交易结果队列分发效率
        /// </summary>
        [CounterUnit("RTNT_NonTradeResultQueueSendEfficiency", "根网插件非交易结果队列分发效率", PerformanceCounterType.RateOfCountsPerSecond64, 1121)]
        public PerformanceCounter RTNT_NonTradeResultQueueSendEfficiency;

        #endregion

        #region 上期技术前置插件

        /// <summary>
        /// 上期技术插件繁忙线程数
        /// </summary>
        [CounterUnit("SFIT_BusyThreadCount", "上期技术插件繁忙线程数", PerformanceCounterType.NumberOfItems32, 1201)]
        public PerformanceCounter SFIT_BusyThreadCount;

        /// <summary>
        /// 上期技术插件空闲线程数
        /// </summary>
        [CounterUnit("SFIT_FreeThreadCount", "上期技术插件空闲线程数", PerformanceCounterType.NumberOfItems32, 1202)]
        public PerformanceCounter SFIT_FreeThreadCount;

        /// <summary>
        /// 上期技术插件消息分发处理队列记录数
        /// </summary>
        [CounterUnit("SFIT_ReceiveQueueCount", "上期技术插件消息分发处理队列记录数", PerformanceCounterType.NumberOfItems32, 1203)]
        public PerformanceCounter SFIT_ReceiveQueueCount;

        /// <summary>
        /// 上期技术插件消息分发处理队列接收效率
        /// </summary>
        [CounterUnit("SFIT_ReceiveQueueReceiveEfficiency", "上期技术插件消息分发处理队列接收效率", PerformanceCounterType.RateOfCountsPerSecond64, 1204)]
        public PerformanceCounter SFIT_ReceiveQueueReceiveEfficiency;

        /// <summary>
        /// 上期技术插件消息分发处理队列分发效率
        /// </summary>
        [CounterUnit("SFIT_ReceiveQueueSendEfficiency", "上期技术插件消息分发处理队列分发效率", PerformanceCounterType.RateOfCountsPerSecond64, 1205)]
        public PerformanceCounter SFIT_ReceiveQueueSendEfficiency;

        /// <summary>
        /// 上期技术插件委托请求队列记录数
        /// </summary>
        [CounterUnit("SFIT_RequestQueueCount", "上期技术插件委托请求队列记录数", PerformanceCounterType.NumberOfItems32, 1206)]
        public PerformanceCounter SFIT_RequestQueueCount;

        /// <summary>
        /// 上期技术插件委托请求队列接收效率
        /// </summary>
        [CounterUnit("SFIT_RequestQueueReceiveEfficiency", "上期技术插件委托请求队列接收效率", PerformanceCounterType.RateOfCountsPerSecond64, 1207)]
        public PerformanceCounter SFIT_RequestQueueReceiveEfficiency;

        /// <summary>
        /// 上期技术插件委托请求队列分发效率
        /// </summary>
        [CounterUnit("SFIT_RequestQueueSendEfficiency", "上期技术插件委托请求队列分发效率", PerformanceCounterType.RateOfCountsPerSecond64, 1208)]
        public PerformanceCounter SFIT_RequestQueueSendEfficiency;

        /// <summary>
        /// 上期技术插件委托确认、成交回报队列记录数
        /// </summary>
        [CounterUnit("SFIT_KnockResultQueueCount", "上期技术插件委托确认、成交回报队列记录数", PerformanceCounterType.NumberOfItems32, 1209)]
        public PerformanceCounter SFIT_KnockResultQueueCount;

        /// <summary>
        /// 上期技术插件委托确认、成交回报队列接收效率
        /// </summary>
        [CounterUnit("SFIT_KnockResultQueueReceiveEfficiency", "上期技术插件委托确认、成交回报队列接收效率", PerformanceCounterType.RateOfCountsPerSecond64, 1210)]
        public PerformanceCounter SFIT_KnockResultQueueReceiveEfficiency;

        /// <summary>
        /// 上期技术插件委托确认、成交回报队列分发效率
        /// </summary>
        [CounterUnit("SFIT_KnockResultQueueSendEfficiency", "上期技术插件委托确认、成交回报队列分发效率", PerformanceCounterType.RateOfCountsPerSecond64, 1211)]
        public PerformanceCounter SFIT_KnockResultQueueSendEfficiency;

        /// <summary>
        /// 上期技术插件交易委托请求总数
        /// </summary>
        [CounterUnit("SFIT_TradeRequestCount", "上期技术插件交易委托请求总数", PerformanceCounterType.NumberOfItems64, 1212)]
        public PerformanceCounter SFIT_TradeRequestCount;

        /// <summary>
        /// 上期技术插件交易确认和成交总数
        /// </summary>
        [CounterUnit("SFIT_TradeConfirmAndTurnoverCount", "上期技术插件交易确认和成交总数", PerformanceCounterType.NumberOfItems64, 1213)]
        public PerformanceCounter SFIT_TradeConfirmAndTurnoverCount;

        #endregion
    }
}
