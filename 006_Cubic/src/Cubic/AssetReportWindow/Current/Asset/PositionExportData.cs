/*
 * Carries an export's header and its tables together; both must be non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubic.AssetReportWindow.Core;

namespace Cubic.AssetReportWindow.Current.Asset
{
    public sealed class PositionExportData
    {
        private List<Table> tables;

        internal PositionHeader Header { get; private set; }

        internal List<Table> Tables
        {
            // Returns a fresh list on every call, so callers who add or remove entries do not
            // change the stored list; the tables inside are the same objects.
            get { return tables.ToList(); }
        }

        internal PositionExportData(PositionHeader header, List<Table> tables)
        {
            if (header == null)
            {
                throw new ArgumentNullException("header");
            }
            if (tables == null)
            {
                throw new ArgumentNullException("tables");
            }
            this.Header = header;
            this.tables = tables;
        }
    }
}
