using Mgmt.Models;

namespace Cubic.SystemMonitorWindow.Messages
{
    /// <summary>
    /// Sent through Messenger.Default each time a server's status report arrives.
    /// </summary>
    public class ServerStatusReceivedMessage
    {
        public ServerStatusSubscriptionResponse ServerStatus { get; set; }
    }
}
