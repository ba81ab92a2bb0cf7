/*
 * One sampled counter value, named by its category, counter and instance, with the value held as a
 * float.
 */
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class CounterReading
    {
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string CounterName { get; set; }
        [DataMember]
        public string InstanceName { get; set; }
        [DataMember]
        public float Value { get; set; }
    }
}
