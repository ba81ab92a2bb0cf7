/*
 * Holds personal pair-trading settings on top of AppConfigRoot: buy and sell price strategy codes,
 * and buy and sell withdraw intervals.
 */
using System.ComponentModel;
using ClientPlatformInterfaceBase;

namespace PairsTradingWindow
{
    /// <summary>
    /// 配对交易个性化信息配置
    /// </summary>
    public class PairTradeConfig : AppConfigRoot
    {
        /// <summary>
        /// DefaultValue attributes only describe defaults and the empty constructor sets nothing,
        /// so until something applies them the strings are null and the intervals 0.
        /// </summary>
        public PairTradeConfig()
        {
        }

        /// <summary>
        /// 买价格策略。默认AT。
        /// </summary>
        [DefaultValue("AT")]
        public string BuyPriceStrategy { get; set; }

        /// <summary>
        /// 卖价格策略。默认AT。
        /// </summary>
        [DefaultValue("AT")]
        public string SellPriceStrategy { get; set; }

        /// <summary>
        /// 买单撤单间隔时间，默认5。
        /// </summary>
        [DefaultValue(5)]
        public int BuyWithdrawInterval { get; set; }

        /// <summary>
        /// 卖单撤单间隔时间，默认5。
        /// </summary>
        [DefaultValue(5)]
        public int SellWithdrawInterval { get; set; }
    }
}
