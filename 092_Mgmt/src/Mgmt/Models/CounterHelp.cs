/*
 * Data contract holding help for a counter as plain strings: a maximum, a minimum, a threshold
 * expression and a description.
 */
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class CounterHelp
    {
        [DataMember]
        public string Max { get; set; }
        [DataMember]
        public string Min { get; set; }
        [DataMember]
        public string ThresholdExpression { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
