/*
 * Checks ConditionOrderInput on one futures condition-order item. Check returns the first problem
 * as a message, or null when there is none. The item then yields the list of its checked
 * conditions and a pre-trade order for the account.
 */
using System;
using System.Linq;
using Cubic.FuturePrerequisiteOrderWindow;
using Cubic.Quotation;
using Cubic.Tests.Account;
using Cubic.Tests.Quotation;
using Cubic.Trade;
using Xunit;

namespace Cubic.Tests.FuturePrerequisiteOrder
{
    public class ConditionOrderInputTests
    {
        [Fact]
        public void AnItemIsCheckedThenGivesItsOrderAndConditions()
        {
            var acct = AccountCenterTests.CenterWithCashAccount().AccountInfos.Single();
            var symbol = new CNFSymbol(QuotationTests.Market(), "IF01", "IF01");
            // Only KnockPrice and Time are checked; the other conditions are present but
            // unchecked.
            var item = new Cubic.FuturePrerequisiteOrderWindow.ConditionOrderItem
            {
                AcctID = new CNAcctID(acct), OrderSymbol = symbol, SourceSymbol = symbol, BSType = 'B', OCFlag = 'O', MktPrice = NorraBex.Trade.LimitOrderFalg, OrderPrice = 0, OrderQty = 2,
                KnockPrice = new CKnockPrice { IsChecked = true, Content = "35OO" }, Diff = new CDiff(), DiffRate = new CDiffRate(), SellPrice = new CSellPrice(),
                BuyPrice = new CBuyPrice(), TotalKnockQty = new CTotalKnockQty(), Spread = new CSpread(), Time = new CTime { IsChecked = true, Content = "14:30:00" }
            };
            // The price is checked before any condition, so the zero order price is reported first
            // even though the KnockPrice content does not parse.
            Assert.Equal("请输入委托价格", ConditionOrderInput.Check(item));
            item.OrderPrice = 3500;
            // With a price set, the next failure is the KnockPrice content "35OO", which does not
            // parse as a number.
            Assert.Equal("最新价条件不正确", ConditionOrderInput.Check(item));
            item.KnockPrice.Content = "3500";
            Assert.Null(ConditionOrderInput.Check(item));
            // Check has converted the time text into a DateTime at 14:30.
            Assert.Equal(new TimeSpan(14, 30, 0), ((DateTime)item.Time.Content).TimeOfDay);
            item.Refreash();

            var details = ConditionOrderInput.GetConditionDetails(item);
            // Unchecked conditions are left out of the details.
            Assert.Equal(new[] { "KnockPrice", "Time" }, details.Select(x => x.PropertyName));
            var input = ConditionOrderInput.GetOrderInput(item);
            Assert.Equal((int)OrderMode.PreTradeOrder, input.OrderMode);
            var order = input.OrderList.Single();
            // The internal id 7 comes from the helper's cash account. Side, open/close flag and
            // quantity pass through unchanged.
            Assert.Equal(new object[] { 7L, 'B', 'O', 2L }, new object[] { order.InternalAcctId, order.BSType, order.OCFlag, order.OrderQty });
        }
    }
}
