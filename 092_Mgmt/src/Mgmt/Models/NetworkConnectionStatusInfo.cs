/*
 * Links a configured connection to the TCP connections found established for it, and counts it as
 * connected when any are listed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Mgmt.Utilities;

namespace Mgmt.Models
{
    [DataContract]
    public class NetworkConnectionStatusInfo
    {
        [DataMember]
        public NetworkConnection DefinedConnection { get; set; }
        [DataMember]
        public List<TcpConnection> EstablishedConnection { get; set; }
        /// <summary>
        /// Derived on each read and not serialized. It is true exactly when
        /// EstablishedConnection.IsNullOrEmpty() reports false.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (EstablishedConnection.IsNullOrEmpty())
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
    }
}
