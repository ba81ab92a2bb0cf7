/*
 * Describes one order line: account, security, side, price, quantity and futures or option fields,
 * with change notification for price and price strategy. Before sending, a line can be turned into
 * a priced copy using current quotes, split into pieces that respect the symbol's quantity limits,
 * and converted into a protocol request detail. Split pieces point back to the item they came
 * from, which is how answer details are matched to the caller's items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUABETRO;
using QuadeRia.Common;
using Cubic.Account;
using QuadeRia.Common.Helpers;
using Cubic.Quotation;
using Protocol;
namespace Cubic.Trade
{
    public class OrderItem : NotifyObjectBase
    {
        public OrderItem() { }

        /// <summary>
        /// Backing field for PriceStrategy; its setter raises PropertyChanged only when the value
        /// really changes.
        /// </summary>
        private string priceStrategy;
        public Int64 InternalAcctId { get; set; }

        public String RegID { get; set; }

        public Char BSType { get; set; }

        public long ByPatchSerialNo { get; set; }

        public Char ExchID { get; set; }

        public String StkID { get; set; }

        public Char OCFlag { get; set; }

        public Char MktOrderFlag { get; set; }

        /// <summary>
        /// 订单价格策略，现货批量委托使用
        /// </summary>
        public string PriceStrategy 
        {
            get { return priceStrategy; }
            set
            {
                if (priceStrategy != value)
                {
                    priceStrategy = value;
                    OnPropertyChanged("PriceStrategy");
                }
            }
        }

        /// <summary>
        /// Backing field for OrderPrice, with the same changed-only notification as PriceStrategy.
        /// </summary>
        ExDouble orderPirce;

        public ExDouble OrderPrice 
        {
            get { return orderPirce; }
            set 
            {
                if (orderPirce != value)
                {
                    orderPirce = value;
                    OnPropertyChanged("OrderPrice");
                }
            }
        }

        public Int64 OrderQty { get; set; }

        public F_HedgeFlag HedgeFlag { get; set; }

        public String F_MatchCondition { get; set; }

        public String F_OrderPriceType { get; set; }

        public Double StopPrice { get; set; }

        public string OrderTypeFlag { get; set; }

        public string OrderTypeDetailFlag { get; set; }

        public string CompactId { get; set; }

        public string AppointNo { get; set; }

        public string TargetDeskId { get; set; }

        public string TargetRegId { get; set; }

        public Int16 OptionUsedAssureFlag { get; set; }

        /// <summary>
        /// 切分后的条目对照切分前的条目用于匹配相关信息
        /// </summary>
        protected internal OrderItem OrigOrderItem { get; protected set; }
        
        #region Methods

        /// <summary>
        /// Only flags that are keys of ConstMktPrice are resolved; any other flag returns this same
        /// object, not a copy. A resolved clone always has its flag cleared to ' '. It gets a new
        /// price only if the symbol is found: fresh quotation and bid/asks are loaded, then the
        /// strategy price for the side and quantity is used.
        /// </summary>
        public OrderItem ToRealPriceItem()
        {
            var residx = this;
            ConstMktFlag temp;
            if (Cubic.Trade.OrderPrice.ConstMktPrice.TryGetValue(MktOrderFlag, out temp))
            {
                residx = this.Clone();
                residx.MktOrderFlag = ' ';

                var symbol = QuotationCenter.QuotCenter.GetSymbol(residx.ExchID + residx.StkID);
                if (symbol != null)
                {
                    symbol.GetQuotation(Cubic.Connection.Timeout.Short);
                    symbol.GetBidAsks(Cubic.Connection.Timeout.Short);
                    residx.OrderPrice = Cubic.Trade.OrderPrice.GetStrategyPrice(symbol,
                              temp.PriceStrategy,
                              residx.BSType, residx.OrderQty).Item1;
                }
            }

            return residx;
        }

        /// <summary>
        /// Works in two stages. First, stock buys or sells over the symbol's buy or sell limit are
        /// cut into full-limit pieces plus a remainder; for example 250 with a limit of 100 gives
        /// 100, 100 and 50. Then, for exchange code '5', sell pieces that are not whole multiples
        /// of LowSellQtyLimit but hold at least one lot are cut into a whole-lot part and an odd
        /// part; for example 1050 with a lot of 100 gives 1000 and 50.
        /// </summary>
        internal static bool TrySplitOrderItem(OrderItem item, out List<OrderItem> splititems)
        {
            var result = false;
            splititems = new List<OrderItem>();

            //拆分前获取限额
            long HighQtyLimit = 0;
            // Defaults that switch both stages off when the symbol is unknown: a high limit of 0
            // skips quantity splitting, and a lot size of 1 leaves no remainder.
            long LowSellQtyLimit = 1;
            SymbolBase symbol = QuotationCenter.QuotCenter.GetSymbol(item.ExchID + item.StkID);
            if (symbol != null)
            {
                if (symbol.SymbolType == SymbolType.Stock)
                {
                    if (item.BSType == 'B')
                    {
                        HighQtyLimit = symbol.HighBuyQtyLimit;
                    }
                    else if (item.BSType == 'S')
                    {
                        HighQtyLimit = symbol.HighSellQtyLimit;
                    }
                }
                LowSellQtyLimit = symbol.LowSellQtyLimit;                
            }

            if (HighQtyLimit > 0 && item.OrderQty > HighQtyLimit)
            {
                var tempqty = item.OrderQty;
                while (tempqty > HighQtyLimit)
                {
                    var clone = item.Clone();
                    clone.OrigOrderItem = item;
                    clone.OrderQty = HighQtyLimit;
                    splititems.Add(clone);
                    tempqty -= HighQtyLimit;
                }
                if (tempqty > 0)//剩余量,大于0
                {
                    var clone = item.Clone();
                    clone.OrigOrderItem = item;
                    clone.OrderQty = tempqty;
                    splititems.Add(clone);
                }
                result = true;
            }
            else
            {
                // An unsplit item is kept as the same object, not a clone, so the lot stage below
                // may remove the original and add clones in its place.
                splititems.Add(item);
                result = false;
            }

            var tempsplititems = splititems.Where(x => x.ExchID == '5'
                                && x.BSType == 'S' 
                                && x.OrderQty % LowSellQtyLimit != 0 && x.OrderQty/LowSellQtyLimit !=0).ToList();
            if (tempsplititems != null && tempsplititems.Count>0)
            {                
                foreach(var splitobj in tempsplititems)
                {                    
                    splititems.Remove(splitobj);
                    //分拆单笔不足手的委托
                    var clonebigger = splitobj.Clone();
                    // A piece cut in the first stage already points to the original item and keeps
                    // that link. Only an item that was not split first points to itself, so every
                    // piece maps back to the caller's item.
                    if (clonebigger.OrigOrderItem == null)
                    {
                        clonebigger.OrigOrderItem = splitobj;
                    }
                    clonebigger.OrderQty = splitobj.OrderQty / LowSellQtyLimit * LowSellQtyLimit;
                    splititems.Add(clonebigger);

                    var clonelow = splitobj.Clone();
                    if (clonelow.OrigOrderItem == null)
                    {
                        clonelow.OrigOrderItem = splitobj;
                    }
                    clonelow.OrderQty = splitobj.OrderQty % LowSellQtyLimit;
                    splititems.Add(clonelow);
                    
                }
                result = true;
            }

            return result;
        }

        protected internal virtual TRDTradeOrderREQ.OrderDetails.OrderDetailsItem ConvertToMsgItem()
        {
            var msgitem =  new TRDTradeOrderREQ.OrderDetails.OrderDetailsItem();
            msgitem.InternalAcctId = (Int64Field)InternalAcctId;
            msgitem.BSType = (CharField)BSType;
            msgitem.ExchID = (CharField)ExchID;
            // For a limit order the flag field is sent as null and OrderPrice.Value is sent. For
            // any other flag, the flag is sent and the price is sent as 0.
            if (MktOrderFlag == NorraBex.Trade.LimitOrderFalg)
            {
                //仅限价时
                msgitem.MktOrderFlag = null;
            }
            else
            {
                msgitem.MktOrderFlag = (CharField)MktOrderFlag;
            }
            msgitem.OCFlag = (CharField)OCFlag;
            msgitem.OrderPrice = (DoubleField)(MktOrderFlag == NorraBex.Trade.LimitOrderFalg? OrderPrice.Value:0);
            msgitem.OrderQty = (Int64Field)OrderQty;
            msgitem.ByPatchSerialNo = (Int64Field)ByPatchSerialNo;
            msgitem.RegID = (StringField)RegID;
            msgitem.StkID = (StringField)StkID;
            msgitem.F_hedgeFlag = (StringField)(string)HedgeFlag;
            msgitem.OrderTypeFlag = (StringField)OrderTypeFlag;
            msgitem.OrderTypeDetailFlag = (StringField)OrderTypeDetailFlag;
            //期货特有参数
            msgitem.F_MatchCondition = (StringField)F_MatchCondition;            
            msgitem.F_OrderPriceType = (StringField)F_OrderPriceType;

            msgitem.StopPrice = (DoubleField)StopPrice;
            msgitem.CompactId = (StringField)CompactId;
            msgitem.OptionUsedAssureFlag = (Int16Field)OptionUsedAssureFlag;
            msgitem.AppointNo = (StringField)AppointNo;
            msgitem.TargetDeskId = (StringField)TargetDeskId;
            msgitem.TargetRegId = (StringField)TargetRegId;

            
            return msgitem;
        }


        /// <summary>
        /// Copies every property, including OrigOrderItem, so a clone of a split piece still points
        /// to the pre-split item. Setting PriceStrategy and OrderPrice raises PropertyChanged on
        /// the new object before anyone can be subscribed to it.
        /// </summary>
        public virtual OrderItem Clone()
        {
            return new OrderItem()
            {
                InternalAcctId = this.InternalAcctId,
                BSType = this.BSType,
                ExchID = this.ExchID,
                MktOrderFlag = this.MktOrderFlag,
                OCFlag = this.OCFlag,
                OrderPrice = this.OrderPrice,
                OrderQty = this.OrderQty,
                OrigOrderItem = this.OrigOrderItem,
                RegID = this.RegID,
                StkID = this.StkID,
                HedgeFlag = this.HedgeFlag,
                OrderTypeFlag = this.OrderTypeFlag,
                OrderTypeDetailFlag = this.OrderTypeDetailFlag,
                F_MatchCondition = this.F_MatchCondition,
                F_OrderPriceType = this.F_OrderPriceType,
                StopPrice = this.StopPrice,
                ByPatchSerialNo = this.ByPatchSerialNo,
                CompactId = this.CompactId,
                OptionUsedAssureFlag = this.OptionUsedAssureFlag,
                PriceStrategy = this.PriceStrategy,
                AppointNo = this.AppointNo,
                TargetDeskId = this.TargetDeskId,
                TargetRegId = this.TargetRegId,
            };
        }

        #endregion
    }
}
