using Cubic.Quotation;

namespace Cubic.Trade.ViewInterface
{
    /// <summary>
    /// 组合框下单发现错误时的确认框
    /// </summary>
    public interface IGroupOrderErrorConfirmOrder
    {
        /// <summary>
        /// 显示组合下单异常确认框
        /// </summary>
        /// <param name="info">用来装入确认框的内容</param>
        /// <returns>true:确认发送 false:取消发送</returns>
        bool GroupOrderErrorConfirmOrder(GroupOrderErrorConfirmInfo info);
    }
}
