/*
 * Adds two string fields, OrderTypeDetailFlag and CompactId, to StockOrderInfo.
 */
namespace Cubic.Business
{
    public class CreditOrderInfo : StockOrderInfo
    {
        public string OrderTypeDetailFlag { get; set; }

        public string CompactId { get; set; }
    }
}
