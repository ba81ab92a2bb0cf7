/*
 * Serializable snapshot of a host's basic facts: its processor names, an OS version string and
 * installed RAM in bytes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class BasicSystemInfo
    {
        [DataMember]
        public List<string> CentrualProcessors { get; set; }
        [DataMember]
        public string OSVersion { get; set; }
        [DataMember]
        public ulong RamBytes { get; set; }
    }
}
