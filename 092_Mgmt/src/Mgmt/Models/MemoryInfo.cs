/*
 * Carries physical and commit memory figures in bytes and derives from them the fraction of
 * physical memory in use.
 */
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class MemoryInfo
    {
        [DataMember]
        public ulong TotalPhysBytes { get; set; }
        [DataMember]
        public ulong AvailPhysBytes { get; set; }
        /// <summary>
        /// Not a data member, so it is recomputed on each read. Example: a total of 8 GB with 2 GB
        /// available gives 0.75.
        /// </summary>
        public double? MemoryLoad 
        {
            get
            {
                double? memoryLoad = null;

                // A zero total gives null instead of a division by zero.
                if(TotalPhysBytes>0)
                {
                    memoryLoad = (double)(TotalPhysBytes - AvailPhysBytes) / TotalPhysBytes;
                }

                return memoryLoad;
            }
        }
        [DataMember]
        public ulong CommitLimitBytes { get; set; }
        [DataMember]
        public ulong CommittedBytes { get; set; }
    }
}
