/*
 * Defines the request message with code 72015, which carries two Int64Field values, InternalAcctId
 * and OrigSerialNo. The static constructor fills this type's shared tag list once: base tags
 * first, then these two tags. The properties then read and write slots 5 and 6 of the instance's
 * StaticFields. The public constructor stamps MSGCODE, and NewObject hands back a blank instance
 * of the same type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 消息请求：查询历史委托流水(72015)
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYPeriodDetailOrdersREQ : BusinessMessage<QRYPeriodDetailOrdersREQ>
    {

        /// <summary>
        /// 功能消息编号
        /// </summary>
        public const uint MSGCODE = 72015;

        /// <summary>
        /// 所有的DMP原语域标签
        /// </summary>
        static QRYPeriodDetailOrdersREQ()
        {
            //设置本消息中包含的所有原语或分组的标签
            lock (((System.Collections.ICollection)QUABETRO.Component<QRYPeriodDetailOrdersREQ>.FieldTagNums).SyncRoot)
            {
                // The check runs under the lock on the list's SyncRoot, so the per-type list is
                // filled at most once. If it already has entries, nothing is appended and no tag
                // is added twice.
                if (QUABETRO.Component<QRYPeriodDetailOrdersREQ>.FieldTagNums.Count == 0)
                {
                    QUABETRO.Component<QRYPeriodDetailOrdersREQ>.FieldTagNums.AddRange(BusinessMessage<QRYPeriodDetailOrdersREQ>.GetBaseFieldTags());
                    // These two tags are appended after the base tags, and the properties below
                    // address them at slots 5 and 6.
                    QUABETRO.Component<QRYPeriodDetailOrdersREQ>.FieldTagNums.AddRange(new List<UInt16>
                    {
                        //原语域	子账户唯一ID	
                        FieldNumbers.InternalAcctId, 
                        //原语域	原委托编号	
                        FieldNumbers.OrigSerialNo, 
                    });
                }
            }
        }

        /// <summary>
        /// 创建对象
        /// </summary>
        public QRYPeriodDetailOrdersREQ()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// 构造一个实例对象
        /// </summary>
        /// <returns>实例对象</returns>
        protected override object NewObject()
        {
            // Built through the public constructor, so the new instance already carries MSGCODE
            // 72015.
            return new QRYPeriodDetailOrdersREQ();
        }

        #region Public Fields

        /// <summary>
        /// 原语域 子账户唯一ID
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public Int64Field InternalAcctId
        {
            get
            {
                // A plain cast: an empty slot comes back as null, and a slot holding another field
                // type throws InvalidCastException.
                return (Int64Field)this.StaticFields[5];
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }

        /// <summary>
        /// 原语域 原委托编号
        /// </summary>
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public Int64Field OrigSerialNo
        {
            get
            {
                // OrigSerialNo is slot 6 here, one past InternalAcctId, in the same order as its
                // tag registration.
                return (Int64Field)this.StaticFields[6];
            }
            set
            {
                SetStaticFieldValue(6, value);
            }
        }

        #endregion

    }
}
