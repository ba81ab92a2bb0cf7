/*
 * Defines message 10020003, a request with no fields of its own. Its static constructor fills the
 * tag list with the base tags only, once, under a lock.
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
    #region QRYFSArbAccountREQ QRYFSArbAccount请求
	/// <summary>
	/// (10020003) QRYFSArbAccount请求
	/// </summary>
    [DataContractAttribute(Namespace = "http://protocol.example/Protocol")]
    public sealed class QRYFSArbAccountREQ : Protocol.BusinessMessage<QRYFSArbAccountREQ>
    {
		/// <summary>
		/// 消息编码
		/// </summary>
		public const UInt32 MSGCODE = 10020003u;
	
		static QRYFSArbAccountREQ()
        {
			lock (((ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
                    FieldTagNums.AddRange(GetBaseFieldTags());
					// The list is empty, so this request carries only what the base tags define.
					FieldTagNums.AddRange(new List<UInt16>() {
					});
				}
			}
        }

		/// <summary>
		/// QRYFSArbAccount请求
		/// </summary>
		public QRYFSArbAccountREQ()
            : base(MSGCODE)
        {
        }

        #region  NewObject
        /// <exclude/>
        protected override object NewObject()
        {
            return new QRYFSArbAccountREQ();
        }
        #endregion  NewObject
	}
	#endregion QRYFSArbAccountREQ QRYFSArbAccount请求
}
