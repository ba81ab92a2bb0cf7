/*
 * Turns a price-to-volume dictionary into a list of per-price items, each with its share of the
 * total volume. The constructor computes those shares once. GetPVMaximum then scans the resulting
 * list for the price with the largest share. PVAItemEventArgs carries one update state, together
 * with a price and a volume, for update notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic;

namespace Cubic.Quotation
{
    /// <summary>
    /// 承载量价分析项目的数据。
    /// <para>参见：<see cref="PVAnalysis"/> 。</para>
    /// </summary>
    public sealed class PVAItem
    {
        /// <summary>
        /// Values are set only here, and the setters are private, so an item cannot change once the
        /// analysis has built it.
        /// </summary>
        internal PVAItem(double setPrice, long setVolume, double setPercent)
        {
            Price = setPrice;
            Volume = setVolume;
            Percent = setPercent;
        }

        /// <summary>
        /// 价位。
        /// </summary>
        public double Price { get; private set; }

        /// <summary>
        /// 成交量。
        /// </summary>
        public long Volume { get; private set; }

        /// <summary>
        /// 占比。该值为该价位成交量除以同一量价分布中所有成交量之和。
        /// </summary>
        public double Percent { get; private set; }
    }

    /// <summary>
    /// 量价分布统计功能，承载某支虚拟证券、指数或个股在某个交易日内的一个时间段的集合竞价成交量在各个价位上的分布情况数据。
    /// </summary>
    public sealed class PVAnalysis
    {
        #region 构造函数

        /// <summary>
        /// The dictionary is stored as passed, and Items follows its enumeration order. For
        /// example, {10.0: 300, 10.1: 100} sums to 400 and yields shares of 0.75 and 0.25.
        /// </summary>
        internal PVAnalysis(SymbolBase symbol, Dictionary<double, long> data)
        {
            this.symbol = symbol;
            this.items = data;
            Items = new List<PVAItem>();
            if (items.Count > 0)
            {
                long sum = items.Values.Sum();
                foreach (var item in items)
                {
                    double p = 0;
                    // When every volume is zero the sum is zero, so each share stays 0 instead of
                    // becoming the NaN that 0.0 / 0 would produce.
                    if (sum > 0)
                    {
                        p = (double)item.Value / sum;
                    }
                    Items.Add(new PVAItem(item.Key, item.Value, p));
                }
            }
        }

        #endregion

        #region 公共属性

        private SymbolBase symbol;

        /// <summary>
        /// 待统计的证券。
        /// </summary>
        public SymbolBase Symbol
        {
            get { return symbol; }
            internal set { symbol = value; }
        }

        /// <summary>
        /// 用于显示量价分析项目的内容。
        /// </summary>
        public List<PVAItem> Items { get; private set; }

        private readonly Dictionary<double, long> items;

        #endregion

        #region 公共方法

        /// <summary>
        /// 获取所有占比中最大的一项。
        /// </summary>
        /// <returns>如果当前实例中包含的项目数量为零（计算已开始但尚未收到数据），将返回空引用（null），否则将返回一项。</returns>
        public PVAItem GetPVMaximum()
        {
            // An empty Items list falls through both branches and returns null. A single item is
            // returned without scanning.
            PVAItem output = null;
            if (Items.Count == 1)
            {
                output = Items[0];
            }
            else if (Items.Count > 1)
            {
                // Starting at double.MinValue lets the first item set the running maximum. The
                // strict greater-than keeps the earliest item in Items order when shares tie.
                var maximum = double.MinValue;
                foreach (var item in Items)
                {
                    if (item.Percent > maximum)
                    {
                        maximum = item.Percent;
                        output = item;
                    }
                }
            }
            return output;
        }

        #endregion
    }

    /// <summary>
    /// 为量价分布数据更新事件提供数据。
    /// </summary>
    public sealed class PVAItemEventArgs : EventArgs
    {
        /// <summary>
        /// 指示当前版本的量价分析数据状态。
        /// </summary>
        public readonly PVAUpdateType State;

        /// <summary>
        /// 价位。该值只有当 <see cref="State"/> 字段的值等于 <see cref="PVAUpdateType.ItemUpdated"/> 时才有效。
        /// </summary>
        public readonly double Price;

        /// <summary>
        /// 成交量。该值只有当 <see cref="State"/> 字段的值等于 <see cref="PVAUpdateType.ItemUpdated"/> 时才有效。
        /// </summary>
        public readonly long Volume;

        /// <summary>
        /// The constructor is internal, so only code inside this library can create these
        /// arguments.
        /// </summary>
        internal PVAItemEventArgs(PVAUpdateType state, double price, long volume)
        {
            State = state;
            Price = price;
            Volume = volume;
        }
    }
}
