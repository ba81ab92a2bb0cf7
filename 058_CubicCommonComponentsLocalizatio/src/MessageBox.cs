/*
 * Supplies Chinese message-box captions, prompts and command hints as shared static strings.
 */
namespace Cubic.CommonComponents.Localization
{
    public static class MessageBox
    {
        #region 数据成员

        #region 确认信息

        /// <summary>
        /// Fields aren't readonly, so reassigning one changes it for all later readers.
        /// </summary>
        public static string MakeSureCaption = "确认信息";

        public static string CloseWindow = "是否确认要关闭窗体？";

        #endregion

        #region 命令提示

        public static string DefaultDemoCommand = "默认的按钮命令提示信息";

        public static string Component2DemoCommand = "新的按钮命令提示信息";

        #endregion

        #endregion
    }
}
