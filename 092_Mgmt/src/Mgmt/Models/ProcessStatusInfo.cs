/*
 * Per-process status sample: the name and executable path, running status, an optional uptime,
 * thread count, processor time percentage, working set, and the status of each configured network
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class ProcessStatusInfo
    {
        [DataMember]
        public string ProcessName { get; set; }
        [DataMember]
        public string ExeFullName { get; set; }

        [DataMember]
        public ProcessRunningStatus Status { get; set; }
        [DataMember]
        public TimeSpan? ProcessUpTime { get; set; }
        [DataMember]
        public int ThreadCount { get; set; }
        [DataMember]
        public double ProcessorTimePercentage { get; set; }
        [DataMember]
        public long MemoryWorkingSet { get; set; }

        // Connection
        [DataMember]
        public List<NetworkConnectionStatusInfo> ConnectionStatus { get; set; }
    }
}
