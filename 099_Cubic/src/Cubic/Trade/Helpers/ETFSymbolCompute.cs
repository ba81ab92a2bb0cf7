/*
 * Creates and defines the objects that compute ETF figures for an account. The factory returns a
 * SimpleETFSymbolCompute for every non-null symbol and account pair, and null otherwise. The
 * abstract base stores the symbol, account and apply flag, rejects nulls in its constructor, and
 * declares the calculations that ETFHelper calls.
 */
using QuadeRia.Common.Core;
using Cubic.Account;
using Cubic.Quotation;
using QuadeRia.Common;
using System;

namespace Cubic.Trade.Helpers
{
    internal static class ETFSymbolComputeFactory
    {
        internal static ETFSymbolComputeBase ETFSymbolCompute(ETFSymbol etfsymbol, SAccountInfo account, bool bApply = true)
        {
            // Returning null here lets callers fall back to zero results instead of meeting the
            // base constructor's ArgumentNullException.
            if(etfsymbol == null || account == null)
            {
                return null;
            }
            ETFSymbolComputeBase compute = null;
            compute = new SimpleETFSymbolCompute(etfsymbol, account, bApply);
            return compute;
        }
    }

    internal abstract class ETFSymbolComputeBase
    {
        protected readonly ETFSymbol ETFSymbol;
        protected readonly SAccountInfo Account;
        /// <summary>
        /// The constructor always replaces this initializer with its bApply argument.
        /// </summary>
        protected readonly bool IsApply = true;
        internal ETFSymbolComputeBase(ETFSymbol etfsymbol, SAccountInfo account, bool bApply = true)
        {
            if (etfsymbol == null)
            {
                throw new ArgumentNullException("etfsymbol");
            }
            if (account == null)
            {
                throw new ArgumentNullException("account");
            }
            ETFSymbol = etfsymbol;
            Account = account;
            IsApply = bApply;
        }

        internal abstract Int64 GetCanSellBasketQty();

        internal abstract Tuple<Int64, Int64> GetCanRedeemUnitQty();

        internal abstract Int64 GetConstituentCanSubscriptQty(ETFSymbol.Constituent constituent);

        internal abstract Double GetApplyCashReplaceTotalAmt(Int64 applyQty);

        internal abstract Tuple<Int64, Double> GetCanSubscriptQtyAndRequiredUsableAmt();
    }
}
