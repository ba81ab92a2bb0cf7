namespace Cubic.Connection
{
    /// <summary>
    /// 登录服务器地址（先按 IP，再按 DNS 连线）
    /// </summary>
    public class LoginServerInfo
    {
        public string IP { get; set; }

        public string DNS { get; set; }

        public int Port { get; set; }

        public bool IsIntranet { get; set; }
    }
}
