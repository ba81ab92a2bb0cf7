/*
 * Maps rows of the IntStockSelectionLines table, where each row holds one Line text and is
 * identified by the pair AuthCode and Sequence. Before the type is first used, its static
 * constructor runs a schema update for the user database. That update is driven by the nested
 * updater, which registers a single table-creation action.
 */
using BLToolkit.DataAccess;
using BLToolkit.Validation;
using QuadeRia.Common.Database;
using System;
using System.Collections.Generic;

namespace Cubic.IntelligentizedStockSelectionWindow.Repositories
{
    [TableName(Name = "IntStockSelectionLines")]
    public class LineRecord : ModelBase<LineRecord>
    {
        static LineRecord()
        {
            // This runs once per application domain, before any LineRecord is created or any
            // static member is used.
            DBHelper.UpdateTableSchema<LineRecordUpdater>(GlobalInfo.GlobalContext.UserContext.UserDB);
        }

        [Required]
        public String AuthCode
        {
            get;
            set;
        }

        public String Line
        {
            get;
            set;
        }

        [Required]
        public int Sequence
        {
            get;
            set;
        }

        private class LineRecordUpdater : DBPartUpdater<LineRecordUpdater>
        {
            static LineRecordUpdater()
            {
                Actions[typeof(LineRecordUpdater)] = new List<UpdateAction>();
                Versions[typeof(LineRecordUpdater)] = 0;          //设置表版本为0

                // This single action creates the table with the composite primary key, so two
                // lines cannot share both AuthCode and Sequence.
                AddUpdateAction(typeof(LineRecordUpdater), @"CREATE TABLE IntStockSelectionLines(
AuthCode VARCHAR2(50) NOT NULL,
Line VARCHAR2(500),
Sequence int,
primary key (AuthCode,Sequence)
);
");
            }
        }
    }
}
