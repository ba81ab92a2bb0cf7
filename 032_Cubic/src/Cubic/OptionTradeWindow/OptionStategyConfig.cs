/*
 * Holds the option window's order settings for the buy and sell sides, with the price strategy
 * given as a code from PriceStrategyInfo and a flag for unfinished orders.
 */
using System.ComponentModel;
using QuadeRia.Common;
using QuadeRia.Common.Utils;
using Cubic.TradeComponents;

namespace Cubic.OptionTradeWindow
{
    public class OptionStategyConfig : WindowNode
    {
        #region 委托参数配置

        /// <summary>
        /// DefaultValue only records a default; the property starts at null unless something that
        /// reads the attribute applies it.
        /// </summary>
        [DefaultValue("AT")]
        public string OBuyPriceStrategy { get; set; }

        [DefaultValue("AT")]
        public string OSellPriceStrategy { get; set; }

        [DefaultValue(2)]
        public int OBuyWithdrawInterval { get; set; }

        [DefaultValue(2)]
        public int OSellWithdrawInterval { get; set; }
        [DefaultValue(false)]
        public bool OBuyAutoFill { get; set; }

        [DefaultValue(false)]
        public bool OSellAutoFill { get; set; }

        #endregion

        [DefaultValue(true)]
        public bool IsUnCompleted { get; set; }
    }
}
