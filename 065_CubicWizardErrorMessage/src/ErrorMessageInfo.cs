/*
 * Holds one immutable error-dictionary entry: the constructor sets its four readonly fields once,
 * and ToString joins the key and the message text.
 */
namespace Cubic.Wizard.ErrorMessage
{
    /// <summary>
    /// 字典值
    /// </summary>
    public class ErrorMessageInfo
    {
        public readonly string Key;
        public readonly string Name;
        public readonly int Type;
        public readonly string Message;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="key">字典值的key</param>
        /// <param name="name">便于检索的错误编号</param>
        /// <param name="type">错误类型</param>
        /// <param name="message">消息正文（将展示给用户看到)</param>
        public ErrorMessageInfo(string key, string name, int type, string message)
        {
            Key = key;
            Name = name;
            Type = type;
            Message = message;
        }

        public override string ToString()
        {
            // For key "NoneSetting" and message "参数设置错误" this returns "NoneSetting-参数设置错误"; Name
            // and Type are left out.
            return Key + "-" + Message;
        }
    }
}
