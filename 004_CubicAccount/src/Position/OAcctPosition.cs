/*
 * Loads and keeps the option holdings of one option account, stored in the base class's
 * PositionMap under StockOptionKey keys. Request does a one-time full load. While holdings are not
 * ready it sends a QRYOptionStockPositionREQ, and InitData clears the map and rebuilds it from the
 * answer. SyncPositionRequest queries again and merges without clearing: it updates matching
 * records and adds new ones. PositionUpdate applies a single pushed holding the same way.
 * GetOPositionRecord is the lookup every path shares, and GetOptionBSRecord pairs the buy and sell
 * sides of one contract.
 */
#region

using System;
using QuadeRia.Common.Helpers;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Protocol;

#endregion

namespace Cubic.Account.Position
{
    /// <summary>
    ///     期权账户
    /// </summary>
    public class OAcctPosition : AcctPositionBase
    {
        /// <summary>
        /// The account info goes to the base class, which exposes it as AcctID for building
        /// requests and creating records.
        /// </summary>
        internal OAcctPosition(OAccountInfo acctid) : base(acctid)
        {
        }

        internal override bool Request(Timeout timeout)
        {
            try
            {
                // After a successful full load the query is skipped, so repeated calls send
                // nothing until IsPositionReady is cleared elsewhere.
                if (IsPositionReady)
                {
                    return true;
                }

                if (AcctID == null)
                {
                    // This is thrown inside the try block, so it is logged and the method returns
                    // false instead of raising it.
                    throw new Exception("查询异常的期权账号信息");
                }

                // 发送请求报文
                QRYOptionStockPositionREQ request = new QRYOptionStockPositionREQ();
                request.InternalAcctId = AcctID.InternalAcctId;
                var result = ConnectionCenter.ConnCenter.Request(NorraBex.Service.ConstService.Trade_CNF, request, timeout); 

                // A missing result, package or message marks the holdings not ready and leaves the
                // existing map as it is.
                if (result != null && result.Package!=null &&result.Package.Message!=null)
                {
                    // A reply that is not a QRYOptionStockPositionANS leaves the map untouched and
                    // the holdings not ready.
                    var answer = result.Package.Message as QRYOptionStockPositionANS;
                    IsPositionReady = answer != null && InitData(answer);
                }
                else
                {
                    IsPositionReady = false;
                }

                if (IsUpdateLocalInfo && IsPositionReady)
                {
                    IsUpdateLocalInfo = true;
                }
                // This returns true whenever no exception occurred, even when IsPositionReady
                // ended false. Callers must read IsPositionReady to know whether data arrived.
                return true;
            }
            catch (Exception e)
            {
                LogHelper.LogErrMsg("查询期权持仓信息失败 {0}", e);
                return false;
            }
        }

        /// <summary>
        /// Unlike Request, this merges into the current map without clearing it, so holdings
        /// missing from the answer stay in place. There is no try block, so failures reach the
        /// caller.
        /// </summary>
        public override void SyncPositionRequest(Timeout timeout)
        {
            // 发送请求报文
            QRYOptionStockPositionREQ request = new QRYOptionStockPositionREQ();
            request.InternalAcctId = AcctID.InternalAcctId;
            QRYOptionStockPositionANS answer = ConnectionHelper.Request<QRYOptionStockPositionANS>(ConnectionCenter.ConnCenter, NorraBex.Service.ConstService.Trade_CNF, request, timeout);

            if (answer.OptionStockPositionGroupGroup != null)
            {
                foreach (QRYOptionStockPositionANS.OptionStockPositionGroup.OptionStockPositionGroupItem item in answer.OptionStockPositionGroupGroup)
                {
                    // No hedge flag is passed, so this lookup only matches keys whose hedge flag
                    // is "SPEC". Any other item goes to the create path.
                    var poRecord = GetOPositionRecord((char)item.ExchID, item.StkID, (char)item.BSType,
                        (short)item.OptionUsedAssureFlag, item.RegID);
                    if (poRecord != null)
                    {
                        poRecord.Update(item);
                    }
                    else
                    {
                        // A null result from CreateOPositionRecord is skipped, so that item is not
                        // added to the map.
                        poRecord = OPositionRecord.CreateOPositionRecord(item, AcctID);
                        if (poRecord != null)
                        {
                            AddPositionMap(poRecord.GetKey(), poRecord);
                        }
                    }
                }
            }
        }

        internal override void ReConnectComplete()
        {
        }

        /// <summary>
        /// 推送消息，判断消息并更新对象
        /// </summary> 
        internal override bool PositionUpdate(ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem positionItem)
        {
            bool result = true;
            try
            {
                // Unlike SyncPositionRequest, the pushed item's own hedge flag is part of the
                // lookup key.
                var poRecord = GetOPositionRecord((char)positionItem.ExchID, positionItem.StkID, (char)positionItem.BSType,
                    (short)positionItem.OptionUsedAssureFlag, positionItem.RegID,positionItem.F_hedgeFlag);
                if (poRecord != null)
                {
                    poRecord.Update(positionItem);
                }
                else
                {
                    poRecord = OPositionRecord.CreateOPositionRecord(positionItem, AcctID);
                    if (poRecord != null)
                    {
                        AddPositionMap(poRecord.GetKey(), poRecord);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception is logged and reported as false, so one bad push never reaches the
                // caller as an exception.
                result = false;
                LogHelper.LogErrMsg("更新期权持仓失败 {0}", e.ToString());
            }
            return result;
        }

        /// <summary>
        /// 根据交易所类型、股票代码、投保类型和购销类型找某个个股期权持仓记录
        /// 调用者要保证该OAcctPositionRecord尚未被释放
        /// </summary>
        public OBSPositionRecord GetOptionBSRecord(char exchId, string stkId, string regid,
            short assureFlag,string f_HedgeFlag="SPEC")
        {
            // Always builds a new pair of the buy and sell records, and either side is null when
            // absent. Both lookups use the f_HedgeFlag passed.
            return new OBSPositionRecord(stkId, exchId, regid, AcctID)
            {
                OBPositionRecord = GetOPositionRecord(exchId, stkId, 'B', assureFlag, regid,f_HedgeFlag),
                OSPositionRecord = GetOPositionRecord(exchId, stkId, 'S', assureFlag, regid,f_HedgeFlag),
            };
        }

        /// <summary>
        /// This builds a StockOptionKey from the six values and looks it up in PositionMap. It
        /// returns null when the key is absent, when the stored record is not an OPositionRecord,
        /// or when the lookup throws, which is logged. For example, exchange '1', contract "10001",
        /// 'B', assure flag 0 and "SPEC" match only a record stored under exactly those values.
        /// </summary>
        public OPositionRecord GetOPositionRecord(char exchId, string stkId, char bsType,
            short assureFlag, string regId, string f_HedgeFlag="SPEC")
        {
            OPositionRecord record = null;
            try
            {
                PositionRecordBase tmp = null;
                // The key constructor takes regId before bsType, which is not the order of this
                // method's parameters.
                StockOptionKey key = new StockOptionKey(exchId, stkId, regId, bsType, assureFlag, f_HedgeFlag);
                if (PositionMap.TryGetValue(key, out tmp))
                {
                    record = tmp as OPositionRecord;
                }
            }
            catch (Exception e)
            {
                LogHelper.LogErrMsg("取个股期权持仓失败 {0}", e);
            }

            return record;
        }

        /// <summary>
        ///     生成期权持仓记录
        /// </summary>
        bool InitData(QRYOptionStockPositionANS answer)
        {
            bool result = true;
            try
            {
                // The map is emptied before the answer is read, so an exception partway through
                // leaves a partial map and returns false.
                PositionMap.Clear();
                // A null item group counts as success and leaves the map empty.
                if (answer != null && answer.OptionStockPositionGroupGroup != null)
                {
                    OPositionRecord poRecord;
                    foreach (QRYOptionStockPositionANS.OptionStockPositionGroup.OptionStockPositionGroupItem item in
                        answer.OptionStockPositionGroupGroup)
                    {
                        poRecord = OPositionRecord.CreateOPositionRecord(item, AcctID);
                        if (poRecord != null)
                        {
                            AddPositionMap(poRecord.GetKey(), poRecord);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result = false;
                LogHelper.LogErrMsg("初始化期权持仓失败 {0}", e);
            }
            return result;
        }
    }
}
