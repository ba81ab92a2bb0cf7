/*
 * Holds Chinese message-box texts as public static fields; none are readonly, so any code can
 * replace them at runtime.
 */
using System;

namespace Cubic.FutureFastOrder.Localization
{
    /// <summary>
    /// 消息提示
    /// </summary>
    public static class MessageBox
    {
        public static String MakeSureCaption = "确认信息";

        /// <summary>
        /// Asks the user to confirm closing the window.
        /// </summary>
        public static String CloseWindow = "是否确认要关闭窗体？";

        public static String DefaultDemoCommand = "默认的按钮命令提示信息";

        public static String Component2DemoCommand = "新的按钮命令提示信息";
    }
}
