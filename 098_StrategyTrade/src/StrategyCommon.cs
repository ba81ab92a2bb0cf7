/*
 * Enumerates strategy kinds and tradable symbol kinds.
 */
using System;

namespace StrategyTrade
{
    public enum StrategyType
    {
        Trade,          // 交易策略
        Trigger,        // 触发策略
        Price,          // 价格策略
        Quantity,       // 数量策略
        Withdraw,       // 撤单策略
        Loop,           // 循环策略
        WorkflowLoop        // 使用WF循环工作流实现的循环策略              
    }    

    /// <summary>
    /// Backed by an unsigned 16-bit integer; Stock, the first member, is zero and therefore the
    /// default.
    /// </summary>
    public enum SymbolType : ushort
    {
        Stock,
        Index,
        Future,
        IGroup,
        Option
    }
}
