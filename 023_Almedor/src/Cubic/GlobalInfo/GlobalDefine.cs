using Cubic.Connection;

namespace Cubic.GlobalInfo
{
    /// <summary>
    /// 全局默认值
    /// </summary>
    internal static class GlobalDefine
    {
        /// <summary>
        /// 请求的默认超时（10秒）
        /// </summary>
        internal const Timeout TIMEOUT = Timeout.Short;
    }
}
