namespace Cubic.StockConditionOrderWindow
{
    /// <summary>
    /// 信用条件单 (menu CreditPrerequisiteOrder): the condition-order window opened for credit
    /// accounts.
    /// </summary>
    public class CreditPrerequisiteOrder : StockPrerequisiteOrder
    {
    }
}
