/*
 * Data-contract enum giving a process state: running, not running, or unknown.
 */
namespace Mgmt.Models
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum ProcessRunningStatus
    {
        [EnumMember]
        Running,
        [EnumMember]
        NotRunning,
        [EnumMember]
        Unknown,
    }
}
