/*
 * Base for wrappers that each hold one source position record of type TRecord, which must derive
 * from PositionRecordBase. The constructor throws ArgumentNullException on null. Because record is
 * readonly, it is therefore never null afterward and never replaced, and derived classes implement
 * Refresh to copy figures out of it.
 */
using System;
using Cubic.AssetReportWindow.Current.Asset;
using Cubic.AssetReportWindow.Core;
using Cubic.Account.Position;

namespace Cubic.AssetReportWindow.Current.Position
{
    /// <summary>
    /// 持仓记录
    /// </summary>
    public abstract class PositionRecord<TRecord> : NotifyObject, IPositionRecord
        where TRecord : PositionRecordBase
    {
        /// <summary>
        /// 原始记录
        /// </summary>
        protected readonly TRecord record;
        /// <summary>
        /// 原始记录
        /// </summary>
        public TRecord Record { get { return record; } }
        /// <summary>
        /// Explicit implementation: code that goes through IPositionRecord gets the same instance,
        /// typed as PositionRecordBase.
        /// </summary>
        PositionRecordBase IPositionRecord.Record { get { return record; } }

        /// <summary>
        /// .ctor
        /// </summary>
        protected PositionRecord(TRecord record)
        {
            if (record == null)
            {
                throw new ArgumentNullException("record");
            }
            this.record = record;
        }

        #region IRefresh

        /// <summary>
        /// 刷新
        /// </summary>
        public abstract void Refresh();

        #endregion IRefresh
    }
}
