/*
 * Checks that the account wrapper seen by strategies reports the account id, the default
 * registration of an exchange, and positions looked up by registration and symbol id. A fill push
 * carrying holding detail is fed to the account center to build the position first.
 */
using Cubic.Account;
using Cubic.TradeComponents.StrategyTrades.Interfaces;
using Cubic.Tests.Account;
using Cubic.Trade;
using Protocol;
using Xunit;
using Holding = Protocol.ShareHoldingDetail.GroupShareHoldingDetails.GroupShareHoldingDetailsItem;

namespace Cubic.Tests.TradeComponents
{
    public class AccountImplTests
    {
        [Fact]
        public void StrategiesSeeTheAccountsRegistrationAndHolding()
        {
            var center = AccountCenterTests.CenterWithCashAccount();
            var acct = center.GetAccount<SAccountInfo>(7);
            var push = new TRDKnockExecutionANS { SequenceNo = 1, StkID = "600000", ExchID = '1', BSType = 'B', StatusCode = "EP" };
            var holding = new ShareHoldingDetail { GroupShareHoldingDetailsGroup = new ShareHoldingDetail.GroupShareHoldingDetails() };
            holding.GroupShareHoldingDetailsGroup.Add(new Holding { LastModifyTime = 2, ExchID = '1', StkID = "600000", RegID = "A123456", TDOpenQty = 100, TDTotalOpenQty = 100, TDTotalOpenAmt = 1050 });
            push.SetField(holding);
            center.OnRTSMessage(7, push);

            // The wrapper is built over a CNAcctID around the cash account.
            var account = new AccountImpl(new CNAcctID(acct));

            Assert.Equal(7, account.InternalAcctId);
            Assert.Equal("A123456", account.GetDefaultRegId('1'));
            // The position held on exchange '1' under code 600000 is found with symbol id
            // "1600000".
            Assert.Equal(100, account.GetPosition("A123456", "1600000").RealTimePositionQty);
            // An unknown symbol or registration gives null, not an exception.
            Assert.Null(account.GetPosition("A123456", "1600001"));
            Assert.Null(account.GetPosition("B000001", "1600000"));
        }
    }
}
