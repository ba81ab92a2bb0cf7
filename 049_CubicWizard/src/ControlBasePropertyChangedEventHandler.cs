using System.Windows;
using System.Windows.Controls;

namespace Cubic.Wizard
{
    /// <summary>
    /// 属性值改变事件
    /// </summary>
    public delegate void ControlBasePropertyChangedEventHandler(object sender, ControlBasePropertyChangedEventArgs e);
}
