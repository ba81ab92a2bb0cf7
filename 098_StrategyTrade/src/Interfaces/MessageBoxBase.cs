namespace StrategyTrade.Interfaces
{
    /// <summary>
    /// 消息框基类
    /// </summary>
    public class MessageBoxBase
    {
        /// <summary>
        /// 消息框的MessageBox.Show方法参数组合
        /// </summary>
        public enum ConfirmType
        {
            /// <summary>
            /// Default has no button set of its own here; overrides decide what it shows.
            /// </summary>
            Default = 0,
            /// <summary>
            /// 是|否
            /// </summary>
            YesNo = 1,
            /// <summary>
            /// 是|否|取消
            /// </summary>
            YesNoCancel = 2
        }

        /// <summary>
        /// 消息框关闭后用户选择
        /// </summary>
        public enum MessageBoxResult
        {
            /// <summary>
            /// None is what ShowConfirm returns when no default choice is given, so callers must
            /// treat it as "no answer".
            /// </summary>
            None = 0,
            Yes = 1,
            No = 2,
            Cancel = 3
        }

        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="content"></param>
        /// <param name="caption"></param>
        public virtual void ShowInformation(string content, string caption)
        {
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="content"></param>
        /// <param name="caption"></param>
        public virtual void ShowError(string content, string caption)
        {
        }

        /// <summary>
        /// 显示选项框
        /// </summary>
        /// <param name="content"></param>
        /// <param name="caption"></param>
        /// <param name="ct">消息框类型</param>
        /// <param name="defaultResult">默认选择</param>
        /// <returns></returns>
        public virtual MessageBoxResult ShowConfirm(string content, string caption, ConfirmType ct, MessageBoxResult? defaultResult)
        {
            // The base class shows nothing, so without an override every confirm silently resolves
            // to the caller's default.
            return defaultResult ?? MessageBoxResult.None;
        }
    }
}
