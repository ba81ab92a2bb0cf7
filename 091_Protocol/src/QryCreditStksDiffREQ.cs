/******************************************
created by Message compiler
******************************************/

using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol {
    /// <summary>
    /// Defines a message with code 35005 that has two fields of its own after the base fields: an
    /// Int64 InternalAcctId in slot 5 and a char QueryType in slot 6. Its static constructor fills
    /// the tag list once, with the base tags first, and both properties read and write StaticFields
    /// at those indexes.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QryCreditStksDiffREQ : BusinessMessage<QryCreditStksDiffREQ> {

		/// <summary>
		/// The code of this message; the constructor passes it to the base.
		/// </summary>
		public const uint MSGCODE = 35005;

        /// <summary>
        /// The empty check stops a second run from appending the tags twice. Keep these two tags in
        /// the same order as slots 5 and 6.
        /// </summary>
        static QryCreditStksDiffREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<QryCreditStksDiffREQ>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<UInt16>()
                    {
                        FieldNumbers.InternalAcctId, 
                        FieldNumbers.QueryType
                    });
                }
            }
        }

		/// <summary>
		/// Builds an empty message stamped with MSGCODE.
		/// </summary>
		public QryCreditStksDiffREQ() : base(MSGCODE) {}

		protected sealed override object NewObject() { return new QryCreditStksDiffREQ(); }
	

        /// <summary>
        /// Unlike the group slots in the answer messages, these setters go through
        /// SetStaticFieldValue rather than writing the slot directly.
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
        public Int64Field InternalAcctId
        {
            get {return (Int64Field)(StaticFields[5]);}
            set { SetStaticFieldValue(5, value);}
        }

		 
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
        public CharField QueryType
        {
            get {return (CharField)(StaticFields[6]);}
            set { SetStaticFieldValue(6, value);}
        }

	}
}
