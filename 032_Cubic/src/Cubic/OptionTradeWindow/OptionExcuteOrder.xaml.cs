/*
 * Shows the option positions of the selected account whose symbol expires today as exercise items,
 * lets the user tick items and enter quantities, and sends the ticked ones as exercise orders. On
 * first activation the window attaches its handlers and runs the account-changed handler. That
 * handler subscribes to the account's PositionChanged event and rebuilds OptionPositionItems.
 * Position changes and RefreshCommand then replace single items in place, carrying over the
 * entered quantity. ExecuteOrder turns ticked items into one OrderInput and, on full success,
 * clears ticks and quantities. A small converter maps moneyness strings to one-letter codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Collections.ObjectModel;
using Cubic.Business;
using Cubic.Wizard;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.Trade;
using Cubic.Quotation;
using QuadeRia.Common.Helpers;
using QuadeRia.Common;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// OptionExcuteOrder.xaml 的交互逻辑
    /// </summary>
    public class OptionExcuteOrder : WindowBase
    {
        #region 依赖属性
        //选择的账户
        public static readonly DependencyProperty AcctIDProperty =
            DependencyProperty.Register("AcctID", typeof(AccountInfo),
            typeof(OptionExcuteOrder),
            new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
            FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 账户ID
        /// </summary>
        public AccountInfo AcctID
        {
            get { return (AccountInfo)GetValue(AcctIDProperty); }
            set { SetValue(AcctIDProperty, value); }
        }
        public event PropertyChangedHandler AcctIDChanged;


         //刷新时间
        public static readonly DependencyProperty RefreshTimeProperty =
            DependencyProperty.Register("RefreshTime", typeof(DateTime?),
            typeof(OptionExcuteOrder),
            new FrameworkPropertyMetadata(null,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
            FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 刷新时间
        /// </summary>
        public DateTime? RefreshTime
        {
            get { return (DateTime?)GetValue(RefreshTimeProperty); }
            set { SetValue(RefreshTimeProperty, value); }
        }

        
        //委托执行项列表
        public static readonly DependencyProperty OptionPositionItemsProperty =
          DependencyProperty.Register("OptionPositionItems", typeof(ObservableCollection<ExcuteItem>),
          typeof(OptionExcuteOrder),
          new FrameworkPropertyMetadata(null,
          FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
          FrameworkPropertyMetadataOptions.Journal,DefaultPropertyChangedCallback));

        /// <summary>
        /// 委托执行项列表
        /// </summary>
        public ObservableCollection<ExcuteItem> OptionPositionItems
        {
            get { return (ObservableCollection<ExcuteItem>)GetValue(OptionPositionItemsProperty); }
            set { SetValue(OptionPositionItemsProperty, value); }
        }

        //全选
        public static readonly DependencyProperty AllSelectProperty =
           DependencyProperty.Register("AllSelect", typeof(bool),
           typeof(OptionExcuteOrder),
           new FrameworkPropertyMetadata(false,
           FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
           FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 全选
        /// </summary>
        public bool AllSelect
        {
            get { return (bool)GetValue(AllSelectProperty); }
            set { SetValue(AllSelectProperty, value); }
        }
        public event PropertyChangedHandler AllSelectChanged;

        //可用资金
        public static readonly DependencyProperty UsableAmtProperty =
            DependencyProperty.Register("UsableAmt", typeof(double),
           typeof(OptionExcuteOrder),
            new FrameworkPropertyMetadata(0.0,
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
            FrameworkPropertyMetadataOptions.Journal, DefaultPropertyChangedCallback));

        /// <summary>
        /// 可用资金
        /// </summary>
        public double UsableAmt
        {
            get { return (double)GetValue(UsableAmtProperty); }
            set { SetValue(UsableAmtProperty, value); }
        }

        public event PropertyChangedHandler UsableAmtChanged;
        #endregion

        //当前账户
        private AccountInfo CurrentAccount { get; set; }

        #region 构造和析构函数
        /// <summary>
        /// The XAML is loaded first, then the item collection is created, so later handlers can
        /// Clear and Add on it without a null check.
        /// </summary>
        public OptionExcuteOrder()
        {
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("OptionExcuteOrder.xaml", UriKind.Relative));
            OptionPositionItems = new ObservableCollection<ExcuteItem>();
        }

        /// <summary>
        /// Handlers are attached here rather than in the constructor. The account handler is then
        /// called directly so the list is built for whatever AcctID is already set.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();
            this.AcctIDChanged += new PropertyChangedHandler(OptionExcuteOrder_AcctIDChaned);
            this.AllSelectChanged += new PropertyChangedHandler(OptionExcuteOrder_AllSelectChanged);
            this.OptionExcuteOrder_AcctIDChaned();
        }

        /// <summary>
        /// Detaches from the account's position event. A fresh delegate removes the earlier
        /// subscription because delegate equality compares target and method.
        /// </summary>
        public override void OnDispose()
        {
            if (CurrentAccount != null)
            {
                CurrentAccount.Position.PositionChanged -= new EventHandler<PositionChangeArgs>(Position_PositionChanged);
            }
            base.OnDispose();
        }
        #endregion


        #region 事件
        /// <summary>
        /// Keeps exactly one PositionChanged subscription, on CurrentAccount, and rebuilds the item
        /// list when the account changes. Clearing AcctID only unsubscribes; the existing items are
        /// left in the list.
        /// </summary>
        void OptionExcuteOrder_AcctIDChaned()
        {
            if (this.AcctID == null && CurrentAccount != null)
            {
                CurrentAccount.Position.PositionChanged -= new EventHandler<PositionChangeArgs>(Position_PositionChanged);
                CurrentAccount = null;
            }
            if (this.AcctID!= null)
            {
                // UsableAmt is refreshed before the same-account check, so reselecting the current
                // account still updates funds without rebuilding the list.
                UsableAmt = AcctID.UsableAmt;
                if (CurrentAccount != null && CurrentAccount == AcctID)
                    return;
                if (CurrentAccount != null)
                {
                    // Unsubscribes from the previous account before switching, so its position
                    // updates no longer reach this window.
                    CurrentAccount.Position.PositionChanged -= new EventHandler<PositionChangeArgs>(Position_PositionChanged);
                }

                CurrentAccount = AcctID as OAccountInfo;
                CurrentAccount.Position.PositionChanged += new EventHandler<PositionChangeArgs>(Position_PositionChanged);

                IEnumerable<PositionRecordBase> positions = CurrentAccount.Position.Positions;
                // The list is cleared only when a different account is taken. Items are then added
                // for each position whose symbol is found and expires today.
                this.OptionPositionItems.Clear();
                foreach (var pos in positions)
                {
                    OPositionRecord position = pos as OPositionRecord;
                    SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(position.ExchID + position.StkID);
                    if (symbol != null)
                    {
                        #region 过滤到期日
                        // Both dates are formatted with the same current-culture short format, so
                        // the strings match exactly when the symbol's EndDate falls on today's
                        // calendar day; the time of day is ignored.
                        if (symbol.EndDate.Value.ToShortDateString() == DateTime.Now.ToShortDateString())
                        {
                            // Items that CreateExcuteItem returns as null are skipped.
                            ExcuteItem item = ExcuteItem.CreateExcuteItem(AcctID.InternalAcctId, symbol.ServerCode, position.BSType, position.OptionCPFlag);
                            if (item != null)
                            {
                                this.OptionPositionItems.Add(item);
                            }
                        }
                        #endregion
                    }
                }
            }
        }

        //持仓更新
        void Position_PositionChanged(object sender, PositionChangeArgs e)
        {
            // The collection is changed inside CommonDispatcher.Dispatcher.Invoke, since the event
            // may arrive on a thread other than the one that owns the bound collection.
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                OPositionRecord position = e.Position as OPositionRecord;
                SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(position.ExchID + position.StkID);
                if (symbol != null)
                {
                    #region 过滤到期日
                    // Positions not expiring today are ignored, so any existing item for them
                    // stays untouched.
                    if (symbol.EndDate.Value.ToShortDateString() == DateTime.Now.ToShortDateString())
                    {
                        //原有的单子找出来
                        var item = OptionPositionItems.FirstOrDefault(x => x.AcctID.Account.InternalAcctId == this.AcctID.InternalAcctId
                            && x.Symbol.ServerCode == symbol.ServerCode );
                        if (item != null)
                        {
                            //加一个新的（数据存储传到新的里面）
                            OptionPositionItems.Remove(item);
                        }
                        // The replacement is appended at the end, so an updated item moves to the
                        // bottom of the list. Only ExecuteQty is copied: for example, an old item
                        // with ExecuteQty 5 yields a new item with 5. IsChecked is not copied. If
                        // CreateExcuteItem returns null, the old item has already been removed and
                        // is not restored.
                        ExcuteItem newItem = ExcuteItem.CreateExcuteItem(AcctID.InternalAcctId, symbol.ServerCode, position.BSType, position.OptionCPFlag);
                        if (newItem != null)
                        {
                            if (item != null)
                            {
                                newItem.ExecuteQty = item.ExecuteQty;
                            }
                            this.OptionPositionItems.Add(newItem);
                        }
                    }
                    #endregion
                }
            }));
        }

        /// <summary>
        /// Pushes the AllSelect value onto every item's IsChecked; unticking one item afterwards
        /// does not change AllSelect.
        /// </summary>
        void OptionExcuteOrder_AllSelectChanged()
        {
            if (OptionPositionItems == null)
                return;
            foreach (ExcuteItem item in OptionPositionItems)
            {
                item.IsChecked = AllSelect;
            }
        }
        #endregion
        #region 命令

        /// <summary>
        /// Each read builds a new ControlCommand, and the list and account are read when it runs.
        /// </summary>
        public IControlCommand ExecuteOrder
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                  if (OptionPositionItems == null || AcctID == null)
                        return;
                    OrderInput input = new OrderInput();
                    foreach (ExcuteItem item in OptionPositionItems)
                    {
                        // Only ticked items with a positive quantity become orders; a ticked item
                        // with ExecuteQty 0 is skipped silently.
                        if (item.IsChecked && item.ExecuteQty > 0)
                        {
                            OrderItem orderItem = new OrderItem();
                            orderItem.InternalAcctId = AcctID.InternalAcctId;
                            orderItem.BSType = item.BSFlag;
                            // The registration ID is looked up per item from the symbol's
                            // exchange, so items on different exchanges can carry different
                            // RegIDs.
                            orderItem.RegID = AcctID.GetMainRegIDByExchID(item.Symbol.ExchID, null);
                            orderItem.ExchID = item.Symbol.ExchID;
                            orderItem.OrderQty = item.ExecuteQty;
                            orderItem.StkID = item.Symbol.Code;
                            // These fixed order type flag values are sent on every order from this
                            // window.
                            orderItem.OrderTypeFlag = "2";
                            orderItem.OrderTypeDetailFlag = "23";
                            input.OrderList.Add(orderItem);
                        }
                    }
                    // If nothing qualifies, a warning is shown and nothing is sent.
                    if (input.OrderList.Count == 0)
                    {
                        MessageBox.Show("没有可下单的条目", "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return;
                    }
                    // Sending goes through FrozenConfirmation with this window as owner. A null
                    // response or partial success leaves every item's tick and quantity as they
                    // were, so the user can retry.
                    OrderResponse so = FrozenConfirmation.SentOrder(input, 'E', this);
                    if (so != null && so.IsOrderAllSuccess)
                    {
                        // After full success every item is reset, not just the ones sent.
                        foreach(ExcuteItem item in OptionPositionItems)
                        {
                            item.IsChecked = false;
                            item.ExecuteQty = 0;
                        }

                    }
                  
                });
            }
        }

        /// <summary>
        /// Re-reads the current account's positions and updates items for today-expiring symbols,
        /// the same way as PositionChanged.
        /// </summary>
        public IControlCommand RefreshCommand
        {
            get
            {
                return new ControlCommand((cc)=>
                {
                    // RefreshTime is stamped before the account check, so it changes even when no
                    // account is selected.
                    RefreshTime = DateTimeHelper.Now;
                    // The list is not cleared here. Items whose positions have disappeared remain
                    // until the account changes.
                    if (AcctID != null  && CurrentAccount != null)
                    {
                        IEnumerable<PositionRecordBase> positions = CurrentAccount.Position.Positions;
                        foreach (PositionRecordBase pos in positions)
                        {
                            OPositionRecord position = pos as OPositionRecord;
                            SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(position.ExchID + position.StkID);
                            if (symbol != null)
                            {
                                #region 过滤到期日
                                if (symbol.EndDate.Value.ToShortDateString() == DateTime.Now.ToShortDateString())
                                {
                                    //原有的单子找出来
                                    var item = OptionPositionItems.FirstOrDefault(x => x.AcctID.Account.InternalAcctId == this.AcctID.InternalAcctId
                                        && x.Symbol.ServerCode == symbol.ServerCode);
                                    if (item != null)
                                    {
                                        OptionPositionItems.Remove(item);
                                    }
                                    // As in the position handler, the entered ExecuteQty survives
                                    // the refresh but the tick does not.
                                    ExcuteItem newItem = ExcuteItem.CreateExcuteItem(AcctID.InternalAcctId, symbol.ServerCode, position.BSType, position.OptionCPFlag);
                                    if (newItem != null)
                                    {
                                        if (item != null)
                                        {
                                            newItem.ExecuteQty = item.ExecuteQty;
                                        }
                                        this.OptionPositionItems.Add(newItem);
                                    }
                                }
                                #endregion
                            }
                        }
                    }

                });         
            }
        }
        #endregion
    }

    //平值
    public class ConvertOptionInOutMoneyFlag : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Returns UnsetValue for null so the binding falls back. Because the value is compared
        /// with string literals through Equals, only a string value can match; any other text or
        /// type yields an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return DependencyProperty.UnsetValue;
            }
            string result = string.Empty;
            if (value.Equals("AtMoney"))
            {
                // "AtMoney" maps to "A", "InMoney" to "U", and "OutMoney" to "D".
                result = "A";
            }
            else if (value.Equals("InMoney"))
            {
                result = "U";
            }
            else if (value.Equals("OutMoney"))
            {
                result = "D";
            }
            return result;
        }

        /// <summary>
        /// One-way only; a two-way binding through this converter throws when writing back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each XAML use of the markup extension gets its own converter instance.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new ConvertOptionInOutMoneyFlag();
        }
    }
}
