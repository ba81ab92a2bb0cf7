/*
 * Holds batch-order settings: for each of the name prefixes S, F, C and O, a buy and a sell price
 * strategy and a buy and a sell withdraw interval, plus an IsUnCompleted switch. The DefaultValue
 * attributes are metadata only; auto-properties still start as null, 0 and false unless the code
 * that loads these settings applies them. "AT" is one of the codes listed for
 * BatchOrderTemplateItem.PriceStrategy.
 */
using System.ComponentModel;
using QuadeRia.Common.Utils;

namespace Cubic.Trade.BaseBusiness.BatchOrder.GroupOrder
{
    public class BatchOrderConfig : WindowNode
    {
        [DefaultValue("AT")]
        public string SBuyPriceStrategy { get; set; }
        [DefaultValue("AT")]
        public string FBuyPriceStrategy { get; set; }
        [DefaultValue("AT")]
        public string CBuyPriceStrategy { get; set; }
        [DefaultValue("AT")]
        public string OBuyPriceStrategy { get; set; }
        [DefaultValue("AT")]
        public string SSellPriceStrategy { get; set; }
        [DefaultValue("AT")]
        public string FSellPriceStrategy { get; set; }
        [DefaultValue("AT")]
        public string CSellPriceStrategy { get; set; }
        [DefaultValue("AT")]
        public string OSellPriceStrategy { get; set; }

        /// <summary>
        /// Every interval defaults to 5; this class does not read the intervals itself.
        /// </summary>
        [DefaultValue(5)]
        public int SBuyWithdrawInterval { get; set; }

        [DefaultValue(5)]
        public int SSellWithdrawInterval { get; set; }
        [DefaultValue(5)]
        public int CBuyWithdrawInterval { get; set; }
        [DefaultValue(5)]
        public int CSellWithdrawInterval { get; set; }
        [DefaultValue(5)]
        public int FBuyWithdrawInterval { get; set; }
        [DefaultValue(5)]
        public int FSellWithdrawInterval { get; set; }
        [DefaultValue(5)]
        public int OBuyWithdrawInterval { get; set; }
        [DefaultValue(5)]
        public int OSellWithdrawInterval { get; set; }

        [DefaultValue(true)]
        public bool IsUnCompleted { get; set; }
    }
}
