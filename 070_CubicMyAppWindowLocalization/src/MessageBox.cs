/*
 * Supplies Chinese message-box text for confirming a window close and for demo button command
 * prompts.
 */
using System.Windows;

namespace Cubic.MyAppWindow.Localization
{
    #region Message Box

    public static class MessageBox
    {
        /// <summary>
        /// These fields are static but not readonly or const, so any code can reassign them at
        /// runtime.
        /// </summary>
        public static string MakeSureCaption = "确认信息";
        public static string CloseWindow = "是否确认要关闭窗体？";
        public static string DefaultDemoCommand = "默认的按钮命令提示信息";
        public static string Component2DemoCommand = "新的按钮命令提示信息";
    }

    #endregion
}
