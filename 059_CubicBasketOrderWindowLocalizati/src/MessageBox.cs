// ReSharper disable once CheckNamespace
namespace Cubic.BasketOrderWindow.Localization
{
    /// <summary>
    /// Chinese text for the basket order window's dialogs. The fields are public and static but not
    /// readonly, so any code can overwrite a message at runtime.
    /// </summary>
    public static class MessageBox
    {
        #region Caption
        /// <summary>
        /// 确认信息
        /// </summary>
        public static string MakeSureCaption = "确认信息";
        #endregion
        #region Message
        /// <summary>
        /// 是否确认要关闭窗体？
        /// </summary>
        public static string CloseWindow = "是否确认要关闭窗体？";
        /// <summary>
        /// 默认的按钮命令提示信息
        /// </summary>
        public static string DefaultDemoCommand = "默认的按钮命令提示信息";
        /// <summary>
        /// 新的按钮命令提示信息
        /// </summary>
        public static string Component2DemoCommand = "新的按钮命令提示信息";

        #endregion
    }
}
