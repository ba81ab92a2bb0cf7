/*
 * Turns order quantities into whole trading lots and describes a market flag. RoundBuyQty and
 * RoundSellQty choose floor, ceiling, nearest or unchanged by QtyType. They pass the symbol's lot
 * size (LowBuyQtyLimit or LowSellQtyLimit) to the shared GetFloorQty and GetCeilingQty. The two
 * AdjustSell methods work on plain numbers: they trim a sell quantity against the usable quantity
 * and a minimum lot, so an odd remainder can still be sold. The helpers are static and keep no
 * state between calls.
 */
namespace Cubic.Trade
{
    using System;
    using System.Linq;
    using Cubic.Quotation;
    using Cubic.Account;

    /// <summary>
    /// Immutable set of a price strategy name, a one-character market flag and a display name; the
    /// constructor is internal, so only code in this assembly can create one.
    /// </summary>
    public class ConstMktFlag
    {
        public string PriceStrategy { get; private set; }

        public char MktFlag { get; private set; }

        public string DisplayName { get; private set; }

        internal ConstMktFlag(string priceStrategy, char mktFlag, string displayName)
        {
            this.PriceStrategy = priceStrategy;
            this.MktFlag = mktFlag;
            this.DisplayName = displayName;
        }
    }

    public class OrderQtyHelper
    {
        /// <summary>
        /// Option and OTC symbols come back unchanged before the zero check or any rounding; other
        /// symbols round to multiples of LowBuyQtyLimit. With a lot of 100 and qty 250, Floor gives
        /// 200, Ceiling 300, Round 300 (50 &gt;= 100/2) and Share 250.
        /// </summary>
        public static long RoundBuyQty(long qty, SymbolBase symbol, QtyType type = QtyType.Floor, bool? ismkt = null)
        {
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }

            if (symbol.SymbolType == SymbolType.Option)
            {
                //期权需报全部数量
                return qty;
            }

            if (symbol.SymbolType == SymbolType.OTC)
            {
                //无需取整
                return qty;
            }

            if (qty == 0)
            {
                return 0;
            }
            // ret stays 0 for any type outside the four cases below.
            long ret = 0;
            if (type == QtyType.Floor)
            {
                ret = GetFloorQty(symbol.LowBuyQtyLimit, qty);

            }
            else if (type == QtyType.Ceiling)
            {
                ret = GetCeilingQty(symbol.LowBuyQtyLimit, qty);
            }
            else if (type == QtyType.Round)
            {
                // The half-lot threshold uses integer division, so with a lot of 5 it is 2: qty 12
                // has remainder 2 and rounds up to 15.
                if (qty % symbol.LowBuyQtyLimit >= symbol.LowBuyQtyLimit / 2)
                {
                    ret = GetCeilingQty(symbol.LowBuyQtyLimit, qty);
                }
                else
                {
                    ret = GetFloorQty(symbol.LowBuyQtyLimit, qty);

                }
            }
            else if (type == QtyType.Share)
            {
                ret = qty;
            }

            return ret;
        }

        /// <summary>
        /// Rounds a sell quantity to whole sell lots (LowSellQtyLimit) by the rule of type; Share
        /// keeps it as it is.
        /// </summary>
        public static long RoundSellQty(long qty, SymbolBase symbol, QtyType type = QtyType.Floor, bool? ismkt = null)
        {
            if (symbol == null)
            {
                throw new ArgumentNullException("symbol");
            }
            // Zero and Share return before the lot size is used in any division.
            if (qty == 0 || type == QtyType.Share)
            {
                return qty;
            }
            // Ceiling always rounds up, and Round rounds up only when the remainder reaches half a
            // lot; Floor and any other type round down.
            if (type == QtyType.Ceiling || (type == QtyType.Round && qty % symbol.LowSellQtyLimit >= symbol.LowSellQtyLimit / 2))
            {
                return GetCeilingQty(symbol.LowSellQtyLimit, qty);
            }
            return GetFloorQty(symbol.LowSellQtyLimit, qty);
        }

        /// <summary>
        /// Largest multiple of the lot not above the quantity, so anything under one lot gives 0.
        /// With a lot of 100, 99 gives 0 and 350 gives 300.
        /// </summary>
        private static long GetFloorQty(long lowBuyQtyLimit, long executionQty)
        {
            if (executionQty < lowBuyQtyLimit)
            {
                return 0;
            }

            if (executionQty % lowBuyQtyLimit == 0)
            {
                return executionQty;
            }

            return executionQty - executionQty % lowBuyQtyLimit;
        }

        /// <summary>
        /// Smallest multiple of the lot not below the quantity, and never less than one lot. With a
        /// lot of 100, 1 gives 100 and 350 gives 400.
        /// </summary>
        private static long GetCeilingQty(long lowBuyQtyLimit, long executionQty)
        {
            if (executionQty < lowBuyQtyLimit)
            {
                return lowBuyQtyLimit;
            }

            if (executionQty % lowBuyQtyLimit == 0)
            {
                return executionQty;
            }

            return executionQty - executionQty % lowBuyQtyLimit + lowBuyQtyLimit;
        }

        /// <summary>
        /// 可用数量大于默认的卖出数量且剩余部分不够最小卖出数量位数时，则全部卖出
        /// </summary>
        /// <param name="executeQty"></param>
        /// <param name="usableQty"></param>
        /// <param name="minBuyStkQty"></param>
        /// <returns></returns>
        public static long AdjustSellOrderQty(long executeQty, long usableQty, long minBuyStkQty)
        {

            // A zero lot means no lot rule applies, so the smaller of requested and usable is
            // sold.
            if (minBuyStkQty == 0)
            {
                return Math.Min(executeQty, usableQty);
            }

            // Never sell more than is usable; when the request covers it all, everything usable is
            // sold.
            if (usableQty <= executeQty)
            {
                return usableQty;
            }

            // The request is kept when it is already whole lots, or when what stays behind is
            // whole lots.
            if (executeQty % minBuyStkQty == 0)
            {
                return executeQty;
            }

            if ((usableQty - executeQty) % minBuyStkQty == 0)
            {
                return executeQty;
            }

            // Otherwise the request is cut to whole lots plus the odd part of the usable amount,
            // so the odd shares go out now. With lot 100, execute 250 and usable 1030, this gives
            // 200 + 30 = 230 and leaves 800.
            return executeQty - executeQty % minBuyStkQty + usableQty % minBuyStkQty; //做少量误差

        }

        /// <summary>
        /// 调整调整取整的卖出量
        /// </summary>
        /// <param name="executeQty"></param>
        /// <param name="minBuyStkQty"></param>
        /// <returns></returns>
        public static long AdjustSellQtyByMinBuyQty(long executeQty, long minBuyStkQty)
        {
            // A zero lot returns the quantity as it is, which also keeps the modulo below from
            // dividing by zero.
            if (minBuyStkQty == 0)
            {
                return executeQty;
            }

            // Drops the part below a whole lot: 250 with a lot of 100 gives 200.
            return executeQty - executeQty % minBuyStkQty;
        }

    }

}
