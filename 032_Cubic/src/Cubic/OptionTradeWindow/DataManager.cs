/*
 * Builds the option proxy list from the shared StrategyInfo state. Each batch serial entry is
 * matched to the first strategy with the same arbitrage number and wrapped as an order item, and
 * the items are grouped into OptionProxyInfo entries by arbitrage number.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 数据管理类
    /// </summary>
    internal static class DataManager
    {
        internal static ObservableCollection<OptionProxyInfo> GetProxyData()
        {
            var value = new ObservableCollection<OptionProxyInfo>();
            // A null or empty batch list yields an empty collection, not null.
            if (StrategyInfo.BatchSerialNos != null && StrategyInfo.BatchSerialNos.Count > 0)
            {
                foreach (var item in StrategyInfo.BatchSerialNos)
                {
                    // Any exception while handling one entry is swallowed, so that entry is
                    // dropped and the loop goes on with the next.
                    try
                    {
                        var eastrategyinfo = StrategyInfo.StrategyInfos.Where(p => p.ArbitrageNo == item.ArbitrageNo).FirstOrDefault();
                        if (eastrategyinfo != null)
                        {
                            var stratinfo = new OptionStrategyProxyInfo(item.BatchSerialNo,
                                eastrategyinfo.ArbitrageNo, eastrategyinfo.ArbitrageStatus,
                                eastrategyinfo.StrategyID,
                                eastrategyinfo.OrderQty);
                            if (stratinfo != null)
                            {
                                // An entry already holding this arbitrage number receives the
                                // order; otherwise a new entry is started with this order as its
                                // first item.
                                var proinfo = value.Where(p => p.ArbitrageNo == item.ArbitrageNo).FirstOrDefault();
                                if (proinfo != null)
                                {
                                    proinfo.OrderInfo.Add(stratinfo);
                                }
                                else
                                {
                                    var info = new OptionProxyInfo();
                                    info.OrderInfo.Add(stratinfo);
                                    value.Add(info);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return value;
        }
    }
}
