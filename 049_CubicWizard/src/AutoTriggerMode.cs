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
        TwoWay
    }
}
