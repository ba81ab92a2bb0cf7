using System.Windows;
using System.Windows.Controls;

namespace Cubic.Wizard
{
    /// <summary>
    /// 控件触发器触摸模式
    /// </summary>
    public enum AutoTriggerMode
    {
        OneWay,
        OneWayToSource,
        TwoWay,
        /// <summary>
        /// 仅在窗体失去激活时向外触发
        /// </summary>
        OnWindowDeactiving,
        /// <summary>
        /// 双向，但元件第一次呈现之前不向外触发
        /// </summary>
        ExceptStartup
    }
}
