namespace Cubic.Business
{
    using Cubic.Wizard;
    using Cubic.Trade;

    /// <summary>
    /// 确认下单窗体基类
    /// </summary>
    /// <remarks>基类主要定义了关键类成员变量以及多个抽象方法</remarks>
    public abstract class ConfirmOrderWindow : WindowBase
    {
        /// <summary>
        /// 下单属性
        /// </summary>
        public abstract OrderInput Input { get; set; }

        /// <summary>
        /// 确认下单窗体是否成功(供外面访问)
        /// </summary>
        public abstract bool IsSuccess { get; set; }

    }
}
