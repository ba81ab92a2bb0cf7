/*
 * Config node for proxy settings: whether a proxy is used, its mode, server address and port, and
 * the login credentials.
 */
using QuadeRia.Common.Utils;

namespace Cubic.Config.System
{
    /// <summary>
    /// 代理设置
    /// </summary>
    public class ProxySetting : ConfigNode
    {
        public bool IsUsingProxy { get; set; }

        public string ProxyMode { get; set; }

        public string ProxyServerIP { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
