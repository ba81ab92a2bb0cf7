/*
 * Holds the Chinese display texts for the confirmation popup and the demo window buttons as public
 * static fields that other code reads by name.
 */
namespace Cubic.StructuredFundWindow.Localization
{
    /// <summary>
    /// The members are writable static fields rather than constants, so other code can replace a
    /// text at run time.
    /// </summary>
    public static class MessageBox
    {
        #region 弹出窗口
        /// <summary>
        /// 操作确认
        /// </summary>
        public static string MakeSureCaption = "确认信息";

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public static string CloseWindow = "是否确认要关闭窗体？";

        #endregion
        #region Demo

        /// <summary>
        /// 这是窗体默认的按钮显示的文本
        /// </summary>
        public static string DefaultDemoCommand = "默认的按钮命令提示信息";

        /// <summary>
        /// 这是窗体Component2组件的命令显示的文本
        /// </summary>
        public static string Component2DemoCommand = "新的按钮命令提示信息";

        #endregion
    }
}
