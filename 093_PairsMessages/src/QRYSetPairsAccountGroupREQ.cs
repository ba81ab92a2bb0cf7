/*
 * Defines the request that changes a pairs account group, chosen by an update flag, and that is
 * answered by QRYSetPairsAccountGroupANS. With the flag it carries an auth code and the same
 * fields an item of QRYPairsAccountGroupANS holds: group number, name, stock and credit internal
 * account ids, and sort serial. The static constructor fills the tag list once, base tags first.
 * The properties then read slots 5 to 11 in the order those tags are listed.
 */
using QUABETRO;
using Protocol;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PairsMessages
{
    [DataContract(Namespace = Constant.NAMESPACE)]
    public sealed class QRYSetPairsAccountGroupREQ : BusinessMessage<QRYSetPairsAccountGroupREQ>
    {
        public const uint MSGCODE = 10036007;
        static QRYSetPairsAccountGroupREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Seven tags follow the base tags, one for each property below, and together
                    // they take up slots 5 to 11 in this order.
                    FieldTagNums.AddRange(new List<UInt16>()
                        {
                            Protocol.FieldNumbers.UpdateFlag,
                            Protocol.FieldNumbers.AuthCode,
                            Protocol.FieldNumbers.GroupNo,
                            Protocol.FieldNumbers.GroupName,
                            Protocol.FieldNumbers.StockInternalAcctId,
                            Protocol.FieldNumbers.CreditInternalAcctId,
                            Protocol.FieldNumbers.sortSerial,
                        });
                }
            }
        }
        public QRYSetPairsAccountGroupREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            // Fresh, empty request for the base type.
            return new QRYSetPairsAccountGroupREQ();
        }

        /// <summary>
        /// -标志：增加1，修改0，删除-1
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public CharField UpdateFlag
        {
            get
            {
                // The update flag is stored in slot 5 as a CharField, so it holds a single
                // character.
                return (CharField)StaticFields[5];
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }
        /// <summary>
        /// -授权码
        /// </summary>
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField AuthCode
        {
            get
            {
                return (StringField)StaticFields[6];
            }
            set
            {
                SetStaticFieldValue(6, value);
            }
        }
        /// <summary>
        /// -分组号
        /// </summary>
        [DataMember(Order = 7, EmitDefaultValue = false)]
        public Int32Field GroupNo
        {
            get
            {
                // The group number sits in slot 7 here, but in slot 5 in the answer. Slots belong
                // to each message type, so values cannot be copied across by index.
                return (Int32Field)StaticFields[7];
            }
            set
            {
                SetStaticFieldValue(7, value);
            }
        }
        /// <summary>
        /// -分组名称
        /// </summary>
        [DataMember(Order = 8, EmitDefaultValue = false)]
        public StringField GroupName
        {
            get
            {
                return (StringField)StaticFields[8];
            }
            set
            {
                SetStaticFieldValue(8, value);
            }
        }
        /// <summary>
        /// -股票账户ID
        /// </summary>
        [DataMember(Order = 9, EmitDefaultValue = false)]
        public Int64Field StockInternalAcctId
        {
            get
            {
                // The stock and credit account ids are 64-bit fields in slots 9 and 10, the same
                // types the query answer's items use.
                return (Int64Field)StaticFields[9];
            }
            set
            {
                SetStaticFieldValue(9, value);
            }
        }
        /// <summary>
        /// -信用账户ID
        /// </summary>
        [DataMember(Order = 10, EmitDefaultValue = false)]
        public Int64Field CreditInternalAcctId
        {
            get
            {
                return (Int64Field)StaticFields[10];
            }
            set
            {
                SetStaticFieldValue(10, value);
            }
        }
        [DataMember(Order = 11, EmitDefaultValue = false)]
        public Int32Field sortSerial
        {
            get
            {
                // sortSerial is in the last slot, 11. A new field would take slot 12, and its tag
                // would have to go after this one in the list above.
                return (Int32Field)StaticFields[11];
            }
            set
            {
                SetStaticFieldValue(11, value);
            }
        }
    }
}
