using System;
using QuadeRia.Common;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// 市场列表品种详情
    /// </summary>
    [Flags()]
    public enum QuotationListTradeType
    {
        /// <summary>
        /// 组合
        /// </summary>
        [EnumStringValue("A0")]
        A0 = 0x00000001,
        /// <summary>
        /// 沪深证券指数
        /// </summary>
        [EnumStringValue("A1")]
        A1 = 0x00000002,
        /// <summary>
        /// 投资基金
        /// </summary>
        [EnumStringValue("A5")]
        A5 = 0x00000004,
        /// <summary>
        /// 港股通标的股
        /// </summary>
        [EnumStringValue("B3")]
        B3 = 0x00000008,
        /// <summary>
        /// 国债
        /// </summary>
        [EnumStringValue("B7")]
        B7 = 0x00000010,
        /// <summary>
        /// 企业债
        /// </summary>
        [EnumStringValue("B8")]
        B8 = 0x00000020,
        /// <summary>
        /// 沪深A股
        /// </summary>
        [EnumStringValue("C1")]
        C1 = 0x00000040,
        /// <summary>
        /// 沪深B股
        /// </summary>
        [EnumStringValue("C3")]
        C3 = 0x00000080,
        /// <summary>
        /// 全部品种
        /// </summary>
        All = A0 | A1 | A5 | B3 | B7 | B8 | C1 | C3
    }
}
