namespace Cubic.QuotationComponents
{
    /// <summary>
    /// One tile of the multi-symbol quotation window (028): the short quote card of the symbol its
    /// SymbolID names; the window opens that symbol's trend on a click.
    /// </summary>
    public class MultiGoodsQuotation : SimpleSymbolCard
    {
    }
}
