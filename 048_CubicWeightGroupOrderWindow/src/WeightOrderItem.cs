/*
 * Builds and maintains one account's list of per-symbol weight orders, with a running estimate of
 * total buy and sell amounts. Either constructor fills a private detail collection, and each new
 * detail goes through UpdateInfos. UpdateInfos works out the detail's realized weight, its buy or
 * sell direction and its order quantity, drops details whose quantity comes out as zero, and then
 * recomputes the buy and sell totals. After the list is built, the first detail is selected and
 * quotations are subscribed for the remaining symbols. Callers see the details only through the
 * read-only wrapper, while removals and bound-property writes go through the UI dispatcher.
 * Dispose releases the subscription and every remaining detail.
 */
using System;
using Cubic.CommonDefinition;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Cubic.Account;
using Cubic.Quotation;
using QuadeRia;
using QuadeRia.Common;
using QuadeRia.Common.Utils;
using BLToolkit.DataAccess;
using Cubic.Trade;
using BLToolkit.Data;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Account.Position;
using Cubic.Connection;

namespace Cubic.WeightGroupOrderWindow
{
    public class WeightOrderItem : NotifyObjectBase, IControlTemplateItem, IDisposable
    {
        private double estimateBuyAmout;
        private double estimateSellAmout;
        private WeightOrderItemDetail selectedItem;
        /// <summary>
        /// Requests only the name, code and exchange ID fields; the proxy is released in Dispose.
        /// </summary>
        private SubscribeProxy subscribeProxy = new SubscribeProxy(new SymbolField[] { SymbolField.Name, SymbolField.Code, SymbolField.ExchID});
        /// <summary>
        /// Static, so weight and quantity updates are serialized across every WeightOrderItem
        /// instance, not just this one.
        /// </summary>
        private static object quotationUpdateLock = new object();
        /// <summary>
        /// Mutable backing store; outside code sees it only through OrderItemDetails, which wraps
        /// this same instance.
        /// </summary>
        private readonly ObservableCollection<WeightOrderItemDetail> orderItemDetails = new ObservableCollection<WeightOrderItemDetail>();
        #region 构造函数
        /// <summary>
        /// 构造函数（用在自定义方案下单）
        /// </summary>
        /// <param name="itemName">账户名称</param>
        /// <param name="account">账户</param>
        /// <param name="strategy">策略信息</param>
        /// <param name="amountRate">减仓比例</param>
        /// <param name="calAmount">总金额</param>
        /// <param name="buyStategy">买入方案</param>
        /// <param name="sellStrategy">卖出方案</param>
        /// <param name="buyWithUnit">追价档数</param>
        /// <param name="sellWithUnit">追价档数</param>
        /// <param name="list">权重数据</param>
        public WeightOrderItem(string itemName, AccountInfo account, Tuple<char, string, string> strategy,
            double amountRate, double calAmount,
            string buyStategy, string sellStrategy, int buyWithUnit, int sellWithUnit, List<WeightOrderTemplateDetail> list)
        {
            CalAmount = calAmount;
            ItemName = itemName;
            this.Account = account;
            this.Strategy = strategy;
            this.AmountRate = amountRate;
            this.BuyStrategy = buyStategy;
            this.SellStrategy = sellStrategy;
            this.BuyWithUnit = buyWithUnit;
            this.SellWithUnit = sellWithUnit;
            // The amount column is shown for every strategy except custom target weight.
            IsVisibleAmount = strategy.Item1 != Commands.TargetWeightCustom;
            // The wrapper must exist before the loop because UpdateEstimateAmount sums over
            // OrderItemDetails.
            this.OrderItemDetails = new ReadOnlyObservableCollection<WeightOrderItemDetail>(orderItemDetails);


            foreach (var item in list)
            {
                // Each template row becomes one detail that carries its target weight and the
                // account-level chase tick counts.
                var detail = new WeightOrderItemDetail(item.Symbol, item.TargetWeight, this.BuyWithUnit, this.SellWithUnit);

                // Positions are matched by exchange ID concatenated with stock ID against the
                // server code; the cast yields null for records that are not SPositionRecord,
                // which then skip the position block.
                var positionRecord = Account.Position.Positions.FirstOrDefault(x => x.ExchID + x.StkID == item.Symbol.ServerCode ) as SPositionRecord;
                var symbol = QuotationCenter.QuotCenter.GetSymbol(item.Symbol.ServerCode);
                if (positionRecord != null && symbol != null)
                {
                    if (strategy.Item1 == Commands.TargetWeightCustom)
                    {
                        // Custom mode sells a percentage of the real-time position: with 1500
                        // shares and amountRate 30, floor(450) = 450 is then adjusted against the
                        // usable quantity and the lot limit.
                        detail.TargetOrderQty = OrderQtyHelper.AdjustSellOrderQty((long)Math.Floor(positionRecord.RealTimePositionQty * amountRate / 100), positionRecord.UsableQty, symbol.LowBuyQtyLimit);
                        detail.OrderQty = detail.TargetOrderQty;
                        if (Account is SAccountInfo)
                        {
                            // Realized weight is a percentage of total assets, e.g. 1000 × 10.0 /
                            // 200000 × 100 = 5; the target becomes 5 × (100 − 30) / 100 = 3.5.
                            detail.RealizeWeight = positionRecord.RealTimePositionQty * symbol.KnockPrice / (Account as SAccountInfo).TotalAssets * 100;
                            detail.TargetWeight = detail.RealizeWeight * (100 - amountRate) / 100;
                        }
                    }
                    detail.UsableQty = positionRecord.UsableQty;
                    detail.RealTimePositionQty = positionRecord.RealTimePositionQty;
                }

                // Added before UpdateInfos so that UpdateInfos can remove it again and the totals
                // see it.
                orderItemDetails.Add(detail);
                UpdateInfos(detail);
            }

            if (OrderItemDetails.Count > 0)
            {
                SelectedItem = OrderItemDetails[0];
            }
            // Reached when the template list was empty or UpdateInfos removed every detail.
            if (orderItemDetails != null && orderItemDetails.Count == 0)
            {
                MessageBox.Show("没有可达到权重值的持仓数量", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            // Subscribes only the symbols that survived filtering.
            SubscribeQuotation();
        }

        //减仓构造函数
        public WeightOrderItem(string itemName, AccountInfo account, Tuple<char, string, string> strategy,
            double amountRate, double calAmount,
            string buyStategy, string sellStrategy, int buyWithUnit, int sellWithUnit)
        {
            CalAmount = calAmount;
            ItemName = itemName;
            this.Account = account;
            this.Strategy = strategy;
            this.AmountRate = amountRate;
            this.BuyStrategy = buyStategy;
            this.SellStrategy = sellStrategy;
            this.BuyWithUnit = buyWithUnit;
            this.SellWithUnit = sellWithUnit;
            // The amount column is always hidden in reduction mode.
            IsVisibleAmount = false;
            this.OrderItemDetails = new ReadOnlyObservableCollection<WeightOrderItemDetail>(orderItemDetails);
            foreach (var item in Account.Position.Positions)
            {
                // Re-resolves the current position by its combined key; when keys repeat, the
                // first matching record is used.
                var positionRecord = account.Position.Positions.FirstOrDefault(x => x.ExchID + x.StkID == item.ExchID + item.StkID) as SPositionRecord;
                if (positionRecord != null)
                {
                    var symbol = QuotationCenter.QuotCenter.GetSymbol(item.ExchID + item.StkID);
                    // Only symbols with trade type "A0" and a type in the caret-separated list get
                    // a row.
                    if (symbol != null && symbol.TradeType == "A0" && Functions.inList(symbol.Type, "A0^A1^A2^A3^A4^C0"))
                    {
                        // The target weight starts at 0 and is overwritten below only for
                        // SAccountInfo accounts.
                        var detail = new WeightOrderItemDetail(symbol, 0, this.BuyWithUnit, this.SellWithUnit);
                        // Same percentage-of-position rule as the custom constructor, e.g. 2000
                        // shares at rate 50 gives floor(1000) before adjustment.
                        detail.TargetOrderQty = OrderQtyHelper.AdjustSellOrderQty((long)Math.Floor(positionRecord.RealTimePositionQty * amountRate / 100), positionRecord.UsableQty, symbol.LowBuyQtyLimit);
                        detail.UsableQty = positionRecord.UsableQty;
                        detail.OrderQty = detail.TargetOrderQty;
                        detail.RealTimePositionQty = positionRecord.RealTimePositionQty;
                        // Set to sell up front; UpdateInfos then re-derives the direction
                        // according to the strategy.
                        detail.BSType = Commands.BasketOrderSell;
                        if (Account is SAccountInfo)
                        {
                            detail.RealizeWeight = positionRecord.RealTimePositionQty * symbol.KnockPrice / (Account as SAccountInfo).TotalAssets * 100;
                            detail.TargetWeight = detail.RealizeWeight * (100 - amountRate) / 100;
                        }
                        orderItemDetails.Add(detail);
                        UpdateInfos(detail);
                    }
                }
            }
            if (OrderItemDetails.Count > 0)
            {
                SelectedItem = OrderItemDetails[0];
            }
            if (orderItemDetails != null && orderItemDetails.Count == 0)
            {
                MessageBox.Show("没有可达到权重值的持仓数量", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            SubscribeQuotation();
        }
        #endregion

        /// <summary>
        /// Runs once, at the end of either constructor, after zero-quantity details have been
        /// removed.
        /// </summary>
        private void SubscribeQuotation()
        {
            subscribeProxy.SubscribeAsync(OrderItemDetails.Select(x => x.Symbol).ToList());

        }

        /// <summary>
        /// 更新信息（影响委托信息）
        /// </summary>
        private void UpdateInfos(WeightOrderItemDetail orderItemDetail)
        {
            // Order matters: direction and quantity must be settled before the totals multiply
            // OrderPrice by OrderQty.
            UpdateRealizeWeightAndBsType(orderItemDetail);
            UpdateEstimateAmount();
        }

        /// <summary>
        /// 更新账户实际权重和操作类型
        /// </summary>
        private void UpdateRealizeWeightAndBsType(WeightOrderItemDetail orderItemDetail)
        {
            double knockPrice = orderItemDetail.Symbol.GetLastPrice();
            // With no last price the method returns early, leaving the constructor's values in
            // place; this also keeps the division by knockPrice below from running with zero.
            if (Functions.Equal(knockPrice, 0))
            {
                return;
            }

            lock (quotationUpdateLock)
            {
                // For buy-in and hold, realized weight is position value over CalAmount, rounded
                // to 6 decimals before scaling: 2000 × 12.5 / 500000 = 0.05, which gives 5.
                if (Strategy.Item1 == Commands.TargetWeightIn || Strategy.Item1 == Commands.TargetWeightHold)
                {
                    var account = Account as SAccountInfo;
                    if (account == null)
                    {
                        throw new Exception(string.Format("无效的账户信息{0}", Account?.AcctID));
                    }
                    else if (account.Position.Positions != null && Functions.GreatThen(CalAmount, 0))
                    {
                        var positionRecord = account.Position.Positions.FirstOrDefault(x => x.StkID == orderItemDetail.Symbol.Code && x.ExchID == orderItemDetail.Symbol.ExchID) as SPositionRecord;
                        if (positionRecord != null)
                        {
                            orderItemDetail.RealizeWeight = (double)Math.Round((decimal)(positionRecord.RealTimePositionQty * knockPrice / CalAmount), 6) * 100;
                        }
                    }
                }
                else if (Strategy.Item1 == Commands.TargetWeightOut)
                {
                    // For out, the realized weight is forced to 0 before the direction test.
                    orderItemDetail.RealizeWeight = 0;
                }

                //根据实际权重调整BStype买卖方向，目标权重低于实时权重时置为卖出状态
                CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                {
                    if (Strategy.Item1 == Commands.TargetWeightCustom || Strategy.Item1 == Commands.TargetWeightTheme)
                    {
                        orderItemDetail.BSType = Commands.BasketOrderSell;
                        if (string.IsNullOrWhiteSpace(orderItemDetail.SellStrategy))
                        {
                            orderItemDetail.SellStrategy = SellStrategy;
                        }
                    }
                    else if (Functions.GreatThenOrEqual(orderItemDetail.TargetWeight, orderItemDetail.RealizeWeight))
                    {
                        orderItemDetail.BSType = Commands.BasketOrderBuy;
                        if (string.IsNullOrWhiteSpace(orderItemDetail.BuyStrategy))
                        {
                            orderItemDetail.BuyStrategy = BuyStrategy;
                        }
                    }
                    else
                    {
                        orderItemDetail.BSType = Commands.BasketOrderSell;
                        if (string.IsNullOrWhiteSpace(orderItemDetail.SellStrategy))
                        {
                            orderItemDetail.SellStrategy = SellStrategy;
                        }
                    }
                }));
                // Hold only ever reduces, so any detail that would buy is disposed and removed.
                if (Strategy.Item1 == Commands.TargetWeightHold)
                {
                    if (orderItemDetail.BSType == Commands.BasketOrderBuy)
                    {
                        CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                        {
                            orderItemDetail.Dispose();
                            orderItemDetails.Remove(orderItemDetail);
                        }));
                        return;
                    }

                }

                //根据实际权重计算委托数量
                if (orderItemDetail.Symbol.ConvertQty == 0)
                {
                    // Throws when the symbol's ConvertQty is zero.
                    throw new Exception("每手数量为0");
                }
                var count = 0.0;
                if (Strategy.Item1 == Commands.TargetWeightCustom || Strategy.Item1 == Commands.TargetWeightTheme) // 自定义减仓或者添加行业
                {
                    count = orderItemDetail.TargetOrderQty;
                }
                else
                {
                    // Shares needed to close the weight gap: 500000 × |8 − 5| / 100 / 12.5 = 1200.
                    count = CalAmount * Math.Abs(orderItemDetail.TargetWeight - orderItemDetail.RealizeWeight) / 100 / knockPrice;
                }

                var newCount = 0L;
                if (Strategy.Item1 == Commands.TargetWeightCustom || Strategy.Item1 == Commands.TargetWeightTheme)
                {
                    // Custom and theme keep the preset TargetOrderQty and only round it.
                    newCount = (long)Math.Round(count, 0);
                }
                else if (orderItemDetail.BSType == Commands.BasketOrderBuy)
                {
                    var lowBuyQtyLimit = orderItemDetail.Symbol.LowBuyQtyLimit;
                    // Buys round to the nearest lot multiple using decimal banker's rounding: 1230
                    // / 100 = 12.3 gives 1200, while 12.5 lots rounds to 12.
                    newCount = (long)Math.Round((decimal)(count / lowBuyQtyLimit), 0) * lowBuyQtyLimit;
                }
                else
                {
                    // Sells truncate the share count, then adjust it against the usable quantity
                    // and the lot limit.
                    newCount = OrderQtyHelper.AdjustSellOrderQty((long)count, orderItemDetail.UsableQty, orderItemDetail.Symbol.LowBuyQtyLimit);
                }

                // A zero quantity removes the row on the dispatcher, so the following
                // UpdateEstimateAmount no longer counts it.
                if (newCount == 0)
                {
                    CommonDispatcher.Dispatcher.Invoke(new Action(() =>
                    {
                        orderItemDetail.Dispose();
                        orderItemDetails.Remove(orderItemDetail);
                    }));
                    return;
                }
                orderItemDetail.TargetOrderQty = newCount;
                // Setting OrderQty makes the detail recompute its price and quantity validity.
                orderItemDetail.OrderQty = newCount;

                if (orderItemDetail.Symbol.Status == SymbolStatus.Suspension) //停牌
                {
                    // Suspended symbols keep their target but get no order quantity, so they add
                    // nothing to the estimated totals.
                    orderItemDetail.OrderQty = 0;
                }
            }
        }


        /// <summary>
        /// 更新资金
        /// </summary>
        private void UpdateEstimateAmount()
        {
            // Sums OrderPrice × OrderQty per direction on the calling thread; only the property
            // writes go to the dispatcher.
            double buyAmount = OrderItemDetails.Where(x => x.BSType == Commands.BasketOrderBuy).Sum(x => x.OrderPrice * x.OrderQty);
            double sellAmount = OrderItemDetails.Where(x => x.BSType == Commands.BasketOrderSell).Sum(x => x.OrderPrice * x.OrderQty);
            CommonDispatcher.Dispatcher.Invoke(new Action(() =>
            {
                EstimateBuyAmount = buyAmount;
                EstimateSellAmount = sellAmount;
            }));
        }

        public AccountInfo Account { get; set; }
        public string ItemName { get; set; }
        public bool IsExecute { get; set; }
        public Tuple<char, string, string> Strategy { get; set; }
        public bool IsVisibleAmount { get; set; }
        public double AmountRate { get; set; }
        public double CalAmount { get; set; }
        public string BuyStrategy { get; set; }
        public string SellStrategy { get; set; }
        public int BuyWithUnit { get; set; }
        public int SellWithUnit { get; set; }
        public double EstimateBuyAmount { get => estimateBuyAmout; set { if (estimateBuyAmout != value) { estimateBuyAmout = value; OnPropertyChanged(nameof(EstimateBuyAmount)); } } }
        public double EstimateSellAmount { get => estimateSellAmout; set { if (estimateSellAmout != value) { estimateSellAmout = value; OnPropertyChanged(nameof(EstimateSellAmount)); } } }
        /// <summary>
        /// Assigned in both constructors to wrap the private collection.
        /// </summary>
        public ReadOnlyObservableCollection<WeightOrderItemDetail> OrderItemDetails { get; set; }
        public WeightOrderItemDetail SelectedItem
        {
            get => selectedItem; set
            {
                if (selectedItem != value)
                {
                    selectedItem = value;
                    OnPropertyChanged(nameof(SelectedItem));
                }
            }
        }

        /// <summary>
        /// 更新策略
        /// </summary>
        public void UpdateStrategy(string buyStrategy, int buywithUnit, string sellStrategy, int sellwithUnit)
        {
            BuyStrategy = buyStrategy;
            SellStrategy = sellStrategy;
            BuyWithUnit = buywithUnit;
            SellWithUnit = sellwithUnit;
            // Each setter on a detail refreshes that detail's price, so the totals are recomputed
            // afterwards; quantities and directions are not re-derived.
            foreach (var item in orderItemDetails)
            {
                item.BuyStrategy = buyStrategy;
                item.BuyWithUnit = buywithUnit;
                item.SellStrategy = sellStrategy;
                item.SellWithUnit = sellwithUnit;
            }
            UpdateEstimateAmount();
        }
        /// <summary>
        ///  同行业下单选中一条记录调整单条记录的策略
        /// </summary>
        /// <param name="strategy">下单策略</param>
        /// <param name="bsType">买卖类型 B买   S卖 </param>
        public void UpdateStrategy(string strategy,int withUnit, char bsType)
        {
            // Affects only the selected detail and leaves the estimated totals unchanged.
            if (SelectedItem != null)
            {
                if (bsType == 'B')
                {
                    SelectedItem.BuyStrategy = strategy;
                    SelectedItem.BuyWithUnit = withUnit;
                }
                else
                {
                    SelectedItem.SellStrategy = strategy;
                    selectedItem.SellWithUnit = withUnit;
                }
            }
        }

        //切记调用Dispose方法,否则会造成内存泄露
        public void Dispose()
        {
            if (subscribeProxy != null)
            {
                // Stops the quotation subscription before the details release their own quote
                // handlers.
                subscribeProxy.Dispose();
            }
            if (this.OrderItemDetails != null)
            {
                foreach (var item in OrderItemDetails)
                {
                    item.Dispose();
                }
            }
        }
    }
}
