/*
 * Holds Chinese caption and prompt texts as static strings for other code to read.
 */
namespace Cubic.FutureSimpleOrderWindow.Localization
{
    public static class MessageBox
    {
        /// <summary>
        /// Not readonly, so any assignment changes the text for every later reader.
        /// </summary>
        public static string MakeSureCaption = "确认信息";
        public static string CloseWindow = "是否确认要关闭窗体？";
        public static string DefaultDemoCommand = "默认的按钮命令提示信息";
        public static string Component2DemoCommand = "新的按钮命令提示信息";
    }
}
