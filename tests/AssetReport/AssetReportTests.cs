/*
 * Tests the history asset report: history positions filtered by symbol and then by day, the day
 * total of a futures account, and symbol search by code, name or pinyin initials. xUnit builds a
 * new instance for each test, so the constructor runs before every one of them, yet it creates the
 * process-wide quotation center only once.
 */
using System.Collections.Generic;
using System.Linq;
using Cubic.AssetReportWindow.History.Accounts.Future;
using Cubic.AssetReportWindow.History.Accounts.Stock;
using Cubic.AssetReportWindow.History.Quotation;
using Cubic.Quotation;
using Protocol;
using Xunit;
using AssetItem = Protocol.QRYHisAssetInfoANS.HisAcctAssetGroup.HisAcctAssetGroupItem;
using PositionItem = Protocol.QRYHisAssetInfoANS.HisAcctPositionGroup.HisAcctPositionGroupItem;

namespace Cubic.Tests.AssetReport
{
    public class AssetReportTests
    {
        public AssetReportTests()
        {
            // Symbols take their close price from the quotation center (here one without markets).
            if (QuotationCenter.QuotCenter == null)
                QuotationCenter.CreateQuotationCenter("test");
        }

        [Fact]
        public void HistoryPositionsAreFilteredBySymbolAndDay()
        {
            var group = new QRYHisAssetInfoANS.HisAcctPositionGroup();
            group.Add(new PositionItem { OccurTime = 20240102150000, ExchID = '1', StkID = "600000", StkName = "浦发银行", CurrentQty = 100 });
            group.Add(new PositionItem { OccurTime = 20240103150000, ExchID = '1', StkID = "600000", StkName = "浦发银行", CurrentQty = 200 });
            group.Add(new PositionItem { OccurTime = 20240103150000, ExchID = '2', StkID = "000001", StkName = "平安银行", CurrentQty = 300 });
            var position = new SPosition();

            position.Update(group);
            // Three rows name two symbols: exchange '1' with 600000 on two days, and exchange '2'
            // with 000001.
            Assert.Equal(2, position.AllSymbols.Count);

            // The symbol is given as exchange followed by code, so "1600000" picks both rows of
            // 600000.
            position.Filter(null, "1600000");
            Assert.Equal(new long[] { 100, 200 }, position.Records.Cast<SPositionRecord>().Select(x => x.CurrentQty));
            // Setting the day is expected to narrow the records at once, leaving only the row of
            // 2024-01-03 with 200.
            position.FilterDate = new System.DateTime(2024, 1, 3, 15, 0, 0);
            Assert.Equal(200, Assert.Single(position.Records.Cast<SPositionRecord>()).CurrentQty);
        }

        [Fact]
        public void FutureDayTotalIsMarginPlusCash()
        {
            var summary = new FHistoryAssetSummary(new AssetItem { OccurTime = 20240102150000, CurrentAmt = 70000, MarginUsedAmt = 30000, UsableAmt = 50000 });

            // 30000 of margin plus 70000 of cash gives 100000; UsableAmt 50000 is not added.
            Assert.Equal(100000, summary.TotalAsset);
        }

        [Fact]
        public void SymbolsAreFoundByCodeNameOrPinyinInitials()
        {
            var symbols = new List<SymbolItem>
            {
                SymbolItemCenter.CreateOrGetSymbol('1', "160000", "招商基金"),
                SymbolItemCenter.CreateOrGetSymbol('1', "600000", "浦发银行"),
            };

            // "pfyh" matches the initials of the pinyin of 浦发银行 only.
            Assert.Equal("600000", Assert.Single(SymbolItemCenter.FilterSymbols("pfyh", null, symbols)).Code);
            Assert.Equal("160000", Assert.Single(SymbolItemCenter.FilterSymbols("招商", null, symbols)).Code);
            // A code that starts with the text comes before one that only contains it.
            Assert.Equal(new[] { "600000", "160000" }, SymbolItemCenter.FilterSymbols("60000", null, symbols).Select(x => x.Code));
        }
    }
}
