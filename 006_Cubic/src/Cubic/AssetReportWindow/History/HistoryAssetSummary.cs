/*
 * Base for one day's account summary built from a reply item. The constructor copies the usable
 * funds, current funds and date. Subclasses add their own amount and set TotalAsset. The explicit
 * comparison orders summaries by Date.
 */
using System;
using System.Collections.Generic;
using QuadeRia.Common.Helpers;
using Protocol;

namespace Cubic.AssetReportWindow.History
{
    /// <summary>
    /// 资产统计记录基类
    /// </summary>
    public abstract class HistoryAssetSummary : IComparable<HistoryAssetSummary>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="item"></param>
        protected HistoryAssetSummary(QRYHisAssetInfoANS.HisAcctAssetGroup.HisAcctAssetGroupItem item)
        {
            // A null item throws here, before any subclass constructor body can read it.
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            UsableAmt = (double)item.UsableAmt;
            CurrentAmt = (double)item.CurrentAmt;
            // Position records convert OccurTime with the same ToDateTime call, which is why the
            // positions' exact-equality date filter can match these dates.
            Date = DateTimeHelper.ToDateTime((long)item.OccurTime);
        }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Date { get; private set; }
        /// <summary>
        /// 总资产
        /// </summary>
        public double TotalAsset { get; protected set; }
        /// <summary>
        /// 可用资金
        /// </summary>
        public double UsableAmt { get; private set; }
        /// <summary>
        /// 当前资金
        /// </summary>
        public double CurrentAmt { get; private set; }

        /// <summary>
        /// A null other counts as smaller (returns 1). Otherwise earlier dates come first, and
        /// equal dates compare as 0.
        /// </summary>
        int IComparable<HistoryAssetSummary>.CompareTo(HistoryAssetSummary other)
        {
            if (other == null)
            {
                return 1;
            }
            return Comparer<DateTime>.Default.Compare(Date, other.Date);
        }
    }
}
