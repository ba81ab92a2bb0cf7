/*
 * Loads and saves the current user's two-condition pick orders in the FuturePickOrder table of the
 * user database, keyed by AuthCode. GetData turns each row into a UCPickedOrderInfo. It skips rows
 * whose account is absent or not login-checked and rows whose symbol does not resolve. Columns
 * ending in 1 and 2 fill the first and second condition. SaveData rewrites the table from the
 * window's list inside one transaction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BLToolkit.Data.Linq;
using Cubic.Account;
using Cubic.GlobalInfo;
using Cubic.Trade;

namespace Cubic.FutureUCPickedOrderWindow
{
    /// <summary>
    /// Moves two-select-one entries between the user's FuturePickOrder table and the window, keyed
    /// by the current user's AuthCode (as 021's DataAccess does for conditional orders).
    /// </summary>
    static class DataAccess
    {
        /// <summary>
        /// Loads the entries of accounts that exist and have passed login check.
        /// </summary>
        internal static ObservableCollection<UCPickedOrderInfo> GetData()
        {
            var infos = new ObservableCollection<UCPickedOrderInfo>();
            using (QuadeRia.Common.Database.DBConnection db = GlobalContext.UserContext.UserDB.GetConnection())
            {
                // ToList runs the query while the connection is open, before any account is looked
                // up.
                foreach (FUTUREPICKORDER row in FUTUREPICKORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode).ToList())
                {
                    AccountInfo acctInfo = AccountCenter.Instance.GetAccount(row.InternalAcctId);
                    // Skipped rows stay in the table. SaveData deletes rows only for login-checked
                    // or unknown accounts.
                    if (acctInfo == null || !acctInfo.IsLoginCheck)
                        continue;
                    var info = new UCPickedOrderInfo();
                    info.AcctID = TradeCenter.TraCenter.GetAcctID(row.InternalAcctId) as CNAcctID;
                    info.SymbolID = row.SymbolID;
                    // A row is dropped when Symbol is still null after SymbolID is set.
                    if (info.Symbol == null)
                        continue;
                    // Columns ending in 1 go to First_Condition and those ending in 2 to
                    // Second_Condition. SaveData writes them back in the same pairing.
                    Fill(info.First_Condition, row.BSType1, row.OCFlag1, row.OrderQty1, row.OrderPrice1, row.MktPrice1, row.Price1);
                    Fill(info.Second_Condition, row.BSType2, row.OCFlag2, row.OrderQty2, row.OrderPrice2, row.MktPrice2, row.Price2);
                    info.Caution = row.Caution;
                    infos.Add(info);
                }
            }
            return infos;
        }

        /// <summary>
        /// Price is stored in the condition's Value, separately from OrderPrice.
        /// </summary>
        private static void Fill(ConditionBase condition, char bsType, char ocFlag, long orderQty, double orderPrice, char mktPrice, double price)
        {
            condition.BSType = bsType;
            condition.OCFlag = ocFlag;
            condition.OrderQty = orderQty;
            condition.OrderPrice = orderPrice;
            condition.MktPrice = mktPrice;
            condition.Value = price;
        }

        /// <summary>
        /// Rewrites this user's rows in one transaction: rows of logged-in accounts and of accounts
        /// no longer known are removed, then the current list is inserted.
        /// </summary>
        internal static void SaveData(ObservableCollection<UCPickedOrderInfo> infos)
        {
            using (QuadeRia.Common.Database.DBConnection db = GlobalContext.UserContext.UserDB.GetConnection())
            {
                // All deletes and inserts below run in this one transaction, which is committed at
                // the end.
                db.BeginTransaction();
                var known = new List<long>();
                foreach (AccountInfo item in AccountCenter.Instance.AccountInfos ?? new List<AccountInfo>())
                {
                    // Only login-checked accounts lose their rows here. Rows of known accounts
                    // that are not login-checked are kept, matching GetData, which leaves them out
                    // of the window.
                    if (item.IsLoginCheck)
                        FUTUREPICKORDER.Records.Where(p => p.AuthCode == GlobalContext.UserContext.AuthCode && p.InternalAcctId == item.InternalAcctId).Delete();
                    // Every known account goes into known, whether logged in or not.
                    known.Add(item.InternalAcctId);
                }
                // Deletes rows of accounts no longer known. For example, with known {1, 2}, a row
                // for account 3 is removed. With no known accounts this step is skipped.
                if (known.Count > 0)
                    FUTUREPICKORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode && !known.Contains(x.InternalAcctId)).Delete();
                // Each entry needs an account and a symbol, because both are dereferenced. The
                // symbol is stored by its ServerCode.
                foreach (UCPickedOrderInfo info in infos)
                {
                    ConditionBase first = info.First_Condition, second = info.Second_Condition;
                    new FUTUREPICKORDER
                    {
                        AuthCode = GlobalContext.UserContext.AuthCode,
                        InternalAcctId = info.AcctID.Account.InternalAcctId,
                        SymbolID = info.Symbol.ServerCode,
                        BSType1 = first.BSType, BSType2 = second.BSType,
                        OCFlag1 = first.OCFlag, OCFlag2 = second.OCFlag,
                        OrderQty1 = first.OrderQty, OrderQty2 = second.OrderQty,
                        OrderPrice1 = first.OrderPrice, OrderPrice2 = second.OrderPrice,
                        MktPrice1 = first.MktPrice, MktPrice2 = second.MktPrice,
                        Price1 = first.Value, Price2 = second.Value,
                        Caution = info.Caution
                    }.Insert();
                }
                // Reached only if every delete and insert returned without an exception.
                db.CommitTransaction();
            }
        }
    }
}
