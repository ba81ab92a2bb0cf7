/*
 * Defines request message 12029, which carries a string AuthCode and a char AuthCodeType. The
 * static constructor fills the tag list, with base tags first. Each property reads or writes the
 * StaticFields slot whose number equals its DataMember Order.
 */
using System;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://messaging.example/Protocol")]
    public sealed class CubicVerifyCodeREQ : BusinessMessage<CubicVerifyCodeREQ>
    {
        public const uint MSGCODE = 12029;
        static CubicVerifyCodeREQ()
        {
            // Tags are added under the list's own lock and only while the list is empty, so a list
            // that already holds tags gets nothing appended.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<CubicVerifyCodeREQ>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>
                    {
                        FieldNumbers.AuthCode,
                        FieldNumbers.AuthCodeType,
                    });
                }
            }
        }

        public CubicVerifyCodeREQ() : base(MSGCODE)
        {
        }

        protected override Object NewObject()
        {
            return new CubicVerifyCodeREQ();
        }

        /// <summary>
        /// Slot and Order are both 5. AuthCodeType follows at 6, in the same order as the two tags
        /// listed after the base tags.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public StringField AuthCode
        {
            get { return (StringField) StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public CharField AuthCodeType
        {
            get { return (CharField) StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }
    }
}
