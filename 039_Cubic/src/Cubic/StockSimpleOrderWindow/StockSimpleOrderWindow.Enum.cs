using System;

namespace Cubic.StockSimpleOrderWindow
{
    #region Enum
    //委託盤狀態
    public enum OrderStatus
    {
        /// <summary>
        /// 委託成功
        /// </summary>
        Execute = '1',
        /// <summary>
        /// 完全成交
        /// </summary>
        FullFill = '2',
        /// <summary>
        /// 委託失敗
        /// </summary>
        OrderFail = '3',
        /// <summary>
        /// 委託結束
        /// </summary>
        OrderFinished = '4',
        /// <summary>
        /// 刪單結束
        /// </summary>
        WithDrawFinished = '5',
    }
    #endregion
}
