/*
 * Static entry points for ETF quantity and amount figures for one account: each builds a compute
 * object through ETFSymbolComputeFactory and delegates to it. When the ETF or the account is null
 * the factory returns null. Each method then returns 0 or a tuple of zeros instead of throwing.
 */
using Cubic.Account;
using Cubic.Quotation;
using System;

namespace Cubic.Trade.Helpers
{
    public static class ETFHelper
    {
        public static long GetCanSellBasketQty(ETFSymbol etfsymbol, SAccountInfo account)
        {
            var compute = ETFSymbolComputeFactory.ETFSymbolCompute(etfsymbol, account);
            if (compute != null)
            {
                return compute.GetCanSellBasketQty();
            }
            return 0;
        }

        public static Tuple<long, long> GetCanRedeemUnitQty(ETFSymbol etfsymbol, SAccountInfo account)
        {
            var compute = ETFSymbolComputeFactory.ETFSymbolCompute(etfsymbol, account);
            if (compute != null)
            {
                return compute.GetCanRedeemUnitQty();
            }
            return new Tuple<long, long>(0, 0);
        }

        public static Int64 GetConstituentCanSubscriptQty(ETFSymbol.Constituent constituent, SAccountInfo account)
        {
            // The ETF comes from the constituent, so the constituent itself must not be null; it
            // is read before the factory's null check.
            var compute = ETFSymbolComputeFactory.ETFSymbolCompute(constituent.ETFSymbol, account);
            if (compute != null)
            {
                return compute.GetConstituentCanSubscriptQty(constituent);
            }
            return 0;
        }

        public static double GetApplyCashReplaceTotalAmt(ETFSymbol etfsymbol, SAccountInfo account, Int64 applyQty, bool bApply = true)
        {
            // Only this method forwards bApply to the factory; the others leave it at its default
            // of true.
            var compute = ETFSymbolComputeFactory.ETFSymbolCompute(etfsymbol, account, bApply);
            if (compute != null)
            {
                return compute.GetApplyCashReplaceTotalAmt(applyQty);
            }
            return 0;
        }

        public static Tuple<Int64, Double> GetCanSubscriptQtyAndRequiredUsableAmt(ETFSymbol etfsymbol, SAccountInfo account)
        {
            var compute = ETFSymbolComputeFactory.ETFSymbolCompute(etfsymbol, account);
            if (compute != null)
            {
                return compute.GetCanSubscriptQtyAndRequiredUsableAmt();
            }
            return new Tuple<Int64, Double>(0, 0);
        }
    }
}
