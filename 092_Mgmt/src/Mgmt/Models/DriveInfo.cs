/*
 * Plain data contract for one drive: its name, total size and free space, unlike
 * System.IO.DriveInfo.
 */
using System.Runtime.Serialization;
using System.IO;

namespace Mgmt.Models
{
    [DataContract]
    public class DriveInfo
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public long TotalSize { get; set; }
        [DataMember]
        public long TotalFreeSpace { get; set; }
    }
}
