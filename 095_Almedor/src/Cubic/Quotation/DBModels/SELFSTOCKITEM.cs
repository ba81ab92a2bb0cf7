/*
 * Maps SelfStockItem rows, each linking an auth code and group name to a symbol ID, with all three
 * required. Before the type is first used, its static constructor runs the nested updater against
 * the user database. The updater registers one table-creation step.
 */
using System.Collections.Generic;
using System.Windows;
using QuadeRia.Common.Database;

using Cubic.GlobalInfo;
using QuadeRia.Common;
namespace Cubic.Quotation.DBModels
{
    [BLToolkit.DataAccess.TableName("SelfStockItem")]
    public class SELFSTOCKITEM : ModelBase<SELFSTOCKITEM>
    {
        static SELFSTOCKITEM()
        {
            // Runs once per application domain, on first use of the type, so the table is prepared
            // before any row is read or written.
            DBHelper.UpdateTableSchema<SelfStockItemUpdater>(GlobalContext.UserContext.UserDB);
        }
        [BLToolkit.Validation.Required]
        public string AuthCode { get; set; }
        [BLToolkit.Validation.Required]
        public string GroupName { get; set; }
        [BLToolkit.Validation.Required]
        public string SymbolID { get; set; }

        class SelfStockItemUpdater : DBPartUpdater<SelfStockItemUpdater>
        {
            static SelfStockItemUpdater()
            {
                Actions[typeof(SelfStockItemUpdater)] = new List<UpdateAction>();
                Versions[typeof(SelfStockItemUpdater)] = 0;
                // COLLATE NOCASE makes comparisons on SymbolID ignore letter case.
                AddUpdateAction(typeof(SelfStockItemUpdater), @"CREATE TABLE SelfStockItem(
AuthCode VARCHAR2(100) NOT NULL,
GroupName VARCHAR2(10)  NOT NULL, 
SymbolID VARCHAR2(8) NOT NULL COLLATE NOCASE 
);
");
            }
        }
    }
}
