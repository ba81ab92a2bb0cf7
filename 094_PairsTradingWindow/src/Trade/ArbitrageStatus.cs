/*
 * Stages of an arbitrage position through opening, adjusting and closing, with Chinese display
 * names attached by the DataAnnotations Display attribute.
 */
using System.ComponentModel.DataAnnotations;
namespace PairsTradingWindow.Trade
{
    /// <summary>
    /// Stored as short, with values running contiguously from 0 to 6.
    /// </summary>
    public enum ArbitrageStatus : short
    {
        /// <summary>正在开仓中</summary>
        [Display(Name = "开仓中")]
        Opening = 0,

        /// <summary>开仓完成</summary>
        [Display(Name = "开仓完成")]
        Opened = 1,

        /// <summary>调整中</summary>
        [Display(Name = "调整中")]
        Transfering = 2,

        /// <summary>调整完成</summary>
        [Display(Name = "调整完成")]
        Transferred = 3,

        /// <summary>平仓中</summary>
        [Display(Name = "平仓中")]
        Closing = 4,

        /// <summary>部分平仓</summary>
        [Display(Name = "部分平仓")]
        SomeClosed = 5,

        /// <summary>平仓完成</summary>
        [Display(Name = "平仓完成")]
        Closed = 6
    }
}
