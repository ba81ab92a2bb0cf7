/*
 * Keeps the futures customer margin table and commission table in two static lists, each filled
 * once from a single trade-service request the first time it is needed, and answers per-contract
 * lookups from them. Both getters have the same shape: a double-checked lock on the list's
 * SyncRoot guards loading, the loaded flag is set only after a non-null answer, and lookups run
 * under that same lock. A lookup falls back from an exact contract-and-hedge-flag row, to a
 * product-and-serial row, to the product's serial-0 row, and finally to a default built by the
 * record type. The two caches have separate lists, locks and flags, so loading one never loads the
 * other.
 */
using Cubic;
using Cubic.Account;
using Cubic.Connection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FSArbitragingWindow
{
    /// <summary>
    /// 期货交易费用
    /// </summary>
    public class FutureTradingFee
    {
        #region 字段

        /// <summary>
        /// 期货客户交易保证金
        /// </summary>
        private static readonly List<FCustMargin> CustMargin = new List<FCustMargin>();
        /// <summary>
        /// 是否已初始化
        /// </summary>
        private static bool IsCustMarginInitialized = false;

        /// <summary>
        /// 期货客户交易费用
        /// </summary>
        private static readonly List<FCustCommision> CustCommision = new List<FCustCommision>();
        /// <summary>
        /// 是否已初始化
        /// </summary>
        private static bool IsCustCommisionInitialized = false;
        #endregion

        #region 静态方法
        /// <summary>
        /// 获取某个合约的保证金
        /// </summary>
        public static FCustMargin GetCustMargin(string stkId, char exchId, string productId, int contractSerialNo, string hedgeFlag = "SPEC")
        {

            #region 获取客户交易保证金

            // This unlocked check keeps calls lock-free on the loading path once the cache has
            // been filled.
            if (!IsCustMarginInitialized)
            {
                // Locks on the same SyncRoot that the lookup below uses, so a lookup never scans
                // the list while it is being filled.
                lock (((System.Collections.ICollection)CustMargin).SyncRoot)
                {
                    // The flag is checked again inside the lock. When several threads arrive
                    // before loading, only the first one sends the request and the others find the
                    // flag already set.
                    if (!IsCustMarginInitialized)
                    {
                        var ans = default(Protocol.QRYFutureCustMarginANS);
                        // An exception from the request is only logged. ans stays null and the
                        // flag stays false, so this call falls through to the default margin and
                        // the next call sends the request again.
                        try
                        {
                            ans = ConnectionCenter.ConnCenter
                                                  .Request<Protocol.QRYFutureCustMarginANS>(NorraBex.Service.ConstService.Trade_CNS
                                                                                              , new Protocol.QRYFutureCustMarginREQ());
                        }
                        catch
                        {

                            GlobalInfo.PlatformProxy.LogMsg("取期货保证金失败！");
                        }

                        if (ans != null)
                        {
                            // A null group still counts as a successful load. The flag is set and
                            // the cache stays empty, so every later lookup returns the default.
                            if (ans.AcctMarginInfoGroup != null)
                            {
                                foreach (var item in ans.AcctMarginInfoGroup)
                                {
                                    // Rows with a positive LastModifyTime are contract rows keyed
                                    // by StkID, ExchID and hedge flag. Rows with zero or negative
                                    // time are product rows stored without StkID or HedgeFlag.
                                    if ((long)item.LastModifyTime > 0)
                                    {
                                        // The key ignores product and ContractSerialNo, so two
                                        // answer rows for the same contract, exchange and hedge
                                        // flag merge into one cached row.
                                        var rec = CustMargin.FirstOrDefault(p => p.StkID == (string)item.StkID
                                                                                && p.ExchID == (char)item.ExchID && p.HedgeFlag == (string)item.F_hedgeFlag);
                                        if (rec != null)
                                        {
                                            // Only a strictly newer row overwrites the cached one.
                                            // For example, a cached time of 100 is replaced by 120
                                            // but kept against another 100. Only time, fee type,
                                            // amount and rate change; serial, product and value
                                            // type keep the first row's values.
                                            if ((long)item.LastModifyTime > rec.LastModifyTime)
                                            {
                                                rec.LastModifyTime = (long)item.LastModifyTime;
                                                rec.FeeType = (char)item.FeeType;
                                                rec.MarginAmt = (double)item.MarginAmt;
                                                rec.MarginRate = (double)item.MarginRate;
                                            }
                                        }
                                        else
                                        {
                                            CustMargin.Add(new FCustMargin
                                            {
                                                StkID = (string)item.StkID,
                                                ExchID = (char)item.ExchID,
                                                ContractSerialNo = (int)item.sortSerial,
                                                F_productId = (string)item.F_productId,
                                                FeeType = (char)item.FeeType,
                                                MarginRate = (double)item.MarginRate,
                                                MarginAmt = (double)item.MarginAmt,
                                                ValueType = (short)item.ValueType,
                                                HedgeFlag = (string)item.F_hedgeFlag,
                                                LastModifyTime = (long)item.LastModifyTime
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // Product rows are appended with no duplicate check, so
                                        // among repeated product rows the lookups find the first
                                        // one in answer order. They carry the serial number from
                                        // sortSerial, which is what the two serial fallbacks below
                                        // match on.
                                        CustMargin.Add(new FCustMargin
                                        {
                                            ExchID = (char)item.ExchID,
                                            ContractSerialNo = (int)item.sortSerial,
                                            F_productId = (string)item.F_productId,
                                            FeeType = (char)item.FeeType,
                                            MarginRate = (double)item.MarginRate,
                                            MarginAmt = (double)item.MarginAmt,
                                            ValueType = (short)item.ValueType,
                                            LastModifyTime = (long)item.LastModifyTime
                                        });
                                    }

                                }
                            }

                            // Set inside the lock only after the whole answer has been copied into
                            // the list.
                            IsCustMarginInitialized = true;

                        }
                    }
                }
            }
            #endregion
            var retValue = default(FCustMargin);
            // Still false when the request threw or answered null; the scan is skipped and the
            // default is returned.
            if (IsCustMarginInitialized)
            {
                lock (((System.Collections.ICollection)CustMargin).SyncRoot)
                {
                    // Exact match on contract, exchange, product and hedge flag. The serial number
                    // is not checked here.
                    retValue = CustMargin.FirstOrDefault(x => x.StkID == stkId && x.ExchID == exchId
                                                                            && x.F_productId == productId
                                                                            && x.HedgeFlag == hedgeFlag);
                    if (retValue == null)
                    {
                        // Next, the first row of this exchange and product with the caller's
                        // serial number, whatever its contract or hedge flag.
                        retValue = CustMargin.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId
                                                                                   && x.ContractSerialNo == contractSerialNo);
                    }
                    if (retValue == null)
                    {
                        // Last, the product's serial-0 row. Example: for product P and serial 3,
                        // with no exact contract row and cached rows only for serials 0 and 1, the
                        // serial-0 row is returned.
                        retValue = CustMargin.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId
                                                                                   && x.ContractSerialNo == 0);
                    }
                }
            }
            // When no cached row matches, FCustMargin builds the result from exchange, product and
            // serial.
            return retValue ?? FCustMargin.GetDefaultCustMargin(exchId, productId, contractSerialNo);
        }

        /// <summary>
        /// 获取某个期货合约的交易费用
        /// </summary>
        public static FCustCommision GetCustCommision(string stkId, char exchId, string productId, int contractSerialNo, string hedgeFlag = "SPEC")
        {
            #region 获取客户交易费用

            // Same double-checked loading as the margin cache, but on its own list, lock and flag,
            // so the commission request runs independently of the margin request.
            if (!IsCustCommisionInitialized)
            {
                lock (((System.Collections.ICollection)CustCommision).SyncRoot)
                {
                    if (!IsCustCommisionInitialized)
                    {
                        var ans = default(Protocol.QRYFutureCustCommisionANS);
                        // As with margins, a failed request is logged and then retried on the next
                        // call, because the flag stays false.
                        try
                        {
                            ans = ConnectionCenter.ConnCenter
                                                  .Request<Protocol.QRYFutureCustCommisionANS>(NorraBex.Service.ConstService.Trade_CNS
                                                                                              , new Protocol.QRYFutureCustCommisionREQ());
                        }
                        catch
                        {

                            GlobalInfo.PlatformProxy.LogMsg("取期货费率失败！");
                        }

                        if (ans != null)
                        {
                            if (ans.AcctCommisionInfoGroup != null)
                            {
                                foreach (var item in ans.AcctCommisionInfoGroup)
                                {
                                    if ((long)item.LastModifyTime > 0)
                                    {
                                        // The stored hedge flag comes from F_HedgeFlag.GetFlag, so
                                        // it is cast to string before it is compared with the
                                        // answer's text flag.
                                        var rec = CustCommision.FirstOrDefault(p => p.StkID == (string)item.StkID
                                                                                    && p.ExchID == (char)item.ExchID && (string)p.HedgeFlag == (string)item.F_hedgeFlag);
                                        if (rec != null)
                                        {
                                            // Only a strictly newer row overwrites the cached one.
                                            // Unlike the margin update, this also rewrites the
                                            // hedge flag; serial, product and value type keep the
                                            // first row's values.
                                            if ((long)item.LastModifyTime > rec.LastModifyTime)
                                            {
                                                rec.LastModifyTime = (long)item.LastModifyTime;
                                                rec.FeeType = (char)item.FeeType;
                                                rec.CloseTodayFee = (double)item.CloseTodayFee;
                                                rec.CloseTodayRate = (double)item.CloseTodayRate;
                                                rec.OpenCloseFee = (double)item.OpenCloseFee;
                                                rec.OpenCloseRate = (double)item.OpenCloseRate;
                                                rec.DeliveryFee = (double)item.DeliveryFee;
                                                rec.DeliveryRate = (double)item.DeliveryRate;
                                                rec.HedgeFlag = F_HedgeFlag.GetFlag((string)item.F_hedgeFlag);
                                            }
                                        }
                                        else
                                        {
                                            CustCommision.Add(new FCustCommision
                                            {
                                                StkID = (string)item.StkID,
                                                ExchID = (char)item.ExchID,
                                                ContractSerialNo = (int)item.sortSerial,
                                                F_productId = (string)item.F_productId,
                                                FeeType = (char)item.FeeType,
                                                CloseTodayFee = (double)item.CloseTodayFee,
                                                CloseTodayRate = (double)item.CloseTodayRate,
                                                OpenCloseFee = (double)item.OpenCloseFee,
                                                OpenCloseRate = (double)item.OpenCloseRate,
                                                DeliveryRate = (double)item.DeliveryRate,
                                                DeliveryFee = (double)item.DeliveryFee,
                                                ValueType = (short)item.ValueType,
                                                HedgeFlag = F_HedgeFlag.GetFlag((string)item.F_hedgeFlag)
                                            });
                                        }
                                    }
                                    else
                                    {
                                        // Unlike the margin cache, these product rows copy neither
                                        // sortSerial nor LastModifyTime. Their ContractSerialNo is
                                        // whatever FCustCommision holds when no value is assigned.
                                        CustCommision.Add(new FCustCommision
                                        {
                                            F_productId = (string)item.F_productId,
                                            ExchID = (char)item.ExchID,
                                            FeeType = (char)item.FeeType,
                                            CloseTodayFee = (double)item.CloseTodayFee,
                                            CloseTodayRate = (double)item.CloseTodayRate,
                                            OpenCloseFee = (double)item.OpenCloseFee,
                                            OpenCloseRate = (double)item.OpenCloseRate,
                                            DeliveryRate = (double)item.DeliveryRate,
                                            DeliveryFee = (double)item.DeliveryFee,
                                            ValueType = (short)item.ValueType
                                        });
                                    }
                                }
                            }

                            // Set under the lock only after a non-null answer, as in the margin
                            // cache.
                            IsCustCommisionInitialized = true;

                        }
                    }
                }
            }
            #endregion
            var retValue = default(FCustCommision);
            if (IsCustCommisionInitialized)
            {
                lock (((System.Collections.ICollection)CustCommision).SyncRoot)
                {
                    // Exact match on contract, exchange, product and the hedge flag cast to
                    // string. The serial number is not checked here.
                    retValue = CustCommision.FirstOrDefault(x => x.StkID == stkId && x.ExchID == exchId
                                                                                && x.F_productId == productId
                                                                                && (string)x.HedgeFlag == hedgeFlag);
                    if (retValue == null)
                    {
                        // Falls back to a product row with the caller's serial number, ignoring
                        // contract and hedge flag.
                        retValue = CustCommision.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId
                                                                                        && x.ContractSerialNo == contractSerialNo);
                    }
                    if (retValue == null)
                    {
                        // Then falls back to the product row with serial 0, the same order the
                        // margin lookup uses.
                        retValue = CustCommision.FirstOrDefault(x => x.ExchID == exchId && x.F_productId == productId
                                                                                        && x.ContractSerialNo == 0);
                    }
                }
            }
            // When nothing matches, or the cache never loaded, FCustCommision builds the result
            // from exchange, product and serial.
            return retValue ?? FCustCommision.GetDefaultCustCommision(exchId, productId, contractSerialNo);
        }
        #endregion

    }
}
