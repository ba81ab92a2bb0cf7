/*
 * Summarises option position records by adding up today's opening and closing fees.
 */
using System.Collections.Generic;
using Cubic.AssetReportWindow.Current.Position;

namespace Cubic.AssetReportWindow.Current.Accounts.Option
{
    public sealed class OPositionSummary : PositionSummary
    {
        internal double TdTotalFee { get; private set; }

        internal OPositionSummary(IEnumerable<ORecord> records)
            : base(records)
        {

        }

        public override void Refresh()
        {
            // Rebuilt from zero on every refresh, so an empty record set gives 0 rather than a
            // stale total.
            double tdTotalFee = 0;
            foreach (ORecord item in Records)
            {
                tdTotalFee += item.TdTotalOpenFee + item.TdTotalCloseFee;
            }
            TdTotalFee = tdTotalFee;
        }
    }
}
