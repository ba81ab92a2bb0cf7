namespace Cubic.BankSecuritiesTransferWindow.Localization
{
    /// <summary>
    /// Fields are static and not readonly, so any code can replace a text at runtime; the class
    /// name can clash with the Windows Forms MessageBox class.
    /// </summary>
    public static class MessageBox
    {

        /// <summary>
        /// 关闭窗体提示标题
        /// </summary>
        public static string MakeSureCaption = "确认信息";


        /// <summary>
        /// 关闭窗体提示信息
        /// </summary>
        public static string CloseWindow = "是否确认要关闭窗体？";

        /// <summary>
        /// 默认的电子指令命令按钮提示
        /// </summary>
       public static string DefaultDemoCommand= "默认的按钮命令提示信息";

        /// <summary>
        ///  新的电子指令命令按钮提示
        /// </summary>
        public static string Component2DemoCommand = "新的按钮命令提示信息";


    }
}
