using System.Net;

namespace Cubic.SystemMonitorWindow.Models
{
    /// <summary>
    /// One row of the connection list: a defined connection of a process and its live endpoints.
    /// </summary>
    public class TcpConnModel
    {
        public string ProcessName { get; set; }
        public string Description { get; set; }
        public IPEndPoint LocalEndPoint { get; set; }
        public IPEndPoint RemoteEndPoint { get; set; }
        public bool Connected { get; set; }
    }
}
