/*
 * Defines a request message with two own fields: a CharField query type in slot 5 and a
 * StringField condition value in slot 6. The static constructor appends base tags and then these
 * two, once and under a lock. Each property reads or writes its slot by an index equal to its
 * DataMember Order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://vendor.example/Protocol")]
    public sealed class QRYSystemManagementNotifyREQ :
        BusinessMessage<QRYSystemManagementNotifyREQ>
    {
        #region Message Custom Code
        public const uint MSGCODE = 73001;
        #endregion Message Custom Code

        /// <summary>
        /// Runs at most once for this type. The empty check leaves an already filled list
        /// untouched, which prevents duplicate tags.
        /// </summary>
        static QRYSystemManagementNotifyREQ()
        {
            lock (((ICollection)Component<QRYSystemManagementNotifyREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYSystemManagementNotifyREQ>.FieldTagNums.Count == 0)
                {
                    // Add base component field tags
                    Component<QRYSystemManagementNotifyREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Add current component field tags
                    Component<QRYSystemManagementNotifyREQ>.FieldTagNums.AddRange(new List<ushort>(){
                        FieldNumbers.QueryType,
                        FieldNumbers.ConditionValue
                        });
                }
            }
        }

        /// <summary>
        /// Passes MSGCODE 73001 to the base; QRYSystemManagementNotifyANS in this document uses
        /// 73002.
        /// </summary>
        public QRYSystemManagementNotifyREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYSystemManagementNotifyREQ();
        }

        #region Field and Component Property

        #region QueryType
        /// <summary>
        /// 查询条件类型
        /// </summary>
        [DataMemberAttribute(Order = 5, EmitDefaultValue = false)]
        public CharField QueryType
        {
            get
            {
                // The cast requires a CharField in slot 5; a null slot reads back as null.
                return ((CharField)this.StaticFields[5]);
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
        #endregion QueryType

        #region ConditionValue
        /// <summary>
        /// 查询条件内容
        /// </summary>
        [DataMemberAttribute(Order = 6, EmitDefaultValue = false)]
        public StringField ConditionValue
        {
            get
            {
                // Slot 6 is the last own slot. Adding a field means a new tag at the end of the
                // list, with slot 7 and Order 7.
                return ((StringField)this.StaticFields[6]);
            }
            set
            {
                this.SetStaticFieldValue(6, value);
            }
        }
        #endregion ConditionValue
        #endregion Field and Component Property
    }



}
