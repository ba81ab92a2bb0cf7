/*
 * Maps each RankType to how a symbol is ranked. ConvertToOrderFunc gives a selector that returns
 * the symbol's value to order by, and ConvertToSymbolField gives the quote field whose updates can
 * move a symbol in that ranking. Both switches list the same RankType cases and pair them field by
 * field, so a ranking can follow the field that changes its key. A RankType with no case, such as
 * None, returns null from both, so a new RankType needs a case in each method.
 */
using System;
using Cubic.Quotation;

namespace Cubic.QuotationComponents
{
    /// <summary>
    /// What each ranking sorts by: the quote field it reads and the key taken from a symbol.
    /// </summary>
    public static class RankTypeHelper
    {
        /// <summary>
        /// The key a symbol is ordered by; null for RankType.None.
        /// </summary>
        public static Func<SymbolBase, object> ConvertToOrderFunc(this RankType rankType)
        {
            // Each selector returns its value boxed as object, so comparing the keys is left to
            // the caller's comparer.
            switch (rankType)
            {
                case RankType.StkID: return s => s.Code;
                case RankType.StkName: return s => s.Name;
                case RankType.DiffPrice: return s => s.Diff;
                case RankType.DiffRate: return s => s.DiffRate;
                case RankType.NewPrice: return s => s.KnockPrice;
                case RankType.BuyPrice1: return s => s.BuyPrice1;
                case RankType.SellPrice1: return s => s.SellPrice1;
                case RankType.KnockQty: return s => s.KnockQty;
                case RankType.ClosePrice: return s => s.ClosePrice;
                case RankType.OpenPrice: return s => s.OpenPrice;
                case RankType.HighPrice: return s => s.HighPrice;
                case RankType.LowPrice: return s => s.LowPrice;
                case RankType.TotalKnockQty: return s => s.TotalKnockQty;
                case RankType.TotalKnockAmt: return s => s.TotalKnockAmt;
                // The PrevTotalMkt rankings read the symbol's PreExch totals.
                case RankType.PrevTotalMktKnockQty: return s => s.PreExchTotalKnockQty;
                case RankType.PrevTotalMktKnockAmt: return s => s.PreExchTotalKnockAmt;
                case RankType.MaxOrderPrice: return s => s.MaxOrderPrice;
                case RankType.MinOrderPrice: return s => s.MinOrderPrice;
                case RankType.VolumeRate: return s => s.VolumeRate;
                case RankType.OuterVolume: return s => s.OuterVolume;
                case RankType.InnerVolume: return s => s.InnerVolume;
                case RankType.TotalBuyQty: return s => s.TotalBuyQty;
                case RankType.TotalSellQty: return s => s.TotalSellQty;
                // ExchIDStkID orders by ServerCode, while ConvertToSymbolField pairs it with Code.
                case RankType.ExchIDStkID: return s => s.ServerCode;
            }
            // Returned for None and for any value without a case; a caller has to treat null as no
            // ordering rather than invoke it.
            return null;
        }

        /// <summary>
        /// The quote field whose updates change the order; null for RankType.None.
        /// </summary>
        public static SymbolField? ConvertToSymbolField(this RankType rankType)
        {
            switch (rankType)
            {
                case RankType.StkID: return SymbolField.Code;
                case RankType.StkName: return SymbolField.Name;
                case RankType.DiffPrice: return SymbolField.Diff;
                case RankType.DiffRate: return SymbolField.DiffRate;
                case RankType.NewPrice: return SymbolField.KnockPrice;
                case RankType.BuyPrice1: return SymbolField.BuyPrice1;
                case RankType.SellPrice1: return SymbolField.SellPrice1;
                case RankType.KnockQty: return SymbolField.KnockQty;
                case RankType.ClosePrice: return SymbolField.ClosePrice;
                case RankType.OpenPrice: return SymbolField.OpenPrice;
                case RankType.HighPrice: return SymbolField.HighPrice;
                case RankType.LowPrice: return SymbolField.LowPrice;
                case RankType.TotalKnockQty: return SymbolField.TotalKnockQty;
                case RankType.TotalKnockAmt: return SymbolField.TotalKnockAmt;
                case RankType.PrevTotalMktKnockQty: return SymbolField.PreExchTotalKnockQty;
                case RankType.PrevTotalMktKnockAmt: return SymbolField.PreExchTotalKnockAmt;
                case RankType.MaxOrderPrice: return SymbolField.MaxOrderPrice;
                case RankType.MinOrderPrice: return SymbolField.MinOrderPrice;
                case RankType.VolumeRate: return SymbolField.VolumeRate;
                case RankType.OuterVolume: return SymbolField.OuterVolume;
                case RankType.InnerVolume: return SymbolField.InnerVolume;
                case RankType.TotalBuyQty: return SymbolField.TotalBuyQty;
                case RankType.TotalSellQty: return SymbolField.TotalSellQty;
                // Code is the field watched for ExchIDStkID, the same as for StkID, although its
                // selector reads ServerCode.
                case RankType.ExchIDStkID: return SymbolField.Code;
            }
            // Null, as in ConvertToOrderFunc, for None and any unlisted value.
            return null;
        }
    }
}
