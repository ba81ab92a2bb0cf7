/*
 * One TCP connection, given as its local and remote endpoints.
 */
using System.Net;
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class TcpConnection
    {
        [DataMember]
        public IPEndPoint LocalEndPoint { get; set; }
        [DataMember]
        public IPEndPoint RemoteEndPoint { get; set; }
    }
}
