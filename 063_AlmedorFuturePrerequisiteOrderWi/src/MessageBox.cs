/*
 * Holds user-facing text as public static strings: a confirmation caption, a close-window prompt
 * and two button-command hints.
 */
namespace Cubic.FuturePrerequisiteOrderWindow.Localization
{
    public static class MessageBox
    {
        /// <summary>
        /// These fields are not readonly, so any code can replace the text at runtime.
        /// </summary>
        public static string MakeSureCaption = "确认信息";
        public static string CloseWindow = "是否确认要关闭窗体？";
        /// <summary>
        /// 默认的按钮命令提示信息
        /// </summary>
        public static string DefaultDemoCommand = "默认的按钮命令提示信息";
        /// <summary>
        /// 新的按钮命令提示信息
        /// </summary>
        public static string Component2DemoCommand = "新的按钮命令提示信息";
    }
}
