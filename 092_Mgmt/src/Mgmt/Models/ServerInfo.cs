/*
 * Describes one monitored server as configured: its identity, type and address, its main process
 * path, the processes to watch, and the performance counter categories to read. Each process
 * carries service ports, a counter instance name and connection targets. Assigning the counter
 * definitions also stores a hash string of their serialized form. The server and its processes
 * answer lookups: whether an endpoint hits one of the server's service ports, whether a process
 * targets an endpoint, and which counter instance names its processes use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.IO;
using Mgmt.Utilities;

namespace Mgmt.Models
{
    [DataContract]
    public class ServerInfo
    {
        /// <summary>
        /// One process to watch on the server. Its name is derived from the executable path rather
        /// than stored.
        /// </summary>
        [DataContract]
        public class ProcessInfo
        {
            /// <summary>
            /// Type defaults to WinformOrConsole for objects built with new. DataContractSerializer
            /// does not run constructors, so deserialized objects take Type from the data.
            /// </summary>
            public ProcessInfo()
            {
                Type = ServiceProcessType.WinformOrConsole;
            }

            /// <summary>
            /// The process name is determined by the exe full name
            /// </summary>
            public string ProcessName
            {
                // Example: an ExeFullName of C:\Svc\Agent.exe gives Agent, and a null or empty
                // path gives null. Not a data member, so it is recomputed on each read.
                get
                {
                    if (string.IsNullOrEmpty(ExeFullName))
                    {
                        return null;
                    }
                    else
                    {
                        return Path.GetFileNameWithoutExtension(ExeFullName);
                    }
                }
            }
            
            /// <summary>
            /// Full file name of the process
            /// </summary>
            [DataMember]
            public string ExeFullName { get; set; }
            [DataMember]
            public ServiceProcessType Type { get; set; }
            /// <summary>
            /// The service name
            /// </summary>
            [DataMember]
            public string ServiceName { get; set; }
            [DataMember]
            public List<int> ServicePorts { get; set; }
            /// <summary>
            /// The instance name of a performance counter category
            /// </summary>
            [DataMember]
            public string CounterInstanceName { get; set; }
            [DataMember]
            public List<NetworkConnection> ConnectionTargets { get; set; }
            /// <summary>
            /// True when any connection target has ipEndPoint as its primary or as a backup
            /// endpoint. A null target list gives false, and so does an empty one, because Any
            /// finds nothing.
            /// </summary>
            public bool ConnectionTargetsContains(IPEndPoint ipEndPoint)
            {
                if (ConnectionTargets == null)
                {
                    return false;
                }
                else
                {
                    if (ConnectionTargets.Any(conn => conn.ContainsEndpoint(ipEndPoint)))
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

        private List<CounterCategoryDefinitionWithCounters> _perfCounterDefinitions;

        [DataMember]
        public int ServerID { get; set; }
        [DataMember]
        public string ServerName { get; set; }
        [DataMember]
        public ServerType ServerType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public IPAddress IpAddress { get; set; }
        [DataMember]
        public string MainProcessFullPath { get; set; }
        [DataMember]
        public List<ProcessInfo> Processes { get; set; }
        [DataMember]
        public List<CounterCategoryDefinitionWithCounters> PerfCounterDefinitions
        {
            get
            {
                return _perfCounterDefinitions;
            }
            // The hash follows the list only on assignment. Editing the list in place afterwards
            // leaves PerfCounterDefinitionMd5 unchanged, so a new list must be assigned to refresh
            // it. DataContractSerializer also goes through this setter, so deserialized objects
            // get a recomputed hash.
            set
            {
                //when the _perfCounterDefinitions is assigned, compute its MD5
                _perfCounterDefinitions = value;
                if (value != null)
                {
                    string serialized = SerializationHelper.DataContractSerialize(value);
                    PerfCounterDefinitionMd5 = MD5.GetMd5String(serialized);
                }
                else
                {
                    // Clearing the definitions also clears the hash.
                    PerfCounterDefinitionMd5 = null;
                }
            }
        }
        /// <summary>
        /// Has no DataMember and a private setter, so the value only comes from the
        /// PerfCounterDefinitions setter and is never serialized itself.
        /// </summary>
        public string PerfCounterDefinitionMd5 { get; private set; }

        /// <summary>
        /// The address must equal IpAddress, and the port must appear in some process's
        /// ServicePorts. Example: if one process lists port 8080, an endpoint on the server's
        /// address at 8080 matches, while one at 9090 does not.
        /// </summary>
        public bool EndpointExist(IPEndPoint endpoint)
        {
            // Checked before the ports, so a matching port on another host never counts. A null
            // IpAddress also makes this check fail.
            if (!endpoint.Address.Equals(IpAddress))
            {
                return false;
            }

            if (Processes == null)
            {
                return false;
            }

            foreach (var p in Processes)
            {
                // Processes without a port list are skipped, and the search goes on.
                if (p.ServicePorts != null)
                {
                    if (p.ServicePorts.Contains(endpoint.Port))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Collects the distinct, non-empty counter instance names in process order. It always
        /// returns a list, which is empty when there are no processes. Example: names a, empty, a,
        /// b give [a, b].
        /// </summary>
        public List<string> GetPerformanceCounterInstanceNames()
        {
            var instanceNames = new List<string>();

            if (Processes != null)
            {
                foreach (var proc in Processes)
                {
                    // Deal with processes
                    if (!string.IsNullOrEmpty(proc.CounterInstanceName))
                    {
                        // The check is ordinal and case-sensitive, so names that differ only in
                        // case are both kept.
                        if (!instanceNames.Contains(proc.CounterInstanceName))
                        {
                            instanceNames.Add(proc.CounterInstanceName);
                        }
                    }
                }
            }

            return instanceNames;
        }
    }
}
