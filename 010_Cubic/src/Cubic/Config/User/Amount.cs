/*
 * Config nodes for order quantity presets, grouped by trading kind under AmountSetting. The
 * StockAmount, CreditAmount, FutureAmount, BasketAmount and ETFARAmount groups share the same
 * members: a default amount, three preset amounts, an amount type, three ratios and a maximum.
 * They differ only in the defaults declared through DefaultValue attributes, so the stock presets
 * are 100, 200 and 500, while futures, baskets and ETF use 1, 2 and 5.
 */
using QuadeRia.Common.Utils;
using System.ComponentModel;

namespace Cubic.Config.User
{
    /// <summary>
    /// 股票委托数量控制
    /// </summary>
    public class AmountSetting : ConfigNode
    {
        /// <summary>
        /// 股票委托数量
        /// </summary>
        public StockAmount StockAmount { get; set; }

        /// <summary>
        /// 期货委托数量
        /// </summary>
        public FutureAmount FutureAmount { get; set; }

        /// <summary>
        /// 信用账户股票卖出委托数量
        /// </summary>
        public CreditAmount CreditAmount { get; set; }

        /// <summary>
        /// 篮子交易股票委托数量
        /// </summary>
        public BasketAmount BasketAmount { get; set; }

        /// <summary>
        /// ETF申赎
        /// </summary>
        public ETFARAmount ETFARAmount { get; set; }

        /// <summary>
        /// 期权
        /// </summary>
        public OptionAmount OptionAmount { get; set; }
    }

    /// <summary>
    /// 股票委托数量
    /// </summary>
    public class StockAmount : ConfigNode
    {
        /// <summary>
        /// DefaultValue only records metadata. The auto-property itself starts at 0 unless whatever
        /// reads these nodes applies the attribute.
        /// </summary>
        [DefaultValue(0)]
        public int DefaultAmount { get; set; }

        [DefaultValue(100)]
        public int Amount1 { get; set; }

        [DefaultValue(200)]
        public int Amount2 { get; set; }

        [DefaultValue(500)]
        public int Amount3 { get; set; }

        [DefaultValue(1)]
        public int AmountType { get; set; }

        [DefaultValue(1)]
        public long Ratio1 { get; set; }

        [DefaultValue(2)]
        public long Ratio2 { get; set; }

        [DefaultValue(3)]
        public long Ratio3 { get; set; }

        /// <summary>
        /// The MaxAmount defaults vary by group: 999999999 here and for ETF, 9999999999 for credit
        /// sells, and 99999 for futures and baskets.
        /// </summary>
        [DefaultValue(999999999)]
        public long MaxAmount { get; set; }
    }

    /// <summary>
    /// 信用账户股票卖出委托数量
    /// </summary>
    public class CreditAmount : ConfigNode
    {
        [DefaultValue(0)]
        public int DefaultAmount { get; set; }

        [DefaultValue(100)]
        public int Amount1 { get; set; }

        [DefaultValue(200)]
        public int Amount2 { get; set; }

        [DefaultValue(500)]
        public int Amount3 { get; set; }

        [DefaultValue(1)]
        public int AmountType { get; set; }

        [DefaultValue(1)]
        public long Ratio1 { get; set; }

        [DefaultValue(2)]
        public long Ratio2 { get; set; }

        [DefaultValue(3)]
        public long Ratio3 { get; set; }

        /// <summary>
        /// This value is beyond int range, so it can only be held as a long.
        /// </summary>
        [DefaultValue(9999999999L)]
        public long MaxAmount { get; set; }
    }

    /// <summary>
    /// 期货委托数量
    /// </summary>
    public class FutureAmount : ConfigNode
    {
        /// <summary>
        /// Futures presets are 1, 2 and 5, against 100, 200 and 500 for the stock and credit
        /// groups.
        /// </summary>
        [DefaultValue(0)]
        public int DefaultAmount { get; set; }

        [DefaultValue(1)]
        public int Amount1 { get; set; }

        [DefaultValue(2)]
        public int Amount2 { get; set; }

        [DefaultValue(5)]
        public int Amount3 { get; set; }

        [DefaultValue(1)]
        public int AmountType { get; set; }

        [DefaultValue(1)]
        public long Ratio1 { get; set; }

        [DefaultValue(2)]
        public long Ratio2 { get; set; }

        [DefaultValue(3)]
        public long Ratio3 { get; set; }

        [DefaultValue(99999L)]
        public long MaxAmount { get; set; }
    }

    /// <summary>
    /// 篮子交易股票委托数量
    /// </summary>
    public class BasketAmount : ConfigNode
    {
        /// <summary>
        /// This group declares a default amount of 1, while the stock, credit and futures groups
        /// declare 0.
        /// </summary>
        [DefaultValue(1)]
        public int DefaultAmount { get; set; }

        [DefaultValue(1)]
        public int Amount1 { get; set; }

        [DefaultValue(2)]
        public int Amount2 { get; set; }

        [DefaultValue(5)]
        public int Amount3 { get; set; }

        [DefaultValue(1)]
        public int AmountType { get; set; }

        [DefaultValue(1)]
        public long Ratio1 { get; set; }

        [DefaultValue(2)]
        public long Ratio2 { get; set; }

        [DefaultValue(3)]
        public long Ratio3 { get; set; }

        [DefaultValue(99999L)]
        public long MaxAmount { get; set; }
    }

    /// <summary>
    /// Same defaults as BasketAmount except for MaxAmount.
    /// </summary>
    public class ETFARAmount : ConfigNode
    {
        [DefaultValue(1)]
        public int DefaultAmount { get; set; }

        [DefaultValue(1)]
        public int Amount1 { get; set; }

        [DefaultValue(2)]
        public int Amount2 { get; set; }

        [DefaultValue(5)]
        public int Amount3 { get; set; }

        [DefaultValue(1)]
        public int AmountType { get; set; }

        [DefaultValue(1)]
        public long Ratio1 { get; set; }

        [DefaultValue(2)]
        public long Ratio2 { get; set; }

        [DefaultValue(3)]
        public long Ratio3 { get; set; }

        [DefaultValue(999999999L)]
        public long MaxAmount { get; set; }
    }
}
