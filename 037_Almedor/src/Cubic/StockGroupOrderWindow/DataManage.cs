/*
 * Loads and saves the group order templates kept in the local GroupOrder table, and fetches the
 * delegated group orders held on the server. GetGroupTemplateData reads the rows for the current
 * AuthCode and folds them into one template per group name, keeping only rows whose account is
 * known and login-checked. SaveData rewrites the stored rows for the current AuthCode inside one
 * transaction and then inserts every item of every template. GetGroupProxyData sends a query
 * request and turns each answer item into a proxy entry, and GetNewProxyName numbers repeated
 * basket names. GROUPORDER maps the table, and its static constructor creates the schema before
 * the type is first used.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BLToolkit.Data.Linq;
using Cubic.Account;
using Cubic.GlobalInfo;
using QuadeRia.Common.Utils;
using System;

namespace Cubic.StockGroupOrderWindow
{
    /// <summary>
    /// 数据管理数据库中数据
    /// </summary>
    internal static class DataManage
    {

        /// <summary>
        /// 读取数据库中群组下单信息
        /// </summary>
        /// <returns></returns>
        internal static ObservableCollection<OrderGroupTemplate> GetGroupTemplateData()
        {
            // Rows are grouped by GroupName into this list. For example, rows (A, acct1), (A,
            // acct2) and (B, acct1) give template A with two items and template B with one.
            var result = new ObservableCollection<OrderGroupTemplate>();

            // The reading loop runs while this UserDB connection is held open, and the connection
            // is disposed when the block ends.
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                var GroupStructs = from x in GROUPORDER.Records
                                   where x.AuthCode == GlobalContext.UserContext.AuthCode
                                   select x;
                if (GroupStructs != null)
                {
                    foreach (var group in GroupStructs)
                    {
                        // Rows whose account is not found, or is not login-checked, are skipped
                        // silently and are not removed from the table here.
                        AccountInfo account = AccountCenter.Instance.GetAccount(group.InternalAcctID);

                        if (account != null)
                        {
                            var hasloginaccount = account.IsLoginCheck;

                            if (hasloginaccount)
                            {
                                // The first row seen for a group name creates the template and
                                // sets its HotKey, and later rows with the same name only add
                                // items.
                                OrderGroupTemplate template = result.FirstOrDefault(x => x.GroupName == group.GroupName);

                                if (template == null)
                                {
                                    template = new OrderGroupTemplate(group.GroupName);
                                    template.HotKey = group.HotKey;
                                    result.Add(template);
                                }

                                // The template is added to the result before the item is built, so
                                // a group whose items all come back null still shows up, with no
                                // items.
                                var item = OrderGroupItem.CreateOrderGroupItem(group.InternalAcctID, group.SymbolID, group.BSType, group.OCFlag);
                                if (item != null)
                                {
                                    item.PriceStrategy = group.PriceStategy;
                                    item.OrderQty = group.OrderQty;
                                    template.GroupItems.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// 保存群组订单构建模板树中的信息
        /// </summary>
        /// <param name="GroupInfo"></param>
        internal static void SaveData(IEnumerable<OrderGroupTemplate> GroupInfo)
        {
            // A null argument returns before any database work, so the stored rows stay unchanged.
            if (GroupInfo == null)
            {
                return;
            }
            using (var conn = GlobalContext.UserContext.UserDB.GetConnection())
            {
                // The deletes and inserts below share this transaction, and CommitTransaction is
                // reached only if none of them throws.
                conn.BeginTransaction();

                List<AccountInfo> loginaccounts = AccountCenter.Instance.AccountInfos;
                List<long> accountlist = new List<long>();
                if (loginaccounts != null && loginaccounts.Count > 0)
                {
                    foreach (var item in loginaccounts)
                    {
                        // Only login-checked accounts have their rows cleared here, but every
                        // known account goes into accountlist. Rows for known accounts that are
                        // not logged in are therefore kept.
                        if (item.IsLoginCheck)
                        {
                            GROUPORDER.Records.Where(p => p.AuthCode == GlobalContext.UserContext.AuthCode
                                                    && p.InternalAcctID == item.InternalAcctId).Delete();
                        }
                        accountlist.Add(item.InternalAcctId);
                    }
                }
                // This deletes rows for accounts missing from AccountInfos. When that list is
                // empty, the step is skipped and no rows are removed by this rule.
                if (accountlist.Count > 0)
                {
                    GROUPORDER.Records.Where(x => x.AuthCode == GlobalContext.UserContext.AuthCode
                                                                      && !accountlist.Contains(x.InternalAcctID)).Delete();
                }
                //遍历数据，插到数据库中
                foreach (var template in GroupInfo)
                {
                    // ToList takes a snapshot of the items. GroupName and HotKey are copied onto
                    // every row of a template, which is how GetGroupTemplateData rebuilds them.
                    foreach (var item in template.GroupItems.ToList())
                    {
                        var group = new GROUPORDER
                        {
                            AuthCode = GlobalContext.UserContext.AuthCode,
                            BSType = item.BSType,
                            GroupName = template.GroupName,
                            HotKey = template.HotKey,
                            InternalAcctID = item.AcctID.Account.InternalAcctId,
                            OCFlag = item.OCFlag,
                            OrderQty = item.OrderQty,
                            PriceStategy = item.PriceStrategy,
                            SymbolID = item.Symbol.ServerCode,
                        };
                        group.Insert();
                    }
                }
                conn.CommitTransaction();
            }
        }
        /// <summary>
        /// 查询存储告诉的群组代下单信息
        /// </summary>
        /// <returns></returns>
        internal static ObservableCollection<GroupOrderProxyInfo> GetGroupProxyData()
        {
            var result = new ObservableCollection<GroupOrderProxyInfo>();

			Protocol.QRYGroupOrderANS ans = null;
			try
			{
                // The 15000 value is cast to Cubic.Connection.Timeout for the request. Any failure
                // is rethrown with a fixed message and the original as inner exception.
                ans = RequestCenter.ReqCenter.Request(new Protocol.QRYGroupOrderREQ(), (Cubic.Connection.Timeout)15000) as Protocol.QRYGroupOrderANS;
			}
			catch (Exception ex)
			{
                throw new Exception("查询群组信息失败！", ex);
			}
            // A null answer or a null group list gives an empty collection.
            if (ans != null && ans.GroupOrderInfoGroup != null)
			{
            foreach (Protocol.QRYGroupOrderANS.GroupOrderInfo.GroupOrderInfoItem item in ans.GroupOrderInfoGroup)
				{
                    // An item that throws while being converted is skipped, and the other items
                    // are still added.
                    try
                    {
                        // Each name is numbered against the entries already in result, so baskets
                        // X, X and Y become X/1, X/2 and Y/1.
                        result.Add(new GroupOrderProxyInfo(item.BatchSerialNo,
                                                           GetNewProxyName(item.BasketName, result),
                                                               item.OrderTime));
                    }
                    catch (Exception)
                    { }
				}
			}
            return result;
        }

        /// <summary>
        /// Returns the basket name with a number one above the highest Num among items of the same
        /// name, or 1 if there are none.
        /// </summary>
        private static BasketName GetNewProxyName(string basketname, IEnumerable<GroupOrderProxyInfo> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            // A blank or whitespace name is replaced by a fixed placeholder text, so unnamed
            // baskets are numbered together under it.
            if (string.IsNullOrWhiteSpace(basketname))
            {
                basketname = "无名群组，有问题！";
            }
            int num = 0;
            IEnumerable<GroupOrderProxyInfo> existitems = items.Where(x => x.Name.Name == basketname);
            if (existitems != null && existitems.Count() > 0)
            {
                // Max is used rather than a count, so existing numbers 1 and 3 give 4.
                num = existitems.Max(x => x.Name.Num);
            }
            num = num + 1;
            return new BasketName(basketname, num);
        }
    }

    [BLToolkit.DataAccess.TableName("GroupOrder")]
    public class GROUPORDER : QuadeRia.Common.Database.ModelBase<GROUPORDER>
    {
        /// <summary>
        /// Runs once, on the first use of the type, so the table schema is applied to UserDB before
        /// Records is queried or a row is inserted.
        /// </summary>
        static GROUPORDER()
        {
            QuadeRia.Common.Database.DBHelper.UpdateTableSchema<GROUPORDERUpdater>(
                 GlobalContext.UserContext.UserDB);
        }
        /// <summary>
        /// Registers an empty action list with version 0 for this updater, then adds one action,
        /// the CREATE TABLE statement. HotKey is declared COLLATE NOCASE, so the database compares
        /// it without regard to case.
        /// </summary>
        private class GROUPORDERUpdater : QuadeRia.Common.Database.DBPartUpdater<GROUPORDERUpdater>
        {
            static GROUPORDERUpdater()
            {
                Actions[typeof(GROUPORDERUpdater)] = new List<QuadeRia.Common.Database.UpdateAction>();
                Versions[typeof(GROUPORDERUpdater)] = 0;

                AddUpdateAction(typeof(GROUPORDERUpdater)
                    , @"CREATE TABLE GroupOrder(
AuthCode VARCHAR2(100) NOT NULL,
GROUPNAME VARCHAR2(10) NOT NULL,
SYMBOLID VARCHAR2(8) NOT NULL,
INTERNALACCTID INT64 NOT NULL,
BSTYPE tinyint NOT NULL,
OCFLAG tinyint NOT NULL,
PRICESTATEGY NVARCHAR2(2) NOT NULL,
ORDERQTY INT64 NOT NULL,
HOTKEY VARCHAR2(10) COLLATE NOCASE
);      
"
                    );
            }
        }
        #region AuthCode
        /// <summary>
        /// 授权码
        /// </summary>
        [BLToolkit.Validation.Required]
        public string AuthCode { get; set; }

        #endregion
        #region 群组名称
        [BLToolkit.Validation.Required]
        public string GroupName { get; set; }

        #endregion

        #region ServerCode
        /// <summary>
        /// server code
        /// </summary>
        [BLToolkit.Validation.Required]
        public string SymbolID { get; set; }
        #endregion

        #region InternalAccId
        /// <summary>
        /// 账户代码
        /// </summary>
        [BLToolkit.Validation.Required]
        public long InternalAcctID { get; set; }
        #endregion

        #region BSType
        /// <summary>
        /// BSType
        /// </summary>
        [BLToolkit.Validation.Required]
        public char BSType { get; set; }
        #endregion

        #region OCFalg
        /// <summary>
        /// OCFalg
        /// </summary>
        [BLToolkit.Validation.Required]
        public char OCFlag { get; set; }
        #endregion

        #region PriceStrategy
        /// <summary>
        /// PriceStrategy
        /// </summary>
        [BLToolkit.Validation.Required]
        public string PriceStategy { get; set; }
        #endregion

        #region OrderQty
        /// <summary>
        /// OrderQty and InternalAcctID are INT64 columns, while BSType and OCFlag are chars stored
        /// in tinyint columns.
        /// </summary>
        [BLToolkit.Validation.Required]
        public long OrderQty { get; set; }
        #endregion

        #region 快捷键
        [BLToolkit.Validation.Required]
        public string HotKey { get; set; }
        #endregion
    }
}
