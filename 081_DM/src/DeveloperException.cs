using System;

namespace DM
{
    /// <summary>
    /// DeveloperManager的Exception类
    /// </summary>
    public class DeveloperException : Exception
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="message">Exception的信息内容</param>
        internal DeveloperException(string message)
            : base(message)
        {

        }
    }
}
