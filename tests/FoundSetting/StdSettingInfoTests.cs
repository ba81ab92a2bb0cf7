/*
 * Checks how standard stock trading fees convert between the query answer and the editable rows.
 * Rows come out ordered by exchange, with the commission rate scaled by 10,000 for display, and
 * ToRequest scales the rate back and carries the update flag.
 */
using System.Linq;
using Cubic.AccountManage;
using Cubic.FoundSetting.DataInfo;
using Protocol;
using Xunit;

namespace Cubic.Tests.FoundSetting
{
    public class StdSettingInfoTests
    {
        [Fact]
        public void StockFeesAreShownInTenThousandthsAndSentAsFractions()
        {
            var ans = new QRYStockStdTradingFeeANS();
            ans.StockStdTradingFeeInfoGroup = new QRYStockStdTradingFeeANS.StockStdTradingFeeInfo();
            ans.StockStdTradingFeeInfoGroup.Items.Add(new QRYStockStdTradingFeeANS.StockStdTradingFeeInfo.StockStdTradingFeeInfoItem { ExchID = '1', StkType = "A0", TradeType = "0", BSType = 'B', CommisionRate = 0.0003 });
            ans.StockStdTradingFeeInfoGroup.Items.Add(new QRYStockStdTradingFeeANS.StockStdTradingFeeInfo.StockStdTradingFeeInfoItem { ExchID = '0', StkType = "A0", TradeType = "0", BSType = 'S', CommisionRate = 0.00025 });

            var rows = StdSettingInfo.ToTradingFees(ans);
            // The answer lists exchange '1' first, yet the rows come back with '0' first.
            Assert.Equal(new[] { '0', '1' }, rows.Select(x => x.ExchID));
            // rows[1] is exchange '1' with a rate of 0.0003, which displays as 0.0003 × 10,000 =
            // 3.
            Assert.Equal(3, rows[1].CommisionRate, 6);

            rows[1].CommisionRate = 2.5;
            var update = StdSettingInfo.ToRequest(rows[1], '2');
            // The edited 2.5 is sent as 2.5 / 10,000 = 0.00025.
            Assert.Equal(0.00025, (double)update.CommisionRate, 8);
            Assert.Equal('2', (char)update.UpdateFlag);

            // A delete carries only the key.
            Assert.Null(StdSettingInfo.ToRequest(rows[1], '1').CommisionRate);
        }
    }
}
