/*
 * Shows one account's stock trading fees. The caller builds the window, which loads its view, then
 * calls InitializeInfo with the account's internal ID and display ID. That call queries the server
 * once and fills TradingFees, the rows the view binds to.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cubic.Wizard;
using Protocol;
using Cubic.Connection;
using QuadeRia.Common.Helpers;

namespace Cubic.AccountManage
{
    /// <summary>
    /// 客户交易费用: the stock trading fees of one account (QRYStockCustTradingFeeREQ/ANS), opened from
    /// the authcode manager (007) like SetCommision.
    /// </summary>
    public class SetCustTradingFee : WindowBase
    {
        public SetCustTradingFee()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SetCustTradingFee.xaml", UriKind.Relative));
        }

        public string AcctID { get; private set; }
        public ObservableCollection<TradingFee> TradingFees { get; } = new ObservableCollection<TradingFee>();

        /// <summary>
        /// Call this once after construction: TradingFees is never cleared, so a second call
        /// appends every row again. Any failure ends in the error box below and keeps the rows
        /// added so far. A reply of another type also fails there, because the as cast turns it
        /// into null.
        /// </summary>
        public void InitializeInfo(long internalAcctID, string acctID)
        {
            AcctID = acctID;
            try
            {
                var request = new QRYStockCustTradingFeeREQ { InternalAcctId = internalAcctID };
                var response = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(request, Timeout.Short) as QRYStockCustTradingFeeANS;
                // Rows are sorted by exchange only. OrderBy is stable, so rows of one exchange
                // keep the server's order.
                foreach (var x in response.AcctStockStdTradingFeeInfoGroup.OrderBy(x => (char)x.ExchID))
                {
                    // The rate is scaled by 10000 for display, so 0.0003 shows as 3.
                    TradingFees.Add(new TradingFee
                    {
                        ExchID = x.ExchID,
                        StkType = x.StkType,
                        TradeType = x.TradeType,
                        BsType = x.BSType,
                        CommisionRate = (double)x.CommisionRate * 10000
                    });
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
