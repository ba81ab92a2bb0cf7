using System;
using QuadeRia.Common;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// 交易所标识
    /// 不同品种排行榜调用时使用
    /// </summary>
    [Flags()]
    public enum Exchange
    {
        /// <summary>
        /// 无
        /// </summary>
        [EnumStringValue("")]
        None = 0,
        /// <summary>
        /// 沪a
        /// </summary>
        [EnumStringValue("0")]
        HuA = 1,
        /// <summary>
        /// 深a
        /// </summary>
        [EnumStringValue("1")]
        ShenA = 2,
        /// <summary>
        /// 沪b
        /// </summary>
        [EnumStringValue("2")]
        HuB = 4,
        /// <summary>
        /// 深b
        /// </summary>
        [EnumStringValue("3")]
        ShenB = 8,
        /// <summary>
        /// 港股
        /// </summary>
        [EnumStringValue("5")]
        GangGu = 16,
        /// <summary>
        /// 特a
        /// </summary>
        [EnumStringValue("6")]
        TeA = 32,
        /// <summary>
        /// 特b
        /// </summary>
        [EnumStringValue("7")]
        TeB = 64,
        /// <summary>
        /// 沪a或深a（混合，没有排除其它的）
        /// </summary>
        HuAorShenA = HuA|ShenA,
        /// <summary>
        /// 沪b或深b(混合，没有排除其它的)
        /// </summary>
        HuBorShenB = HuB|ShenB,
        /// <summary>
        /// 特A或特B（混合，没有排除其它的）
        /// </summary>
        TeAorTeB = TeA | TeB,
        /// <summary>
        /// 沪a、深a、沪b、深b和港股
        /// </summary>
        All = HuA | ShenA | HuB | ShenB | GangGu
    }
}
