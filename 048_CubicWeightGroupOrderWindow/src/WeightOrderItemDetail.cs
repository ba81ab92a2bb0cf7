/*
 * Holds one symbol's row in a weight order: realized and target weight, direction, target and
 * actual quantity, and the price strategy with its tick offsets. The row listens to the symbol's
 * Update event and recomputes OrderPrice on every quote and whenever the direction, a strategy, a
 * tick count or OrderQty changes. Each setter notifies and reacts only when the value actually
 * changes, so assigning an equal value triggers no recalculation. UsableQtyValid is derived from
 * the direction and the two quantities. Dispose detaches the quote handler, which otherwise keeps
 * the row referenced by the symbol.
 */
using System;
using Cubic.CommonDefinition;
using Cubic.Quotation;
using QuadeRia;
using QuadeRia.Common;
using BLToolkit.DataAccess;
using Cubic.GlobalInfo;
using Cubic.Trade;
using BLToolkit.Data;
using Cubic.Business;
using System.Windows;
using QuadeRia.Common.Utils;
using Cubic.CommonComponents;
using Cubic.Account.Position;

namespace Cubic.WeightGroupOrderWindow
{
    public class WeightOrderItemDetail : WeightOrderDetailBase
    {
        #region 字段
        private Cubic.Quotation.SymbolBase symbolbase;
        private double realizeWeight; //实际持有权重
        private long targetOrderQty; //目标委托股数
        private double orderPrice;
        private string buyStrategy;
        private string sellStrategy;
        private string priceStrategy;
        private int buywithUnit;
        private int sellwithUnit;
        private long realTimePositionQty;
        private long usableQty;
        private long orderQty;
        private bool usableQtyValid = false;
        /// <summary>
        /// Starts as buy, so the buy strategy drives the price until the direction is switched.
        /// </summary>
        private char bsType = Commands.BasketOrderBuy;
        #endregion
        #region 构造函数
        /// <summary>
        /// The chase tick counts are set before any strategy exists, so UpdateOrderPrice does
        /// nothing yet; the symbol holds a reference to this row until Dispose.
        /// </summary>
        public WeightOrderItemDetail(Cubic.Quotation.SymbolBase symbol, double targetWeight, int buywithUnit, int sellwithUnit) : base(symbol, targetWeight)
        {
            this.symbolbase = symbol;
            this.BuyWithUnit = buywithUnit;
            this.SellWithUnit = sellwithUnit;
            this.symbolbase.Update += new EventHandler<Cubic.Quotation.UpdateEventArgs>(symbol_Update);
        }
        #endregion
        #region 属性
        /// <summary>
        /// 持有权重
        /// </summary>
        public double RealizeWeight
        {
            get => realizeWeight; set
            {
                if (realizeWeight != value)
                {
                    realizeWeight = value;
                    OnPropertyChanged(nameof(RealizeWeight));
                    OnRealizeWeightChanged();
                }
            }
        }
        private void OnRealizeWeightChanged()
        {
         }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char BSType
        {
            get => bsType; 
            set
            {
                if (bsType != value)
                {
                    bsType = value;
                    OnPropertyChanged(nameof(BSType));
                    // Switching direction swaps which strategy and which tick offset produce the
                    // price.
                    OnBSTypeChanged();
                }
            }
        }

        private void OnBSTypeChanged()
        {
            UpdateOrderPrice();
        }
        /// <summary>
        /// 目标委托数量
        /// </summary>
        public long TargetOrderQty
        {
            get => targetOrderQty; set
            {
                if (targetOrderQty != value)
                {
                    targetOrderQty = value;
                    OnPropertyChanged(nameof(TargetOrderQty));
                    // Keeps UsableQtyValid consistent with the new target.
                    ValidTargetQty();
                }
            }
        }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double OrderPrice
        {
            get => orderPrice; set
            {
                if (orderPrice != value)
                {
                    orderPrice = value;
                    OnPropertyChanged(nameof(OrderPrice));
                }
            }
        }
        public string BuyStrategy
        {
            get => buyStrategy;
            set
            {
                if (buyStrategy != value)
                {
                    buyStrategy = value;
                    OnPropertyChanged(nameof(BuyStrategy));
                    OnBuyStrategyChanged();
                }
            }
        }
        /// <summary>
        /// 买入策略改变时需要捕获
        /// </summary>
        private void OnBuyStrategyChanged()
        {
            UpdateOrderPrice();

        }
        public string SellStrategy
        {
            get => sellStrategy;
            set
            {
                if (sellStrategy != value)
                {
                    sellStrategy = value;
                    OnPropertyChanged(nameof(SellStrategy));
                    OnSellStrategyChanged();
                }
            }
        }
        /// <summary>
        /// 卖出策略改变事件
        /// </summary>
        private void OnSellStrategyChanged()
        {
            UpdateOrderPrice();
        }
        /// <summary>
        /// 价格下单策略
        /// </summary>
        public string PriceStrategy
        {
            get => priceStrategy; set
            {
                if (priceStrategy != value)
                {
                    priceStrategy = value;
                    OnPropertyChanged(nameof(PriceStrategy));
                    OnPriceStrategyChanged();
                }
            }
        }
        /// <summary>
        /// 价格下单策略改变事件
        /// </summary>
        private void OnPriceStrategyChanged()
        {
        }
        /// <summary>
        /// 买追价档数
        /// </summary>
        public int BuyWithUnit
        {
            get => buywithUnit;
            set
            {
                if (buywithUnit != value)
                {
                    buywithUnit = value;
                    OnPropertyChanged(nameof(BuyWithUnit));
                    OnBuyWithUnitChanged();
                }
            }
        }
        /// <summary>
        /// 买追价档数改变时需要捕获
        /// </summary>
        private void OnBuyWithUnitChanged()
        {
            UpdateOrderPrice();

        }
        /// <summary>
        /// 卖追价档数
        /// </summary>
        public int SellWithUnit
        {
            get => sellwithUnit;
            set
            {
                if (sellwithUnit != value)
                {
                    sellwithUnit = value;
                    OnPropertyChanged(nameof(SellWithUnit));
                    OnSellWithUnitChanged();
                }
            }
        }
        /// <summary>
        /// 卖追价档数改变事件
        /// </summary>
        private void OnSellWithUnitChanged()
        {
            UpdateOrderPrice();

        }
        public long RealTimePositionQty
        {
            get =>  realTimePositionQty;
            set
            {
                if (realTimePositionQty != value)
                {
                    realTimePositionQty = value;
                    OnPropertyChanged(nameof(RealTimePositionQty));
                }
            }
        }
        public long UsableQty
        {
            get => usableQty; set
            {
                if (usableQty != value)
                {
                    usableQty = value;
                    OnPropertyChanged(nameof(UsableQty));
                }
            }
        }
        public long OrderQty
        {
            get => orderQty; set
            {
                if (orderQty != value)
                {
                    orderQty = value;
                    OnPropertyChanged(nameof(OrderQty));
                    ValidTargetQty();
                    // OrderQty is passed to the strategy price lookup, so the price is refreshed
                    // after every quantity change.
                    UpdateOrderPrice();
                }
            }
        }
        public bool UsableQtyValid
        {
            get => usableQtyValid;set {
                if (usableQtyValid != value)
                {
                    usableQtyValid = value;
                    OnPropertyChanged(nameof(UsableQtyValid));
                }
            }
        }
        /// <summary>
        /// Validity is recomputed only when TargetOrderQty or OrderQty changes.
        /// </summary>
        private void ValidTargetQty() 
        {
            // A sell row with target 500 but order 300 is flagged invalid; buy rows are always
            // valid.
            if (BSType == Commands.BasketOrderSell && this.OrderQty < this.TargetOrderQty)
            {
                UsableQtyValid = false;
            }
            else
            {
                UsableQtyValid = true;
            }
        }
        #endregion
        #region 事件
        /// <summary>
        /// 行情回调更新委托价格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void symbol_Update(object sender, Cubic.Quotation.UpdateEventArgs e)
        {
            // Runs for every quote update of the subscribed symbol.
            UpdateOrderPrice();
        }
        #endregion
        #region 函数
        /// <summary>
        /// 更新委托价格属性函数
        /// </summary>
        private void UpdateOrderPrice()
        {
            //在买入状态
            if (bsType == Commands.BasketOrderBuy)
            {
                if (!string.IsNullOrWhiteSpace(BuyStrategy))
                {
                    this.PriceStrategy = BuyStrategy;
                    // Only the first tuple element of the strategy lookup is used as the base
                    // price.
                    OrderPrice = (double)(Cubic.Trade.OrderPrice.GetStrategyPrice(Symbol, BuyStrategy, bsType, orderQty, 0).Item1 + this.BuyWithUnit * Symbol.OrderPriceUnit);

                }
            }
            else    //在卖出状态
            {
                if (!string.IsNullOrWhiteSpace(SellStrategy))
                {
                    this.PriceStrategy = SellStrategy;
                    OrderPrice = (double)(Cubic.Trade.OrderPrice.GetStrategyPrice(Symbol, SellStrategy, bsType, orderQty, 0).Item1 - this.SellWithUnit * Symbol.OrderPriceUnit);
                }
            }
        }
        #endregion
        //切记调用Dispose方法,否则会造成内存泄露
        public override void Dispose()
        {
            // Detached before the base dispose so that later quotes no longer reach this row.
            symbolbase.Update -= symbol_Update;
            base.Dispose();
        }
    }
}
