using System.Collections.Generic;
using Almedor.AssetReportWindow.Current.Position;

namespace Almedor.AssetReportWindow.Current.Accounts.Stock
{
    /// <summary>
    /// Stock positions keep no totals; Refresh deliberately does nothing.
    /// </summary>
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
