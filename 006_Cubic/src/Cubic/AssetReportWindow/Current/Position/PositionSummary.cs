/*
 * Base for summaries over a set of position records. The constructor throws ArgumentNullException
 * on null and keeps the reference itself, not a copy, so later changes to that collection show up
 * whenever Records is enumerated. Derived classes implement Refresh.
 */
using System;
using System.Collections;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.AssetReportWindow.Core;

namespace Cubic.AssetReportWindow.Current.Position
{
    /// <summary>
    /// 持仓统计
    /// </summary>
    public abstract class PositionSummary : NotifyObject, IRefresh
    {
        /// <summary>
        /// 持仓记录
        /// </summary>
        protected readonly IEnumerable Records;
        /// <summary>
        /// 刷新
        /// </summary>
        public abstract void Refresh();

        /// <summary>
        /// .ctor
        /// </summary>
        protected PositionSummary(IEnumerable records)
        {
            if (records == null)
            {
                throw new ArgumentNullException("records");
            }
            Records = records;
        }
    }
}
