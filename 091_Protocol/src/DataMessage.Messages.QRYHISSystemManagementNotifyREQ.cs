/*
 * Defines a request message that carries a start date, an end date and a notice title. Its static
 * constructor builds the type's tag list, base tags first and then these three. Each property
 * reads or writes the StaticFields slot whose index equals its DataMember Order, so the tag order,
 * the slot numbers and the Order values have to change together.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://vendor.example/Protocol")]
    public sealed class QRYHISSystemManagementNotifyREQ :
        BusinessMessage<QRYHISSystemManagementNotifyREQ>
    {
        #region Message Custom Code
        public const uint MSGCODE = 73003;
        #endregion Message Custom Code

        /// <summary>
        /// A static constructor runs at most once per type. The lock on the list's SyncRoot and the
        /// empty check mean a list already filled by another path is left alone, so tags are not
        /// appended twice.
        /// </summary>
        static QRYHISSystemManagementNotifyREQ()
        {
            lock (((ICollection)Component<QRYHISSystemManagementNotifyREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYHISSystemManagementNotifyREQ>.FieldTagNums.Count == 0)
                {
                    // Add base component field tags
                    Component<QRYHISSystemManagementNotifyREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Add current component field tags
                    Component<QRYHISSystemManagementNotifyREQ>.FieldTagNums.AddRange(new List<ushort>(){
                        FieldNumbers.BeginDate,
                        FieldNumbers.EndDate,
                        FieldNumbers.NoticeTitle
                        });
                }
            }
        }

        /// <summary>
        /// Hands MSGCODE 73003 to the base; each message class in this document passes a different
        /// code.
        /// </summary>
        public QRYHISSystemManagementNotifyREQ()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// Factory override that yields a blank instance of this exact type rather than of the
        /// base.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYHISSystemManagementNotifyREQ();
        }

        #region Field and Component Property
        #region BeginDate

        /// <summary>
        /// 起始通知日期
        /// </summary>
        [DataMemberAttribute(Order = 5, EmitDefaultValue = false)]
        public Int64Field BeginDate
        {
            get
            {
                // Slots 5 to 7 hold this class's own fields. The getter casts, so slot 5 must hold
                // an Int64Field; a null slot reads back as null.
                return ((Int64Field)this.StaticFields[5]);
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
        #endregion BeginDate


        #region EndDate

        /// <summary>
        /// 截至通知日期
        /// </summary>
        [DataMemberAttribute(Order = 6, EmitDefaultValue = false)]
        public Int64Field EndDate
        {
            get
            {
                return ((Int64Field)this.StaticFields[6]);
            }
            set
            {
                this.SetStaticFieldValue(6, value);
            }
        }
        #endregion EndDate


        #region NoticeTitle

        /// <summary>
        /// 通知标题
        /// </summary>
        [DataMemberAttribute(Order = 7, EmitDefaultValue = false)]
        public StringField NoticeTitle
        {
            get
            {
                return ((StringField)this.StaticFields[7]);
            }
            set
            {
                this.SetStaticFieldValue(7, value);
            }
        }
        #endregion NoticeTitle
        #endregion Field and Component Property
    }
}
