/*
 * Defines the request message whose single own field is an internal account id, held as an
 * Int64Field in slot 5, with the tag list built once under a lock in the static constructor.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;

namespace Protocol
{
    [DataContract(Namespace = "http://vendor.example/Protocol")]
    public sealed class QRYReturnSwapFundREQ :
        BusinessMessage<QRYReturnSwapFundREQ>
    {
        #region Message Custom Code
        public const uint MSGCODE = 72017;
        #endregion Message Custom Code

        static QRYReturnSwapFundREQ()
        {
            lock (((ICollection)Component<QRYReturnSwapFundREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYReturnSwapFundREQ>.FieldTagNums.Count == 0)
                {
                    // Add base component field tags
                    Component<QRYReturnSwapFundREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // Add current component field tags
                    Component<QRYReturnSwapFundREQ>.FieldTagNums.AddRange(new List<ushort>(){
                        FieldNumbers.InternalAcctId
                    });
                }
            }
        }

        /// <summary>
        /// Sends MSGCODE 72017. QRYReturnSwapFundANS in this document carries InternalAcctId in
        /// slot 5 too.
        /// </summary>
        public QRYReturnSwapFundREQ()
            : base(MSGCODE)
        {
        }

        protected override object NewObject()
        {
            return new QRYReturnSwapFundREQ();
        }

        #region Field and Component Property

        #region InternalAcctId

        [DataMemberAttribute(Order = 5, EmitDefaultValue = false)]
        public Int64Field InternalAcctId
        {
            get
            {
                // The cast expects an Int64Field; a null slot comes back as null rather than
                // throwing.
                return ((Int64Field)this.StaticFields[5]);
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }
        #endregion InternalAcctId

        #endregion Field and Component Property
    }
}
