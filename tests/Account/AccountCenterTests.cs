/*
 * Tests that the account center builds typed accounts from a logon list joined by InternalAcctId
 * with their money figures, and that real-time confirm and fill pushes update the order record,
 * the money and the position. CenterWithCashAccount builds a fresh AccountCenter each time it is
 * called, but the quotation center it needs is process-wide and is created only when none exists
 * yet. The option test builds its own center without that step, because its account holds no
 * positions.
 */
using System.Collections.Generic;
using System.Linq;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Trade;
using Protocol;
using Xunit;
using LoginItem = Protocol.QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem;
using Holding = Protocol.ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem;

namespace Cubic.Tests.Account
{
    public class AccountCenterTests
    {
        /// <summary>One cash account 7 (registered on exchange '1') and one account of an attribute no account type has.</summary>
        internal static AccountCenter CenterWithCashAccount()
        {
            // Positions look their symbols up in the quotation center (here one without markets).
            if (QuotationCenter.QuotCenter == null)
                QuotationCenter.CreateQuotationCenter("test");
            var center = new AccountCenter();
            // The figures answer carries one item, matched to the logon item of account 7 by
            // InternalAcctId; account 8 gets no figures.
            var ans = new QRYMultiAccountANS { MultiAccountGroup = new QRYMultiAccountANS.MultiAccount() };
            var figures = new QRYMultiAccountANS.MultiAccount.MultiAccountItem
            {
                InternalAcctId = 7, LastModifyTime = 1, CurrentAmt = 12000, UsableAmt = 10000, TradeFrozenAmt = 2000, RepoAmt = 0,
                MultiRegistrationGroup = new QRYMultiAccountANS.MultiAccount.MultiAccountItem.MultiRegistration()
            };
            // Only exchange '1' is registered, so a lookup on any other exchange has no
            // registration to find.
            figures.MultiRegistrationGroup.Add(new QRYMultiAccountANS.MultiAccount.MultiAccountItem.MultiRegistration.MultiRegistrationItem { ExchID = '1', RegID = "A123456" });
            ans.MultiAccountGroup.Add(figures);
            center.AddAccounts(new List<LoginItem>
            {
                new LoginItem { InternalAcctId = 7, AcctID = "1001", AcctName = "张三", AcctAttribute = 'S', ThirdSystemId = "T1", CurrencyID = "CNY", LastLoginValidFlag = 'N' },
                new LoginItem { InternalAcctId = 8, AcctID = "1002", AcctAttribute = 'X', LastLoginValidFlag = 'N' }
            }, ans);
            return center;
        }

        [Fact]
        public void AccountsAreBuiltFromTheLogonListAndTheirFigures()
        {
            var center = CenterWithCashAccount();

            // Account 8, of attribute 'X', is expected to be left out, so of the two logon items
            // just one account remains, typed as SAccountInfo from attribute 'S'.
            var acct = Assert.IsType<SAccountInfo>(Assert.Single(center.AccountInfos));
            Assert.Same(acct, center.GetAccount<SAccountInfo>(7));
            Assert.Equal("1001", acct.AcctID);
            Assert.Equal("张三", acct.AcctName);
            // The money comes from the figures item, not from the logon item: UsableAmt 10000 and
            // TradeFrozenAmt 2000.
            Assert.Equal(10000, acct.UsableAmt);
            Assert.Equal(2000, acct.TradeFrozenAmt);
            Assert.Equal("A123456", acct.GetMainRegIDByExchID('1'));
            Assert.Null(acct.GetMainRegIDByExchID('2'));
            // The logon item's LastLoginValidFlag is 'N', and the test expects IsLoginCheck to be
            // false.
            Assert.False(acct.IsLoginCheck);
        }

        [Fact]
        public void AnOptionAccountTakesItsAttachedStockAccountFromItsFigures()
        {
            // 期权冻结 finds the stock account of its 备兑 counts by this link.
            var center = new AccountCenter();
            var ans = new QRYMultiAccountANS { MultiAccountGroup = new QRYMultiAccountANS.MultiAccount() };
            var figures = new QRYMultiAccountANS.MultiAccount.MultiAccountItem { InternalAcctId = 9, LastModifyTime = 1, UsableAmt = 5000 };
            // The option figures travel as an extra field set on the figures item; attribute 'O'
            // makes the account an OAccountInfo.
            figures.SetField(new AccountOptionInfo { AttachInternalAcctId = 7 });
            ans.MultiAccountGroup.Add(figures);
            center.AddAccounts(new List<LoginItem> { new LoginItem { InternalAcctId = 9, AcctID = "3001", AcctAttribute = 'O', LastLoginValidFlag = 'N' } }, ans);

            var acct = center.GetAccount<OAccountInfo>(9);
            Assert.True(acct.HasAttachInternalAcctId);
            Assert.Equal(7L, acct.AttachInternalAcctId);
        }

        [Fact]
        public void ConfirmAndFillPushesUpdateTheOrderRecordTheMoneyAndThePosition()
        {
            var center = CenterWithCashAccount();
            var acct = center.GetAccount<SAccountInfo>(7);
            // The order book of account 7 is made before the pushes arrive and is then expected to
            // hold the record they build.
            var orders = new CNAcctID(acct);

            // The confirm opens the record under OrigSerialNo 101 with 300 ordered at 10.5, status
            // NS.
            center.OnRTSMessage(7, new TRDOrderConfirmANS
            {
                SequenceNo = 1, OrigSerialNo = 101, InternalAcctId = 7, StkID = "600000", ExchID = '1', RegID = "A123456", BSType = 'B',
                OrderQty = 300, OrderPrice = 10.5, StatusCode = "NS", ContractNo = "C1"
            });
            var fill = new TRDKnockExecutionANS
            {
                SequenceNo = 2, OrigSerialNo = 101, StkID = "600000", ExchID = '1', BSType = 'B', StatusCode = "EP", KnockCode = "K1",
                KnockQty = 100, TotalKnockQty = 100, KnockPrice = 10.5, knockAvgPrice = 10.5, KnockAmt = 1050, TotalKnockAmt = 1050, KnockTime = 20240105093000
            };
            // The fill carries the account's new money, stamped LastModifyTime 2, later than the 1
            // of the figures: UsableAmt 8950 is 10000 less the 1050 filled.
            fill.SetField(new AccountRealTimeInfo { LastModifyTime = 2, InternalAcctId = 7, CurrentAmt = 12000, UsableAmt = 8950, TradeFrozenAmt = 2000 });
            var holding = new ShareHoldingDetail { GroupShareHoldingDetailsGroup = new ShareHoldingDetail.GroupShareHoldingDetails() };
            // The holding, also stamped 2, opens 100 today for 1050 in all.
            holding.GroupShareHoldingDetailsGroup.Add(new Holding { LastModifyTime = 2, ExchID = '1', StkID = "600000", RegID = "A123456", TDOpenQty = 100, TDTotalOpenQty = 100, TDTotalOpenAmt = 1050 });
            fill.SetField(holding);
            center.OnRTSMessage(7, fill);
            // The same fill again changes nothing.
            center.OnRTSMessage(7, fill);

            // The second push has the same SequenceNo 2 and stamps 2, so the test expects it not
            // to be counted twice: one record, 100 filled, 300 less 100 gives 200 unfilled.
            var record = Assert.Single(orders.RecordList);
            Assert.Equal("EP", record.StatusCode);
            Assert.Equal(100, record.TotalKnockQty);
            Assert.Equal(200, record.UnKnockQty);
            Assert.Equal(8950, acct.UsableAmt);
            var position = acct.Position.GetRecord("600000", '1');
            Assert.Equal(100, position.RealTimePositionQty);
            // The cost is the amount over the quantity opened: 1050 / 100 = 10.5.
            Assert.Equal(10.5, position.RealtimeCostPrice);
        }
    }
}
