/*
 * Checks that the strategy wrapper around an order reports that order's price. A fresh quotation
 * center gets a market holding future symbol FIF2409 through the non-public AddMarket. Cash
 * account 7 is installed with an empty multi-account answer, the trade center is initialized, and
 * the wrapper is built over a batch proxy item. The finally block uninitializes both centers and
 * recreates the quotation center, so the added market does not carry over.
 */
using System.Collections.Generic;
using System.Reflection;
using Cubic.Account;
using Cubic.Connection;
using Cubic.Quotation;
using Cubic.TradeComponents.StrategyTrades.Interfaces;
using Cubic.Tests.Quotation;
using Cubic.Trade;
using Protocol;
using Xunit;
using LoginItem = Protocol.QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem;

namespace Cubic.Tests.TradeComponents
{
    public class OrderItemImplTests
    {
        [Fact]
        public void AStrategySeesThePriceOfTheOrderItWraps()
        {
            // Clears connections left by other tests.
            ConnectionCenter.ConnCenter.Reset();
            QuotationCenter.CreateQuotationCenter("test");
            var market = QuotationTests.Market();
            typeof(QuotationCenter).GetMethod("AddMarket", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(QuotationCenter.QuotCenter, new object[] { market });
            // The symbol is keyed "FIF2409", while the order uses ExchID 'F' and StkID "IF2409".
            market.Symbols.TryAdd("FIF2409", new CNFSymbol(market, "FIF2409", "IF2409"));
            try
            {
                var accounts = new AccountCenter();
                typeof(AccountCenter).GetProperty("Instance").GetSetMethod(true).Invoke(null, new object[] { accounts });
                accounts.AddAccounts(new List<LoginItem> { new LoginItem { InternalAcctId = 7, AcctID = "1001", AcctAttribute = 'S', LastLoginValidFlag = 'Y' } },
                    new QRYMultiAccountANS { MultiAccountGroup = new QRYMultiAccountANS.MultiAccount() });
                TradeCenter.Initialize();

                // 046 OrderManagerImpl.Order: a limit buy of 2 at 3520.2, read back by WithdrawStrategy.OnTick.
                var order = new OrderItem { InternalAcctId = 7, BSType = 'B', ExchID = 'F', StkID = "IF2409", OCFlag = 'O', MktOrderFlag = ' ', OrderPrice = 3520.2, OrderQty = 2 };
                // The delegate that would send the order just returns null, and only the price is
                // read.
                var item = new OrderItemImpl(new BatchOrderProxyItemInfo(order, FillType.Type1, (input, timeout) => null));

                Assert.Equal(3520.2, item.OrderPrice);
            }
            finally
            {
                TradeCenter.Uninitialize();
                AccountCenter.Uninitialize();
                // Recreated, not left as it is, so later tests start without this market.
                QuotationCenter.CreateQuotationCenter("test");
            }
        }
    }
}
