/*
 * Extends WindowNode with a single boolean setting for the ETF purchase and redemption window.
 */
using System.ComponentModel;

using QuadeRia.Common.Utils;

namespace Cubic.ETFPurchaseRedemptionWindow
{
    public class ETFPurchaseRedemptionConfig : WindowNode
    {
        #region 属性 公开

        /// <summary>
        /// The attribute tells designers and serializers the default; it doesn't assign it.
        /// </summary>
        [DefaultValue(true)]
        public bool IsUnCompleted { get; set; }

        #endregion

        #region 构造函数
        public ETFPurchaseRedemptionConfig()
        {
        }
        #endregion
    }
}
