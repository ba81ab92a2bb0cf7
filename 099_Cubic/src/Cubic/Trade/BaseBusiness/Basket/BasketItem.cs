/*
 * Keeps one symbol's order line in a basket in step with its basket, its quote and its batch-order
 * item. The constructor locks rows whose ReplaceFlag is '2', '3' or '4'. After that, assigning
 * Item, RefreshState and OrderInfoUpdate can freeze the quantity and move Status to '1', or to '2'
 * with the row unchecked and its checkbox disabled. Price is recomputed from PriceStrategy through
 * OrderPrice.GetStrategyPrice, and checking a row makes the basket recompute its expected amount.
 * BeginAutoFill and EndAutoFill bracket an auto-fill pass by saving and restoring
 * IsCheckedChangeEnable, and every notification is raised through CommonDispatcher.Dispatcher.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Cubic.Account.Position;
using QuadeRia.Common;
using QuadeRia.Common.Helpers;
using Cubic.Quotation;

namespace Cubic.Trade.BaseBusiness.Basket
{
    /// <summary>
    /// 代表篮子内一个标的的指令条目。
    /// </summary>
    public class BasketItem : INotifyPropertyChanged
    {
        private bool isChecked = true;
        private bool isCheckedChangeEnable = true;
        private string priceStrategy;
        private long orderQty;
        private bool isAllowQtyModify = true;
        private double price;
        private double? lastOrderPrice = null;
        /// <summary>
        /// Stays '0' until an Item is assigned or a completion check runs; the code in this class
        /// only sets it to '1' or '2'.
        /// </summary>
        private char status = '0';
        private BatchOrderProxyItemInfo item = null;
        private string itemStatus = "N";
        /// <summary>
        /// Starts at creation time and is internal, so other types in the assembly can reset it;
        /// IsNeedWithdrawAndOrder measures elapsed time from this value.
        /// </summary>
        internal DateTime LastFillTime = DateTimeHelper.Now;

        /// <summary>
        /// 指令对应的标的所属篮子。
        /// </summary>
        private readonly BasketTab Basket;

        /// <summary>
        /// 该指令替代方式标志。
        /// </summary>
        public char ReplaceFlag { get; private set; }

        /// <summary>
        /// 关联执行的数量。
        /// </summary>
        public long ExecuteQty { get; private set; }

        /// <summary>
        /// 总交易数量。
        /// </summary>
        public long TotalExecuteQty { get; internal set; }

        /// <summary>
        /// 指令对应的证券。
        /// </summary>
        public SymbolBase Symbol { get; private set; }

        /// <summary>
        /// 关联的持仓记录。
        /// </summary>
        public SPositionRecord SPosition { get; private set; }

        /// <summary>
        /// 指令是否选中。
        /// </summary>
        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                // While the checkbox is disabled, the assignment is dropped silently, with no
                // basket update and no notification. That is why every lock sequence sets
                // IsChecked to false before it disables the checkbox; in the reverse order the row
                // would stay checked.
                if (this.IsCheckedChangeEnable)
                {
                    this.isChecked = value;
                    // Runs on every enabled assignment, even when the value is unchanged, so the
                    // basket's expected amount is recomputed each time.
                    this.Basket.UpdateExpectedAmt();
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        /// <summary>
        /// Snapshot of IsCheckedChangeEnable that BeginAutoFill takes and EndAutoFill restores.
        /// Each lock path also sets it to false, so a row locked during an auto-fill pass stays
        /// disabled after EndAutoFill.
        /// </summary>
        private bool IsCheckEnableCache = false;

        /// <summary>
        /// 指令勾选是否可用。
        /// </summary>
        public bool IsCheckedChangeEnable {
            get { return this.isCheckedChangeEnable; }
            internal set
            {
                if (this.isCheckedChangeEnable == value)
                {
                    return;
                }

                this.isCheckedChangeEnable = value;
                this.OnPropertyChanged("IsCheckedChangeEnable");
            }
        }

        /// <summary>
        /// 该记录对应的价格。
        /// </summary>
        public double Price
        {
            get { return this.price; }

            private set
            {
                // Unlike the other setters, this has no equality check, so every RefreshPrice
                // raises a notification.
                this.price = value;

                this.OnPropertyChanged("Price");
            }
        }

        /// <summary>
        /// 指令数量是否允许修改。
        /// </summary>
        public bool IsAllowQtyModify
        {
            get { return this.isAllowQtyModify; }
            private set
            {
                if (this.isAllowQtyModify == value)
                {
                    return;
                }

                this.isAllowQtyModify = value;
                this.OnPropertyChanged("IsAllowQtyModify");
            }
        }

        /// <summary>
        /// 委托的价格策略。
        /// </summary>
        public string PriceStrategy
        {
            get { return this.priceStrategy; }
            set
            {
                if (this.priceStrategy == value)
                {
                    return;
                }

                this.priceStrategy = value;
                // The price is computed with the current OrderQty. A later OrderQty change does
                // not refresh it; only RefreshPrice or a new strategy does.
                this.RefreshPrice();
                this.OnPropertyChanged("PriceStrategy");
            }
        }

        /// <summary>
        /// 上次委托的价格。
        /// </summary>
        public double? LastOrderPrice
        {
            get { return this.lastOrderPrice; }
            private set
            {
                this.lastOrderPrice = value;
                this.OnPropertyChanged("LastOrderPrice");
            }
        }

        /// <summary>
        /// 指令委托的数量。
        /// </summary>
        public long OrderQty
        {
            get { return this.orderQty; }
            set
            {
                // Once quantity is frozen, assignments are ignored without notification. For this
                // reason the constructor writes OrderQty = 0 before it clears IsAllowQtyModify.
                if (this.IsAllowQtyModify == false)
                {
                    return;
                }

                this.orderQty = value;
                this.OnPropertyChanged("OrderQty");
            }
        }

        /// <summary>
        /// BatchOrder 委托项状态信息。
        /// </summary>
        public BatchOrderProxyItemInfo Item
        {
            get { return this.item; }
            internal set
            {
                this.item = value;
                if (this.item != null)
                {
                    // Takes the newest record by OrderTime whose StatusCode is not "NF". If none
                    // qualifies, LastOrderPrice keeps its previous value.
                    var lastOrderRecord = this.item.Records.OrderByDescending(x => x.OrderTime).FirstOrDefault(x => x.StatusCode != "NF");

                    if (lastOrderRecord != null)
                    {
                        this.LastOrderPrice = (double)lastOrderRecord.OrderPrice;
                    }

                    // 已经全部成交，设置状态成交完成状态，不可操作
                    if (this.item.IsComplete)
                    {
                        // Unchecked first, while changes are still enabled; otherwise the
                        // IsChecked guard would drop this assignment.
                        this.IsChecked = false;
                        this.IsCheckedChangeEnable = false;
                        this.IsCheckEnableCache = false;
                        this.Status = '2';
                    }
                    else
                    {
                        // An unfinished item freezes the quantity and marks Status '1', but leaves
                        // the checkbox state as it was.
                        this.IsAllowQtyModify = false;
                        this.Status = '1';
                    }
                }
                // Raised even when null is assigned; a null Item leaves Status, quantity lock and
                // check state untouched.
                this.OnPropertyChanged("Item");
            }
        }

        /// <summary>
        /// 委托项状态。
        /// </summary>
        public char Status
        {
            get { return this.status; }
            internal set
            {
                if (this.status == value)
                {
                    return;
                }

                this.status = value;
                this.OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// 指令的显示状态。
        /// </summary>
        public string ItemStatus
        {
            get { return this.itemStatus; }
            internal set
            {
                if (this.itemStatus == value)
                {
                    return;
                }

                this.itemStatus = value;
                this.OnPropertyChanged("ItemStatus");
            }
        }

        /// <summary>
        /// 记录是否锁定数量修改。
        /// </summary>
        private bool IsOrderQtyLock
        {
            get
            {
                // Only these three flag values lock a row; any other value, such as '0' or '1',
                // leaves it editable.
                return this.ReplaceFlag == '2' || this.ReplaceFlag == '3' || this.ReplaceFlag == '4';
            }
        }

        /// <summary>
        /// Only btab, sym and record are null-checked; executeqty and replaceflag are stored as
        /// given.
        /// </summary>
        internal BasketItem(BasketTab btab, SymbolBase sym, long executeqty, SPositionRecord record, char replaceflag)
        {
            if (btab == null)
            {
                throw new ArgumentNullException("btab");
            }

            if (sym == null)
            {
                throw new ArgumentNullException("sym");
            }

            if (record == null)
            {
                throw new ArgumentNullException("record");
            }

            this.Basket = btab;
            this.Symbol = sym;
            this.SPosition = record;
            this.ExecuteQty = executeqty;
            this.ReplaceFlag = replaceflag;

            // 数量锁定的指令不可操作
            if (this.IsOrderQtyLock)
            {
                // The order matters: quantity is zeroed while still modifiable, and the row is
                // unchecked while still enabled, then both are locked.
                this.OrderQty = 0;
                this.IsAllowQtyModify = false;
                this.IsChecked = false;
                this.IsCheckedChangeEnable = false;
                this.IsCheckEnableCache = false;
            }
        }

        /// <summary>
        /// 按价格策略刷新委托价格。
        /// </summary>
        internal void RefreshPrice()
        {
            // Only Item1 of the returned tuple is used, converted to double, with a fixed 0 as the
            // last argument.
            this.Price = (double)OrderPrice.GetStrategyPrice(this.Symbol, this.PriceStrategy, this.Basket.BSType, this.OrderQty, 0).Item1;
        }

        /// <summary>
        /// 刷新状态。
        /// </summary>
        internal void RefreshState()
        {
            // A suspended symbol is unchecked and disabled. Nothing here re-enables it if the
            // symbol later resumes.
            if (this.Symbol.Status == SymbolStatus.Suspension)
            {
                this.IsChecked = false;
                this.IsCheckedChangeEnable = false;
                this.IsCheckEnableCache = false;
            }

            // After the basket has been ordered, quantities cannot be edited, whatever the row's
            // other state.
            if (this.Basket.IsOrder)
            {
                this.IsAllowQtyModify = false;
            }

            // 已经全部成交，设置状态成交完成状态，不可操作
            if (this.Item != null && this.Item.IsComplete)
            {
                this.IsChecked = false;
                this.IsCheckedChangeEnable = false;
                this.IsCheckEnableCache = false;
                this.Status = '2';
            }
        }

        /// <summary>
        /// 获取当前自动成交价格。
        /// </summary>
        /// <returns></returns>
        internal double GetAutoFillPrice()
        {
            if (this.Basket.BSType == 'B')
            {
                // Uses the shared auto-fill buy strategy rather than the row's own PriceStrategy,
                // sized by Item.DiffQty, so Item must already be set.
                return (double)OrderPrice.GetStrategyPrice(this.Symbol, BasketGroup.AutoSet.BuypriceStrategy, 'B', this.Item.DiffQty, 0).Item1;
            }

            if (this.Basket.BSType == 'S')
            {
                return (double)OrderPrice.GetStrategyPrice(this.Symbol, BasketGroup.AutoSet.SellpriceStrategy, 'S', this.Item.DiffQty, 0).Item1;
            }

            // Any BSType other than 'B' or 'S' yields 0.
            return 0;
        }

        /// <summary>
        /// 是否需要发送撤单并改单指令。
        /// </summary>
        /// <returns></returns>
        internal bool IsNeedWithdrawAndOrder()
        {
            bool needWithdraw = false;
            // Without an Item the result is always false. The interval is in seconds and is
            // compared in milliseconds. For example, with BuyWithdrawInterval 5 the limit is 5000
            // ms: 6200 ms since LastFillTime gives true, and exactly 5000 ms gives false.
            if (this.Item != null)
            {
                if (this.Basket.BSType == 'B')
                {
                    needWithdraw = (DateTimeHelper.Now - this.LastFillTime).TotalMilliseconds > BasketGroup.AutoSet.BuyWithdrawInterval * 1000;
                }
                else if (this.Basket.BSType == 'S')
                {
                    needWithdraw = (DateTimeHelper.Now - this.LastFillTime).TotalMilliseconds > BasketGroup.AutoSet.SellWithdrawInterval * 1000;
                }
            }

            return needWithdraw;
        }

        /// <summary>
        /// 订单信息更新。
        /// </summary>
        /// <param name="record"></param>
        internal void OrderInfoUpdate(OrderRecordBase record)
        {
            // The price is taken from the incoming record only when the item reports it can fill
            // or can withdraw; otherwise LastOrderPrice is left unchanged.
            if (this.Item != null && this.Item.CanFillOrder())
            {
                this.LastOrderPrice = (double)record.OrderPrice;
            }
            else if (this.Item != null && this.Item.CanWithdrawOrder(true))
            {
                this.LastOrderPrice = (double)record.OrderPrice;
            }

            // 已经全部成交，设置状态成交完成状态，不可操作
            if (this.Item != null && this.Item.IsComplete)
            {
                this.IsChecked = false;
                this.IsCheckedChangeEnable = false;
                this.IsCheckEnableCache = false;
                this.Status = '2';
            }
        }

        internal void BeginAutoFill()
        {
            // Saves the current enable state before an auto-fill pass changes it; it must be
            // called before EndAutoFill, or the restore uses the constructor default or a lock
            // value.
            IsCheckEnableCache = IsCheckedChangeEnable;
        }

        internal void EndAutoFill()
        {
            // Restores the saved value through the setter, so a notification fires only if the
            // value actually differs.
            IsCheckedChangeEnable = IsCheckEnableCache;
        }

        /// <summary>
        /// 属性更改事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性变更通知。
        /// </summary>
        /// <param name="name"></param>
        private void OnPropertyChanged(string name)
        {

            if (this.PropertyChanged != null)
            {
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    // Checked again inside the dispatched action, because subscribers can be
                    // removed between the outer check and the dispatched call.
                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs(name));
                    }
                }), new object[0]);
            }
        }
    }
}
