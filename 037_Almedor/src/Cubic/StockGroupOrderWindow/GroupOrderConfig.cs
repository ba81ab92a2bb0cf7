/*
 * A settings node for the group order window that holds price strategy codes and withdraw
 * intervals for buy and sell, each split into an S variant and an F variant, plus the
 * IsUnCompleted flag.
 */
using System.ComponentModel;
using QuadeRia.Common.Utils;

namespace Cubic.StockGroupOrderWindow
{
    public class GroupOrderConfig : WindowNode
    {
        /// <summary>
        /// DefaultValue only records metadata. A plain auto-property still starts as null, 0 or
        /// false unless whatever reads these attributes applies the values.
        /// </summary>
        [DefaultValue("AT")]
        public string SBuyPriceStrategy { get; set; }
        [DefaultValue("AT")]
        public string FBuyPriceStrategy { get; set; }
        [DefaultValue("AT")]
        public string SSellPriceStrategy { get; set; }
        [DefaultValue("AT")]
        public string FSellPriceStrategy { get; set; }

        [DefaultValue(5)]
        public int SBuyWithdrawInterval { get; set; }
        [DefaultValue(5)]
        public int SSellWithdrawInterval { get; set; }

        [DefaultValue(2)]
        public int FBuyWithdrawInterval { get; set; }
        [DefaultValue(2)]
        public int FSellWithdrawInterval { get; set; }

        [DefaultValue(true)]
        public bool IsUnCompleted { get; set; }

        public GroupOrderConfig() { }
    }
}
