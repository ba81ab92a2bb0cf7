/*
 * Base class for risk prompt queries. GetRiskDatas clears the shared DataSource rows, asks the
 * server for the column layout of RiskType, lets the subclass add rows through GetRiskData, and
 * then saves the results. The columns field and the DataSource columns together describe the
 * layout, and GetDataTable copies each answer item's tagged values into a new row by column name.
 * Save replaces this user's RISKCOLUMN rows and RISKINFO record for the risk type, storing the
 * whole table as XML. An exception at any step is logged and ends that run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Protocol;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.ObjectModel;
using QUABETRO;
using Cubic.GlobalInfo;
using QueryResult;
using System.Data;
using QuadeRia.Common.Database;
using BLToolkit.Data.Linq;

namespace Cubic.CommonComponents.RiskPrompt
{
    /// <summary>
    /// 风险提示基类
    /// </summary>
    public class RiskBase
    {
        /// <summary>
        /// 风险类型
        /// </summary>
        public string RiskType
        {
            get;
            // Set only by the constructor, so a subclass's risk type is fixed for the life of the
            // object.
            private set;
        }

        /// <summary>
        /// 风险提示
        /// </summary>
        /// <param name="riskType"></param>
        public RiskBase(string riskType)
        {
            this.RiskType = riskType;
        }

        /// <summary>
        /// Holds the deduplicated column layout that GetDataTable and Save read. It is refilled by
        /// the parameterless GetColumns.
        /// </summary>
        protected ObservableCollection<QueryResultColumn> columns = new ObservableCollection<QueryResultColumn>();

        /// <summary>
        /// 根据查询返回的动态域组解析得到列信息
        /// </summary>
        /// <param name="columnAns"></param>
        protected ObservableCollection<QueryResultColumn> GetColumns(QRYCommonQueryANS columnAns)
        {
            // This local list hides the columns field, so the parser returns a new list and leaves
            // the field to its caller.
            ObservableCollection<QueryResultColumn> columns = new ObservableCollection<QueryResultColumn>();
            // Returns null rather than an empty list when the answer, its component or its group
            // is missing.
            if (columnAns == null || columnAns.DynamicComponent == null) return null;
            DynamicGroup columnGroup = columnAns.DynamicComponent.GetDynamicGroup();
            if (columnGroup == null) return null;
            foreach (DynamicGroupItem columnGroupItem in columnGroup.Items)
            {
                // Only the first group item whose ResultID is "02" is used. Its nested group holds
                // one item per column.
                string resultID = columnGroupItem.GetValue(FieldNumbers.ResultID, null) as string;
                if (resultID != "02") continue;
                columnGroup = columnGroupItem.GetDynamicGroup();
                // If that item has no nested group, the loop stops and an empty list is returned.
                if (columnGroup == null) break;
                foreach (DynamicGroupItem columnField in columnGroup.Items)
                {
                    QueryResultColumn column = new QueryResultColumn();
                    column.DictName = columnField.GetValue(FieldNumbers.DictName, "") as string;
                    column.DisplayName = columnField.GetValue(FieldNumbers.DisplayName, "") as string;
                    column.DisplayFormat = columnField.GetValue(FieldNumbers.DisplayFormat, "") as string;
                    column.StyleCondition = columnField.GetValue(FieldNumbers.StyleCondition, "") as string;
                    // The integer fields are unboxed as int and the enum-coded fields below are
                    // unboxed as short, so each value must arrive boxed as that exact type or the
                    // cast throws.
                    column.ColumnWidth = (int)columnField.GetValue(FieldNumbers.ColumnWidth, 0);
                    column.SortSerial = (int)columnField.GetValue(FieldNumbers.sortSerial, 0);
                    column.DisplayFlag = (DisplayFlag)(int)(short)columnField.GetValue(FieldNumbers.DisplayFlag, 0);
                    column.AlignMode = (AlignMode)(int)(short)columnField.GetValue(FieldNumbers.AlignMode, 0);
                    column.SumMode = (SumMode)(int)(short)columnField.GetValue(FieldNumbers.SumMode, 0);
                    column.ValueType = (QueryResult.ValueType)(int)(short)columnField.GetValue(FieldNumbers.ValueType, 0);
                    column.GlobalConstName = columnField.GetValue(FieldNumbers.GlobalConstName, "") as string;
                    column.Operation = columnField.GetValue(FieldNumbers.Operation, "") as string;
                    // DictName is converted to a Tag, and the Tag is kept only when it is non-null
                    // with a nonzero Num. Columns without a Tag receive no values in GetDataTable.
                    Tag tag = (Tag)column.DictName;
                    if (tag != null && tag.Num != 0)
                    {
                        column.Tag = tag;
                    }
                    columns.Add(column);
                }
                // Stops after the first "02" item, so any later items are ignored.
                break;
            }
            return columns;
        }

        /// <summary>
        /// 获取列信息
        /// </summary>
        protected void GetColumns()
        {
            // Sends query code "000000" for result "02", with this RiskType placed under
            // FieldNumbers.QueryCode, to fetch the column information for this risk query.
            QRYCommonQueryREQ columnReq = new QRYCommonQueryREQ();
            columnReq.QueryCode = "000000";
            columnReq.ResultID = "02";
            columnReq.DynamicComponent = new DynamicComponent();
            columnReq.DynamicComponent.SetValue(FieldNumbers.QueryCode, this.RiskType);
                      
            QRYCommonQueryANS columnAns = RequestCenter.ReqCenter.Request<QRYCommonQueryANS>(columnReq, Cubic.Connection.Timeout.Short);
            //获取列信息

            columns.Clear();
            // Removes duplicate columns by DictName, ignoring case and keeping the first one. For
            // example, "acctid" arriving after "AcctID" is dropped.
            foreach (var item in GetColumns(columnAns))
            {
                if (columns.Any(x => x.DictName.ToUpper() == item.DictName.ToUpper()) == false)
                {
                    columns.Add(item);
                }
            }
            // An empty layout throws here. GetRiskDatas logs the exception, so no rows are fetched
            // and nothing is saved.
            if (columns.Count == 0)
            {
                throw new Exception("无列信息");
            }

            foreach (QueryResultColumn column in columns)
            {
                // DataSource columns are named in upper case and added only when missing. Because
                // they are never removed, columns from earlier runs stay in the table.
                if (DataSource.Columns.Contains(column.DictName.ToUpper()) == false)
                {
                    DataColumn newColumn = DataSource.Columns.Add(column.DictName.ToUpper());
                    // Numeric columns are typed as double, and every other value type becomes
                    // string.
                    switch (column.ValueType)
                    {
                        case QueryResult.ValueType.Numeric:
                            newColumn.DataType = typeof(double);
                            break;
                        default:
                            newColumn.DataType = typeof(string);
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Reused across runs. Rows are cleared at the start of each run, but columns keep
        /// accumulating.
        /// </summary>
        protected System.Data.DataTable DataSource = new DataTable("RiskColumnTable");


        /// <summary>
        /// 获取风险数据
        /// </summary>
        public virtual void GetRiskDatas()
        {
            try
            {
                // Clearing the rows first keeps each run separate from the previous one. The
                // columns must be loaded before GetRiskData, because GetDataTable maps values
                // through the columns list.
                DataSource.Rows.Clear();
                GetColumns();
                GetRiskData();

                // Reached only when every earlier step succeeded. If any step throws, the data
                // stored by the last successful run remains in place.
                Save();
            }
            catch (Exception ex)
            {
                QuadeRia.Common.Helpers.LogHelper.LogErrMsg("期权行权指派查询失败:" + ex);
            }
        }

        /// <summary>
        /// 获取风险数据
        /// </summary>
        protected virtual void GetRiskData()
        {
            // Subclasses must override this method. The base version throws, and GetRiskDatas then
            // logs the error.
            throw new NotImplementedException("GetRiskData");
        }

        /// <summary>
        /// 数据
        /// </summary>
        /// <param name="answers"></param>
        protected void GetDataTable(QRYCommonQueryANS answers)
        {

            // A null answer or a null component adds no rows.
            if (answers == null || answers.DynamicComponent == null) return;


            DynamicGroup groups = answers.DynamicComponent.GetDynamicGroup();
            if (groups == null) return;


            // Only the first top-level item is read. Its nested group holds one item per data row,
            // and a missing nested group adds nothing.
            foreach (var x in groups.Items)
            {
                groups = x.GetDynamicGroup();
                if (groups == null) break;

                foreach (var item in groups.Items)
                {
                    DataRow row = this.DataSource.NewRow();

                    foreach (QueryResultColumn column in columns)
                    {
                        // Columns without a Tag leave their cell at the new row's default value.
                        if (column.Tag != null)
                        {
                            object val = item.GetValue(column.Tag, null);
                            // Missing values are stored as DBNull. The original-case DictName
                            // still finds the upper-cased DataColumn, because DataTable column
                            // lookup falls back to a case-insensitive match.
                            row[column.DictName] = val ?? DBNull.Value;
                        }


                    }

                    this.DataSource.Rows.Add(row);
                }
                // Ends the loop after the first top-level item.
                break;
            }
        }

        /// <summary>
        /// For the current AuthCode and RiskType, replaces the stored column layout first and then
        /// the stored content.
        /// </summary>
        private void Save()
        {
            #region cloumns         
            using (DBConnection cn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                //先删除
                RISKCOLUMN.Records.Delete(x => x.MSGTYPE == this.RiskType && x.AuthCode == GlobalContext.UserContext.AuthCode);

                // Builds one RISKCOLUMN record per entry in columns and writes them all with a
                // single InsertBatch on the open connection.
                List<RISKCOLUMN> RISKCOLUMNS = new List<RISKCOLUMN>();
                foreach (var item in this.columns)
                {
                    string authCode = GlobalContext.UserContext.AuthCode;
                    // TAG stores the resolved Tag's text, or an empty string when the name
                    // resolved to no tag.
                    string dicname = item.Tag == null ? "" : item.Tag.ToString();
                    RISKCOLUMN columninfo = new RISKCOLUMN
                    {
                        AuthCode = authCode,
                        ALIGNMODE = item.AlignMode.ToString(),
                        COLUMNWIDTH = item.ColumnWidth,
                        DICTNAME = item.DictName,
                        DISPLAYFLAG = item.DisplayFlag.ToString(),
                        DISPLAYFORMAT = item.DisplayFormat,
                        DISPLAYNAME = item.DisplayName,
                        GLOBALCONSTNAME = item.GlobalConstName,
                        MSGTYPE = this.RiskType,
                        OPERATION = item.Operation,
                        SORTSERIAL = item.SortSerial,
                        STYLECONDITION = item.StyleCondition,
                        SUMMODE = item.SumMode.ToString(),
                        TAG = dicname,
                        VALUETYPE = item.ValueType.ToString()
                    };

                    RISKCOLUMNS.Add(columninfo);

                }

                cn.InsertBatch(RISKCOLUMNS);
            }
            #endregion


            #region 内容
            //先删除
            using (DBConnection cn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                // The old content is deleted even when there are no new rows, so an empty result
                // leaves no RISKINFO record for this risk type.
                RISKINFO.Records.Delete(x => x.MSGTYPE == this.RiskType && x.AuthCode == GlobalContext.UserContext.AuthCode);
            }



            if (this.DataSource.Rows.Count > 0)
            {
                //序列化
                StringBuilder stringBuilder = new StringBuilder();
                // The XmlWriter is disposed before stringBuilder.ToString is read, which ensures
                // all serialized output has been flushed into the builder.
                using (XmlWriter xw = XmlWriter.Create(stringBuilder))
                {
                    XmlSerializer xmlSer = new XmlSerializer(typeof(DataTable));
                    xmlSer.Serialize(xw, this.DataSource);


                }
                using (DBConnection cn = GlobalContext.UserContext.UserDB.GetConnection())
                {
                    // Inserts a single RISKINFO record whose CONTENT is the whole serialized
                    // DataTable.
                    RISKINFO.Records.Insert(() => new RISKINFO
                    {
                        AuthCode = GlobalContext.UserContext.AuthCode,
                        MSGTYPE = this.RiskType,
                        CONTENT = stringBuilder.ToString()
                    });
                }
            }
            #endregion


        }
    }
}
