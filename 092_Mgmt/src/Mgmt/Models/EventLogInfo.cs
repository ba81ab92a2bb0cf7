/*
 * Serializable copy of one event log entry: the log and source it came from, its message, the time
 * it was generated and its entry type, such as error, warning or information.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class EventLogInfo
    {
        [DataMember]
        public string LogName { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public DateTime TimeGenerated { get; set; }
        [DataMember]
        public EventLogEntryType LogType { get; set; }
    }
}
