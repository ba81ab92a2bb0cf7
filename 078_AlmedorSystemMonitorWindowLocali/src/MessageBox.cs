/*
 * Holds message-box caption and prompt texts as public static fields that are not readonly, so any
 * caller can replace them.
 */
namespace Cubic.SystemMonitorWindow.Localization
{
    public static class MessageBox
    {
        /// <summary>
        /// 确认信息
        /// </summary>
        public static string MakeSureCaption = "确认信息";

        public static string CloseWindow = "是否确认要关闭窗体？";

        public static string DefaultDemoCommand = "默认的按钮命令提示信息";

        public static string Component2DemoCommand = "新的按钮命令提示信息";
    }
}
