/*
 * Tests DataManage, which saves and reads per-user settings from the user database of
 * GlobalContext.UserContext. Each test instance gets its own temporary database file, named by a
 * new Guid, and points a new UserContext at it; Dispose disposes that context and then deletes the
 * file. UserDBUpdater gives the pool's updater type an empty list of update actions and version 0
 * in DBUpdater's shared tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LoginItem = Protocol.QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem;
using Cubic.Account;
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.Trade;
using Protocol;
using QuadeRia.Common.Database;
using Xunit;

namespace Cubic.Tests.Business
{
    public class UserDBUpdater : DBUpdater
    {
        static UserDBUpdater()
        {
            // Set in the static constructor, so they are in place before
            // CreateDBConnectionPool<UserDBUpdater> first touches this type.
            Actions[typeof(UserDBUpdater)] = new List<UpdateAction>();
            Versions[typeof(UserDBUpdater)] = 0;
        }
    }

    public class DataManageTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public void Dispose()
        {
            GlobalContext.UserContext.Dispose();
            File.Delete(file);
        }

        [Fact]
        public void TheLastSavedConfirmChoiceOfAMenuIsReadBack()
        {
            GlobalContext.UserContext = new UserContext { AuthCode = "A1", UserDB = DBHelper.CreateDBConnectionPool<UserDBUpdater>(file) };
            DataManage.SaveCONFIRMORDERData(new CONFIRMORDER { MeunName = "FuturePrerequisiteOrder", DirectOrder = 'Y' });
            // Two saves for the same menu; the test expects the later choice, 'N', to be the one
            // read back.
            DataManage.SaveCONFIRMORDERData(new CONFIRMORDER { MeunName = "FuturePrerequisiteOrder", DirectOrder = 'N' });

            Assert.Equal('N', DataManage.GetCONFIRMORDERData("FuturePrerequisiteOrder").DirectOrder);
            // A menu that was never saved reads as null.
            Assert.Null(DataManage.GetCONFIRMORDERData("StockPrerequisiteOrder"));
        }

        [Fact]
        public void AShortcutOfAnAccountWithoutOrderBookIsLeftOutAndKeptOnSave()
        {
            // Account 8 is known but not logged in, so the trade centre holds no order book for it.
            GlobalContext.UserContext = new UserContext { AuthCode = "A1", UserDB = DBHelper.CreateDBConnectionPool<UserDBUpdater>(file) };
            var accounts = new AccountCenter();
            // Instance has a non-public setter, so reflection makes this center the one DataManage
            // and TradeCenter find.
            typeof(AccountCenter).GetProperty("Instance").GetSetMethod(true).Invoke(null, new object[] { accounts });
            // An empty figures answer: account 8 is known from the logon list alone.
            accounts.AddAccounts(new List<LoginItem> { new LoginItem { InternalAcctId = 8, AcctID = "1002", AcctAttribute = 'S', LastLoginValidFlag = 'N' } }, new QRYMultiAccountANS());
            TradeCenter.Initialize();
            using (GlobalContext.UserContext.UserDB.GetConnection())
                new SHORTCUTORDER { AuthCode = "A1", InternalAcctID = 8, ShortCutKey1 = "Ctrl", ShortCutKey2 = "1", SymbolID = "1600000", BSFlag = 'B', OrderQty = 100 }.Insert();

            // The only shortcut belongs to account 8, which has no order book, so the list is
            // empty.
            Assert.Empty(DataManage.GetData());
            // Saving that empty list is expected to keep the stored row of account 8 rather than
            // remove it.
            DataManage.SaveData(DataManage.GetData());
            using (GlobalContext.UserContext.UserDB.GetConnection())
                Assert.Equal(8L, SHORTCUTORDER.Records.ToList().Single().InternalAcctID);
        }
    }
}
