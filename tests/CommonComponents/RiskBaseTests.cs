/*
 * Exercises RiskBase's parsing of a common query answer. The result group with ResultID "02"
 * supplies the column layout, and a data result supplies rows whose cells are looked up by each
 * column's field tag. The helper methods build the nested DynamicGroup answers that the parser
 * reads.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Cubic.CommonComponents.RiskPrompt;
using Protocol;
using QUABETRO;
using QueryResult;
using Xunit;

namespace Cubic.Tests.CommonComponents
{
    public class RiskBaseTests
    {
        /// <summary>
        /// Subclass that exposes the protected GetColumns and GetDataTable. It passes "222501" to
        /// the base constructor.
        /// </summary>
        private class Risk : RiskBase
        {
            public Risk() : base("222501") { }

            public ObservableCollection<QueryResultColumn> Columns(QRYCommonQueryANS ans)
            {
                return GetColumns(ans);
            }

            public DataTable Rows(ObservableCollection<QueryResultColumn> layout, QRYCommonQueryANS ans)
            {
                // GetDataTable fills DataSource from the columns field, so the layout and the
                // upper-cased DataTable columns must be in place before it runs. Cells are then
                // addressed by their upper-case names.
                columns = layout;
                foreach (var column in layout) DataSource.Columns.Add(column.DictName.ToUpper());
                GetDataTable(ans);
                return DataSource;
            }
        }

        /// <summary>
        /// Wraps the given result items in one DynamicGroup, which is set as the answer's dynamic
        /// component.
        /// </summary>
        private static QRYCommonQueryANS Answer(params DynamicGroupItem[] items)
        {
            var group = new DynamicGroup();
            foreach (var item in items) group.Add(item);
            var ans = new QRYCommonQueryANS { DynamicComponent = new DynamicComponent() };
            ans.DynamicComponent.SetField(group);
            return ans;
        }

        /// <summary>
        /// A result item pairs its ResultID with a nested group holding either column definitions
        /// or data rows.
        /// </summary>
        private static DynamicGroupItem Result(string resultId, params DynamicGroupItem[] rows)
        {
            var result = new DynamicGroupItem();
            result.SetValue(FieldNumbers.ResultID, resultId);
            var group = new DynamicGroup();
            foreach (var row in rows) group.Add(row);
            result.SetField(group);
            return result;
        }

        /// <summary>
        /// Each column item gets every metadata field; only the name, the value type and the align
        /// mode vary between tests.
        /// </summary>
        private static DynamicGroupItem Column(string dictName, short valueType, short alignMode)
        {
            var column = new DynamicGroupItem();
            column.SetValue(FieldNumbers.DictName, dictName);
            column.SetValue(FieldNumbers.ColumnWidth, 80);
            column.SetValue(FieldNumbers.sortSerial, 1);
            column.SetValue(FieldNumbers.DisplayFlag, (short)0);
            column.SetValue(FieldNumbers.AlignMode, alignMode);
            column.SetValue(FieldNumbers.SumMode, (short)0);
            column.SetValue(FieldNumbers.ValueType, valueType);
            return column;
        }

        [Fact]
        public void ColumnLayoutIsReadFromResult02Only()
        {
            // The "01" result holds a column that must not appear in the layout.
            var ans = Answer(Result("01", Column("Ignored", 0, 0)),
                             Result("02", Column("InternalAcctId", 1, 1), Column("NoSuchField", 0, 0)));

            var columns = new Risk().Columns(ans);

            Assert.Equal(new[] { "InternalAcctId", "NoSuchField" }, columns.Select(x => x.DictName));
            // Value type 1 reads as Numeric and align mode 1 as centre. The name "InternalAcctId"
            // resolves to the field number of the same name, while an unknown name gets no tag.
            Assert.Equal(QueryResult.ValueType.Numeric, columns[0].ValueType);
            Assert.Equal("CENTER", columns[0].AlignMode.ToString().ToUpper());
            Assert.Equal(FieldNumbers.InternalAcctId, columns[0].Tag.Num);
            Assert.Null(columns[1].Tag);
        }

        [Fact]
        public void RowsTakeEachColumnByItsTag()
        {
            var risk = new Risk();
            var layout = risk.Columns(Answer(Result("02", Column("InternalAcctId", 1, 0), Column("NoSuchField", 0, 0))));
            var row = new DynamicGroupItem();
            row.SetValue(FieldNumbers.InternalAcctId, 42L);

            // The row sits under result "00". Its InternalAcctId value 42 reaches the
            // INTERNALACCTID cell, and the untagged column stays DBNull.
            var table = risk.Rows(layout, Answer(Result("00", row)));

            Assert.Equal("42", table.Rows.Cast<DataRow>().Single()["INTERNALACCTID"].ToString());
            Assert.Equal(System.DBNull.Value, table.Rows[0]["NOSUCHFIELD"]);
        }
    }
}
