/*
 * Adds up each FORecord's cached open and close fees into TdTotalFee. Because it reads the wrapper
 * values, the total reflects the last FORecord.Refresh, and FOPosition calls this right after
 * refreshing every record.
 */
using System.Collections.Generic;
using Cubic.AssetReportWindow.Current.Position;

namespace Cubic.AssetReportWindow.Current.Accounts.Future
{
    public sealed class FOPositionSummary            :   PositionSummary
    {
        internal double TdTotalFee { get; private set; }

        internal FOPositionSummary(            IEnumerable<FORecord> records           )           :   base(records)
	    {

        }

        public override void Refresh()
        {
            double      temp    =   0d;

            foreach (FORecord item in Records)
            {
                temp   +=  (item.TdTotalOpenFee + item.TdTotalCloseFee);
            }

            this.TdTotalFee =   temp;
        }
    }
}
