using System.Collections.Generic;
using Cubic.Trade.ViewInterface;

namespace Cubic.Trade.ViewInterface
{
    /// <summary>
    /// 为ConfirmationWindow而生的信息类
    /// </summary>
    public class BasketAddConfirmationInfo
    {
        #region 属性

        /// <summary>
        /// 明细
        /// </summary>
        public IEnumerable<BasketAddConfirmationItem> Items { get; set; }

        #endregion
    }
}
