/*
 * Describes a configured network target as a primary endpoint plus optional backup endpoints, and
 * answers whether a given endpoint is one of them, comparing through IpEndpointComparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using Mgmt.Utilities;

namespace Mgmt.Models
{
    [DataContract]
    public class NetworkConnection
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public IPEndPoint Endpoint { get; set; }
        [DataMember]
        public List<IPEndPoint> BackupEndpoints { get; set; }
        /// <summary>
        /// Checks the primary endpoint first, then the backups. With no primary endpoint the answer
        /// is false, even when a backup would match.
        /// </summary>
        public bool ContainsEndpoint(IPEndPoint endPoint)
        {
            if(Endpoint == null)
            {
                return false;
            }

            if(IpEndpointComparer.Equals(Endpoint, endPoint))
            {
                return true;
            }
            else
            {
                // When BackupEndpoints.IsNullOrEmpty() reports true, there is nothing left to
                // match against.
                if (BackupEndpoints.IsNullOrEmpty())
                {
                    return false;
                }
                else
                {
                    if(BackupEndpoints.Contains(endPoint, IpEndpointComparer.GetInstance()))
                    {
                        return true;
                    }
                    else 
                    {
                        return false;
                    }
                }
            }
        }
    }
}
