/*
 * Defines the heartbeat answer message, coded 99993. It carries no fields of its own, only the
 * base fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 接口服务器到接入系统的心跳响应
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class NetHeartbeatANS : BusinessMessage<NetHeartbeatANS>
    {
        public new const uint MSGCODE = 99993;
        static NetHeartbeatANS()
        {
            lock(Component<NetHeartbeatANS>.FieldTagNums.SyncRoot)
            {
                if(Component<NetHeartbeatANS>.FieldTagNums.Count == 0)
                {
                    Component<NetHeartbeatANS>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // The empty list adds nothing, so only the base tags are registered for this
                    // message.
                    Component<NetHeartbeatANS>.FieldTagNums.AddRange(new List<ushort>{ 
				    });
                }
            }
        }
        public NetHeartbeatANS()
            : base(MSGCODE) {}
        /// <summary>
        /// Returns a new empty heartbeat answer of this sealed type.
        /// </summary>
        protected override object NewObject()
        {
            return new NetHeartbeatANS();
        }
    }
}
