using System.Collections.Generic;
using Cubic.Quotation;

namespace Cubic.CombinQuotationWindow.Models
{
    /// <summary>
    /// Input for add or modify. Code and TargetIndexSymbol are used only when adding.
    /// </summary>
    public class ComboForAddOrModify
    {
        /// <summary>
        /// 组合的唯一编码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 组合名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 合约份数
        /// </summary>
        public int ContractTimes { get; set; }

        /// <summary>
        /// 组合内成份
        /// </summary>
        public List<ComboItem> Items { get; set; }

        /// <summary>
        /// 组合匹配的基准标的
        /// </summary>
        public SymbolBase TargetIndexSymbol { get; set; }
    }
}
