/*
 * Checks that saving an empty pick-order list keeps the cash-mode row of an account that is known
 * but not logged in and the stock-mode row of the logged-in account, while the cash-mode rows of
 * the logged-in account and of an unknown account go. Each run uses a fresh database file,
 * installs a user context and an account center, seeds rows, saves, then reads the table back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LoginItem = Protocol.QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem;
using Cubic.Account;
using Cubic.GlobalInfo;
using Cubic.StockUCPickedOrderWindow;
using Cubic.Tests.Business;
using Protocol;
using QuadeRia.Common.Database;
using Xunit;

namespace Cubic.Tests.StockUCPickedOrder
{
    public class DataManageTests : IDisposable
    {
        /// <summary>
        /// A new GUID-named file for each instance, so runs never share a database.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        /// <summary>
        /// Runs after each test: the user context is disposed first, then its database file is
        /// removed.
        /// </summary>
        public void Dispose()
        {
            GlobalContext.UserContext.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void SavingKeepsTheRowsOfAccountsNotLoggedIn()
        {
            // "A1" is also the AuthCode given to every seeded row.
            GlobalContext.UserContext = new UserContext { AuthCode = "A1", UserDB = DBHelper.CreateDBConnectionPool<UserDBUpdater>(file) };
            var accounts = new AccountCenter();
            // Instance has a non-public setter, so reflection installs this center for code that
            // reads AccountCenter.Instance.
            typeof(AccountCenter).GetProperty("Instance").GetSetMethod(true).Invoke(null, new object[] { accounts });
            accounts.AddAccounts(new List<LoginItem>
            {
                new LoginItem { InternalAcctId = 7, AcctID = "1001", AcctAttribute = 'C', LastLoginValidFlag = 'Y' },
                new LoginItem { InternalAcctId = 8, AcctID = "1002", AcctAttribute = 'C', LastLoginValidFlag = 'N' },
            }, new QRYMultiAccountANS());
            // 7 logged in, 8 not logged in, 9 no longer known; one stock-mode row of 7.
            using (GlobalContext.UserContext.UserDB.GetConnection())
            {
                foreach (long acct in new long[] { 7, 8, 9 })
                    new STOCKPICKORDER { AuthCode = "A1", AcctMode = 'C', InternalAcctID = acct, SymbolID = "1600000", BSType1 = 'B', BSType2 = 'S' }.Insert();
                new STOCKPICKORDER { AuthCode = "A1", AcctMode = 'S', InternalAcctID = 7, SymbolID = "1600000", BSType1 = 'B', BSType2 = 'S' }.Insert();
            }

            // Saving an empty list with true; the assertion below expects C7 and C9 to be gone
            // afterwards.
            DataManage.SaveData(new List<UCPickedOrderInfo>(), true);

            // Each row becomes its mode letter plus account id, sorted, so the result can be
            // compared whatever order the table yields.
            using (GlobalContext.UserContext.UserDB.GetConnection())
                Assert.Equal(new[] { "C8", "S7" }, STOCKPICKORDER.Records.ToList().Select(x => x.AcctMode + x.InternalAcctID.ToString()).OrderBy(x => x).ToArray());
        }
    }
}
