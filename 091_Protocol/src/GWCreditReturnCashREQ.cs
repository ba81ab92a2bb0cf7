/*
 * Defines a request message carrying account identifiers, a cash amount and a CompactId,
 * identified by MSGCODE. The static constructor registers the base tags and then six request tags,
 * once per type and under a lock. Each property maps to the StaticFields slot that matches both
 * its place in that list and its DataMember Order, from InternalAcctId at 5 to CompactId at 10.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using QUABETRO;   // for Tag, Field, Message, etc.
using System.Runtime.Serialization;

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class GWCreditReturnCashREQ : BusinessMessage<GWCreditReturnCashREQ>
    {
        public const uint MSGCODE = 1040053;

        static GWCreditReturnCashREQ()
        {
            // The count check inside the lock lets only the first fill run, so the tag list cannot
            // collect duplicates.
            lock (((ICollection)Component<GWCreditReturnCashREQ>.FieldTagNums).SyncRoot)
            {
                if (0 == Component<GWCreditReturnCashREQ>.FieldTagNums.Count)
                {
                    // Base tags first, so InternalAcctId, the first request tag, lines up with
                    // slot 5.
                    Component<GWCreditReturnCashREQ>.FieldTagNums.AddRange(BusinessMessage<GWCreditReturnCashREQ>.GetBaseFieldTags());
                    Component<GWCreditReturnCashREQ>.FieldTagNums.AddRange(new List<ushort>()
					{
                        FieldNumbers.InternalAcctId,
                        FieldNumbers.AcctID,
                        FieldNumbers.CurrencyID,
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.AssetsCash,
                        FieldNumbers.CompactId
					});
                }
            }
        }

        #region Constructors

        public GWCreditReturnCashREQ()
            : base(MSGCODE)
        { }

        #endregion Constructors

        /// <summary>
        /// Supplies the generic base with a new, empty instance of this concrete type.
        /// </summary>
        protected override object NewObject()
        {
            return new GWCreditReturnCashREQ();
        }

        #region Field

        /// <summary>
        /// EmitDefaultValue = false omits an unset field from DataContract output; Order and the
        /// slot index are kept equal here and in each property below.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)this.StaticFields[5]; }
            set { this.SetStaticFieldValue(5, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public StringField AcctID
        {
            get { return (StringField)this.StaticFields[6]; }
            set { this.SetStaticFieldValue(6, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public StringField CurrencyID
        {
            get { return (StringField)this.StaticFields[7]; }
            set { this.SetStaticFieldValue(7, value); }
        }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public StringField ThirdSystemId
        {
            get { return (StringField)this.StaticFields[8]; }
            set { this.SetStaticFieldValue(8, value); }
        }

        /// <summary>
        /// The cash amount is a double field at slot 9.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public DoubleField AssetsCash
        {
            get { return (DoubleField)this.StaticFields[9]; }
            set { this.SetStaticFieldValue(9, value); }
        }

        /// <summary>
        /// CompactId is a string field in the last slot, 10, matching the last tag appended.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public StringField CompactId
        {
            get { return (StringField)this.StaticFields[10]; }
            set { this.SetStaticFieldValue(10, value); }
        }

        #endregion Field
    }
}
