/*
 * Defines message 10020002, an answer with no fields of its own. Its static constructor adds only
 * the base tags to the tag list, once, under a lock.
 */
using System;
using System.Collections.Generic;

using QUABETRO;

#region using 系统组件
using System.Collections;
using System.Runtime.Serialization;
#endregion 系统组件


namespace FSArbMessages
{
    #region SETFSArbAccountANS SETFSArbAccount应答
	/// <summary>
	/// (10020002) SETFSArbAccount应答
	/// </summary>
    [DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class SETFSArbAccountANS : Protocol.BusinessMessage<SETFSArbAccountANS>
    {
		/// <summary>
		/// 消息编码
		/// </summary>
		public const UInt32 MSGCODE = 10020002u;
	
		static SETFSArbAccountANS()
        {
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
                    FieldTagNums.AddRange(GetBaseFieldTags());
					// No extra tags are added, so this answer holds only the base protocol fields.
					FieldTagNums.AddRange(new List<UInt16>() {
					});
				}
			}
        }

		/// <summary>
		/// SETFSArbAccount应答
		/// </summary>
		public SETFSArbAccountANS()
            : base(MSGCODE)
        {
        }

        #region  NewObject
        /// <exclude/>
        protected override object NewObject()
        {
            return new SETFSArbAccountANS();
        }
        #endregion  NewObject
	}
	#endregion SETFSArbAccountANS SETFSArbAccount应答
}
