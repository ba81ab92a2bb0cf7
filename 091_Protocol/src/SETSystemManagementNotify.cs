/*
 * Defines a request and answer pair: the request carries an update flag, a serial number, a source
 * type, begin and end times, a parameter type, a title and a section text, and the answer returns
 * only a serial number. Both classes register the base tags followed by their own tags once, under
 * a lock and only while the list is empty, in their static constructors. Each property maps to the
 * StaticFields slot at its tag's position, starting at 5.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Threading;

    [DataContract(Namespace="http://messages.example/Protocol")]
    public sealed class SETSystemManagementNotifyREQ : BusinessMessage<SETSystemManagementNotifyREQ>
    {
        /// <summary>
        /// Request code 11025; the answer below uses 11026.
        /// </summary>
        public const uint MSGCODE = 11025;

        /// <summary>
        /// Own tags are added in the same order as the property slots, so UpdateFlag is slot 5 and
        /// NoticeSectionText slot 12; reordering this list without renumbering the properties would
        /// pair tags with the wrong slots.
        /// </summary>
        static SETSystemManagementNotifyREQ()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(((ICollection) Component<SETSystemManagementNotifyREQ>.FieldTagNums).SyncRoot, ref lockTaken);
                if (Component<SETSystemManagementNotifyREQ>.FieldTagNums.Count == 0)
                {
                    Component<SETSystemManagementNotifyREQ>.FieldTagNums.AddRange(BusinessMessage<SETSystemManagementNotifyREQ>.GetBaseFieldTags());
                    Component<SETSystemManagementNotifyREQ>.FieldTagNums.AddRange(new List<ushort> { 
                        FieldNumbers.UpdateFlag, FieldNumbers.SerialNo, FieldNumbers.NoticeSourcetype, FieldNumbers.BeginTime, FieldNumbers.EndTime, FieldNumbers.ParaType, FieldNumbers.NoticeTitle, FieldNumbers.NoticeSectionText
                     });
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(((ICollection) Component<SETSystemManagementNotifyREQ>.FieldTagNums).SyncRoot);
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public SETSystemManagementNotifyREQ() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new request of this exact type for callers in the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new SETSystemManagementNotifyREQ();
        }

        /// <summary>
        /// Single char stored through SetStaticFieldValue&lt;char&gt; into slot 5.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public CharField UpdateFlag
        {
            get
            {
                return (CharField) this.StaticFields[5];
            }
            set
            {
                base.SetStaticFieldValue<char>(5, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=6)]
        public Int64Field SerialNo
        {
            get
            {
                return (Int64Field) this.StaticFields[6];
            }
            set
            {
                base.SetStaticFieldValue<long>(6, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=7)]
        public Int32Field NoticeSourcetype
        {
            get
            {
                return (Int32Field) this.StaticFields[7];
            }
            set
            {
                base.SetStaticFieldValue<int>(7, value);
            }
        }

        /// <summary>
        /// BeginTime and EndTime are plain 64-bit integers; nothing in this class compares them, so
        /// an end before the begin is not rejected here.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=8)]
        public Int64Field BeginTime
        {
            get
            {
                return (Int64Field) this.StaticFields[8];
            }
            set
            {
                base.SetStaticFieldValue<long>(8, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=9)]
        public Int64Field EndTime
        {
            get
            {
                return (Int64Field) this.StaticFields[9];
            }
            set
            {
                base.SetStaticFieldValue<long>(9, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=10)]
        public StringField ParaType
        {
            get
            {
                return (StringField) this.StaticFields[10];
            }
            set
            {
                base.SetStaticFieldValue<string>(10, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=11)]
        public StringField NoticeTitle
        {
            get
            {
                return (StringField) this.StaticFields[11];
            }
            set
            {
                base.SetStaticFieldValue<string>(11, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=12)]
        public StringField NoticeSectionText
        {
            get
            {
                return (StringField) this.StaticFields[12];
            }
            set
            {
                base.SetStaticFieldValue<string>(12, value);
            }
        }
    }

    /// <summary>
    /// Answer to the request above, carrying only SerialNo.
    /// </summary>
    [DataContract(Namespace="http://messages.example/Protocol")]
    public sealed class SETSystemManagementNotifyANS : BusinessMessage<SETSystemManagementNotifyANS>
    {
        public const uint MSGCODE = 11026;

        /// <summary>
        /// With one own tag after the base tags, SerialNo sits in slot 5 here while the request
        /// keeps it in slot 6, so the same tag uses different slot indices in the two classes.
        /// </summary>
        static SETSystemManagementNotifyANS()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(((ICollection) Component<SETSystemManagementNotifyANS>.FieldTagNums).SyncRoot, ref lockTaken);
                if (Component<SETSystemManagementNotifyANS>.FieldTagNums.Count == 0)
                {
                    Component<SETSystemManagementNotifyANS>.FieldTagNums.AddRange(BusinessMessage<SETSystemManagementNotifyANS>.GetBaseFieldTags());
                    Component<SETSystemManagementNotifyANS>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.SerialNo });
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(((ICollection) Component<SETSystemManagementNotifyANS>.FieldTagNums).SyncRoot);
                }
            }
        }

        public SETSystemManagementNotifyANS() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new answer of this exact type for callers in the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new SETSystemManagementNotifyANS();
        }

        [DataMember(EmitDefaultValue=false, Order=5)]
        public Int64Field SerialNo
        {
            get
            {
                return (Int64Field) this.StaticFields[5];
            }
            set
            {
                base.SetStaticFieldValue<long>(5, value);
            }
        }
    }
}
