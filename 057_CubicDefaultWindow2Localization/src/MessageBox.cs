using System;

namespace Cubic.DefaultWindow2.Localization
{
    /// <summary>
    /// 对象信息国际化类
    /// </summary>
    public static class MessageBox
    {

        #region 全局
        /// <summary>
        /// 要确认要关闭程序的提示框标题
        /// </summary>
        public static String MakeSureCaption = "确认信息";


        /// <summary>
        /// 关闭窗体的确认信息提示框
        /// </summary>
        public static String CloseWindow = "是否确认要关闭窗体？";

        #endregion

        #region 按钮信息提示
        /// <summary>
        /// 分组1的默认命令的命令提示信息
        /// </summary>
        public static String DefaultDemoCommand = "默认的按钮命令提示信息";

        /// <summary>
        /// 分组2的默认命令的命令提示信息
        /// </summary>
        public static String Component2DemoCommand = "新的按钮命令提示信息";
        #endregion

    }
}
