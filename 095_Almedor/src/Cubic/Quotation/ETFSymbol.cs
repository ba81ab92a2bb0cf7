/*
 * Represents an ETF creation/redemption code, created by CNSMarket.LoadETFSymbols from ETFINFO
 * rows. TradeCode reports TargetCode rather than ServerCode, so trading uses the ETF's own code.
 * The basket is requested once by FundID (the ServerCode) on the first read of Constituents and
 * then cached on the instance.
 */
using System.Collections.Generic;
using System.Linq;
using Cubic.Connection;
using Protocol;

namespace Cubic.Quotation
{
    /// <summary>
    /// ETF申赎代码 (MKTGetETFListANS 80024): ServerCode is the fund's creation/redemption code,
    /// TargetCode the ETF's trading code; the basket (Constituents) is asked for on first use
    /// (MKTGetETFCodeDetailsREQ 80025).
    /// </summary>
    public class ETFSymbol : CNSymbol
    {
        /// <summary>
        /// One line of the basket: the component stock, its replace flag, its quantity per unit and
        /// its cash amounts, with a link back to the owning ETFSymbol.
        /// </summary>
        public class Constituent
        {
            public string StkID { get; internal set; }
            public char ExchID { get; internal set; }
            public string StkName { get; internal set; }
            /// <summary>
            /// Whatever QuotationCenter.QuotCenter.GetSymbol returns for StkID at the time the
            /// basket is loaded.
            /// </summary>
            public SymbolBase Symbol { get; internal set; }
            public char ReplaceFlag { get; internal set; }
            public int ExecuteQty { get; internal set; }
            public double PremiumRate { get; internal set; }
            public double ApplyCashReplaceAmt { get; internal set; }
            public ETFSymbol ETFSymbol { get; internal set; }
        }

        private List<Constituent> constituents;

        internal ETFSymbol(CNMarketBase market, string serverCode, string name)
            : base(market, serverCode, name)
        {
        }

        /// <summary>
        /// This property and the ones below are copied from the ETFINFO row when CNSMarket builds
        /// the symbol.
        /// </summary>
        public string TargetCode { get; internal set; }
        public int CreationRedemptionUnit { get; internal set; }
        public double SettlementCashAmt { get; internal set; }
        public double EstimateSettlementCashAmt { get; internal set; }
        public string ETFType { get; internal set; }
        public double ExternalTotalAmount { get; internal set; }
        public double MaxCashRatio { get; internal set; }
        public double NAVperCU { get; internal set; }

        public override string TradeCode
        {
            get { return TargetCode; }
        }

        /// <summary>成分股(最小申赎单位的一篮子股票)</summary>
        public List<Constituent> Constituents
        {
            get
            {
                // The first read sends the request with the long timeout. An empty answer is
                // cached as an empty list and is not asked for again.
                if (constituents == null)
                {
                    var req = new MKTGetETFCodeDetailsREQ();
                    req.FundID = ServerCode;
                    var ans = ConnectionHelper.Request<MKTGetETFCodeDetailsANS>(ConnectionCenter.ConnCenter, Market.ConnectionService, req, Timeout.Long);
                    // The symbol lookup uses only StkID; StkExchID is stored but not passed to
                    // GetSymbol.
                    constituents = ans.ETFListDetailsGroup.Items.Select(x => new Constituent
                    {
                        StkID = x.StkID,
                        ExchID = x.StkExchID,
                        StkName = x.StkName,
                        Symbol = QuotationCenter.QuotCenter.GetSymbol(x.StkID),
                        ReplaceFlag = x.ReplaceFlag,
                        ExecuteQty = x.ExecuteQty,
                        PremiumRate = x.PremiumRate,
                        ApplyCashReplaceAmt = x.ETFApplyCashReplaceAmt,
                        ETFSymbol = this
                    }).ToList();
                }
                return constituents;
            }
        }
    }
}
