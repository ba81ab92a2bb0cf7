/*
 * Stock position summary that keeps no totals of its own; its Refresh does nothing.
 */
using System.Collections.Generic;
using Cubic.AssetReportWindow.Current.Position;

namespace Cubic.AssetReportWindow.Current.Accounts.Stock
{
    public sealed class SPositionSummary : PositionSummary
    {

        internal SPositionSummary(IEnumerable<SRecord> records) : base(records)
        {

        }

        public override void Refresh()
        {
        }
    }
}
