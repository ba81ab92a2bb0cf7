namespace Cubic.DesignWindow.Localization

{
    /// <summary>
    /// Shares its name with System.Windows.Forms.MessageBox, so files importing both namespaces
    /// must qualify it. Its fields are writable statics, so any assignment changes the text for
    /// every later reader.
    /// </summary>
    public static class MessageBox
    {
        /// <summary>
        /// 表示"确认信息"。
        /// </summary>
        public static string MakeSureCaption = "确认信息";

        /// <summary>
        /// 表示"是否确认要关闭窗体？"。
        /// </summary>
        public static string CloseWindow = "是否确认要关闭窗体？";

        /// <summary>
        /// 表示"默认的按钮命令提示信息"。
        /// </summary>
        public static string DefaultDemoCommand = "默认的按钮命令提示信息";

        /// <summary>
        /// 表示 "新的按钮命令提示信息"。
        /// </summary>
        public static string Component2DemoCommand = "新的按钮命令提示信息";
    }
}    
