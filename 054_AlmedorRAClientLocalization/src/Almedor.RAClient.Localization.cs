/*
 * Holds Chinese message-box texts as public static fields that are not readonly, so any code can
 * reassign one at run time and later reads see the new text.
 */
using System;

namespace Cubic.RAClient.Localization {
        /// <summary>
        /// Being static, the class cannot be instantiated, and its field initializers run before
        /// the first field is read.
        /// </summary>
        public static class MessageBox
        {
            /// <summary>
            /// 确认信息
            /// </summary>
            public static String MakeSureCaption = "确认信息";

            /// <summary>
            /// 是否确认要关闭窗体？
            /// </summary>
            public static String CloseWindow = "是否确认要关闭窗体？";

            /// <summary>
            /// 默认的按钮命令提示信息
            /// </summary>
            public static String DefaultDemoCommand = "默认的按钮命令提示信息";

            /// <summary>
            /// 新的按钮命令提示信息
            /// </summary>
            public static String Component2DemoCommand = "新的按钮命令提示信息";
        }
}
