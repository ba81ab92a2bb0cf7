using System.Windows;

namespace Cubic.Wizard
{
    /// <summary>
    /// 窗体拖动信息类
    /// </summary>
    public class WindowDragDropInfo
    {
        /// <summary>
        /// 窗体的唯一键值
        /// </summary>
        public string WindowKey { get; set; }

        /// <summary>
        /// 拖放窗体点击执行方法
        /// 这里需要统一方法的命令执行的代理
        /// </summary>
        public RoutedEventHandler DoClick;
    }
}
