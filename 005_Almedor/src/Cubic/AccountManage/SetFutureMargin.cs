/*
 * Shows one account's futures margin rates. InitializeInfo takes the account's internal ID and
 * display ID, queries the server once and fills FutureMargins, the rows the view binds to. It must
 * run after the constructor has loaded the view.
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
    /// 客户保证金: the futures margin rates of one account (QRYFutureCustMarginREQ/ANS), opened from
    /// the authcode manager (007) like SetCommision.
    /// </summary>
    public class SetFutureMargin : WindowBase
    {
        public SetFutureMargin()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("SetFutureMargin.xaml", UriKind.Relative));
        }

        public string AcctID { get; private set; }
        public ObservableCollection<FutureMargin> FutureMargins { get; } = new ObservableCollection<FutureMargin>();

        /// <summary>
        /// FutureMargins is never cleared, so each call adds a full set of rows. Any exception,
        /// including the one from a reply of another type (null after the as cast), is shown in an
        /// error box. The rows added before the failure stay.
        /// </summary>
        public void InitializeInfo(long internalAcctID, string acctID)
        {
            AcctID = acctID;
            try
            {
                var request = new QRYFutureCustMarginREQ { InternalAcctId = internalAcctID };
                var response = Cubic.GlobalInfo.RequestCenter.ReqCenter.Request(request, Timeout.Short) as QRYFutureCustMarginANS;
                // Rows are sorted by exchange, then product, then the server's sortSerial. For
                // example, two rows of one product on one exchange come out in sortSerial order.
                foreach (var x in response.AcctMarginInfoGroup.OrderBy(x => (char)x.ExchID).ThenBy(x => (string)x.F_productId).ThenBy(x => (int)x.sortSerial))
                {
                    FutureMargins.Add(new FutureMargin
                    {
                        ExchID = x.ExchID,
                        F_ProductId = x.F_productId,
                        StkID = x.StkID,
                        BsType = x.BSType,
                        MarginRate = (double)x.MarginRate,
                        MarginAmt = (double)x.MarginAmt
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
