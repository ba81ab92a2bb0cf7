/*
 * Serializable description of a performance counter category: its name, help text, and whether it
 * is single-instance or multi-instance, using the System.Diagnostics category type enum.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.ComponentModel.DataAnnotations;

namespace Mgmt.Models
{
    [DataContract]
    public class CounterCategoryDefinition
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Help { get; set; }
        [DataMember]
        public PerformanceCounterCategoryType Type { get; set; }
    }
}
