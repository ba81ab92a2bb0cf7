/*
 * Supplies Chinese message-box texts as static strings: a confirmation caption, a close-window
 * question and two button-command prompts.
 */
using System;

namespace Cubic.StockSimpleOrderWindow.Localization {
    public static class MessageBox {
        /// <summary>
        /// These fields are not readonly, so assigning one changes the text for every later reader.
        /// </summary>
        public static String MakeSureCaption = "确认信息";
        public static String CloseWindow = "是否确认要关闭窗体？";
        public static String DefaultDemoCommand = "默认的按钮命令提示信息";
        public static String Component2DemoCommand = "新的按钮命令提示信息";
    }
}
