/*
 * Common base for a group of position lines. It owns the sortable record collection and a summary
 * supplied by the derived class, and exposes both through their concrete types and through
 * IPosition. It also carries a short type name given at construction, such as "C" for credit
 * positions.
 */
using System;
using System.Collections.Generic;
using QuadeRia.Common.Collections.ObjectModel;
using Cubic.Account.Position;
using Cubic.AssetReportWindow.Core;
using Cubic.AssetReportWindow.Current.Asset;

namespace Cubic.AssetReportWindow.Current.Position
{
    public abstract class PositionBase<TRecord, TSummary, TItem> : IPosition, IComparable<IPosition>
        where TRecord : PositionRecordBase
        where TSummary : PositionSummary
        where TItem : PositionRecord<TRecord>
    {
        /// <summary>
        /// Assigned by derived constructors and null until they do so.
        /// </summary>
        protected TSummary summary;
        private readonly string TypeName;
 
        public abstract void Refresh();
        public abstract Table GetExportTable();

        public ManualSortedObservableCollection<TItem> Records
        {
            get
            {
                return this.records;
            }
        }
        IEnumerable<IPositionRecord> IPosition.Records
        {
            get { return this.records; }
        }
        public TSummary Summary
        {
            get { return this.summary; }
        }
        PositionSummary IPosition.Summary
        {
            get { return this.summary; }
        }

        protected readonly ManualSortedObservableCollection<TItem> records = new ManualSortedObservableCollection<TItem>();

        protected PositionBase(string typename)
        {
            this.TypeName = typename;
        }

        public virtual int CompareTo(IPosition other)
        {
            // Every pair of positions compares as equal.
            return 0;
        }

        public string GetPositionTypeName()
        {
            return TypeName;
        }
    }
}
