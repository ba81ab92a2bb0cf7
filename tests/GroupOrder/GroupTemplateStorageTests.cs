/*
 * Checks that a group-order template with two orders is saved to the user database and read back
 * field for field, and that no item can be created for a symbol that no market holds. The test
 * builds its global state by hand: a user context on a temp database, a quotation center with a
 * test market holding two futures symbols, an account center with one stock account, and the trade
 * center. The finally block tears all of these down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Cubic.Account;
using Cubic.Connection;
using Cubic.GlobalInfo;
using Cubic.Quotation;
using Cubic.StockGroupOrderWindow;
using Cubic.Tests.Business;
using Cubic.Tests.Quotation;
using Cubic.Trade;
using Protocol;
using QuadeRia.Common.Database;
using Xunit;
using LoginItem = Protocol.QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem;

namespace Cubic.Tests.GroupOrder
{
    public class GroupTemplateStorageTests
    {
        [Fact]
        public void ATemplateOfTwoOrdersIsSavedAndReadBackAndAnUnknownSymbolIsRefused()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            GlobalContext.UserContext = new UserContext { AuthCode = "A1", UserDB = DBHelper.CreateDBConnectionPool<UserDBUpdater>(file) };
            ConnectionCenter.ConnCenter.Reset();
            QuotationCenter.CreateQuotationCenter("test");
            var market = QuotationTests.Market();
            // AddMarket is non-public, so reflection registers the test market in the current
            // center before the two symbols are added to it.
            typeof(QuotationCenter).GetMethod("AddMarket", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(QuotationCenter.QuotCenter, new object[] { market });
            market.Symbols.TryAdd("IF2409", new CNFSymbol(market, "IF2409", "IF2409"));
            market.Symbols.TryAdd("IF2412", new CNFSymbol(market, "IF2412", "IF2412"));
            try
            {
                var accounts = new AccountCenter();
                typeof(AccountCenter).GetProperty("Instance").GetSetMethod(true).Invoke(null, new object[] { accounts });
                accounts.AddAccounts(new List<LoginItem> { new LoginItem { InternalAcctId = 7, AcctID = "1001", AcctAttribute = 'S', LastLoginValidFlag = 'Y' } },
                    new QRYMultiAccountANS { MultiAccountGroup = new QRYMultiAccountANS.MultiAccount() });
                TradeCenter.Initialize();

                // The window's 新建 and 添加: two orders, then a symbol no market knows.
                var template = new OrderGroupTemplate("群组1") { HotKey = "1" };
                // An item is made from the account id, the symbol code and the buy/sell and
                // open/close flags; price strategy and quantity are set afterwards.
                var buy = OrderGroupItem.CreateOrderGroupItem(7, "IF2409", 'B', 'O');
                buy.PriceStrategy = "AT";
                buy.OrderQty = 2;
                var sell = OrderGroupItem.CreateOrderGroupItem(7, "IF2412", 'S', 'C');
                sell.PriceStrategy = "BP";
                sell.OrderQty = 1;
                template.GroupItems.Add(buy);
                template.GroupItems.Add(sell);
                // IF9999 is in no market, so no item is made.
                Assert.Null(OrderGroupItem.CreateOrderGroupItem(7, "IF9999", 'B', 'O'));

                DataManage.SaveData(new[] { template });
                var read = Assert.Single(DataManage.GetGroupTemplateData());
                Assert.Equal(new object[] { "群组1", "1" }, new object[] { read.GroupName, read.HotKey });
                // Items come back in the order added, each with its account id, server code,
                // flags, strategy and quantity.
                Assert.Equal(new object[] { 7L, "IF2409", 'B', 'O', "AT", 2L, 7L, "IF2412", 'S', 'C', "BP", 1L },
                    read.GroupItems.SelectMany(x => new object[] { x.AcctID.Account.InternalAcctId, x.Symbol.ServerCode, x.BSType, x.OCFlag, x.PriceStrategy, x.OrderQty }));
            }
            finally
            {
                TradeCenter.Uninitialize();
                AccountCenter.Uninitialize();
                // A fresh quotation center replaces the one that holds the test market.
                QuotationCenter.CreateQuotationCenter("test");
                GlobalContext.UserContext.Dispose();
                File.Delete(file);
            }
        }
    }
}
