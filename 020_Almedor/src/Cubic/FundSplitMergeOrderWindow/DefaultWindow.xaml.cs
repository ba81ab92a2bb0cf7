/*
 * Lets the user pick an account, one of its parent funds, a split or merge direction and a
 * quantity, and sends the result as a split/merge order. Choosing an account reloads the fund list
 * and positions and clears the chosen fund. Choosing a fund or flipping IsSplit re-queries the
 * fund parameters and the usable quantity. OrderCommand checks the account, then the fund, then
 * the quantity, builds the order from the current parameters and, once every order succeeds,
 * reloads as if the account had just been chosen.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cubic.Account;
using Cubic.Business;
using Cubic.Trade;
using Cubic.Wizard;
using QuadeRia.Common.Helpers;

namespace Cubic.FundSplitMergeOrderWindow
{
    /// <summary>
    /// 分级基金分拆/合并 (menu FundSplitMergeOrder): account, fund, split or merge and quantity;
    /// the models are filled from the LOF queries, the order is confirmed through 010
    /// (ConfirmFundSplitMergeOrder) and sent by the trade centre.
    /// </summary>
    public class DefaultWindow : WindowBase
    {
        /// <summary>
        /// The account everything else is queried for; the constructor attaches
        /// DefaultWindow_AcctIDChanged to AcctIDChanged so that the funds and positions follow it.
        /// </summary>
        public static readonly DependencyProperty AcctIDProperty = DependencyProperty.Register("AcctID", typeof(AccountInfo), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        public event PropertyChangedHandler AcctIDChanged;

        public static readonly DependencyProperty FundsProperty = DependencyProperty.Register("Funds", typeof(ObservableCollection<FundInfo>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<FundInfo> Funds
        {
            get { return (ObservableCollection<FundInfo>)GetValue(FundsProperty); }
            set { SetValue(FundsProperty, value); }
        }

        /// <summary>
        /// Must be one of the current account's funds; it is set back to null whenever the account
        /// changes.
        /// </summary>
        public static readonly DependencyProperty SelectedFundProperty = DependencyProperty.Register("SelectedFund", typeof(FundInfo), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public FundInfo SelectedFund
        {
            get { return (FundInfo)GetValue(SelectedFundProperty); }
            set { SetValue(SelectedFundProperty, value); }
        }
        public event PropertyChangedHandler SelectedFundChanged;

        /// <summary>
        /// Defaults to true, so a new window starts in split mode, and GetUsableQty asks for the
        /// split quantity.
        /// </summary>
        public static readonly DependencyProperty IsSplitProperty = DependencyProperty.Register("IsSplit", typeof(bool), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// true 分拆, false 合并
        /// </summary>
        public bool IsSplit
        {
            get { return (bool)GetValue(IsSplitProperty); }
            set { SetValue(IsSplitProperty, value); }
        }
        public event PropertyChangedHandler IsSplitChanged;

        public static readonly DependencyProperty ParametersListProperty = DependencyProperty.Register("ParametersList", typeof(ObservableCollection<FundParameter>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 母基及子基金参数
        /// </summary>
        public ObservableCollection<FundParameter> ParametersList
        {
            get { return (ObservableCollection<FundParameter>)GetValue(ParametersListProperty); }
            set { SetValue(ParametersListProperty, value); }
        }

        public static readonly DependencyProperty PositionsProperty = DependencyProperty.Register("Positions", typeof(ObservableCollection<FundPosition>), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public ObservableCollection<FundPosition> Positions
        {
            get { return (ObservableCollection<FundPosition>)GetValue(PositionsProperty); }
            set { SetValue(PositionsProperty, value); }
        }

        /// <summary>
        /// Stays 0 while no account or fund is chosen, so Check then rejects any positive quantity
        /// as above the usable quantity.
        /// </summary>
        public static readonly DependencyProperty UsableQtyProperty = DependencyProperty.Register("UsableQty", typeof(long), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public long UsableQty
        {
            get { return (long)GetValue(UsableQtyProperty); }
            set { SetValue(UsableQtyProperty, value); }
        }

        /// <summary>
        /// The default 0 fails Check's first rule, so nothing can be sent until a quantity is
        /// entered.
        /// </summary>
        public static readonly DependencyProperty OrderQtyProperty = DependencyProperty.Register("OrderQty", typeof(long), typeof(DefaultWindow),
            new FrameworkPropertyMetadata(0L, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        public long OrderQty
        {
            get { return (long)GetValue(OrderQtyProperty); }
            set { SetValue(OrderQtyProperty, value); }
        }

        public DefaultWindow()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
            // Fund selection and direction share one handler because the usable-quantity query
            // depends on IsSplit as well as on the fund.
            AcctIDChanged += DefaultWindow_AcctIDChanged;
            SelectedFundChanged += DefaultWindow_FundChanged;
            IsSplitChanged += DefaultWindow_FundChanged;
        }

        private void DefaultWindow_AcctIDChanged()
        {
            // The selection is cleared before Funds is replaced so a fund of the previous account
            // is not kept. With no account, both lists become empty rather than null.
            SelectedFund = null;
            Funds = new ObservableCollection<FundInfo>(AcctID == null ? new FundInfo[0] : FundSplitMergeQuery.GetMainFunds(AcctID).ToArray());
            Positions = new ObservableCollection<FundPosition>(AcctID == null ? new FundPosition[0] : FundSplitMergeQuery.GetPositions(AcctID).ToArray());
        }

        private void DefaultWindow_FundChanged()
        {
            // Both queries need an account and a fund; without either, the parameters are emptied
            // and the usable quantity drops to 0 instead of a query being sent.
            bool ready = AcctID != null && SelectedFund != null;
            ParametersList = new ObservableCollection<FundParameter>(ready ? FundSplitMergeQuery.GetParameters(AcctID, SelectedFund) : new FundParameter[0]);
            UsableQty = ready ? FundSplitMergeQuery.GetUsableQty(AcctID, SelectedFund, IsSplit) : 0;
        }

        public IControlCommand OrderCommand
        {
            get
            {
                // A new command is built on each get, and it reads the window's properties only
                // when it runs.
                return new ControlCommand(cc =>
                {
                    // Errors are taken in order: account, then fund, then quantity. A fund counts
                    // as chosen only when ParametersList holds a parent entry, which also
                    // guarantees that the First calls here and in GetOrderInput find one.
                    string error = AcctID == null ? "请选择资金帐号" : SelectedFund == null || ParametersList == null || !ParametersList.Any(x => x.IsParentFund) ? "请选择基金"
                        : FundSplitMergeQuery.Check(OrderQty, UsableQty, ParametersList.First(x => x.IsParentFund));
                    if (error != null)
                    {
                        MessageBox.Show(error, "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    // The order uses a list copy of the current parameters, so the parent and its
                    // sub-funds are sent as last queried for the selected fund.
                    var response = TradeConfirmation.SentOrder(FundSplitMergeQuery.GetOrderInput(AcctID, ParametersList.ToList(), IsSplit, OrderQty), TradeType.StockOrder, this, true);
                    // After a fully successful order, the handler clears the fund and reloads
                    // funds and positions, so stale quantities are not reused.
                    if (response != null && response.IsOrderAllSuccess)
                        DefaultWindow_AcctIDChanged();
                });
            }
        }
    }
}
