/*
 * Holds Chinese texts for message-box captions and prompts as public static fields other code
 * reads.
 */
using System;

namespace Cubic.FutureBaseQuotationWindow.Localization
{
    /// <summary>
    /// MessageBox的多语言资源类
    /// </summary>
    public static class MessageBox
    {
        /// <summary>
        /// These fields are not const or readonly, so any code can reassign them at runtime.
        /// </summary>
        public static String MakeSureCaption = "确认信息";
        public static String CloseWindow = "是否确认要关闭窗体？";
        public static String DefaultDemoCommand = "默认的按钮命令提示信息";
        public static String Component2DemoCommand = "新的按钮命令提示信息";
    }
}
