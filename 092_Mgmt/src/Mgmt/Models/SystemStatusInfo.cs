/*
 * Machine-wide status snapshot: processor time, memory figures, system uptime, counts of threads,
 * processes and handles, and space per drive. ProcessorTotal holds the aggregate processor reading
 * apart from the per-processor list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class SystemStatusInfo
    {
        [DataMember]
        public ProcessorStatusInfo ProcessorTotal { get; set; }
        [DataMember]
        public List<ProcessorStatusInfo> ProcessorInfo { get; set; }
        [DataMember]
        public MemoryInfo MemoryInfo { get; set; }
        [DataMember]
        public TimeSpan SystemUpTime { get; set; }
        [DataMember]
        public int ThreadCount { get; set; }
        [DataMember]
        public int ProcessCount { get; set; }
        [DataMember]
        public int HandleCount { get; set; }
        [DataMember]
        public List<DriveInfo> Drives { get; set; }
    }
}
