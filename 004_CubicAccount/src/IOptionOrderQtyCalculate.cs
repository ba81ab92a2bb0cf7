/*
 * Declares a single-method contract that returns an estimated option order quantity.
 */
namespace Cubic.Account
{
    public interface IOptionOrderQtyCalculate
    {
         /// <summary>
         /// Implementations compute the quantity from two flag characters, a symbol and an order
         /// price.
         /// </summary>
         long GetOptionEstimateQty(char bstype, char ocflag, Quotation.SymbolBase symbol, double orderprice);
    }
}
