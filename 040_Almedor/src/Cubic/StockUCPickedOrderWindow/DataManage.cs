/*
 * Loads and saves the current user's either-or orders for one mode in the user database's
 * StockPickOrder table. GetData and SaveData both select rows by the user's AuthCode and by a mode
 * char, 'C' for credit and 'S' for stock, so the two modes never touch each other's rows. SaveData
 * writes what GetData later reads: the symbol's ServerCode is stored and looked up again with
 * GetSymbol. The first use of STOCKPICKORDER triggers its static constructor, which updates the
 * table schema before any query runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BLToolkit.Data.Linq;
using Cubic.Account;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Trade;

namespace Cubic.StockUCPickedOrderWindow
{
    /// <summary>
    /// The user's saved either-or orders of one mode (stock or credit), in table StockPickOrder.
    /// </summary>
    internal static class DataManage
    {
        /// <summary>
        /// The saved rows of the mode, stopped; rows whose account or symbol is unknown are left out.
        /// </summary>
        public static ObservableCollection<UCPickedOrderInfo> GetData(bool isCredit)
        {
            var result = new ObservableCollection<UCPickedOrderInfo>();
            // The same mode char is written by SaveData, so a row saved in credit mode is read
            // back only in credit mode.
            char mode = isCredit ? 'C' : 'S';
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                // ToList reads every matching row while the connection is still open, before the
                // symbol and account lookups run.
                foreach (var row in STOCKPICKORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode && x.AcctMode == mode).ToList())
                {
                    CNAcctID acct;
                    // GetAcctID can throw AcctIDException for an id it does not know, which skips
                    // the row. A known account that is not a CNAcctID becomes null through the
                    // cast and is skipped below.
                    try { acct = BusinessCenter.TradeCenter.GetAcctID(row.InternalAcctID) as CNAcctID; }
                    catch (AcctIDException) { continue; }
                    var symbol = BusinessCenter.QuotationCenter.GetSymbol(row.SymbolID);
                    if (acct == null || symbol == null)
                        continue;
                    result.Add(new UCPickedOrderInfo
                    {
                        AcctID = acct,
                        Symbol = symbol,
                        BSType1 = row.BSType1,
                        OrderTypeDetailFlag1 = row.OrderTypeDetailFlag1,
                        OrderPrice1 = row.OrderPrice1,
                        Price1 = row.Price1,
                        MktPrice1 = row.MktPrice1,
                        OrderQty1 = row.OrderQty1,
                        Mark1 = row.Mark1,
                        BSType2 = row.BSType2,
                        OrderTypeDetailFlag2 = row.OrderTypeDetailFlag2,
                        OrderPrice2 = row.OrderPrice2,
                        Price2 = row.Price2,
                        MktPrice2 = row.MktPrice2,
                        OrderQty2 = row.OrderQty2,
                        Mark2 = row.Mark2,
                        Caution = row.Caution,
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Replaces the user's saved rows of the mode with these: rows of logged-in accounts and of
        /// accounts no longer known are removed (as 022 and 037 do), rows of other accounts stay.
        /// </summary>
        public static void SaveData(IEnumerable<UCPickedOrderInfo> infos, bool isCredit)
        {
            // A null list returns before the connection opens, so the saved rows stay unchanged.
            // An empty list still runs the deletes.
            if (infos == null)
                return;
            char mode = isCredit ? 'C' : 'S';
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                // The deletes and inserts share one transaction, and CommitTransaction is reached
                // only if none of them throws.
                conn.BeginTransaction();
                var known = new List<long>();
                foreach (AccountInfo acct in AccountCenter.Instance.AccountInfos ?? new List<AccountInfo>())
                {
                    // Only logged-in accounts lose their rows here. Every account, logged in or
                    // not, goes into known. Example: accounts A (logged in) and B (not), with
                    // saved rows for A, B and C: A's rows are deleted, B's stay, and C's are
                    // deleted on the next step.
                    if (acct.IsLoginCheck)
                        STOCKPICKORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode && x.AcctMode == mode && x.InternalAcctID == acct.InternalAcctId).Delete();
                    known.Add(acct.InternalAcctId);
                }
                // If there are no accounts, known stays empty and no rows are deleted. Without
                // this check, every row of the mode would be removed, since no id would be in the
                // list.
                if (known.Count > 0)
                    STOCKPICKORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode && x.AcctMode == mode && !known.Contains(x.InternalAcctID)).Delete();
                // Items without an account or a symbol cannot form a row, because both key columns
                // are NOT NULL, so they are not saved.
                foreach (var item in infos.Where(x => x.AcctID != null && x.Symbol != null).ToList())
                {
                    new STOCKPICKORDER
                    {
                        AuthCode = GlobalContext.UserContext.AuthCode,
                        AcctMode = mode,
                        InternalAcctID = item.AcctID.Account.InternalAcctId,
                        SymbolID = item.Symbol.ServerCode,
                        BSType1 = item.BSType1,
                        OrderTypeDetailFlag1 = item.OrderTypeDetailFlag1,
                        OrderPrice1 = item.OrderPrice1,
                        Price1 = item.Price1,
                        MktPrice1 = item.MktPrice1,
                        OrderQty1 = item.OrderQty1,
                        Mark1 = item.Mark1,
                        BSType2 = item.BSType2,
                        OrderTypeDetailFlag2 = item.OrderTypeDetailFlag2,
                        OrderPrice2 = item.OrderPrice2,
                        Price2 = item.Price2,
                        MktPrice2 = item.MktPrice2,
                        OrderQty2 = item.OrderQty2,
                        Mark2 = item.Mark2,
                        Caution = item.Caution,
                    }.Insert();
                }
                conn.CommitTransaction();
            }
        }
    }

    /// <summary>
    /// One saved either-or order; suffix 1 and 2 name the two legs; AcctMode 'S' stock, 'C' credit.
    /// </summary>
    [BLToolkit.DataAccess.TableName("StockPickOrder")]
    public class STOCKPICKORDER : QuadeRia.Common.Database.ModelBase<STOCKPICKORDER>
    {
        /// <summary>
        /// Runs once, before the first use of the type, bringing the StockPickOrder schema in the
        /// user database up to date.
        /// </summary>
        static STOCKPICKORDER()
        {
            QuadeRia.Common.Database.DBHelper.UpdateTableSchema<STOCKPICKORDERUpdater>(GlobalContext.UserContext.UserDB);
        }
        private class STOCKPICKORDERUpdater : QuadeRia.Common.Database.DBPartUpdater<STOCKPICKORDERUpdater>
        {
            static STOCKPICKORDERUpdater()
            {
                // Registers the updater's action list and its starting version 0, then adds the
                // table's CREATE statement as its only action.
                Actions[typeof(STOCKPICKORDERUpdater)] = new List<QuadeRia.Common.Database.UpdateAction>();
                Versions[typeof(STOCKPICKORDERUpdater)] = 0;
                AddUpdateAction(typeof(STOCKPICKORDERUpdater), @"CREATE TABLE StockPickOrder(
AuthCode VARCHAR2(100) NOT NULL,
ACCTMODE tinyint NOT NULL,
INTERNALACCTID INT64 NOT NULL,
SYMBOLID VARCHAR2(20) NOT NULL,
BSTYPE1 tinyint NOT NULL,
ORDERTYPEDETAILFLAG1 VARCHAR2(10),
ORDERPRICE1 DOUBLE NOT NULL,
PRICE1 DOUBLE NOT NULL,
MKTPRICE1 tinyint NOT NULL,
ORDERQTY1 INT64 NOT NULL,
MARK1 VARCHAR2(10),
BSTYPE2 tinyint NOT NULL,
ORDERTYPEDETAILFLAG2 VARCHAR2(10),
ORDERPRICE2 DOUBLE NOT NULL,
PRICE2 DOUBLE NOT NULL,
MKTPRICE2 tinyint NOT NULL,
ORDERQTY2 INT64 NOT NULL,
MARK2 VARCHAR2(10),
CAUTION bool NOT NULL
);");
            }
        }

        /// <summary>
        /// A row without AuthCode is rejected by validation; every query here filters on it.
        /// </summary>
        [BLToolkit.Validation.Required]
        public string AuthCode { get; set; }
        /// <summary>
        /// Holds 'S' or 'C' and is stored in a tinyint column, as are the other char fields.
        /// </summary>
        public char AcctMode { get; set; }
        public long InternalAcctID { get; set; }
        /// <summary>
        /// Holds the symbol's ServerCode, which GetData passes to GetSymbol.
        /// </summary>
        public string SymbolID { get; set; }
        public char BSType1 { get; set; }
        public string OrderTypeDetailFlag1 { get; set; }
        public double OrderPrice1 { get; set; }
        public double Price1 { get; set; }
        public char MktPrice1 { get; set; }
        public long OrderQty1 { get; set; }
        public string Mark1 { get; set; }
        public char BSType2 { get; set; }
        public string OrderTypeDetailFlag2 { get; set; }
        public double OrderPrice2 { get; set; }
        public double Price2 { get; set; }
        public char MktPrice2 { get; set; }
        public long OrderQty2 { get; set; }
        public string Mark2 { get; set; }
        public bool Caution { get; set; }
    }
}
