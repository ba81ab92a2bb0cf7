/*
 * Converts between the server's standard-setting messages and the grid rows that the margin and
 * stock fee windows edit. The list methods turn a query answer into rows marked 'D', the same mark
 * the windows use for a row that is not being edited, and sort them by the grid's key. The
 * ToRequest overloads build one SET request from a row and an update flag. Both windows call these
 * from their load, save and delete handlers.
 */
using System.Collections.Generic;
using System.Linq;
using Cubic.AccountManage;
using Protocol;

namespace Cubic.FoundSetting.DataInfo
{
    /// <summary>
    /// Rows of the standard margin and standard stock fee windows from their QRY answers, and the SET
    /// requests for one row (UpdateFlag '0' adds, '2' updates, '1' deletes, as for the standard
    /// futures costs).
    /// </summary>
    public static class StdSettingInfo
    {
        public static List<FutureMargin> ToMargins(QRYFutureStdMarginANS ans)
        {
            // A null answer or a null group yields an empty list, so the window shows no rows.
            if (ans == null || ans.StdMarginInfoGroup == null) {
                return new List<FutureMargin>();
            }
            return (from x in ans.StdMarginInfoGroup
                    select new FutureMargin {
                        // ValueType is '0' for every row built here.
                        AddOrUpdate = 'D',
                        ExchID = x.ExchID,
                        F_ProductId = x.F_productId,
                        SortSerial = x.sortSerial,
                        FeeType = x.FeeType,
                        MarginRate = x.MarginRate,
                        MarginAmt = x.MarginAmt,
                        ValueType = '0'
                    }).OrderBy(x => x.ExchID).ThenBy(x => x.F_ProductId).ThenBy(x => x.SortSerial).ToList();
        }

        public static SETFutureStdMarginREQ ToRequest(FutureMargin row, char updateFlag)
        {
            var req = new SETFutureStdMarginREQ();
            req.ExchID = row.ExchID;
            req.F_productId = row.F_ProductId;
            req.sortSerial = row.SortSerial;
            req.UpdateFlag = updateFlag;
            // A delete ('1') sends only the key fields: exchange, product and sort serial. The
            // value fields stay unset.
            if (updateFlag != '1') {
                req.FeeType = row.FeeType;
                req.MarginRate = row.MarginRate;
                req.MarginAmt = row.MarginAmt;
            }
            return req;
        }

        /// <summary>Rates are shown in ten-thousandths, as in the account fee window: 0.0003 is 3.</summary>
        public static List<TradingFee> ToTradingFees(QRYStockStdTradingFeeANS ans)
        {
            if (ans == null || ans.StockStdTradingFeeInfoGroup == null) {
                return new List<TradingFee>();
            }
            // Sorted by exchange, stock type and trade type. BsType is not a key, and because
            // OrderBy is stable, rows differing only in BsType keep their answer order.
            return (from x in ans.StockStdTradingFeeInfoGroup
                    select new TradingFee {
                        AddOrUpdate = 'D',
                        ExchID = x.ExchID,
                        StkType = x.StkType,
                        TradeType = x.TradeType,
                        BsType = x.BSType,
                        CommisionRate = (double)x.CommisionRate * 10000,
                        ValueType = '0'
                    }).OrderBy(x => x.ExchID).ThenBy(x => x.StkType).ThenBy(x => x.TradeType).ToList();
        }

        public static SETStockStdTradingFeeREQ ToRequest(TradingFee row, char updateFlag)
        {
            var req = new SETStockStdTradingFeeREQ();
            req.ExchID = row.ExchID;
            req.StkType = row.StkType;
            req.TradeType = row.TradeType;
            req.BSType = row.BsType;
            req.UpdateFlag = updateFlag;
            if (updateFlag != '1') {
                // Reverses the display scaling: a shown 3 goes out as 0.0003. A delete sends only
                // the four key fields.
                req.CommisionRate = row.CommisionRate / 10000;
            }
            return req;
        }
    }
}
