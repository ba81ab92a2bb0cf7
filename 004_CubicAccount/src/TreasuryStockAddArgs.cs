/*
 * Event data carrying a newly added product's server code, settable only through the
 * assembly-internal constructor.
 */
using System;

namespace Cubic.Account
{
    public class TreasuryStockAddArgs : EventArgs
    {
        /// <summary>
        /// 新增国债期货品种
        /// </summary>
        public string NewTreasuryStockServerCode { get; private set; }

        internal TreasuryStockAddArgs(string servercode)
        {
            this.NewTreasuryStockServerCode = servercode;
        }
    }
}
