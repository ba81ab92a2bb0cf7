/*
 * Keeps stock customer trading-fee rows in a static list, loaded once under a double-checked lock
 * from a single trade-service request and read under that same lock. GetCustTradingFee matches on
 * exchange, stock type, trade type and BSType, then tries the row whose BSType is 'O'. If neither
 * is found, it returns a zero-rate default built by SCustTradingFee.
 */
using Cubic;
using Cubic.Connection;
using System;
using System.Collections.Generic;
using System.Linq;
namespace FSArbitragingWindow
{
    /// <summary>
    /// 现货交易费用
    /// </summary>
    public class StockTradingFee
    {
        /// <summary>
        /// 现货客户交易费用
        /// </summary>
        private static readonly List<SCustTradingFee> CustTradingFee = new List<SCustTradingFee>();
        /// <summary>
        /// 是否已初始化
        /// </summary>
        private static bool IsCustTradingFeeInitialized = false;

        #region 静态方法
        /// <summary>
        /// 获取某个做市交易类型（买、卖或者开、平）的费率
        /// </summary>
        public static SCustTradingFee GetCustTradingFee(char exchId, string stkType, string tradeType, char bsType)
        {
            #region 获取客户交易费用

            // The flag is set only after a non-null answer, so a request that throws or answers
            // null is sent again on later calls. Until then, lookups return the default.
            if (!IsCustTradingFeeInitialized)
            {
                lock (((System.Collections.ICollection)CustTradingFee).SyncRoot)
                {
                    if (!IsCustTradingFeeInitialized)
                    {
                        var ans = default(Protocol.QRYStockCustTradingFeeANS);
                        try
                        {
                            ans = ConnectionCenter.ConnCenter
                                                  .Request<Protocol.QRYStockCustTradingFeeANS>(NorraBex.Service.ConstService.Trade_CNS
                                                                                              , new Protocol.QRYStockCustTradingFeeREQ());
                        }
                        catch
                        {

                            GlobalInfo.PlatformProxy.LogMsg("取现货费率失败！");
                        }

                        if (ans != null)
                        {
                            if (ans.AcctStockStdTradingFeeInfoGroup != null)
                            {
                                foreach (var rec in ans.AcctStockStdTradingFeeInfoGroup)
                                {

                                    // Rows are appended in answer order with no duplicate check,
                                    // so when two rows share all four keys the first one is
                                    // returned.
                                    CustTradingFee.Add(new SCustTradingFee
                                    {

                                        ExchID = (char)rec.ExchID,
                                        BSType = (char)rec.BSType,
                                        StkType = (string)rec.StkType,
                                        TradeType = (string)rec.TradeType,
                                        CommisionRate = (double)rec.CommisionRate,
                                        ValueType = (short)rec.ValueType
                                    });

                                }
                            }

                            IsCustTradingFeeInitialized = true;

                        }
                    }
                }
            }
            #endregion
            var retValue = default(SCustTradingFee);
            // Skipped when loading has not succeeded; the default is then returned.
            if (IsCustTradingFeeInitialized)
            {
                lock (((System.Collections.ICollection)CustTradingFee).SyncRoot)
                {
                    retValue = CustTradingFee.FirstOrDefault(x => x.ExchID == exchId && x.StkType == stkType
                                                                  && x.TradeType == tradeType && x.BSType == bsType);
                    if (retValue == null)
                    {
                        // This fallback keeps exchange, stock type and trade type but replaces the
                        // caller's BSType with 'O'. For example, a request with BSType 'B' and no
                        // 'B' row returns the 'O' row for the same three keys.
                        retValue = CustTradingFee.FirstOrDefault(x => x.ExchID == exchId && x.StkType == stkType
                                                                      && x.TradeType == tradeType && x.BSType == 'O');
                    }
                }
            }
            // The default copies the caller's keys, including the original BSType, and sets
            // CommisionRate and ValueType to 0.
            return retValue ?? SCustTradingFee.GetDefaultTradingFee(exchId, stkType, tradeType, bsType);
        }
        #endregion
    }

    /// <summary>
    /// 现货做市客户交易费用
    /// </summary>
    public sealed class SCustTradingFee
    {
        internal static SCustTradingFee GetDefaultTradingFee(char exchId, string stkType, string tradeType, char bsType)
        {
            return new SCustTradingFee
            {
                ExchID = exchId,
                StkType = stkType,
                TradeType = tradeType,
                BSType = bsType,
                CommisionRate = 0,
                ValueType = 0
            };
        }
        /// <summary>
        /// With an internal constructor and internal setters, only this assembly can create or fill
        /// these rows; other code can only read them.
        /// </summary>
        internal SCustTradingFee()
        {
        }

        public char ExchID { get; internal set; }

        public string StkType { get; internal set; }

        public string TradeType { get; internal set; }

        public char BSType { get; internal set; }

        public double CommisionRate { get; internal set; }

        public short ValueType { get; internal set; }
    }
}
