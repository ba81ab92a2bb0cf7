/*
 * Checks how many baskets of an ETF can be subscribed when its only constituent must be delivered
 * as shares. The fund, its type and the constituent are built through reflection because their
 * constructor, setters and list are non-public. The held quantity is set on the account's
 * position.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Cubic.Account;
using Cubic.Quotation;
using Cubic.Tests.Account;
using Cubic.Tests.Quotation;
using Cubic.Trade.Helpers;
using Xunit;

namespace Cubic.Tests.Trade
{
    public class ETFHelperTests
    {
        /// <summary>
        /// Public and non-public instance members, for the non-public constructor and setters.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static void Set(object target, string name, object value)
        {
            // GetSetMethod(true) also returns a private setter.
            target.GetType().GetProperty(name, All).GetSetMethod(true).Invoke(target, new[] { value });
        }

        [Fact]
        public void AFundOfInKindConstituentsOnlyCanBeSubscribedWithTheSharesHeld()
        {
            var account = AccountCenterTests.CenterWithCashAccount().GetAccount<SAccountInfo>(7);
            account.Position.GetRecord("600000", '1').UsableQty = 500;
            var etf = (ETFSymbol)Activator.CreateInstance(typeof(ETFSymbol), All, null, new object[] { QuotationTests.Market(), "1510050", "50ETF" }, null);
            Set(etf, "ETFType", "1");
            var constituent = new ETFSymbol.Constituent();
            Set(constituent, "StkID", "600000");
            Set(constituent, "ExchID", '1');
            Set(constituent, "ReplaceFlag", '0');
            Set(constituent, "ExecuteQty", 100);
            // The private constituent list is replaced as a whole with the one-item list.
            typeof(ETFSymbol).GetField("constituents", All).SetValue(etf, new List<ETFSymbol.Constituent> { constituent });

            // 500 shares held, 100 a basket, nothing replaced by cash: 5 baskets.
            Assert.Equal(5L, ETFHelper.GetCanSubscriptQtyAndRequiredUsableAmt(etf, account).Item1);
        }
    }
}
