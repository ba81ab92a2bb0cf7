/*
 * Defines answer message 80011, which pairs with subscription request 80010. It registers only the
 * inherited base tags, so it has no fields of its own, and its static constructor fills the tag
 * list once under a lock.
 */
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    #region Message API
    /// <summary>
    /// 订阅信息响应
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class SubscribeANS : BusinessMessage<SubscribeANS>
    {
        /// <summary>
        /// 订阅信息响应
        /// </summary>
        public const uint MSGCODE = 80011u;

        /// <summary>
        /// 静态函数初始化
        /// </summary>
        static SubscribeANS()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // The array is empty, so this call adds no tags. The message's tag list holds
                    // only the base tags.
                    FieldTagNums.AddRange(new ushort[] {
                    });
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SubscribeANS():base(MSGCODE)
        {
        }

        #region Override Interface
        /// <summary>
        /// 实现基类的NewObject方法
        /// </summary>
        /// <returns></returns>
        protected override object NewObject()
        {
            return new SubscribeANS();
        }
        #endregion
    }
    #endregion

}
