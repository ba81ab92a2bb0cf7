/*
 * Processor time percentage for one processor, named by its counter instance. The constant is the
 * Windows instance name for the total across processors.
 */
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class ProcessorStatusInfo
    {
        public const string ProcessorName_Total = "_Total";
        [DataMember]
        public string ProcessorName { get; set; }
        [DataMember]
        public double ProcessorTimePercentage { get; set; }
    }
}
