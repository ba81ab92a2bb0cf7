/*
 * Holds Chinese dialog text (a caption, a close-window question and two button prompts) as static
 * strings.
 */
using System;

namespace Cubic.IndexBaseQuotationWindow.Localization
{
	public static class MessageBox
    {
		/// <summary>
		/// These fields are not readonly, so any caller can replace the text at run time.
		/// </summary>
		public static String MakeSureCaption = "确认信息";
		public static String CloseWindow = "是否确认要关闭窗体？";
        public static String DefaultDemoCommand = "默认的按钮命令提示信息";
        public static String Component2DemoCommand = "新的按钮命令提示信息";

	}
}
