/*
 * Distinguishes limit orders at a set price from market orders.
 */
namespace Cubic.Trade
{
    public enum OrderPriceType
    {
        LimitOrder=0, //限价,指定价
        MarketOrder //市价
    }
}
