/*
 * Caches the market status of each exchange and third-party system pair in one static list, filled
 * from QRYExchangeStatusREQ requests through RequestCenter. The SystemMarketStatusInfos getter
 * loads the whole list when it is empty. LoadSystemMarketStatusInfo clears the list and refills
 * it. GetSystemMarketStatusInfo refreshes only the pairs returned for a given exchange list.
 * GetMarketStatus reads one status and returns "" when nothing matches. Both load methods log
 * request failures and do not throw them to the caller.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeRia.Common.Helpers;
using Protocol;

namespace Cubic.GlobalInfo.EntityClass
{
    /// <summary>
    /// 当前市场状态
    /// </summary>
    public class SystemMarketStatusInfo
    {
        /// <summary>
        /// The field is created once and never reassigned; the load methods change it in place and
        /// take its SyncRoot lock around each add.
        /// </summary>
        private static List<SystemMarketStatusInfo> systemMarketStatusInfos = new List<SystemMarketStatusInfo>();

        public static List<SystemMarketStatusInfo> SystemMarketStatusInfos
        {
            get
            {
                // An empty list triggers a full reload on every read. So if the server returns no
                // rows, or the request fails, each access sends a new request.
                if(systemMarketStatusInfos == null || systemMarketStatusInfos.Count ==0)
                {
                    LoadSystemMarketStatusInfo();
                }
                return SystemMarketStatusInfo.systemMarketStatusInfos;
            }
        }
        
        /// <summary>
        /// Reading SystemMarketStatusInfos here may trigger the load. An entry matches only when
        /// both the market char and thirdSystemId are equal. For example, if the list holds only
        /// the pair ('1', "A"), a call with ('1', "B") returns "".
        /// </summary>
        public static string GetMarketStatus(char market, string thirdSystemId)
        {
            if (SystemMarketStatusInfos != null && SystemMarketStatusInfos.Count > 0)
            {
                // The Any check guarantees that FirstOrDefault finds an entry, so reading
                // .MarketStatus cannot hit null.
                if (systemMarketStatusInfos.Any(x => x.ExchID == market && x.ThirdSystemId == thirdSystemId))
                {
                    return systemMarketStatusInfos.FirstOrDefault(x => x.ExchID == market && x.ThirdSystemId == thirdSystemId).MarketStatus;
                }
            }
            return "";
        }
        /// <summary>
        /// 市场
        /// </summary>
        public char ExchID { get; private set; }
        /// <summary>
        /// 市场状态
        /// </summary>
        public string MarketStatus { get; private set; }
        public string ThirdSystemId { get; private set; }

        public static void LoadSystemMarketStatusInfo()
        {
            // The list is cleared before the request. If the request then fails, the cache stays
            // empty, and the next getter read retries the load.
            systemMarketStatusInfos.Clear();
            try
            {
                var tSysStatuspResult = RequestCenter.ReqCenter.Request<QRYExchangeStatusANS>(new QRYExchangeStatusREQ());
                if (tSysStatuspResult == null || tSysStatuspResult.ExchangeStatusInfoGroup == null)
                {
                    // This is thrown into the method's own catch, so a missing answer is logged
                    // like any other failure and the method returns normally.
                    throw new System.Exception("无当前市场状态");
                }
                foreach (var item in tSysStatuspResult.ExchangeStatusInfoGroup)
                {
                    // The lock is taken separately for each add, not once for the whole batch.
                    lock (((ICollection)systemMarketStatusInfos).SyncRoot)
                    {
                        systemMarketStatusInfos.Add(new SystemMarketStatusInfo
                        {
                            ExchID = item.ExchID,
                            ThirdSystemId = item.ThirdSystemId,
                            MarketStatus = item.MarketStatus
                        });
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogErrMsg(ex, "取当前市场状态失败，原因：{0}", ex.Message);
            }
        }

        /// <summary>
        /// This is a partial refresh. Pairs that are missing from the answer keep their old
        /// entries, and the list is never cleared.
        /// </summary>
        public static void GetSystemMarketStatusInfo(string exchList)
        {
            try
            {
                var tSysStatuspResult = RequestCenter.ReqCenter.Request<QRYExchangeStatusANS>(new QRYExchangeStatusREQ() { ExchList = exchList });
                if (tSysStatuspResult == null || tSysStatuspResult.ExchangeStatusInfoGroup == null)
                {
                    throw new System.Exception("无当前市场状态");
                }

                foreach (var item in tSysStatuspResult.ExchangeStatusInfoGroup)
                {
                    lock (((ICollection)systemMarketStatusInfos).SyncRoot)
                    {
                        // Any existing entry for the same ExchID and ThirdSystemId is removed
                        // before the new one is added. A refreshed pair therefore does not appear
                        // twice.
                        systemMarketStatusInfos.RemoveAll(x => x.ExchID == item.ExchID && x.ThirdSystemId == item.ThirdSystemId);
                        systemMarketStatusInfos.Add(new SystemMarketStatusInfo
                        {
                            ExchID = item.ExchID,
                            ThirdSystemId = item.ThirdSystemId,
                            MarketStatus = item.MarketStatus
                        });

                    }
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogErrMsg(ex, "取当前市场状态失败，原因：{0}", ex.Message);
            }
        }
    }
}
