/*
 * Shows a dialog that moves futures quantity into or out of one futures-spot arbitrage, identified
 * by ArbitrageNo, and sends that move to the trade service as an adjust request. On first
 * activation it reads the arbitrage's ConvertQty and OrderQty, and then BSFlag picks the flow.
 * With 'B' it lists tradable contracts of the arbitrage's futures product and caps the quantity by
 * short positions in the futures account. With any other flag it lists contracts the arbitrage
 * already holds and caps the quantity by the held quantity less pending orders. Changing the
 * contract refreshes quantity, price format and cost price, and changing the price type switches
 * Price between last trade and cost. The OK command validates the input, sends
 * FSArbTRDAdjustQtyREQ and closes with DialogResult true only when the request does not throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.Quotation;
using Cubic.Business;
using Cubic.Wizard;
using Cubic.Account;
using Cubic.Account.Position;
using QuadeRia.Common.Utils;
using QuadeRia.Common.Helpers;
using System.Collections.ObjectModel;
using System.Windows;
using FSArbMessages;
using QuadeRia.Common;
using System.Windows.Controls;
using System.Windows.Documents;
using QUABETRO;
using System.Text.RegularExpressions;


namespace FSArbitragingWindow
{
    /// <summary>
    /// FutureAdjustPosition.xaml 的交互逻辑
    /// </summary>
    public partial class FutureAdjustPosition :WindowBase
    {
        private OrderManager Managaer;

      

        #region 属性
        /// <summary>
        /// 套利序号
        /// </summary>
        public int ArbitrageNo
        {
            get { return (int)GetValue(ArbitrageNoProperty); }
            set { SetValue(ArbitrageNoProperty, value); }
        }
        /// <summary>
        /// Key of the arbitrage this window adjusts. Every lookup in DataManager and in the order
        /// proxy matches on it, so it must be set before activation, which the constructor does.
        /// </summary>
        public static readonly DependencyProperty ArbitrageNoProperty =
            DependencyProperty.Register(
                "ArbitrageNo",
                typeof(int),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );


        /// <summary>
        /// 转换系数
        /// </summary>
        public int ConvertQty
        {
            get { return (int)GetValue(ConvertQtyProperty); }
            set { SetValue(ConvertQtyProperty, value); }
        }
        /// <summary>
        /// Conversion factor copied from the arbitrage on first activation. Multiplied by OrderQty,
        /// it caps the default adjust-in Amount, and it is sent as convertQty in the request.
        /// </summary>
        public static readonly DependencyProperty ConvertQtyProperty =
            DependencyProperty.Register(
                "ConvertQty",
                typeof(int),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );


        /// <summary>
        /// 订单数量
        /// </summary>
        public  long OrderQty
        {
            get { return (long)GetValue(OrderQtyPropery); }
            set { SetValue(OrderQtyPropery, value); }
        }
        /// <summary>
        /// Order quantity copied from the arbitrage on first activation and sent unchanged as the
        /// request's OrderQty.
        /// </summary>
        public static readonly DependencyProperty OrderQtyPropery =
            DependencyProperty.Register(
                "OrderQty",
                typeof(long),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );
        /// <summary>
        /// 可用期货
        /// </summary>
        public List<SymbolBase> SymbolsSource
        {
            get { return (List<SymbolBase>)GetValue(SymbolsSourceProperty); }
            set { SetValue(SymbolsSourceProperty, value); }
        }
        public static readonly DependencyProperty SymbolsSourceProperty =
            DependencyProperty.Register(
                "SymbolsSource",
                typeof(List<SymbolBase>),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );
        public event PropertyChangedHandler SymbolsSourceChanged;
        /// <summary>
        /// 合约代码
        /// </summary>
        public String SymbolID
        {
            get { return (String)GetValue(SymbolIDProperty); }
            set { SetValue(SymbolIDProperty, value); }
        }
        public static readonly DependencyProperty SymbolIDProperty =
            DependencyProperty.Register(
                "SymbolID",
                typeof(String),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );
        public event PropertyChangedHandler SymbolIDChanged;

        /// <summary>
        /// 买卖标志
        /// </summary>
        public char BSFlag
        {
            get { return (char)GetValue(BSFlagProperty); }
            set { SetValue(BSFlagProperty, value); }
        }
        /// <summary>
        /// Every branch in this class treats 'B' as adjust-in and any other char as adjust-out. The
        /// default 'B' means the first refresh in OnFirstActived builds the adjust-in list unless a
        /// value was set earlier.
        /// </summary>
        public static readonly DependencyProperty BSFlagProperty =
            DependencyProperty.Register(
                "BSFlag",
                typeof(char),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata('B', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );
        public event PropertyChangedHandler BSFlagChanged;

        /// <summary>
        /// 成本价格
        /// </summary>
        public double CostPrice
        {
            get { return (double)GetValue(CostPriceProperty); }
            set { SetValue(CostPriceProperty, value); }
        }
        public static readonly DependencyProperty CostPriceProperty =
            DependencyProperty.Register(
                "CostPrice",
                typeof(double),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );
        public event PropertyChangedHandler CostPriceChanged;

        /// <summary>
        /// 数量
        /// </summary>
        public long Amount
        {
            get { return (long)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }
        public static readonly DependencyProperty AmountProperty =
            DependencyProperty.Register(
                "Amount",
                typeof(long),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );
        public event PropertyChangedHandler AmountChanged;
        /// <summary>
        /// 可调手数
        /// </summary>
        public long UsableQty
        {
            get { return (long)GetValue(UsableQtyProperty); }
            set { SetValue(UsableQtyProperty, value); }
        }
        public static readonly DependencyProperty UsableQtyProperty =
            DependencyProperty.Register(
                "UsableQty",
                typeof(long),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata((long)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );
        public event PropertyChangedHandler UsableQtyChanged;

        /// <summary>
        /// 价格
        /// </summary>
        public double Price
        {
            get { return (double)GetValue(PriceProperty); }
            set { SetValue(PriceProperty, value); }
        }
        public static readonly DependencyProperty PriceProperty =
            DependencyProperty.Register(
                "Price",
                typeof(double),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata((double)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );
        public event PropertyChangedHandler PriceChanged;
        /// <summary>
        /// 价格类型
        /// </summary>
        public char PriceType
        {
            get { return (char)GetValue(PriceTypeProperty); }
            set { SetValue(PriceTypeProperty, value); }
        }
        /// <summary>
        /// 'C' means cost price, and 'N' and 'F' mean the last trade price. Any other value leaves
        /// Price as it is when the type changes. The default 'C' matches the cost price loaded on a
        /// contract change.
        /// </summary>
        public static readonly DependencyProperty PriceTypeProperty =
            DependencyProperty.Register(
                "PriceType",
                typeof(char),
                typeof(FutureAdjustPosition),
                new FrameworkPropertyMetadata('C', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { }
            );
        public event PropertyChangedHandler PriceTypeChanged;

        /// <summary>
        /// 格式化暂时
        /// </summary>
        public string NumberFormat
        {
            get { return (string)GetValue(NumberFormatProperty); ; }
            set { SetValue(NumberFormatProperty, value); }
        }
        /// <summary>
        /// Text of the form "6.&lt;decimals&gt;", built by GetPriceNumberFormat from the contract's
        /// decimal places. The default "6.2" stays until a contract with a non-blank SymbolID is
        /// chosen.
        /// </summary>
        public static readonly DependencyProperty NumberFormatProperty =
         DependencyProperty.Register(
             "NumberFormat",
             typeof(string),
             typeof(FutureAdjustPosition),
             new FrameworkPropertyMetadata("6.2", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback) { });
        public event PropertyChangedHandler NumberFormatChanged;

        public IControlCommand SureCommand
        {
            get { return (IControlCommand)GetValue(SureCommandProperty); }
            set { SetValue(SureCommandProperty, value); }
        }
        /// <summary>
        /// Bound command for the OK button. The constructor fills it and CancelCommand from
        /// OKButtonCommand and CancelButtonCommand.
        /// </summary>
        public static readonly DependencyProperty SureCommandProperty = DependencyProperty.Register(
            "SureCommand",
            typeof(IControlCommand),
            typeof(FutureAdjustPosition),
            new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback)
            );

        public IControlCommand CancelCommand
        {
            get { return (IControlCommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }
        public static readonly DependencyProperty CancelCommandProperty = DependencyProperty.Register(
            "CancelCommand",
            typeof(IControlCommand),
            typeof(FutureAdjustPosition),
            new FrameworkPropertyMetadata(ControlBase.DefaultControlCommandChangedCallback)
            );
        private ObservableCollection<FSArbBatchSerialNo> batchSerialList;
      


        #endregion
        #region 属性生成

        /// <summary>
        /// 平仓合约列表
        /// </summary>
        public ObservableCollection<FSArbBatchSerialNo> BatchSerialList
        {
            get { return batchSerialList; }
            set
            {
                if (batchSerialList != value)
                {
                    batchSerialList = value;
                    OnPropertyChanged("BatchSerialList");
                }
            }

        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FutureAdjustPosition(int arbitrage)
        {
            // Loads the markup into this instance first. The commands and ArbitrageNo are set
            // after it, and the contract list and quantities are filled only later, in
            // OnFirstActived.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("FutureAdjustPosition.xaml", UriKind.Relative));
            Managaer = OrderManager.GetInstance(this);
            // Each command getter builds a new ControlCommand, so the getters are read once here
            // and the results are stored in the bound properties.
            SureCommand = OKButtonCommand;
            CancelCommand = CancelButtonCommand;
            ArbitrageNo = arbitrage;

            // An empty list must exist before activation, because both list builders call Clear on
            // it before building.
            SymbolsSource = new List<SymbolBase>();

        }

        #endregion
        #region 事件实现
        protected override void OnFirstActived()
        {

            base.OnFirstActived();
            // Reads the arbitrage once to seed ConvertQty and OrderQty. A missing arbitrage leaves
            // both at 0, which makes the default adjust-in Amount 0.
            FSArbitraging arbitrageItem = DataManager.ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == this.ArbitrageNo);



            ConvertQty = arbitrageItem == null ? 0 : arbitrageItem.ConvertQty;

            OrderQty = arbitrageItem == null ? 0 : arbitrageItem.OrderQty;

            // The handlers are attached only here, so changes made to these properties during
            // construction never reach them.
            BSFlagChanged += new PropertyChangedHandler(FutureAdjustPosition_BSFlagChanged);

            SymbolIDChanged += new PropertyChangedHandler(FutureAdjustPosition_SymbolIDChanged);

            PriceTypeChanged += new PropertyChangedHandler(FutureAdjustPosition_PriceTypeChanged);


            // Calls the flag handler directly to fill SymbolsSource, SymbolID and the quantities
            // for the starting BSFlag, because no flag change has happened yet.
            FutureAdjustPosition_BSFlagChanged();
        }

        /// <summary>
        /// 价格类型更改
        /// </summary>
        void FutureAdjustPosition_PriceTypeChanged()
        {
            // 'N' or 'F' take the contract's current KnockPrice from the quotation center, or 0
            // when no contract is chosen or the symbol is unknown. 'C' reloads the position cost
            // price, and other types keep the current Price.
            if (PriceType == 'N' || PriceType == 'F')
            {
                if (string.IsNullOrWhiteSpace(this.SymbolID))
                {
                    this.Price = 0;
                }
                else
                {
                    SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
                    this.Price = symbol == null ? 0 : symbol.KnockPrice;
                }
            }
            else if (PriceType == 'C')
            {
                GetCostPrice();
            }
        }
        /// <summary>
        /// 买卖标签改变
        /// </summary>
        void FutureAdjustPosition_BSFlagChanged()
        {
            // The contract list is rebuilt before the quantity because the list builders pick a
            // new SymbolID, and the quantity methods read it.
            if (BSFlag == 'B')
            {
                GetOpenFutureList();
                GetBuyOrderQty();
            }
            else
            {
                GetCloseFutureList();
                GetAdjustOrderQty();
            }
        }
        /// <summary>
        /// 合约代码改变
        /// </summary>
        void FutureAdjustPosition_SymbolIDChanged()
        {
            // Recalculates the quantity for the new contract using the rule of the current flag.
            if (BSFlag == 'B')
            {
                GetBuyOrderQty();
            }
            else
            {
                GetAdjustOrderQty();
            }
            GetPriceNumberFormat();
            // PriceType is forced back to 'C' and GetCostPrice is then called directly. This loads
            // the cost price even when PriceType was already 'C' and setting it registers no
            // change.
            this.PriceType = 'C';
            GetCostPrice();
        }

        /// <summary>
        /// Does nothing when SymbolID is blank, so the previous format stays. A symbol with Decimal
        /// 2 gives "6.2", while an unknown symbol or a negative Decimal falls back to "6.0".
        /// </summary>
        private void GetPriceNumberFormat()
        {
            if (!string.IsNullOrWhiteSpace(this.SymbolID))
            {
                var symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);

                if (symbol != null && symbol.Decimal >= 0)
                {
                    this.NumberFormat = "6." + symbol.Decimal.ToString();
                }
                else
                {
                    this.NumberFormat = "6.0";
                }
            }
        }
        #region 方法
        /// <summary>
        /// Finds the arbitrage's futures account and takes today's cost price (TdPositionCostPrice)
        /// from the first position whose exchange char plus stock code equals SymbolID; the
        /// position side is not checked. A blank SymbolID, an arbitrage not found (account id -1),
        /// a missing account or no matching FPositionRecord all give 0. The result overwrites both
        /// Price and CostPrice.
        /// </summary>
        private void GetCostPrice()
        {
            double _costPrice = 0;

            if (!string.IsNullOrWhiteSpace(this.SymbolID))
            {
                var arbitragingItem = DataManager.ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == this.ArbitrageNo);

                var accountId = arbitragingItem == null ? -1 : arbitragingItem.FutureInternalAcctId;

                var account = AccountCenter.Instance.GetAccount<FAccountInfo>(accountId);

                if (account != null)
                {
                    var positionRecord = account.Position.Positions.FirstOrDefault(x => x.ExchID.ToString() + x.StkID == this.SymbolID) as FPositionRecord;

                    _costPrice = (positionRecord == null ? 0 : positionRecord.TdPositionCostPrice);
                }
            }

            this.Price = _costPrice;
            this.CostPrice = _costPrice;
        }
        /// <summary>
        /// 买入时可用手数
        /// </summary>
        private void GetBuyOrderQty()
        {
            // The adjust-in limit is the usable quantity of the short ('S') position in SymbolID
            // whose hedge flag matches the account's futures register, or SPEC when there is no
            // register. Yesterday's and today's usable quantities are summed, and only the first
            // matching record counts.
            long _orderQty = 0;

            if (!string.IsNullOrWhiteSpace(this.SymbolID))
            {
                var arbitragingItem = DataManager.ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == this.ArbitrageNo);

                var accountId = arbitragingItem == null ? -1 : arbitragingItem.FutureInternalAcctId;
                //账户是否存在
                var account = AccountCenter.Instance.GetAccount<FAccountInfo>(accountId);
                if (account != null)
                {
                    var reg = CommonHelper.GetFutureReg(accountId);
                    var hedgeFlag = F_HedgeFlag.SPEC;
                    if (reg != null)
                    {
                        hedgeFlag = reg.F_hedgeFlag;
                    }

                    // SymbolID is compared with the exchange char concatenated with the stock
                    // code, the same key format GetCostPrice uses.
                    foreach (var positionRecordBase in account.Position.Positions.Where(x => x.ExchID.ToString() + x.StkID == this.SymbolID).ToList())
                    {
                        var positionRecord = positionRecordBase as FPositionRecord;

                        if (positionRecord != null && positionRecord.BSType == 'S' && positionRecord.F_hedgeFlag == hedgeFlag)
                        {
                            _orderQty = positionRecord.YdUsableQty + positionRecord.TdUsableQty;
                            break;
                        }
                    }
                }

            }

            this.UsableQty = _orderQty;
            // The default Amount is the smaller of the usable quantity and ConvertQty × OrderQty.
            // For example, usable 10, ConvertQty 3 and OrderQty 2 give Amount 6, while usable 4
            // gives Amount 4. UsableQty keeps the full figure for the check in illegal.
            this.Amount = Math.Min(_orderQty, this.ConvertQty * this.OrderQty);
        }
        /// <summary>
        /// 调出时可用手数
        /// </summary>
        private void GetAdjustOrderQty()
        {
            // The adjust-out limit is the arbitrage's held quantity of SymbolID minus what the
            // order proxy still needs for that stock, asked with the arguments 'B' and 'O'. It
            // never goes below 0.
            long _orderQty = 0;
            if (!string.IsNullOrWhiteSpace(this.SymbolID))
            {
                //获取当前合约调入调出情况
                FSArbFutureHolding fSArbFuture = DataManager.ArbFutureHolding.FirstOrDefault(x => x.ArbitrageNo == this.ArbitrageNo && x.ExchId + x.StkId == this.SymbolID);
                OrderProxyInfo orderProxy = OrderManager.GetInstance(null).ProxyInfoItems.FirstOrDefault(x => x.ArbitragingNo == ArbitrageNo);
                if (fSArbFuture != null)
                {
                    //看看我是不是存在 没有被操作过的委托单，如果存在 就减掉。
                    //防止出现快捷操作的情况
                    long currentArbOper = orderProxy != null ? orderProxy.GetNeedQty(ArbitrageNo, fSArbFuture.StkId, 'B', 'O') : 0;
                    if (fSArbFuture.CurrentQty - currentArbOper > 0)
                    {
                        _orderQty = fSArbFuture.CurrentQty - currentArbOper;
                    }
                }
            }

            this.UsableQty = _orderQty;
            // Unlike the adjust-in flow, Amount defaults to the whole usable quantity.
            this.Amount = _orderQty;
        }
        /// <summary>
        /// 获取平仓合约列表
        /// </summary>
        private void GetCloseFutureList()
        {

            // Takes this arbitrage's holdings sorted by StkId. Only holdings with a positive
            // CurrentQty and a non-null Symbol become choices.
            var closeList = DataManager.ArbFutureHolding.Where(x => x.ArbitrageNo == this.ArbitrageNo).OrderBy(x => x.StkId).ToList();
            var arbitrating = OrderManager.GetInstance(null).ProxyInfoItems.FirstOrDefault(x => x.ArbitragingNo == ArbitrageNo);
            SymbolsSource.Clear();
            foreach (FSArbFutureHolding f in closeList)
            {
                if (f.CurrentQty>0&&f.Symbol!=null)
                {
                    SymbolsSource.Add(f.Symbol);
                }
            }

            // Assigning a new list instance gives the dependency property a different reference,
            // so the change is registered. The old instance, cleared and refilled, would compare
            // equal to itself.
            SymbolsSource = new List<SymbolBase>(SymbolsSource);
            // Selects the first listed contract, or an empty SymbolID when nothing is held.
            this.SymbolID = SymbolsSource.Count() > 0 ? SymbolsSource.FirstOrDefault().ServerCode : "";

        }
        /// <summary>
        /// 获取开仓期货的列表
        /// </summary>
        private void GetOpenFutureList()
        {
            // Resets the list and the selection first, so an unknown arbitrage leaves the window
            // with no contracts.
            var arbitrage = DataManager.ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == this.ArbitrageNo);
            this.SymbolsSource = new List<SymbolBase>();
            this.SymbolID = "";
            if (arbitrage == null) return;

            List<SymbolBase> Futureslist = new List<SymbolBase>();

            // The candidates are all symbols on the arbitrage's futures exchange whose ProductID
            // matches that of its futures contract, compared case-insensitively.
            var baseSymbol = QuotationCenter.QuotCenter.GetSymbol(arbitrage.FutureExchId.ToString() + arbitrage.FutureStkId);

            if (baseSymbol != null)
            {
                Futureslist = QuotationCenter.QuotCenter.AllSymbols.Where(x => x.ExchID == arbitrage.FutureExchId
                     && string.Equals(x.ProductID, baseSymbol.ProductID, StringComparison.OrdinalIgnoreCase)
                     ).ToList();

            }
            else
            {
                // When the futures contract is not in the quotation center, the product code is
                // taken as the text of the stock code before its first digit. Exceptions from the
                // match are logged, not raised.
                int length = 0;
                try
                {

                    Regex regex = new Regex(@"\d");//c#中的正则表达式
                    length = regex.Match(arbitrage.FutureStkId).Index;
                }
                catch (Exception ex)
                {
                    LogHelper.LogErrMsg(ex, "期现套利获取卖出开仓合约列表失败");
                }
                string product = arbitrage.FutureStkId.Substring(0, length);

                Futureslist = QuotationCenter.QuotCenter.AllSymbols.Where(x => x.ExchID == arbitrage.FutureExchId
                     && string.Equals(x.ProductID, product, StringComparison.OrdinalIgnoreCase)
                     ).ToList();

            }
            if (Futureslist != null)
            {
                SymbolsSource.Clear();
                foreach (SymbolBase symbolbase in Futureslist)
                {
                    // Keeps contracts whose EndDate is today at midnight or later, and skips
                    // CNFVirtualSymbol entries and duplicates.
                    if (DateTime.Parse(DateTime.Now.ToShortDateString()) <= symbolbase.EndDate && !(symbolbase is CNFVirtualSymbol) && !SymbolsSource.Contains(symbolbase))
                    {
                        SymbolsSource.Add(symbolbase);
                    }
                }
            }


            var closeList = DataManager.ArbFutureHolding.Where(x => x.ArbitrageNo == this.ArbitrageNo).OrderBy(x => x.StkId).ToList();

            SymbolsSource = new List<SymbolBase>(SymbolsSource);
            // Selects the first candidate whose Code is not already among this arbitrage's
            // holdings, so adjust-in defaults to a contract not yet held. If every candidate is
            // held, or there are none, SymbolID becomes empty.
            var symbol = SymbolsSource.Count() == 0 ? null : SymbolsSource.Where(x => !closeList.Any(y => y.StkId == x.Code)).FirstOrDefault();
            this.SymbolID = symbol != null ? symbol.ServerCode : "";
        }

        #endregion 方法
        private int GetFutureContractTimes(string serverCode)
        {
            if (serverCode.Length <= 3)
            {
                return 0;
            }
            var contractTimes = 0;
            var symbol = QuotationCenter.QuotCenter.GetSymbol(serverCode);
            if (symbol != null)
            {
                contractTimes = symbol.ContractTimes;
            }

            if (contractTimes == 0)
            {
                var sameProductSymbol = QuotationCenter.QuotCenter.AllSymbols.FirstOrDefault(x => x.ExchID == 'F'
                    && string.Equals(x.ProductID, serverCode.Substring(1, 2), StringComparison.OrdinalIgnoreCase));
                if (sameProductSymbol != null)
                {
                    contractTimes = sameProductSymbol.ContractTimes;
                }
            }

            return contractTimes;

        }
        #region 命令
        /// <summary>
        /// 确认按钮
        /// </summary>
        public IControlCommand OKButtonCommand
        {
            get
            {
                // Validation runs first and the request is sent only if it passes. The window
                // closes with DialogResult true only when both succeed; otherwise it stays open
                // with the entered values.
                return new ControlCommand(cc =>
                {
                    if (this.illegal())
                    {
                        if (this.FutureDelayOrder())
                        {
                            this.DialogResult = true;

                            this.Close();
                        }
                    }

                });
            }
        }
        /// <summary>
        /// 期货调仓: books Amount of SymbolID at Price into (BSFlag 'B') or out of the arbitrage
        /// with an adjust request. False when the arbitrage or contract is unknown or the request
        /// fails.
        /// </summary>
        private bool FutureDelayOrder()
        {
            // Re-reads the arbitrage and the symbol at send time. The request carries the
            // arbitrage's accounts, basket and status, the chosen contract, OrderQty, ConvertQty
            // and BSFlag, plus one detail item with Amount and Price.
            FSArbitraging arbitrage = DataManager.ArbitragingList.FirstOrDefault(x => x.ArbitrageNo == this.ArbitrageNo);
            SymbolBase symbol = BusinessCenter.QuotationCenter.GetSymbol(this.SymbolID);
            if (arbitrage == null || symbol == null)
            {
                return false;
            }
            var request = new FSArbTRDAdjustQtyREQ();
            request.FutureInternalAcctId = arbitrage.FutureInternalAcctId;
            request.StockInternalAcctId = arbitrage.StockInternalAcctId;
            request.ArbitrageNo = this.ArbitrageNo;
            request.BatchSerialNo = (Int64Field)0;
            request.BasketId = arbitrage.BasketId;
            request.BasketName = arbitrage.BasketName;
            request.FutureExchID = symbol.ExchID;
            request.FutureStkID = symbol.Code;
            request.ArbitrageStatus = (Int16Field)(short)arbitrage.ArbitrageStatus;
            request.OrderQty = (Int64Field)OrderQty;
            request.convertQty = (Int32Field)ConvertQty;
            request.BSType = BSFlag;
            request.FSArbAdjustQtyDetailsGroup = new FSArbTRDAdjustQtyREQ.FSArbAdjustQtyDetails();
            // RegID is sent as null when the futures account has no register.
            var regInfo = CommonHelper.GetFutureReg(arbitrage.FutureInternalAcctId);
            request.FSArbAdjustQtyDetailsGroup.Items.Add(new FSArbTRDAdjustQtyREQ.FSArbAdjustQtyDetails.FSArbAdjustQtyDetailsItem
            {
                RegID = regInfo == null ? null : regInfo.RegID,
                ExchID = symbol.ExchID,
                StkID = symbol.Code,
                OrderQty = (Int64Field)Amount,
                OrderPrice = (DoubleField)Price
            });
            try
            {
                // A blocking request with the short timeout. The method returns true as soon as
                // the call returns without throwing.
                Cubic.Connection.ConnectionHelper.Request<FSArbTRDAdjustQtyANS>(BusinessCenter.ConnectionCenter, NorraBex.Service.ConstService.Trade, request, Cubic.Connection.Timeout.Short);
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged with the arbitrage number and shown in a message box.
                // Returning false keeps the dialog open.
                LogHelper.LogErrMsg(ex, "期现套利期货调仓失败，套利号{0}", this.ArbitrageNo);
                MessageBox.Show(ex.Message, "期现套利", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
        }

        /// <summary>
        /// 输入的合法性
        /// </summary>
        /// <returns></returns>
        private bool illegal()
        {
            // All checks run in order, and each failing one overwrites strMessage, so only the
            // last failing check is reported. For example, a blank SymbolID together with Amount 0
            // shows the quantity message. Returns true only when no check failed.
            string strMessage = "";
            if (string.IsNullOrWhiteSpace(this.SymbolID))
            {
                strMessage = "合约代码不能为空";

            }
            if (Functions.Equal(Price, 0))
            {
                strMessage = "价格不能为零";
            }
            if (this.Amount == 0)
            {
                strMessage = "数量不能为零";
            }
            // Both flags apply the same Amount ≤ UsableQty limit; only the wording of the message
            // differs.
            if (BSFlag == 'B')
            {
                if (this.Amount > UsableQty)
                {
                    strMessage = "调入数量大于可调入数量";
                }
            }
            else
            {
                if (this.Amount > UsableQty)
                {
                    strMessage = "调出数量大于可调出数量";
                }
            }

            if (string.IsNullOrWhiteSpace(strMessage)) return true;

            // Shows the single collected message and returns false, so the OK command neither
            // sends nor closes.
            MessageBox.Show(strMessage, "提示", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);

            return false;
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        public IControlCommand CancelButtonCommand
        {
            get
            {
                // Cancel closes the window without setting DialogResult and without sending
                // anything.
                return new ControlCommand(cc =>
                {
                    this.Close();
                });
            }
        }

        #endregion
        #endregion
        /// <summary>
        /// Only the base disposal runs here.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();
         
        }

    }
}
