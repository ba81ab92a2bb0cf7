/*
 * Stores the X and Y position of a server's icon, keyed by server ID.
 */
using System.Runtime.Serialization;

namespace Mgmt.Models
{
    [DataContract]
    public class ServerIconPosition
    {
        [DataMember]
        public int ServerID { get; set; }
        [DataMember]
        public int X { get; set; }
        [DataMember]
        public int Y { get; set; }
    }
}
