namespace Cubic.CreditOrderWindow
{
    /// <summary>
    /// 信用普通委托 (menu key CreditSimpleOrder, also opened by 010 SellPositionOrderWindow): the
    /// credit order component of Cubic.TradeComponents as a window of its own; it reads its own
    /// Parameters ("symbol|area^...").
    /// </summary>
    public class CreditSimpleOrder : Cubic.TradeComponents.CreditSimpleOrder
    {
    }
}
