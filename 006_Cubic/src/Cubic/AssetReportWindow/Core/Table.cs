/*
 * Holds export data in memory as a table of rows keyed by named columns. A Table fixes its column
 * list at construction. CreateRow hands out a Row bound to that table with one empty cell per
 * column, and the caller fills the cells by column or by index. AddToTable then appends the row,
 * so enumeration yields rows in the order they were added. Column names are compared without
 * regard to case.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Cubic.AssetReportWindow.Core
{
    public sealed class Table : IEnumerable<Row>
    {
        private readonly List<Column> columns;
        /// <summary>
        /// Returns a fresh copy each time, so callers cannot change the table's columns.
        /// </summary>
        internal List<Column> Columns { get { return this.columns.ToList(); } }

        private readonly List<Row> Rows = new List<Row>();

        internal Table(IEnumerable<Column> columns)
        {
            if (columns == null)
                throw new ArgumentNullException("columns");
            this.columns = columns.ToList();
        }

        internal void AddRow(Row row)
        {
            if (row == null)
                throw new ArgumentNullException("row");
            // Rejects rows created by a different table, so every row's cells match this table's
            // columns.
            if (row.Table != this)
                throw new ArgumentException();

            this.Rows.Add(row);
        }

        internal Row CreateRow()
        {
            return new Row(this.Columns, this);
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return this.Rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.Rows.GetEnumerator();
        }
    }

    public sealed class Row
    {
        private readonly List<Column> columns;
        internal List<Column> Columns { get { return this.columns.ToList(); } }
        internal Table Table { get; private set; }

        private readonly Hashtable Data = new Hashtable();
        internal object this[Column column]
        {
            get { return this.Data[column]; }
            set
            {
                // Only columns given at construction have a cell. Setting any other column throws,
                // while reading one returns null from the Hashtable.
                if (!this.Data.ContainsKey(column))
                    throw new ArgumentOutOfRangeException();
                this.Data[column] = value;
            }
        }
        internal object this[int index]
        {
            // The index follows the column order passed in, so index 0 is the first column. An
            // index outside the list throws from List.
            get { return this[this.columns[index]]; }
            set { this[this.columns[index]] = value; }
        }

        internal Row(IEnumerable<Column> columns, Table table)
        {
            if (columns == null)
                throw new ArgumentNullException("columns");
            if (table == null)
                throw new ArgumentNullException("table");

            this.columns = columns.ToList();
            foreach (Column item in columns)
                this.Data.Add(item, null);
            this.Table = table;
        }

        internal void AddToTable()
        {
            this.Table.AddRow(this);
        }
    }

    public sealed class Column : IEquatable<Column>
    {
        internal string ColumnName { get; private set; }

        internal Column(string name)
        {
            this.ColumnName = name;
        }

        public override bool Equals(object obj)
        {
            Column column = obj as Column;
            if (column == null)
                return false;
            // Equals and GetHashCode both ignore case so that Column works as a Hashtable key;
            // "Name" and "NAME" select the same cell.
            return string.Equals(this.ColumnName, column.ColumnName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this.ColumnName);
        }

        public bool Equals(Column other)
        {
            if (other == null)
                return false;
            return string.Equals(this.ColumnName, other.ColumnName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
