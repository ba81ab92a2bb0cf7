/*
 * Order price kinds, numbered from zero: limit, market, then strategy.
 */
namespace Cubic.Trade
{
    public enum PriceType
    {
        LimitOrder=0,//（限价）指定价
        MktOrder,//市价
        StrategyOrder//策略单,不参与具体表示，决定染色规则中substitute肯定不能是策略单
    }
}
