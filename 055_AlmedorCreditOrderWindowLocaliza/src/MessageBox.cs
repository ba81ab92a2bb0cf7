/*
 * Holds confirmation-prompt texts as public static fields, so callers can read them or assign
 * replacement text at runtime.
 */
namespace Cubic.CreditOrderWindow.Localization {
    public static class MessageBox {
        public static string MakeSureCaption = "确认信息";
        public static string CloseWindow = "是否确认要关闭窗体？";
        public static string DefaultDemoCommand = "默认的按钮命令提示信息";
        public static string Component2DemoCommand = "新的按钮命令提示信息";
    }
}
