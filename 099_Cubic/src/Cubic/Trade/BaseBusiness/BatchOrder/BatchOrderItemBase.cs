/*
 * Holds the observable state of one group-order item (selection, account, symbol, side, and totals
 * for quantities and amounts) and builds the price and quantity of a follow-up fill order. Each
 * property setter raises a change notification only when the value actually changes. Changing
 * IsCompleted also disables and unchecks the item and sets BatchStatus to "2". Derived classes
 * pass a new OrderItem to GetFillOrderPrice and then GetFillOrderQty. Both read
 * MyBatchOrderConfig, Symbol, AccountInfo and BSType, so these must be set first. SetFillType
 * decides which way buy quantities are rounded.
 */
using System;
using System.Linq;
using Cubic.Quotation;
using Cubic.Account;
using Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder;
using Cubic.GlobalInfo;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using static Cubic.Trade.TradeCenter;
using Cubic.Account.Position;

namespace Cubic.Trade.BaseBusiness.BatchOrder
{
    /// <summary>
    /// 群组下单Item基类
    /// </summary>
    public class BatchOrderItemBase:NotifyObjectBase,IDisposable
    {
        #region Private Field
        /// <summary>
        /// Items start checked and selectable; OnCompleted clears both flags.
        /// </summary>
        private bool isChecked = true;
        private long orderQty;
        private long totalWithdrawQty;
        private long totalKnockQty;
        private double totalKnockAmt;
        private double totalCommission;
        private string statusCode;
        private string errorMsg;
        private long totalDiffQty;
        private long totalUnKocnkQty;
        private object lastOrderPrice;
        private string batchStatus;
        private bool isCheckedEnable = true;
        private SymbolBase symbol;
        private AccountInfo accountInfo;
        private bool isCompleted;
        /// <summary>
        /// Rounding direction that GetFillOrderQty uses when a buy remainder is not a multiple of
        /// the lot limit: only Up rounds up, and any other value rounds down. Until SetFillType is
        /// called, the field holds the enum's default value.
        /// </summary>
        protected SetOrderQtyUpdownFlag setOrderQtyUpdownFlag;
        private OrderPriceType orderPirceType;
        #endregion

        #region Public Propery
        /// <summary>
        /// 是否选择
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                // The equality guard means bound views get no notification when the same value is
                // assigned again; every setter below follows this pattern.
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }
        /// <summary>
        /// 买卖类型
        /// </summary>
        public char BSType { get; protected set; }
        /// <summary>
        /// 开平标记
        /// </summary>
        public char OCFlag { get; protected set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public string OrderTypeFlag { get; protected set; }
        /// <summary>
        /// 委托类型明细
        /// </summary>
        public string OrderTypeDetailFlag { get; protected set; }
        
        
        /// <summary>
        /// 委托数量
        /// </summary>
        public long OrderQty
        {
            get { return orderQty; }
            internal set
            {
                if (orderQty != value)
                {
                    orderQty = value;
                    OnPropertyChanged("OrderQty");
                }
            }
        }
        /// <summary>
        /// 总撤单数
        /// </summary>
        public long TotalWithdrawQty
        {
            get { return totalWithdrawQty; }
            internal set
            {
                if (totalWithdrawQty != value)
                {
                    totalWithdrawQty = value;
                    OnPropertyChanged("TotalWithdrawQty");
                }
            }
        }
        /// <summary>
        /// 总成交量
        /// </summary>
        public long TotalKnockQty
        {
            get { return totalKnockQty; }
            internal set
            {
                if (totalKnockQty != value)
                {
                    totalKnockQty = value;
                    OnPropertyChanged("TotalKnockQty");
                }
            }
        }
        /// <summary>
        /// 总成交额
        /// </summary>
        public double TotalKnockAmt
        {
            get { return totalKnockAmt; }
            internal set
            {
                if (totalKnockAmt != value)
                {
                    totalKnockAmt = value;
                    OnPropertyChanged("TotalKnockAmt");
                }
            }
        }
        /// <summary>
        /// 总佣金
        /// </summary>
        public double TotalCommission
        {
            get { return totalCommission; }
            internal set
            {
                if (totalCommission != value)
                {
                    totalCommission = value;
                    OnPropertyChanged("TotalCommission");
                }
            }
        }
        /// <summary>
        /// 委托状态编码
        /// </summary>
        public string StatusCode
        {
            get { return statusCode; }
            internal set
            {
                if (statusCode != value)
                {
                    statusCode = value;
                    OnPropertyChanged("StatusCode");
                }
            }
        }
        /// <summary>
        /// 错误原因
        /// </summary>
        public string ErrorMsg
        {
            get { return errorMsg; }
            internal set
            {
                if (errorMsg != value)
                {
                    errorMsg = value;
                    OnPropertyChanged("ErrorMsg");
                }
            }
        }
        /// <summary>
        /// 差量=委托量-总成交量
        /// </summary>
        public long TotalDiffQty
        {
            get { return totalDiffQty; }
            internal set
            {
                if (totalDiffQty != value)
                {
                    totalDiffQty = value;
                    OnPropertyChanged("TotalDiffQty");
                }
            }
        }
        /// <summary>
        /// 未成交量
        /// </summary>
        public long TotalUnKnockQty
        {
            get { return totalUnKocnkQty; }
            internal set
            {
                if (totalUnKocnkQty != value)
                {
                    totalUnKocnkQty = value;
                    OnPropertyChanged("TotalUnKnockQty");
                }
            }
        }
        /// <summary>
        /// 最新委托价
        /// </summary>
        public object LastOrderPrice
        {
            get { return lastOrderPrice; }
            internal set
            {
                if (lastOrderPrice != value)
                {
                    lastOrderPrice = value;
                    OnPropertyChanged("LastOrderPrice");
                }
            }
        }
        /// <summary>
        /// 委托状态
        /// </summary>
        public string BatchStatus
        {
            get
            {
                return batchStatus;
            }
            internal set
            {
                if (batchStatus != value)
                {
                    batchStatus = value;
                    OnPropertyChanged("BatchStatus");
                }
            }
        }
        /// <summary>
        /// 所操作的证券对象
        /// </summary>
        public SymbolBase Symbol
        {
            get { return symbol; }
            internal set
            {
                // Compared by reference, so assigning a different instance with equal content
                // still raises a notification.
                if (!ReferenceEquals(symbol, value))
                {
                    symbol = value;
                    OnPropertyChanged("Symbol");
                }
            }
        }
        /// <summary>
        /// 账号
        /// </summary>
        public AccountInfo AccountInfo
        {
            get { return accountInfo; }
            internal set
            {
                if (!ReferenceEquals(accountInfo, value))
                {
                    accountInfo = value;
                    OnPropertyChanged("AccountInfo");
                }
            }
        }
        /// <summary>
        /// 是否已成交完成
        /// </summary>
        public bool IsCompleted
        {
            get { return isCompleted; }
            internal set
            {
                if (isCompleted != value)
                {
                    isCompleted = value;
                    OnPropertyChanged("IsCompleted");
                    // OnCompleted runs on every change of IsCompleted, to true or to false, after
                    // the IsCompleted notification itself.
                    OnCompleted();
                }
            }
        }
        /// <summary>
        /// Disables selection, clears the check and sets BatchStatus to "2", the same code that
        /// UpdateBatchOrderStatus in the detail class assigns for record status "EA".
        /// </summary>
        private void OnCompleted()
        {
            IsCheckedEnable = false;
            IsChecked = false;
            BatchStatus = "2";
        }
        /// <summary>
        /// 是否允许选择
        /// </summary>
        public bool IsCheckedEnable
        {
            get
            {
                return isCheckedEnable;
            }
            set
            {
                if (isCheckedEnable != value)
                {
                    isCheckedEnable = value;
                    OnPropertyChanged("IsCheckedEnable");
                }
            }
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Picks the futures or stock strategy string for the item's side from the configuration;
        /// any BSType other than 'B' counts as a sell, and other symbol types give an empty string.
        /// Symbol must be set, and for futures or stock MyBatchOrderConfig must be set too.
        /// </summary>
        private string GetPriceStrategy()
        {
            string result = "";

            if (Symbol.SymbolType == SymbolType.Futures)//期货
            {
                result = BSType == 'B' ? MyBatchOrderConfig.FBuyPriceStrategy : MyBatchOrderConfig.FSellPriceStrategy;
            }
            else if (Symbol.SymbolType == SymbolType.Stock)//股票
            {
                result = BSType == 'B' ? MyBatchOrderConfig.SBuyPriceStrategy : MyBatchOrderConfig.SSellPriceStrategy;
            }
            return result;
        }

        /// <summary>
        /// 获得成交委托价
        /// </summary>
        /// <param name="orderItem">委托对象</param>
        protected virtual void GetFillOrderPrice(OrderItem orderItem)
        {
            //大单优先
            if (
                (Symbol.SymbolType == SymbolType.Futures && ((BSType == 'B' && MyBatchOrderConfig.FBuyPriceStrategy == "MP") || (BSType == 'S' && MyBatchOrderConfig.FSellPriceStrategy == "MP")))
                )
            {
                // A futures item whose configured strategy for its side is "MP" is sent with
                // market flag 'A' and price 0, and GetPrice is skipped. Here BSType must be
                // exactly 'B' or 'S', whereas GetPrice treats anything but 'B' as a sell.
                orderItem.MktOrderFlag = 'A';
                orderItem.OrderPrice = 0;
                return;
            }
            //价格策略
            orderItem.OrderPrice = GetPrice(orderItem.OrderQty);
            // A blank MktOrderFlag is the value that UpdateLastOrderRecordInfo treats as a priced
            // order, showing OrderPrice instead of a market-type label.
            orderItem.MktOrderFlag = ' ';

        }
        /// <summary>
        /// 得到成交委托价
        /// </summary>
        /// <param name="orderQty">委托量</param>
        /// <returns>价格</returns>
        protected virtual double GetPrice(long orderQty)
        {
            // Throws a plain Exception if the configuration was never set. SetBatchOrderConfig and
            // the detail constructor both refuse null, so they never leave it null.
            if (MyBatchOrderConfig == null)
            {
                throw new Exception("无效的配置信息");
            }

            // Stays empty for a non-'C' account whose symbol type has no branch below, and the
            // empty string is then passed on to GetStrategyPrice.
            string strategy = "";
            // Account attribute 'C' takes precedence over symbol type: such accounts use the C
            // strategies for every kind of symbol.
            if (AccountInfo.AcctAttribute == 'C')//资金账号
            {
                strategy = BSType == 'B' ? MyBatchOrderConfig.CBuyPriceStrategy : MyBatchOrderConfig.CSellPriceStrategy;
            }
            else if (Symbol.SymbolType == SymbolType.Futures)//期货
            {
                strategy = BSType == 'B' ? MyBatchOrderConfig.FBuyPriceStrategy : MyBatchOrderConfig.FSellPriceStrategy;
            }
            else if (Symbol.SymbolType == SymbolType.Stock)//股票
            {
                strategy = BSType == 'B' ? MyBatchOrderConfig.SBuyPriceStrategy : MyBatchOrderConfig.SSellPriceStrategy;
            }
            else if (Symbol.SymbolType == SymbolType.Option)//期权
            {
                strategy = BSType == 'B' ? MyBatchOrderConfig.OBuyPriceStrategy : MyBatchOrderConfig.OSellPriceStrategy;
            }

            // GetStrategyPrice returns a tuple; only Item1 is used and returned as the price.
            var calPrice = OrderPrice.GetStrategyPrice(Symbol, strategy,
                BSType, orderQty,0
                );
            return calPrice.Item1;
        }
        /// <summary>
        /// 获得委托量
        /// </summary>
        /// <param name="orderItem">委托对象</param>
        protected virtual void GetFillOrderQty(OrderItem orderItem)
        {
            // Starts from the remaining quantity, the target OrderQty minus everything already
            // filled across all records: 1000 ordered with 300 filled gives 700.
            orderItem.OrderQty = OrderQty - TotalKnockQty;
            //买入时进行委托调整
            if (BSType == 'B')
            {
                // For buys with a nonzero lot limit, a remainder that is not a multiple of the
                // limit is rounded to one. With limit 100 and remainder 750, mod is 50, so Up
                // gives 800 and any other flag gives 700. A limit of 0 leaves the quantity
                // unchanged.
                if (Symbol.LowBuyQtyLimit != 0)
                {
                    //调整买入委托为最接近的委托
                    var mod = orderItem.OrderQty % Symbol.LowBuyQtyLimit;
                    if (mod != 0)
                    {
                        if (setOrderQtyUpdownFlag == SetOrderQtyUpdownFlag.Up)
                        {
                            orderItem.OrderQty = orderItem.OrderQty - mod + Symbol.LowBuyQtyLimit;
                            return;
                        }
                        // Rounding down can reach 0 when less than one lot remains, e.g. a
                        // remainder of 30 with limit 100.
                        orderItem.OrderQty = orderItem.OrderQty - mod;
                        return;
                    }
                }
            }
            else//卖出使用小单优先原则进行委托调整
            {
                // The position is matched by joining exchange ID and stock ID and comparing the
                // result with the symbol's ServerCode, the same key SetBaseInfo in the detail
                // class uses to look up the symbol. AccountInfo.Position must be non-null here.
                var position =
                    AccountInfo.Position.Positions.FirstOrDefault(x => x.ExchID + x.StkID == Symbol.ServerCode);
                // Only "A0" stocks with a held position are adjusted, by AdjustSellOrderQty
                // against the usable quantity and the lot limit; all other sells keep the raw
                // remainder.
                if (position != null && Symbol.SymbolType == SymbolType.Stock && Symbol.TradeType == "A0")
                {
                    orderItem.OrderQty = OrderQtyHelper.AdjustSellOrderQty(orderItem.OrderQty, position.UsableQty,
                        Symbol.LowBuyQtyLimit);
                }
            }
        }

        /// <summary>
        /// 设置成交委托增减标识
        /// </summary>
        /// <param name="flag">标识</param>
        public void SetFillType(SetOrderQtyUpdownFlag flag)
        {
            // Takes effect on the next GetFillOrderQty call.
            setOrderQtyUpdownFlag = flag;
        }

        /// <summary>
        /// 设置价格类型
        /// </summary>
        /// <param name="priceType">成交委托价类型</param>
        public void SetOrderPriceType(OrderPriceType priceType)
        {
            orderPirceType = priceType;
        }
        /// <summary>
        /// 群组下单配置信息
        /// </summary>
        public BatchOrderConfig MyBatchOrderConfig { get; protected set; }
        /// <summary>
        /// 设置群组下单配置
        /// </summary>
        /// <param name="config">群组下单配置</param>
        public virtual void SetBatchOrderConfig(BatchOrderConfig config)
        {
            // Rejects null so that GetPrice can rely on a configuration after this has run; the
            // strategy strings themselves are not checked.
            if (config == null)
            {
                throw new Exception("无效的配置信息");
            }
            MyBatchOrderConfig = config;
        }
        /// <summary>
        /// 释放对象资源
        /// </summary>
        public virtual void Dispose()
        {
            
        }
        #endregion
    }
}
