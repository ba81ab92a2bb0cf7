/*
 * Holds Chinese message-box texts: a confirmation caption, a close-window question and two
 * button-command prompts.
 */
namespace Cubic.OptionQuotationWindow.Localization
{
    public static class MessageBox
    {
        /// <summary>
        /// These fields are not readonly, so callers can swap texts at runtime.
        /// </summary>
        public static string MakeSureCaption = "确认信息";
        public static string CloseWindow = "是否确认要关闭窗体？";

        public static string DefaultDemoCommand = "默认的按钮命令提示信息";
        public static string Component2DemoCommand = "新的按钮命令提示信息";
    }
}
