namespace Cubic.RealTimeMessageWindows.Localization
{
    /// <summary>
    /// MessageBox Language
    /// </summary>
    public static class MessageBox
    {
        #region Caption

        /// <summary>
        /// "确认信息":MakeSureCaption
        /// </summary>
        public static string MakeSureCaption = "确认信息";

        #endregion Caption

        #region Message

        /// <summary>
        /// "是否确认要关闭窗体？":CloseWindow
        /// </summary>
        public static string CloseWindow = "是否确认要关闭窗体？";

        #endregion Message

        #region Demo

        /// <summary>
        /// "默认的按钮命令提示信息": DefaultDemoCommand
        /// </summary>
        public static string DefaultDemoCommand = "默认的按钮命令提示信息";

        /// <summary>
        /// "新的按钮命令提示信息": Component2DemoCommand
        /// </summary>
        public static string Component2DemoCommand = "新的按钮命令提示信息";

        #endregion Demo
    }
}
