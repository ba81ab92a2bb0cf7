namespace Cubic.StockUCPickedOrderWindow
{
    /// <summary>
    /// 股票二择一 (menu StockTwoSelectOneOrder): the either-or window on stock accounts.
    /// </summary>
    public class StockTwoSelectOneOrder : StockUCPickedOrder
    {
    }

    /// <summary>
    /// 信用二择一 (menu CreditTwoSelectOneOrder): the either-or window on credit accounts.
    /// </summary>
    public class CreditTwoSelectOneOrder : StockUCPickedOrder
    {
        public CreditTwoSelectOneOrder()
        {
            IsCreditMode = true;
        }
    }
}
