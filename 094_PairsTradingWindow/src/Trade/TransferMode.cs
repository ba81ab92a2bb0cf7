/*
 * Kinds of position change for an arbitrage: new open, adding or reducing, stored as int.
 */
using System.ComponentModel.DataAnnotations;

namespace PairsTradingWindow.Trade
{
    public enum TransferMode : int
    {
        /// <summary>新建套利</summary>
        NewOpen = 0,

        /// <summary>加仓</summary>
        AddPosition = 1,

        /// <summary>减仓</summary>
        SubPosition = 2
    }
}
