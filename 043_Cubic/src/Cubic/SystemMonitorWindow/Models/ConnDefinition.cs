using System.Net;
using Mgmt.Models;

namespace Cubic.SystemMonitorWindow.Models
{
    /// <summary>
    /// A configured connection of a process to a remote endpoint; used as the ID of its topology link,
    /// so two definitions of the same process and endpoint are equal.
    /// </summary>
    public class ConnDefinition
    {
        public ServerInfo.ProcessInfo Process { get; set; }
        public IPEndPoint RemoteEndpoint { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ConnDefinition;
            return other != null && Equals(Process, other.Process) && Equals(RemoteEndpoint, other.RemoteEndpoint);
        }

        public override int GetHashCode()
        {
            return (Process == null ? 0 : Process.GetHashCode()) ^ (RemoteEndpoint == null ? 0 : RemoteEndpoint.GetHashCode());
        }
    }
}
