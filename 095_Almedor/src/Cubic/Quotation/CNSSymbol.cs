/*
 * Stock symbol whose ex-dividend records are requested from the server on the first read of
 * ExdividendInfos and kept after that.
 */
using System.Collections.Generic;
using System.Linq;
using Cubic.Connection;
using Protocol;
using QuadeRia.Common.Helpers;

namespace Cubic.Quotation
{
    /// <summary>
    /// 股票 (markets Q01/Q02/Q0H/QNQ); its ex-dividend records (QRYExdividendInfoREQ) are asked for on
    /// first use, for the K-line adjustment of 033.
    /// </summary>
    public class CNSSymbol : CNSymbol
    {
        /// <summary>
        /// Null until ExdividendInfos is first read.
        /// </summary>
        private List<Formula.ExdividendInfo> exdividendInfos;

        internal CNSSymbol(CNMarketBase market, string serverCode, string name)
            : base(market, serverCode, name)
        {
        }

        public List<Formula.ExdividendInfo> ExdividendInfos
        {
            get
            {
                if (exdividendInfos == null)
                {
                    var req = new QRYExdividendInfoREQ();
                    req.ExchID = ExchID;
                    req.StkID = ServerCode;
                    // Uses the market's connection service with the short timeout, and identifies
                    // the stock by ExchID and ServerCode.
                    var ans = ConnectionHelper.Request<QRYExdividendInfoANS>(ConnectionCenter.ConnCenter, Market.ConnectionService, req, Timeout.Short);
                    // ExDate is cast to long and then to int before ToDate. An empty answer is
                    // cached as an empty list, so it is not requested again.
                    exdividendInfos = ans.ExdividendInfoGroup.Items.Select(x => new Formula.ExdividendInfo(ExchID, ServerCode,
                        ((int)(long)x.ExDate).ToDate(), x.BonusStkRatio, x.ConvertStkRatio, x.CashRatio, x.AddIssueRatio,
                        x.AddIssuePrice, x.RationedStkRatio, x.RationedStkPrice, x.ExType)).ToList();
                }
                return exdividendInfos;
            }
        }
    }
}
