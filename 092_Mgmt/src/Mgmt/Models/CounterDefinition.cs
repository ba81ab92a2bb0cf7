/*
 * Serializable description of one performance counter: its name, help text and System.Diagnostics
 * counter type. Its text form is the counter name, which may be null.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace Mgmt.Models
{
    [DataContract]
    public class CounterDefinition
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Help { get; set; }
        [DataMember]
        public PerformanceCounterType Type { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
