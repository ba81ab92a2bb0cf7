/*
 * Checks ExcuteItem's quantity figures against an option account built through AccountCenter and
 * OAcctPosition. Private fields, constructors and the position-change handler are reached by
 * reflection. Each position row is a side, an assure flag and a usable quantity for one option
 * code. OptionCurrentQty is expected to be long minus short summed over both assure flags, whether
 * the item is built field by field or through its own constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Cubic.Account;
using Cubic.Account.Position;
using Cubic.OptionTradeWindow;
using Cubic.Quotation;
using Protocol;
using Xunit;
using LoginItem = Protocol.QRYLoginInfoANS.LoginMultiAccount.LoginMultiAccountItem;
using PositionItem = Protocol.QRYOptionStockPositionANS.OptionStockPositionGroup.OptionStockPositionGroupItem;

namespace Cubic.Tests.OptionTrade
{
    public class ExcuteItemTests
    {
        /// <summary>
        /// Reaches public and non-public instance members. Every reflective lookup in these tests
        /// uses it.
        /// </summary>
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void APositionChangeCountsBothShortRecordsOnce()
        {
            // Long 5 + 2 and short 3 + 1 contracts, by assure flag 0 and 1.
            var acct = NewAccount(9, "10000001", Tuple.Create('B', 0, 5L), Tuple.Create('B', 1, 2L), Tuple.Create('S', 0, 3L), Tuple.Create('S', 1, 1L));

            // GetUninitializedObject skips CNOMarket's constructor and leaves every field at its
            // default. The test only needs an instance to hand to the symbol.
            var market = (CNOMarket)FormatterServices.GetUninitializedObject(typeof(CNOMarket));
            // The constructor is invoked with the market, a code and an empty name.
            var symbol = (CNOSymbol)Activator.CreateInstance(typeof(CNOSymbol), All, null, new object[] { market, "110000001", "" }, null);
            // No ExcuteItem constructor runs, so only the fields set below carry values.
            var item = (ExcuteItem)FormatterServices.GetUninitializedObject(typeof(ExcuteItem));
            typeof(ExcuteItem).GetField("symbol", All).SetValue(item, symbol);
            typeof(ExcuteItem).GetField("bsFlag", All).SetValue(item, 'B');
            // The account is attached so the handler has positions to read.
            typeof(ExcuteItem).GetProperty("OAccount", All).SetValue(item, acct);

            // The handler is called directly with a null sender and null arguments, as if the
            // account's positions had changed.
            typeof(ExcuteItem).GetMethod("Position_PositionChanged", All).Invoke(item, new object[] { null, null });

            // 5 + 2 long less 3 + 1 short gives 3.
            Assert.Equal(3L, item.OptionCurrentQty);
        }

        [Fact]
        public void APositionChangeOfAPutWithNoUnderlyingHoldingLeavesTheQuantity()
        {
            // Only symbol and cpFlag are set. The item has no account and no underlying holding to
            // read.
            var market = (CNOMarket)FormatterServices.GetUninitializedObject(typeof(CNOMarket));
            var symbol = (CNOSymbol)Activator.CreateInstance(typeof(CNOSymbol), All, null, new object[] { market, "110000002", "" }, null);
            var item = (ExcuteItem)FormatterServices.GetUninitializedObject(typeof(ExcuteItem));
            typeof(ExcuteItem).GetField("symbol", All).SetValue(item, symbol);
            typeof(ExcuteItem).GetField("cpFlag", All).SetValue(item, 'P');

            typeof(ExcuteItem).GetMethod("Position_PositionChanged", All).Invoke(item, new object[] { null, null });

            // The handler is expected to return normally and leave ExecuteQty at its default of 0.
            Assert.Equal(0L, item.ExecuteQty);
        }

        [Fact]
        public void AnOptionAccountWithNoAttachedStockAccountStillCountsItsContracts()
        {
            // Unlike the first test, this runs the item's own non-public constructor.
            var item = NewItem(12, 'B', Tuple.Create('B', 0, 5L), Tuple.Create('B', 1, 2L), Tuple.Create('S', 0, 3L), Tuple.Create('S', 1, 1L));

            Assert.Equal(3L, item.OptionCurrentQty);
        }

        [Fact]
        public void AMissingFlagOneRecordCountsAsNoContracts()
        {
            // With only flag-0 rows present, 5 - 3 = 2. The absent flag-1 records add nothing.
            var item = NewItem(13, 'B', Tuple.Create('B', 0, 5L), Tuple.Create('S', 0, 3L));

            Assert.Equal(2L, item.OptionCurrentQty);
        }

        [Fact]
        public void ACoveredShortWithNoFlagZeroRecordStillGivesAnItem()
        {
            // The only row is a short one with assure flag 1, so there is no flag-0 record at all.
            var item = NewItem(14, 'S', Tuple.Create('S', 1, 2L));

            Assert.Null(item.OptionInOutMoneyFlag);
        }

        // The item the private constructor makes for one option and side, on an option account
        // (no attached stock account) holding the given rows of that option.
        private static ExcuteItem NewItem(long acctId, char bsFlag, params Tuple<char, int, long>[] rows)
        {
            // Every item built here shares the option code and a fresh account id per test.
            var acct = NewAccount(acctId, "10000003", rows);
            var market = (CNOMarket)FormatterServices.GetUninitializedObject(typeof(CNOMarket));
            var symbol = (CNOSymbol)Activator.CreateInstance(typeof(CNOSymbol), All, null, new object[] { market, "110000003", "" }, null);
            // The private basicStk field is filled with a second CNOSymbol on the same market.
            typeof(CNOSymbol).GetField("basicStk", All).SetValue(symbol, Activator.CreateInstance(typeof(CNOSymbol), All, null, new object[] { market, "1600000", "" }, null));
            // CNAcctID wraps the account through its non-public constructor. ExcuteItem then takes
            // it with the symbol, the side and 'C'.
            var acctID = Activator.CreateInstance(typeof(Cubic.Trade.CNAcctID), All, null, new object[] { acct }, null);
            return (ExcuteItem)Activator.CreateInstance(typeof(ExcuteItem), All, null, new object[] { acctID, symbol, bsFlag, 'C' }, null);
        }

        // An option account (no attached stock account) holding the given rows (side, assure
        // flag, usable quantity) of one option.
        private static OAccountInfo NewAccount(long acctId, string stkId, params Tuple<char, int, long>[] rows)
        {
            // QuotationCenter.QuotCenter is static. It is created on first need and reused by
            // later tests in the process.
            if (QuotationCenter.QuotCenter == null)
                QuotationCenter.CreateQuotationCenter("test");
            var center = new AccountCenter();
            // There is one account with one registration, on exchange '1' under RegID A1. These
            // are the same exchange and RegID the position rows carry.
            var ans = new QRYMultiAccountANS { MultiAccountGroup = new QRYMultiAccountANS.MultiAccount() };
            var figures = new QRYMultiAccountANS.MultiAccount.MultiAccountItem
            {
                InternalAcctId = acctId, LastModifyTime = 1, MultiRegistrationGroup = new QRYMultiAccountANS.MultiAccount.MultiAccountItem.MultiRegistration()
            };
            figures.MultiRegistrationGroup.Add(new QRYMultiAccountANS.MultiAccount.MultiAccountItem.MultiRegistration.MultiRegistrationItem { ExchID = '1', RegID = "A1" });
            ans.MultiAccountGroup.Add(figures);
            center.AddAccounts(new List<LoginItem> { new LoginItem { InternalAcctId = acctId, AcctID = "3001", AcctAttribute = 'O', LastLoginValidFlag = 'N' } }, ans);
            // The account AddAccounts made for this id, fetched as an OAccountInfo.
            var acct = center.GetAccount<OAccountInfo>(acctId);
            var positions = new QRYOptionStockPositionANS { OptionStockPositionGroupGroup = new QRYOptionStockPositionANS.OptionStockPositionGroup() };
            foreach (var row in rows)
                positions.OptionStockPositionGroupGroup.Add(new PositionItem { ExchID = '1', StkID = stkId, RegID = "A1", BSType = row.Item1, OptionUsedAssureFlag = (short)row.Item2, UsableQty = row.Item3 });
            // InitData is non-public. Invoking it loads the rows as the account's positions.
            typeof(OAcctPosition).GetMethod("InitData", All).Invoke(acct.Position, new object[] { positions });
            return acct;
        }
    }
}
