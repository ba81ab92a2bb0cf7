/*
 * Loads and saves the current user's future condition orders between the user database table and
 * the window's ConditionOrderItem list. GetData keeps rows whose account is found and
 * login-checked, and rebuilds each condition object from its stored string. It sets aside, in a
 * static list, rows whose source symbol cannot be resolved. SaveData replaces the stored rows
 * inside one transaction and writes the set-aside rows back, so those rows survive only if GetData
 * ran before SaveData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using Cubic.GlobalInfo;
using Cubic.Trade;
using QuadeRia.Common.Database;
using BLToolkit.Data.Linq;
using Cubic.Quotation;
using Cubic.Account;

namespace Cubic.FuturePrerequisiteOrderWindow
{
    static class DataAccess
    {
        /// <summary>
        /// Shared between calls: cleared and refilled by each GetData, then reinserted by SaveData
        /// after it deletes the stored rows.
        /// </summary>
        private static List<FUTURECONDITIONORDER> UnresolvedRecords = new List<FUTURECONDITIONORDER>();

        internal static ObservableCollection<ConditionOrderItem> GetData()
        {
            ObservableCollection<ConditionOrderItem> ConditionOrderRecords = new ObservableCollection<ConditionOrderItem>();

            using (QuadeRia.Common.Database.DBConnection db = GlobalContext.UserContext.UserDB.GetConnection())
            {
                // Only rows carrying the current user's AuthCode are read.
                List<FUTURECONDITIONORDER> Records = FUTURECONDITIONORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode).ToList();
                UnresolvedRecords.Clear();
                
                if(Records != null)
                {
                    foreach(FUTURECONDITIONORDER item in Records)
                    {
                        AccountInfo AcctInfo = AccountCenter.Instance.GetAccount(item.InternalAcctId);

                        // Skipped rows of accounts that exist but are not login-checked stay in
                        // the table, because SaveData deletes only rows of login-checked accounts
                        // and rows of accounts AccountCenter no longer lists.
                        if (AcctInfo == null || !AcctInfo.IsLoginCheck)
                            continue;

                        ConditionOrderItem conditonOrderItem = new ConditionOrderItem();
                        conditonOrderItem.AcctID = TradeCenter.TraCenter.GetAcctID(item.InternalAcctId);

                        conditonOrderItem.OrderSymbol = QuotationCenter.QuotCenter.GetSymbol(item.SymbolID);

                        conditonOrderItem.BSType = item.BSType;

                        conditonOrderItem.OCFlag = item.OCFlag;

                        conditonOrderItem.MktPrice = item.MktPrice;

                        conditonOrderItem.OrderPrice = item.OrderPrice;

                        conditonOrderItem.OrderQty = item.OrderQty;

                        conditonOrderItem.SourceSymbol = QuotationCenter.QuotCenter.GetSymbol(item.SourceSymbolID);

                        // A row whose source symbol can no longer be resolved is dropped from the
                        // list and kept aside so that SaveData writes it back.
                        if (conditonOrderItem.SourceSymbol == null)
                        {
                            UnresolvedRecords.Add(item);
                            continue;
                        }

                        // Each condition gets a fresh object even when its stored string is empty.
                        // SetCondition fills it in only when the string parses.
                        conditonOrderItem.KnockPrice = new CKnockPrice();
                        SetCondition(conditonOrderItem.KnockPrice, item.KnockPriceCondition);

                        conditonOrderItem.Diff = new CDiff();
                        SetCondition(conditonOrderItem.Diff, item.DiffCondition);

                        conditonOrderItem.DiffRate = new CDiffRate();
                        SetCondition(conditonOrderItem.DiffRate, item.DiffRateCondition);

                        conditonOrderItem.SellPrice = new CSellPrice();
                        SetCondition(conditonOrderItem.SellPrice, item.SellPriceCondition);

                        conditonOrderItem.BuyPrice = new CBuyPrice();
                        SetCondition(conditonOrderItem.BuyPrice, item.BuyPriceCondition);

                        conditonOrderItem.TotalKnockQty = new CTotalKnockQty();
                        SetCondition(conditonOrderItem.TotalKnockQty, item.TotalKnockQtyCondition);

                        // Unlike the source symbol, a compare symbol that cannot be resolved does
                        // not drop the row.
                        conditonOrderItem.CompareSymbol = QuotationCenter.QuotCenter.GetSymbol(item.CompareSymbolID);

                        conditonOrderItem.Spread = new CSpread();
                        SetCondition(conditonOrderItem.Spread, item.SpreadCondition);
                        
                        conditonOrderItem.Time = new CTime();
                        SetCondition(conditonOrderItem.Time, item.TimeCondition);

                        conditonOrderItem.Warning = item.Warning;
                        conditonOrderItem.Refreash();
                        ConditionOrderRecords.Add(conditonOrderItem);
                    }
                }
            }

            return ConditionOrderRecords;
        }

        /// <summary>
        /// Parses a stored condition of the form option^content^relation into a condition object
        /// owned by the caller. For example, "X^12.5^Y" splits into three parts, so IsChecked
        /// becomes true and Content becomes 12.5. Option and Relation are set only when X and Y
        /// equal a ModeFactory name. A blank string, or one that does not split into exactly three
        /// parts, returns before IsChecked is set.
        /// </summary>
        private static void SetCondition(ConditionBase condition, string conditonStr)
        {
            if (string.IsNullOrWhiteSpace(conditonStr))
            {
                condition = null;
                return;
            }

            string[] sp = conditonStr.Split('^');
            if (sp.Length != 3)
            {
                condition = null;
                return;
            }

            condition.IsChecked = true;

            if (sp[0].ToString().Equals(ModeFactory._GradeOrEqual.Name))
                condition.Option = ModeFactory._GradeOrEqual;
            else if (sp[0].ToString().Equals(ModeFactory._LessOrEqual.Name))
                condition.Option = ModeFactory._LessOrEqual;

            // A time condition stores a time of day that is joined to today's short date before
            // parsing. Other conditions parse the middle part as a double, which throws on text
            // that is not a number.
            if (condition is CTime)
                condition.Content = DateTime.Parse(string.Format("{0} {1}", DateTime.Now.ToShortDateString(), sp[1]));
            else
                condition.Content = Convert.ToDouble(sp[1]);

            if (sp[2].ToString().Equals(ModeFactory._And.Name))
                condition.Relation = ModeFactory._And;
            else if (sp[2].ToString().Equals(ModeFactory._Or.Name))
                condition.Relation = ModeFactory._Or;
        }

        /// <summary>
        /// Deletes the current user's rows of login-checked accounts and of accounts no longer
        /// listed, then inserts every item in the list and reinserts the held-back unresolved rows.
        /// </summary>
        internal static void SaveData(ObservableCollection<ConditionOrderItem> ConditionOrderRecords)
        {
            using (QuadeRia.Common.Database.DBConnection db = GlobalContext.UserContext.UserDB.GetConnection())
            {
                db.BeginTransaction();
                List<AccountInfo> acctList = AccountCenter.Instance.AccountInfos;

                List<long> aacctList = new List<long>();
                if (acctList != null && acctList.Count > 0)
                {
                    foreach (AccountInfo item in acctList)
                    {
                        if (item.IsLoginCheck)
                            FUTURECONDITIONORDER.Records.Where(p => p.AuthCode == GlobalContext.UserContext.AuthCode && p.InternalAcctId == item.InternalAcctId).Delete();
                        
                        // Every known account is collected, login-checked or not, so the next
                        // delete removes only rows of accounts AccountCenter no longer lists.
                        aacctList.Add(item.InternalAcctId);
                    }
                }

                if (aacctList.Count>0)
                    FUTURECONDITIONORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode && !aacctList.Contains(x.InternalAcctId)).Delete();

                foreach (ConditionOrderItem item in ConditionOrderRecords)
                {

                    // AcctID, OrderSymbol and SourceSymbol are dereferenced, so each item needs
                    // all three set. Unchecked conditions are stored as null.
                    FUTURECONDITIONORDER conditionitem = new FUTURECONDITIONORDER()
                    {
                        AuthCode = GlobalContext.UserContext.AuthCode,
                        InternalAcctId = item.AcctID.Account.InternalAcctId,
                        SymbolID = item.OrderSymbol.ServerCode,

                        BSType = item.BSType,
                        OCFlag = item.OCFlag,
                        MktPrice = item.MktPrice,


                        OrderPrice = item.OrderPrice,
                        OrderQty = item.OrderQty,

                        SourceSymbolID = item.SourceSymbol.ServerCode,

                        KnockPriceCondition = OrderItemToString(item.KnockPrice),
                        DiffCondition = OrderItemToString(item.Diff),
                        DiffRateCondition = OrderItemToString(item.DiffRate),
                        SellPriceCondition = OrderItemToString(item.SellPrice),
                        BuyPriceCondition = OrderItemToString(item.BuyPrice),
                        TotalKnockQtyCondition = OrderItemToString(item.TotalKnockQty),
                        SpreadCondition = OrderItemToString(item.Spread),
                        TimeCondition = OrderItemToString(item.Time),
                        CompareSymbolID = (item.CompareSymbol == null ? string.Empty : item.CompareSymbol.ServerCode),

                        Warning = item.Warning
                    };

                    conditionitem.Insert();
                }

                // Held-back rows are reinserted only for the current user and a login-checked
                // account, matching the rows deleted above.
                foreach (FUTURECONDITIONORDER item in UnresolvedRecords)
                {
                    if (item.AuthCode == GlobalContext.UserContext.AuthCode && acctList != null && acctList.Any(a => a.IsLoginCheck && a.InternalAcctId == item.InternalAcctId))
                        item.Insert();
                }

                db.CommitTransaction();
            }
        }

        /// <summary>
        /// The inverse of SetCondition: an unchecked condition gives null. Otherwise Option name X,
        /// Content 12.5 and Relation name Y give "X^12.5^Y", with Content formatted by
        /// string.Format under the current culture.
        /// </summary>
        private static string OrderItemToString(ConditionBase item)
        {
            if (!item.IsChecked)
                return null;

            return string.Format("{0}^{1}^{2}", item.Option.Name, item.Content, item.Relation.Name);
        }
    }
}
