/*
 * Drives FundSplitMergeQuery against a local trade server from TradeCenterTests, which records
 * each request and answers by message code. It returns the main fund list, the LOF split/merge
 * parameters with two sub-funds, and the usable quantity. The quotation, connection, account and
 * trade centers are shared static state; they are set up around the server and reset in finally so
 * that later tests start clean.
 */
using System.Collections.Generic;
using System.Linq;
using Cubic.Account;
using Cubic.Connection;
using Cubic.FundSplitMergeOrderWindow;
using Cubic.Quotation;
using Cubic.Tests.Trade;
using Cubic.Trade;
using NorraBex;
using Protocol;
using QUABETRO;
using Xunit;
using LoginItem = Protocol.QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem;
using Timeout = Cubic.Connection.Timeout;

namespace Cubic.Tests.FundSplitMergeOrder
{
    public class FundSplitMergeQueryTests
    {
        [Fact]
        public void AFundIsReadFromTheLofQueriesAndSplitIntoItsSubFunds()
        {
            // The quotation center is static and may already exist from another test.
            if (QuotationCenter.QuotCenter == null)
                QuotationCenter.CreateQuotationCenter("test");
            ConnectionCenter.ConnCenter.Reset();
            var requests = new List<IBusinessMessage>();
            // Answers are chosen by message code, and any other request gets null.
            using (TradeCenterTests.TradeServer(requests, code =>
            {
                if (code == QRYSplitMainFundREQ.MSGCODE)
                {
                    var funds = new QRYSplitMainFundANS { SplitMainFundGroup = new QRYSplitMainFundANS.SplitMainFund() };
                    funds.SplitMainFundGroup.Add(new QRYSplitMainFundANS.SplitMainFund.SplitMainFundItem { FundMarketID = '1', FundCode = "502000", FundName = "母基" });
                    return funds;
                }
                if (code == QRYLOFSplitMergeParamsInfoREQ.MSGCODE)
                {
                    // Each sub-fund has a SplitMergeRate of 0.5, so a split of 2000 gives each of
                    // them 1000.
                    var info = new QRYLOFSplitMergeParamsInfoANS { FundMarketID = '1', FundCode = "502000", FundName = "母基", SplitMergeRate = 1, MinSplitMergeQty = 1000, NewPrice = 1.02, SplitStatus = '0', SubFundGroup = new QRYLOFSplitMergeParamsInfoANS.SubFund() };
                    info.SubFundGroup.Add(new QRYLOFSplitMergeParamsInfoANS.SubFund.SubFundItem { FundMarketID = '1', FundCode = "502001", FundName = "A", SplitMergeRate = 0.5 });
                    info.SubFundGroup.Add(new QRYLOFSplitMergeParamsInfoANS.SubFund.SubFundItem { FundMarketID = '1', FundCode = "502002", FundName = "B", SplitMergeRate = 0.5 });
                    return info;
                }
                return code == QRYLOFSplitQtyREQ.MSGCODE ? new QRYLOFSplitQtyANS { UsableQty = 5000 } : null;
            }))
            {
                try
                {
                    var accounts = new AccountCenter();
                    // Instance has a non-public setter, so reflection installs this center.
                    typeof(AccountCenter).GetProperty("Instance").GetSetMethod(true).Invoke(null, new object[] { accounts });
                    accounts.AddAccounts(new List<LoginItem> { new LoginItem { InternalAcctId = 7, AcctID = "1001", AcctAttribute = 'S', LastLoginValidFlag = 'Y' } });
                    TradeCenter.Initialize();
                    var acct = AccountCenter.Instance.GetAccount<SAccountInfo>(7);

                    var fund = Assert.Single(FundSplitMergeQuery.GetMainFunds(acct));
                    Assert.Equal("502000-母基", fund.FundDisPlay);
                    var parameters = FundSplitMergeQuery.GetParameters(acct, fund);
                    Assert.Equal(new[] { "502000", "502001", "502002" }, parameters.Select(x => x.FundCode));
                    var usable = FundSplitMergeQuery.GetUsableQty(acct, fund, true);
                    Assert.Equal(5000, usable);
                    QRYLOFSplitQtyREQ asked;
                    // The server adds requests on its own thread, so the list is read under the
                    // same lock.
                    lock (requests) asked = requests.OfType<QRYLOFSplitQtyREQ>().Single();
                    // The usable-quantity request must carry the account's internal id and the
                    // fund's market and code.
                    Assert.Equal(new object[] { 7L, '1', "502000" }, new object[] { (long)asked.InternalAcctId, (char)asked.FundMarketID, (string)asked.FundCode });

                    // Not a multiple of the smallest split (1000), then more than can be split.
                    Assert.Equal("数量须为1000的整数倍", FundSplitMergeQuery.Check(1500, usable, parameters[0]));
                    Assert.Equal("数量超过可用数量", FundSplitMergeQuery.Check(6000, usable, parameters[0]));
                    // 2000 is a multiple of 1000 and within the usable 5000, so Check returns no
                    // message.
                    Assert.Null(FundSplitMergeQuery.Check(2000, usable, parameters[0]));

                    // The order is built from the full parameter list, main fund first, and sent
                    // with a 5000 timeout.
                    var response = TradeCenter.TraCenter.Order(FundSplitMergeQuery.GetOrderInput(acct, parameters, true, 2000), (Timeout)5000);
                    Assert.NotNull(response);
                    TRDTradeOrderREQ sent;
                    lock (requests) sent = requests.OfType<TRDTradeOrderREQ>().Single();
                    var detail = sent.OrderDetailsGroup.Items.Single();
                    Assert.Equal(new object[] { 7L, "502000", '1', "A123456", 2000L, "JD", "06" },
                        new object[] { (long)detail.InternalAcctId, (string)detail.StkID, (char)detail.ExchID, (string)detail.RegID, (long)detail.OrderQty, (string)detail.OrderTypeFlag, (string)detail.OrderTypeDetailFlag });
                    Assert.Null(detail.MktOrderFlag);
                    // The sub-fund legs sit in a nested FundSpliteMerge group read by its field
                    // number; each leg gets 2000 × 0.5 = 1000.
                    var subs = ((FundSpliteMerge)detail.GetField((Tag)FieldNumbers.FundSpliteMerge)).FundSpliteMergesGroup.Items;
                    Assert.Equal(new object[] { "502001", 1000L, "502002", 1000L },
                        subs.SelectMany(x => new object[] { (string)x.FundCode, (long)x.OrderQty }));
                }
                finally
                {
                    // Teardown undoes the setup in reverse order.
                    TradeCenter.Uninitialize();
                    AccountCenter.Uninitialize();
                    ConnectionCenter.ConnCenter.Reset();
                }
            }
        }
    }
}
