/*
 * Request to subscribe to status reports for a set of configured servers, with the callback
 * interval in milliseconds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class ServerStatusSubscriptionParameter
    {
        [DataMember]
        public List<ServerInfo> Servers { get; set; }
        [DataMember]
        public int CallbackIntervalMilliseconds { get; set; }
    }
}
