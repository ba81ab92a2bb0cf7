/*
 * Reads and writes two per-user tables in the user database, each row keyed by the current user's
 * AuthCode. GetData turns shortcut rows into ShortCutInfo objects, resolving each stored account
 * id through the trade center. SaveData writes them back by deleting the rows to be replaced and
 * inserting the given ones in one transaction. The confirmation-choice methods keep one row per
 * menu by deleting before inserting. The static constructors of both table classes run their
 * schema updater the first time the type is used, so the tables are set up before any query.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BLToolkit.Data.Linq;
using Cubic.Account;
using Cubic.GlobalInfo;
using Cubic.Trade;

namespace Cubic.Business
{
    /// <summary>
    /// The user's shortcut orders and per-menu confirmation choices, kept in the user database
    /// under the user's AuthCode.
    /// </summary>
    public static class DataManage
    {
        /// <summary>
        /// The saved shortcut orders; rows whose account is not known to the trade center are left out
        /// (GetAcctID throws for them).
        /// </summary>
        public static ObservableCollection<ShortCutInfo> GetData()
        {
            var result = new ObservableCollection<ShortCutInfo>();
            // The connection stays open for the query and the loop. ToList below reads all
            // matching rows before any account lookup runs.
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                foreach (var row in SHORTCUTORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode).ToList())
                {
                    AcctIDBase acct;
                    try { acct = TradeCenter.TraCenter.GetAcctID(row.InternalAcctID); }
                    catch (AcctIDException) { continue; }
                    // Skipped rows stay in the table, because GetData itself never deletes.
                    if (acct == null)
                        continue;
                    result.Add(new ShortCutInfo
                    {
                        AcctID = acct,
                        ShortCutKey1 = row.ShortCutKey1,
                        ShortCutKey2 = row.ShortCutKey2,
                        SymbolID = row.SymbolID,
                        OrderPrice = row.OrderPrice,
                        MktPrice = row.MktPrice,
                        BSFlag = row.BSFlag,
                        OrderQty = row.OrderQty,
                        SFFlag = row.SFFlag,
                        OCFlag = row.OCFlag,
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Replaces the user's saved shortcut orders with these: rows of logged-in accounts and of
        /// accounts no longer known are removed (as 040 does), rows of other accounts stay.
        /// </summary>
        public static void SaveData(IEnumerable<ShortCutInfo> infos)
        {
            if (infos == null)
                return;
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                // The deletes and inserts commit together at CommitTransaction. An exception
                // before that point means the commit call is never reached.
                conn.BeginTransaction();
                var known = new List<long>();
                // A null account list is treated as empty, which also skips the cleanup of unknown
                // accounts below.
                foreach (AccountInfo acct in AccountCenter.Instance.AccountInfos ?? new List<AccountInfo>())
                {
                    // Only logged-in accounts lose their rows here. Rows of accounts that are
                    // listed but not logged in are kept.
                    if (acct.IsLoginCheck)
                        SHORTCUTORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode && x.InternalAcctID == acct.InternalAcctId).Delete();
                    known.Add(acct.InternalAcctId);
                }
                // The guard matters because, with no known accounts, !known.Contains would match
                // every row of the user and delete them all. Example: with accounts 1 (logged in)
                // and 2 (not) and saved rows for 1, 2 and 3, the rows of 1 and 3 are deleted and
                // the row of 2 stays. The given items are then inserted.
                if (known.Count > 0)
                    SHORTCUTORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode && !known.Contains(x.InternalAcctID)).Delete();
                // Each item needs a non-null AcctID and Account, since the account id is read from
                // it. ToList takes a snapshot of the sequence before inserting.
                foreach (var item in infos.ToList())
                {
                    new SHORTCUTORDER
                    {
                        AuthCode = GlobalContext.UserContext.AuthCode,
                        InternalAcctID = item.AcctID.Account.InternalAcctId,
                        ShortCutKey1 = item.ShortCutKey1,
                        ShortCutKey2 = item.ShortCutKey2,
                        SymbolID = item.SymbolID,
                        OrderPrice = item.OrderPrice,
                        MktPrice = item.MktPrice,
                        BSFlag = item.BSFlag,
                        OrderQty = item.OrderQty,
                        SFFlag = item.SFFlag,
                        OCFlag = item.OCFlag,
                    }.Insert();
                }
                conn.CommitTransaction();
            }
        }

        /// <summary>
        /// The confirmation choice saved for a menu, or null when none is saved.
        /// </summary>
        public static CONFIRMORDER GetCONFIRMORDERData(string menuName)
        {
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                // If several rows share the user and menu, the first one found is returned.
                // SaveCONFIRMORDERData keeps at most one by deleting before inserting.
                return CONFIRMORDER.Records.FirstOrDefault(x => x.AuthCode == GlobalContext.UserContext.AuthCode && x.MeunName == menuName);
            }
        }

        /// <summary>
        /// Saves the confirmation choice of data.MeunName, replacing the one saved before.
        /// </summary>
        public static void SaveCONFIRMORDERData(CONFIRMORDER data)
        {
            if (data == null)
                return;
            // The passed object is changed: its AuthCode is overwritten with the current user's,
            // so callers need not set it.
            data.AuthCode = GlobalContext.UserContext.AuthCode;
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                conn.BeginTransaction();
                // Deleting and then inserting inside one transaction keeps a single row per
                // AuthCode and MeunName.
                CONFIRMORDER.Records.Where(x => x.AuthCode == data.AuthCode && x.MeunName == data.MeunName).Delete();
                data.Insert();
                conn.CommitTransaction();
            }
        }
    }

    /// <summary>
    /// Whether orders of a menu go out without a confirmation dialog (DirectOrder 'Y') or not ('N').
    /// </summary>
    [BLToolkit.DataAccess.TableName("ConfirmOrder")]
    public class CONFIRMORDER : QuadeRia.Common.Database.ModelBase<CONFIRMORDER>
    {
        static CONFIRMORDER()
        {
            // A static constructor runs once, before the first use of CONFIRMORDER, so the table
            // schema is brought up through the updater before any Records query on it.
            QuadeRia.Common.Database.DBHelper.UpdateTableSchema<CONFIRMORDERUpdater>(GlobalContext.UserContext.UserDB);
        }
        private class CONFIRMORDERUpdater : QuadeRia.Common.Database.DBPartUpdater<CONFIRMORDERUpdater>
        {
            static CONFIRMORDERUpdater()
            {
                // The updater's action list is set fresh and its version set to 0 before the
                // CREATE TABLE action is added.
                Actions[typeof(CONFIRMORDERUpdater)] = new List<QuadeRia.Common.Database.UpdateAction>();
                Versions[typeof(CONFIRMORDERUpdater)] = 0;
                AddUpdateAction(typeof(CONFIRMORDERUpdater), @"CREATE TABLE ConfirmOrder(
AuthCode VARCHAR2(100) NOT NULL,
MEUNNAME VARCHAR2(100) NOT NULL,
DIRECTORDER tinyint NOT NULL
);");
            }
        }

        [BLToolkit.Validation.Required]
        public string AuthCode { get; set; }

        [BLToolkit.Validation.Required]
        public string MeunName { get; set; }

        /// <summary>
        /// Held as a char in the class and in a tinyint column in the table.
        /// </summary>
        [BLToolkit.Validation.Required]
        public char DirectOrder { get; set; }
    }

    /// <summary>
    /// One saved shortcut order (ShortCutInfo) of a user.
    /// </summary>
    [BLToolkit.DataAccess.TableName("ShortCutOrder")]
    public class SHORTCUTORDER : QuadeRia.Common.Database.ModelBase<SHORTCUTORDER>
    {
        static SHORTCUTORDER()
        {
            // Same once-per-type schema step as CONFIRMORDER, for the ShortCutOrder table.
            QuadeRia.Common.Database.DBHelper.UpdateTableSchema<SHORTCUTORDERUpdater>(GlobalContext.UserContext.UserDB);
        }
        private class SHORTCUTORDERUpdater : QuadeRia.Common.Database.DBPartUpdater<SHORTCUTORDERUpdater>
        {
            static SHORTCUTORDERUpdater()
            {
                Actions[typeof(SHORTCUTORDERUpdater)] = new List<QuadeRia.Common.Database.UpdateAction>();
                Versions[typeof(SHORTCUTORDERUpdater)] = 0;
                AddUpdateAction(typeof(SHORTCUTORDERUpdater), @"CREATE TABLE ShortCutOrder(
AuthCode VARCHAR2(100) NOT NULL,
INTERNALACCTID INT64 NOT NULL,
SHORTCUTKEY1 VARCHAR2(10),
SHORTCUTKEY2 VARCHAR2(10),
SYMBOLID VARCHAR2(20) NOT NULL,
ORDERPRICE DOUBLE NOT NULL,
MKTPRICE tinyint NOT NULL,
BSFLAG tinyint NOT NULL,
ORDERQTY INT64 NOT NULL,
SFFLAG tinyint NOT NULL,
OCFLAG tinyint NOT NULL
);");
            }
        }

        [BLToolkit.Validation.Required]
        public string AuthCode { get; set; }
        public long InternalAcctID { get; set; }
        public string ShortCutKey1 { get; set; }
        public string ShortCutKey2 { get; set; }
        public string SymbolID { get; set; }
        public double OrderPrice { get; set; }
        /// <summary>
        /// The char flags map to tinyint columns, and InternalAcctID and OrderQty map to INT64
        /// columns.
        /// </summary>
        public char MktPrice { get; set; }
        public char BSFlag { get; set; }
        public long OrderQty { get; set; }
        public char SFFlag { get; set; }
        public char OCFlag { get; set; }
    }
}
