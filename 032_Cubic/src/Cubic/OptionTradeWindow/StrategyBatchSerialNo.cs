/*
 * Pairs an arbitrage number with a batch serial number, the two values DataManager.GetProxyData
 * reads from each StrategyInfo.BatchSerialNos entry; each setter raises a change notification
 * through the base class.
 */
using QuadeRia.Common;
using System.Linq.Expressions;
using QuadeRia.Common.Utils;
using Cubic.BusinessDialog;
using Cubic.TradeComponents;
using Cubic.CommonComponents;
using Cubic.GlobalInfo;
using Cubic.Account;

namespace Cubic.OptionTradeWindow
{
    public class StrategyBatchSerialNo : NotifyObjectBase
    {
        private int arbitrageNo;
        public int ArbitrageNo
        {
            get
            {
                return arbitrageNo;
            }
            set
            {
                // The notification is raised on every assignment, even when the value is
                // unchanged.
                arbitrageNo = value;
                OnPropertyChanged(() => ArbitrageNo);
            }
        }

        private long batchSerialNo;
        public long BatchSerialNo
        {
            get
            {
                return batchSerialNo;
            }
            set
            {
                batchSerialNo = value;
                OnPropertyChanged(() => BatchSerialNo);
            }
        }
    }
}
