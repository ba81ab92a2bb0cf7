using System;
using QuadeRia.Common;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// 市场列表品种
    /// </summary>
    [Flags()]
    public enum QuotationListStkType
    {
        /// <summary>
        /// 组合
        /// </summary>
        [EnumStringValue("A0")]
        A0 = 0x00000001,
        /// <summary>
        /// 沪深指数
        /// </summary>
        [EnumStringValue("A1")]
        A1 = 0x00000002,
        /// <summary>
        /// A股
        /// </summary>
        [EnumStringValue("A2")]
        A2 = 0x00000004,
        /// <summary>
        /// B股
        /// </summary>
        [EnumStringValue("A3")]
        A3 = 0x00000008,
        /// <summary>
        /// 基金
        /// </summary>
        [EnumStringValue("A4")]
        A4 = 0x00000010,
        /// <summary>
        /// 债券
        /// </summary>
        [EnumStringValue("A5")]
        A5 = 0x00000020,
        /// <summary>
        /// 权证
        /// </summary>
        [EnumStringValue("A6")]
        A6 = 0x00000040,
        /// <summary>
        /// 港股
        /// </summary>
        [EnumStringValue("C0")]
        C0 = 0x00000080,
        /// <summary>
        /// 沪深市场（A0和C0）
        /// </summary>
        A0orC0 = A0 | C0,
        /// <summary>
        /// A股，B股，基金
        /// </summary>
        A2orA3orA4 = A2 | A3 | A4,
        /// <summary>
        /// 全部品种
        /// </summary>
        All = A0 | A1 | A2 | A3 | A4 | A5 | A6 | C0
    }
}
