/*
 * One status report for a single server at a given read time. It holds the system-wide status,
 * per-process status, raw counter readings and a counter definition hash string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class ServerStatusSubscriptionResponse
    {
        [DataMember]
        public int ServerID { get; set; }
        [DataMember]
        public DateTime ReadTime { get; set; }
        [DataMember]
        public SystemStatusInfo SystemStatus { get; set; }
        [DataMember]
        public List<ProcessStatusInfo> ProcessStatus { get; set; }
        [DataMember]
        public List<CounterReading> PerfCounterReadings { get; set; }
        [DataMember]
        public string CounterDefinitionMd5 { get; set; }
    }
}
