/*
 * Summary of credit account position records: the constructor hands its CRecord sequence to
 * PositionSummary, which throws ArgumentNullException on null and keeps it as Records.
 */
using System.Collections.Generic;
using Cubic.AssetReportWindow.Current.Position;

namespace Cubic.AssetReportWindow.Current.Accounts.Credit
{
    /// <summary>
    /// 持仓统计
    /// </summary>
    public sealed class CPositionSummary : PositionSummary
    {
        #region .ctor

        internal CPositionSummary(IEnumerable<CRecord> records)
            : base(records)
        { }

        #endregion .ctor

        #region IRefresh

        public override void Refresh()
        { }

        #endregion IRefresh


    }
}
