/*
 * Drives the trade center against an in-process server and checks what it sends for an order, a
 * confirm, a fill and a cancel. TradeServer records every request and answers by message code, and
 * it opens long connections for the query and both trade services. Each test installs an account
 * center, initializes the trade center, acts, and then reads the recorded requests under the
 * list's lock. Push sends server messages to the client, and an AutoResetEvent on RecordChgEvent
 * waits for each one to land. The finally blocks uninitialize the trade and account centers and
 * reset connections, so no singleton state carries into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LoginItem = Protocol.QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem;
using System.Threading;
using Cubic.Account;
using Cubic.Connection;
using Cubic.Quotation;
using TradingServer;
using Cubic.Trade;
using NorraBex;
using Protocol;
using Xunit;
using Package = Protocol.Package;
using Timeout = Cubic.Connection.Timeout;

namespace Cubic.Tests.Trade
{
    public class TradeCenterTests
    {
        /// <summary>The query and trade server of cash account 7; it keeps every request it gets and gives first what answer has.</summary>
        internal static MpsServer TradeServer(List<IBusinessMessage> requests, Func<uint, IBusinessMessage> answer = null)
        {
            var server = new MpsServer();
            // The handler may run while a test reads the list, so both sides lock the same
            // requests list.
            server.OnRequest = (code, bytes) =>
            {
                // Each request is decoded and recorded before any answer is chosen, so requests
                // answered by the caller's delegate are kept too.
                var message = new Package(bytes, 0).Message;
                lock (requests) requests.Add(message);
                // A non-null answer from the caller wins, and null falls through to the built-in
                // replies below.
                var given = answer == null ? null : answer(code);
                if (given != null) return new Package(given).GetBytes();
                // The account query gives account 7 a usable amount of 10000 and registration
                // A123456 on exchange '1', the registration the cash order uses.
                if (code == QRYMultiAccountREQ.MSGCODE)
                {
                    var figures = new QRYMultiAccountANS { MultiAccountGroup = new QRYMultiAccountANS.MultiAccount() };
                    var item = new QRYMultiAccountANS.MultiAccount.MultiAccountItem { InternalAcctId = 7, LastModifyTime = 1, UsableAmt = 10000, MultiRegistrationGroup = new QRYMultiAccountANS.MultiAccount.MultiAccountItem.MultiRegistration() };
                    item.MultiRegistrationGroup.Add(new QRYMultiAccountANS.MultiAccount.MultiAccountItem.MultiRegistration.MultiRegistrationItem { ExchID = '1', RegID = "A123456" });
                    figures.MultiAccountGroup.Add(item);
                    return new Package(figures).GetBytes();
                }
                // Empty answers for positions, orders and executions let the startup queries
                // finish with nothing loaded.
                if (code == QRYStockPositionREQ.MSGCODE) return new Package(new QRYStockPositionANS()).GetBytes();
                if (code == QRYAcctOrderREQ.MSGCODE) return new Package(new QRYAcctOrderANS()).GetBytes();
                if (code == QRYNoOrderKnockExecutionREQ.MSGCODE) return new Package(new QRYNoOrderKnockExecutionANS()).GetBytes();
                if (code == TRDTradeOrderREQ.MSGCODE) return new Package(new TRDTradeOrderANS()).GetBytes();
                // Any other code, subscriptions included, gets an empty subscribe answer.
                return new Package(new SubscribeANS()).GetBytes();
            };
            var center = ConnectionCenter.ConnCenter;
            // All three services must connect within 5000 ms, or the helper fails the test before
            // returning.
            foreach (Service service in new Service[] { Service.ConstService.Query, Service.ConstService.Trade_CNS, Service.ConstService.Trade_CNF })
                Assert.True(center.BuildConnection(server.EndPoint, service, ConnectionType.Longconnection, false, "test", "test", (Timeout)5000));
            return server;
        }

        private static void Push(MpsServer server, IBusinessMessage message)
        {
            // The broadcast is addressed to account "7" and sent to every connected client.
            server.SendToAll(MpsServer.Broadcast("7", new Package(message).GetBytes()));
        }

        [Fact]
        public void AFutureStopOrderCarriesItsPriceTypeAndStopPrice()
        {
            // The quotation center is created only if no earlier test made one.
            if (QuotationCenter.QuotCenter == null)
                QuotationCenter.CreateQuotationCenter("test");
            // Drops connections left by earlier tests before TradeServer builds new ones.
            ConnectionCenter.ConnCenter.Reset();
            var requests = new List<IBusinessMessage>();
            using (var server = TradeServer(requests))
            {
                try
                {
                    var accounts = new AccountCenter();
                    typeof(AccountCenter).GetProperty("Instance").GetSetMethod(true).Invoke(null, new object[] { accounts });
                    // Called after Instance is set, so the trade center starts on this account
                    // center.
                    TradeCenter.Initialize();
                    // 046 FutureSimpleOrder.SendOrder for a Dalian order with a price type other than LIMIT chosen (its stop price shown).
                    var item = new OrderItem { InternalAcctId = 7, RegID = "D1", BSType = 'B', ExchID = 'D', StkID = "m2409", OCFlag = 'O', MktOrderFlag = ' ', OrderPrice = 3520, OrderQty = 2, HedgeFlag = F_HedgeFlag.SPEC };
                    // The assertion expects this price type and stop price in the sent order
                    // detail, with match condition GFD.
                    OrderInput.SetFuturePriceCondition(item, true, "IOC", "STOP", 3500);
                    var input = new OrderInput();
                    input.OrderList.Add(item.ToRealPriceItem());
                    TradeCenter.TraCenter.Order(input);

                    TRDTradeOrderREQ sent;
                    // Single() fails if the order produced none or several trade requests.
                    lock (requests) sent = requests.OfType<TRDTradeOrderREQ>().Single();
                    var detail = sent.OrderDetailsGroup.Items.Single();
                    Assert.Equal(new object[] { "STOP", 3500.0, "GFD" }, new object[] { (string)detail.F_OrderPriceType, (double)detail.StopPrice, (string)detail.F_MatchCondition });
                }
                finally
                {
                    // Undone in this order after any failure, then the connections are reset for
                    // the next test.
                    TradeCenter.Uninitialize();
                    AccountCenter.Uninitialize();
                    ConnectionCenter.ConnCenter.Reset();
                }
            }
        }

        [Fact]
        public void OrderConfirmFillAndCancelGoThroughTheTradeLine()
        {
            if (QuotationCenter.QuotCenter == null)
                QuotationCenter.CreateQuotationCenter("test");
            ConnectionCenter.ConnCenter.Reset();
            var requests = new List<IBusinessMessage>();
            using (var server = TradeServer(requests))
            using (var changed = new AutoResetEvent(false))
            {
                try
                {
                    // The accounts of the logon list (AccountCenter.Initialize asks the login line for it).
                    var accounts = new AccountCenter();
                    typeof(AccountCenter).GetProperty("Instance").GetSetMethod(true).Invoke(null, new object[] { accounts });
                    // The 'Y' login flag marks account 7 as logged in.
                    accounts.AddAccounts(new List<LoginItem> { new LoginItem { InternalAcctId = 7, AcctID = "1001", AcctAttribute = 'S', LastLoginValidFlag = 'Y' } });
                    TradeCenter.Initialize();
                    var acct = AccountCenter.Instance.GetAccount<SAccountInfo>(7);
                    var orders = TradeCenter.TraCenter.GetCNAcctID(7);
                    // Hooked before any push, and each WaitOne below uses up exactly one signal.
                    orders.RecordChgEvent += (s, e) => changed.Set();

                    var input = new OrderInput();
                    input.OrderList.Add(new OrderItem { InternalAcctId = 7, RegID = "A123456", BSType = 'B', ExchID = '1', StkID = "600000", OCFlag = 'O', MktOrderFlag = NorraBex.Trade.LimitOrderFalg, OrderPrice = 10.5, OrderQty = 300, HedgeFlag = F_HedgeFlag.SPEC });
                    var response = TradeCenter.TraCenter.Order(input);

                    // The server answers the trade request with an empty answer, and the order is
                    // expected to count as fully successful.
                    Assert.True(response.IsOrderAllSuccess);
                    TRDTradeOrderREQ sent;
                    lock (requests) sent = requests.OfType<TRDTradeOrderREQ>().Single();
                    Assert.Equal('E', (char)sent.Channel);
                    Assert.Equal('C', (char)sent.Source);
                    var detail = sent.OrderDetailsGroup.Items.Single();
                    Assert.Equal(new object[] { 7L, "600000", '1', 'B', 300L, 10.5, "A123456" },
                        new object[] { (long)detail.InternalAcctId, (string)detail.StkID, (char)detail.ExchID, (char)detail.BSType, (long)detail.OrderQty, (double)detail.OrderPrice, (string)detail.RegID });

                    // The confirm ties serial number 101 to contract number C1, which the cancel
                    // must carry later.
                    Push(server, new TRDOrderConfirmANS { SequenceNo = 1, OrigSerialNo = 101, InternalAcctId = 7, StkID = "600000", ExchID = '1', RegID = "A123456", BSType = 'B', OrderQty = 300, OrderPrice = 10.5, StatusCode = "NS", ContractNo = "C1", F_hedgeFlag = "SPEC" });
                    // The wait is bounded at 5 s, so a push that never lands fails the test
                    // instead of hanging it.
                    Assert.True(changed.WaitOne(5000));
                    // A first fill of 100 out of the 300 ordered.
                    var fill = new TRDKnockExecutionANS { SequenceNo = 2, OrigSerialNo = 101, StkID = "600000", ExchID = '1', BSType = 'B', StatusCode = "EP", KnockCode = "K1", KnockQty = 100, TotalKnockQty = 100, KnockPrice = 10.5, knockAvgPrice = 10.5, KnockAmt = 1050, TotalKnockAmt = 1050, KnockTime = 20240105093000 };
                    var holding = new ShareHoldingDetail { GroupShareHoldingDetailsGroup = new ShareHoldingDetail.GroupShareHoldingDetails() };
                    holding.GroupShareHoldingDetailsGroup.Add(new ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem { LastModifyTime = 2, ExchID = '1', StkID = "600000", RegID = "A123456", TDOpenQty = 100, TDTotalOpenQty = 100, TDTotalOpenAmt = 1050 });
                    // The holding detail rides on the fill, and the assertion below expects it to
                    // give a real-time position of 100.
                    fill.SetField(holding);
                    Push(server, fill);
                    Assert.True(changed.WaitOne(5000));

                    var record = TradeCenter.TraCenter.GetOrderRecordBySerialNo(101);
                    // 300 ordered minus 100 filled leaves 200 unfilled.
                    Assert.Equal(200, record.UnKnockQty);
                    Assert.Equal(100, acct.Position.GetRecord("600000", '1').RealTimePositionQty);

                    // The cancel code gets the server's default reply, and a non-null result is
                    // still expected.
                    Assert.NotNull(TradeCenter.TraCenter.WithdrawOrder(record, (Timeout)5000, true));
                    TRDCancelOrderREQ cancel;
                    lock (requests) cancel = requests.OfType<TRDCancelOrderREQ>().Single();
                    var item = cancel.CancelOrderDetailsGroup.Items.Single();
                    // The cancel names the order by the contract number from the confirm and the
                    // original serial number.
                    Assert.Equal("C1", (string)item.ContractNo);
                    Assert.Equal(101L, (long)item.OrigSerialNo);
                }
                finally
                {
                    TradeCenter.Uninitialize();
                    AccountCenter.Uninitialize();
                    ConnectionCenter.ConnCenter.Reset();
                }
            }
        }
    }
}
