/*
 * Adds up the open and close fees across the FRecord wrappers into TdTotalFee. It reads each fee
 * from the wrapped FPositionRecord rather than from the wrapper's cache, so the total is current
 * even for a wrapper that has not been refreshed.
 */
using System.Collections.Generic;
using Cubic.AssetReportWindow.Current.Position;

namespace Cubic.AssetReportWindow.Current.Accounts.Future
{
    public sealed class FPositionSummary:  PositionSummary
    {
        internal double TdTotalFee { get; private set; }

        internal FPositionSummary(            IEnumerable<FRecord> records           )
            :   base(records)
        {

        }

        public override void Refresh()
        {
            double      temp    =   0d;

            foreach (FRecord item in Records)
            {
                temp   +=  (item.Record.TdTotalOpenFee + item.Record.TdTotalCloseFee);
            }

            TdTotalFee = temp;
        }
    }
}
