using Cubic.Business;

namespace Cubic.OptionTradeWindow
{
    /// <summary>
    /// 备兑锁定/解锁确认
    /// </summary>
    public class ConfirmFrozenOrder : ConfirmInputOrderWindow { }

    /// <summary>
    /// 期权行权确认
    /// </summary>
    public class ConfirmExecuteOrder : ConfirmInputOrderWindow { }
}
