/*
 * Defines the request message asking for protocol transfer information for one stock. Its only
 * body field is StkID, in slot 5 after the base fields, registered once by the static constructor.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    [System.Runtime.Serialization.DataContract(Namespace = CompInfo.CUST_NAMESPACE)]
    public sealed class MKTGetProtocolTransferInfoREQ : BusinessMessage<MKTGetProtocolTransferInfoREQ>
    {
        /// <summary>
        /// Passed to the base constructor, so every instance carries this request code.
        /// </summary>
        public const UInt32 MSGCODE = 0x138DF;

        static MKTGetProtocolTransferInfoREQ()
        {
            // Fills this type's tag list once under the lock: the base tags, then StkID.
            lock (Component<MKTGetProtocolTransferInfoREQ>.FieldTagNums.SyncRoot)
            {
                if (Component<MKTGetProtocolTransferInfoREQ>.FieldTagNums.Count == 0)
                {
                    Component<MKTGetProtocolTransferInfoREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    Component<MKTGetProtocolTransferInfoREQ>.FieldTagNums.AddRange(new List<ushort>
					{
                        FieldNumbers.StkID
					});
                }
            }
        }
        public MKTGetProtocolTransferInfoREQ()
            : base(MSGCODE)
        {

        }
        protected override object NewObject()
        {
            return new MKTGetProtocolTransferInfoREQ();
        }

        #region Body Fields
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public QUABETRO.StringField StkID
        {
            get
            {
                // Returns null if slot 5 is empty or holds a field of another type.
                return StaticFields[5] as QUABETRO.StringField;
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }
        #endregion

    }
}
