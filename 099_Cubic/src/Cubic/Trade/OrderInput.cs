/*
 * Wraps the order lines of one send together with the order mode, the batch flag and the batch
 * serial number. Before sending, lines may be split in place into pieces that respect per-symbol
 * quantity limits, and market-flag lines may be turned into priced lines in a new input.
 * SetFuturePriceCondition fills in match-condition and price-type fields according to the exchange
 * code and the market flag.
 */
using System;
using System.Collections.Generic;
using Protocol;
using QUABETRO;
using Cubic.Quotation;
using QuadeRia.Common;

namespace Cubic.Trade
{
    public class OrderInput
    {
        public OrderInput()
        {
            // The default flag is '0'; batch sends set it to '1' explicitly.
            this.BatchFlag = '0';
            this.OrderList = new List<OrderItem>();
        }

        public Int32 OrderMode { get; set; }
        public Char BatchFlag { get; set; }
        public Int64 BatchSerialNo { get; set; }

        public List<OrderItem> OrderList { get; set; }

        public bool TrySplitOrder()
        {
            // A null OrderList throws here, while the static overload treats null as nothing to
            // split.
            if (OrderList == null)
            { throw new Exception("OrderList为空"); }


            return TrySplitOrder(OrderList);
        }

        /// <summary>
        /// Rebuilds the given list in place, so the caller's reference stays valid. Each item is
        /// replaced by its pieces or kept as it is. Returns true if any item was split or
        /// lot-adjusted.
        /// </summary>
        public static bool TrySplitOrder(List<OrderItem> items)
        {
            bool anySplit = false;
            if (items != null)
            {
                // The copy lets the loop read the original items while the list itself is cleared
                // and refilled.
                List<OrderItem> original = new List<OrderItem>(items);
                items.Clear();
                foreach (OrderItem item in original)
                {
                    List<OrderItem> splititems;
                    if (OrderItem.TrySplitOrderItem(item, out splititems))
                    {
                        items.AddRange(splititems);
                        anySplit = true;
                    }
                    else
                        items.Add(item);
                }
            }
            return anySplit;
        }

        /// <summary>
        /// 将含有市价或盘口委托的批量委托条目转换为实际含有价格的条目，存入新的条目集合
        /// </summary>
        /// <returns></returns>
        public OrderInput ToRealOrderInput()
        {
            // BatchFlag is not copied, so the new input falls back to the constructor's '0'. Each
            // line is either priced as a new clone or, if it has no market flag, is the same
            // object as before.
            var norderinput = new OrderInput();
            norderinput.BatchSerialNo = this.BatchSerialNo;
            norderinput.OrderMode = this.OrderMode;

            foreach (var orderitem in OrderList)
            {
                norderinput.OrderList.Add(orderitem.ToRealPriceItem());
            }

            return norderinput;
        }

        public static bool SplitOrder(OrderInput input)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            else
            {
                // Unlike the instance method, this also rejects an empty list, with
                // ArgumentException.
                if (input.OrderList == null || input.OrderList.Count == 0)
                {
                    throw new ArgumentException("下单条目不能为空");
                }
                else
                {
                    return input.TrySplitOrder();
                }
               
            }
        }

        /// <summary>
        /// Only exchange codes 'S', 'D' and 'Z' are handled; any other code leaves the item
        /// unchanged. Market flag 'A' on 'D' or 'Z' forces IOC, and on 'S' it leaves the fields
        /// untouched.
        /// </summary>
        public static void SetFuturePriceCondition(OrderItem item,bool isStopPrice,string matchCondition,string orderPriceType,double stopPrice)
        {
            if (item.ExchID == 'S')
            {
                if (item.MktOrderFlag != 'A')
                {
                    item.F_MatchCondition = matchCondition;
                    item.F_OrderPriceType = "LIMIT";
                }
                
            }
            else if (item.ExchID == 'D')
            {
                if (item.MktOrderFlag == 'A')
                {
                    /*	1。市价（对应集合竞价） */
                    item.F_MatchCondition = "IOC";//大连集合竞价交易模块只支持IOC
                }
                else
                {
                    /*	2。限价 */
                    item.F_OrderPriceType = orderPriceType;
                    // On 'D', a stop order ignores the matchCondition argument and always uses
                    // GFD; on 'Z', GFD is used in every non-'A' case.
                    if (isStopPrice)	//止损=限价单，但是多了条件价格和条件单
                    {
                        item.StopPrice = stopPrice;
                        item.F_MatchCondition = "GFD";
                    }
                    else
                    {
                        item.F_MatchCondition = matchCondition;
                    }
                }
            }
            else if (item.ExchID == 'Z')
            {
                if (item.MktOrderFlag == 'A')
                {
                    /*	1。市价（对应集合竞价） */
                    item.F_MatchCondition = "IOC";//郑州集合竞价交易模块只支持IOC
                }
                else
                {
                    /*	2。限价 */
                    item.F_MatchCondition = "GFD";
                    item.F_OrderPriceType = orderPriceType;
                    if (isStopPrice)
                    {
                        item.StopPrice = stopPrice;
                    }
                }
            }
        }
    }
}
