/*
 * Checks that DataAccess keeps a stored futures condition order whose source symbol the quotation
 * center does not know. GetData leaves the order out of the items, and saving that empty list must
 * still leave the row in the user database. Each test uses its own temporary database file, which
 * Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using LoginItem = Protocol.QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem;
using Cubic.Account;
using Cubic.FuturePrerequisiteOrderWindow;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.Tests.Business;
using Cubic.Trade;
using Protocol;
using QuadeRia.Common.Database;
using Xunit;

namespace Cubic.Tests.FuturePrerequisiteOrder
{
    public class DataAccessTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public void Dispose()
        {
            // The user context owns the connection pool, so it is disposed before the file is
            // deleted.
            GlobalContext.UserContext.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void AnOrderWhoseSourceSymbolIsUnknownIsKeptOnSave()
        {
            if (QuotationCenter.QuotCenter == null)
                QuotationCenter.CreateQuotationCenter("test");
            // Sets up a user context with AuthCode A1 and a user database on the temp file.
            GlobalContext.UserContext = new UserContext { AuthCode = "A1", UserDB = DBHelper.CreateDBConnectionPool<UserDBUpdater>(file) };
            var accounts = new AccountCenter();
            typeof(AccountCenter).GetProperty("Instance").GetSetMethod(true).Invoke(null, new object[] { accounts });
            accounts.AddAccounts(new List<LoginItem> { new LoginItem { InternalAcctId = 7, AcctID = "1001", AcctAttribute = 'F', LastLoginValidFlag = 'Y' } }, new QRYMultiAccountANS());
            TradeCenter.Initialize();
            using (GlobalContext.UserContext.UserDB.GetConnection())
                new FUTURECONDITIONORDER { AuthCode = "A1", InternalAcctId = 7, SymbolID = "IF99", BSType = 'B', OCFlag = 'O', OrderQty = 1, OrderPrice = 3500, MktPrice = '0', SourceSymbolID = "IF99", CompareSymbolID = "" }.Insert();

            var items = DataAccess.GetData();
            // The stored row is not turned into an item.
            Assert.Empty(items);
            DataAccess.SaveData(items);
            using (GlobalContext.UserContext.UserDB.GetConnection())
                Assert.Equal("IF99", FUTURECONDITIONORDER.Records.ToList().Single().SourceSymbolID);
        }
    }
}
