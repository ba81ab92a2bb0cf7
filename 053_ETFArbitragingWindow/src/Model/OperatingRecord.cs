/*
 * Holds one logged operation of an arbitrage as plain settable properties: its time, arbitrage
 * number, code info, operation kind and account identifiers.
 */
using System;

namespace ETFArbitragingWindow.Model
{
    /// <summary>
    /// 操作记录
    /// </summary>
    public class OperatingRecord
    {
        public DateTime OptTime { set; get; }
        /// <summary>
        /// 套利序号
        /// </summary>
        public int ArbitrageNo { set; get; }

        public string CodeInfo{set;get;}

        /// <summary>
        /// 正向套利买入买入证券ETF
        /// 反向套利ETF股票篮子卖出申报。
        /// </summary>
        public Operating Operating { set; get; }

        public String AccountID { set; get; }

        /// <summary>
        /// Stored next to the string AccountID, with nothing here linking the two.
        /// </summary>
        public long InternalAccountID { set; get; }
    }
}
