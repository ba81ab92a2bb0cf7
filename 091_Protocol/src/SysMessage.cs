/*
 * Defines three messages: a login request, its answer, and a request coded 12003 that carries a
 * connect mode, a group id, a server address and a flag. Each class fills its tag list once in a
 * static constructor, under a lock on the list's SyncRoot and only when the list is empty,
 * appending its own tags after the base tags. Each property reads and writes the StaticFields slot
 * at its tag's position, starting at 5. Scalar values go through SetStaticFieldValue with a
 * matching generic type, while the ClientConnInfo component is stored in its slot directly.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Threading;

    [DataContract(Namespace="http://messages.example/Protocol")]
    public sealed class CubicLoginREQ : BusinessMessage<CubicLoginREQ>
    {
        /// <summary>
        /// Login request code 12001; the answer uses 12002.
        /// </summary>
        public const uint MSGCODE = 12001;

        /// <summary>
        /// Ten own tags follow the base tags, filling slots 5 to 14 from LoginMode to
        /// ClientConnInfo in the same order as the properties below.
        /// </summary>
        static CubicLoginREQ()
        {
            // The flag passed by ref to Monitor.Enter lets the finally block release the lock only
            // if it was acquired.
            bool lockTaken = false;
            try
            {
                Monitor.Enter(((ICollection) Component<CubicLoginREQ>.FieldTagNums).SyncRoot, ref lockTaken);
                if (Component<CubicLoginREQ>.FieldTagNums.Count == 0)
                {
                    Component<CubicLoginREQ>.FieldTagNums.AddRange(BusinessMessage<CubicLoginREQ>.GetBaseFieldTags());
                    Component<CubicLoginREQ>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.LoginMode, FieldNumbers.AuthCode, FieldNumbers.LoginID, FieldNumbers.LoginPwd, FieldNumbers.Service, FieldNumbers.SessionIDKey, FieldNumbers.CertificateText, FieldNumbers.Certificate, FieldNumbers.MobilePhone, FieldNumbers.ClientConnInfo });
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(((ICollection) Component<CubicLoginREQ>.FieldTagNums).SyncRoot);
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public CubicLoginREQ() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new login request of this exact type for callers in the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new CubicLoginREQ();
        }

        [DataMember(EmitDefaultValue=false, Order=5)]
        public CharField LoginMode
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
        public StringField AuthCode
        {
            get
            {
                return (StringField) this.StaticFields[6];
            }
            set
            {
                base.SetStaticFieldValue<string>(6, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=7)]
        public StringField LoginID
        {
            get
            {
                return (StringField) this.StaticFields[7];
            }
            set
            {
                base.SetStaticFieldValue<string>(7, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=8)]
        public StringField LoginPwd
        {
            get
            {
                return (StringField) this.StaticFields[8];
            }
            set
            {
                base.SetStaticFieldValue<string>(8, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=9)]
        public Int32Field Service
        {
            get
            {
                return (Int32Field) this.StaticFields[9];
            }
            set
            {
                base.SetStaticFieldValue<int>(9, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=10)]
        public StringField SessionIDKey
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
        public StringField CertificateText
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

        /// <summary>
        /// Binary slot 12 takes a byte array through SetStaticFieldValue&lt;byte[]&gt;, next to the
        /// string-typed CertificateText in slot 11.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=12)]
        public BinaryField Certificate
        {
            get
            {
                return (BinaryField) this.StaticFields[12];
            }
            set
            {
                base.SetStaticFieldValue<byte[]>(12, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=13)]
        public StringField MobilePhone
        {
            get
            {
                return (StringField) this.StaticFields[13];
            }
            set
            {
                base.SetStaticFieldValue<string>(13, value);
            }
        }

        /// <summary>
        /// ClientConnInfo is a composite value, so the setter stores the object itself in slot 14
        /// instead of calling SetStaticFieldValue, and the getter casts it back.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=14)]
        public ClientConnInfo ClientConnInfo
        {
            get
            {
                return (ClientConnInfo) this.StaticFields[14];
            }
            set
            {
                this.StaticFields[14] = value;
            }
        }
    }

    [DataContract(Namespace="http://messages.example/Protocol")]
    public sealed class CubicLoginANS : BusinessMessage<CubicLoginANS>
    {
        /// <summary>
        /// Answer code 12002, one above the request.
        /// </summary>
        public const uint MSGCODE = 12002;

        /// <summary>
        /// Thirteen own tags follow the base tags, so slots run from 5 for AuthCode to 17 for
        /// PermitFlag; the last two properties write their indices in hexadecimal.
        /// </summary>
        static CubicLoginANS()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(((ICollection) Component<CubicLoginANS>.FieldTagNums).SyncRoot, ref lockTaken);
                if (Component<CubicLoginANS>.FieldTagNums.Count == 0)
                {
                    Component<CubicLoginANS>.FieldTagNums.AddRange(BusinessMessage<CubicLoginANS>.GetBaseFieldTags());
                    Component<CubicLoginANS>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.AuthCode, FieldNumbers.LastLoginIP, FieldNumbers.LastLoginDate, FieldNumbers.LoginErrorCount, FieldNumbers.LastLoginFailIP, FieldNumbers.LastLoginFailTime, FieldNumbers.SessionIDKey, FieldNumbers.CertificateText, FieldNumbers.ForwardURL, FieldNumbers.FirstLoginModifyPwdFlag, FieldNumbers.AuthCodeType, FieldNumbers.ClientType, FieldNumbers.PermitFlag });
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(((ICollection) Component<CubicLoginANS>.FieldTagNums).SyncRoot);
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public CubicLoginANS() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new login answer of this exact type for callers in the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new CubicLoginANS();
        }

        /// <summary>
        /// AuthCode is slot 6 in the request but slot 5 here, so slot numbers hold only within one
        /// class.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=5)]
        public StringField AuthCode
        {
            get
            {
                return (StringField) this.StaticFields[5];
            }
            set
            {
                base.SetStaticFieldValue<string>(5, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=6)]
        public StringField LastLoginIP
        {
            get
            {
                return (StringField) this.StaticFields[6];
            }
            set
            {
                base.SetStaticFieldValue<string>(6, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=7)]
        public Int64Field LastLoginDate
        {
            get
            {
                return (Int64Field) this.StaticFields[7];
            }
            set
            {
                base.SetStaticFieldValue<long>(7, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=8)]
        public Int32Field LoginErrorCount
        {
            get
            {
                return (Int32Field) this.StaticFields[8];
            }
            set
            {
                base.SetStaticFieldValue<int>(8, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=9)]
        public StringField LastLoginFailIP
        {
            get
            {
                return (StringField) this.StaticFields[9];
            }
            set
            {
                base.SetStaticFieldValue<string>(9, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=10)]
        public Int64Field LastLoginFailTime
        {
            get
            {
                return (Int64Field) this.StaticFields[10];
            }
            set
            {
                base.SetStaticFieldValue<long>(10, value);
            }
        }

        /// <summary>
        /// SessionIDKey and CertificateText are slots 10 and 11 in the request but 11 and 12 here,
        /// because the answer's tag list places them after different fields.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=11)]
        public StringField SessionIDKey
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
        public StringField CertificateText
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

        [DataMember(EmitDefaultValue=false, Order=13)]
        public StringField ForwardURL
        {
            get
            {
                return (StringField) this.StaticFields[13];
            }
            set
            {
                base.SetStaticFieldValue<string>(13, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=14)]
        public CharField FirstLoginModifyPwdFlag
        {
            get
            {
                return (CharField) this.StaticFields[14];
            }
            set
            {
                base.SetStaticFieldValue<char>(14, value);
            }
        }

        [DataMember(EmitDefaultValue=false, Order=15)]
        public CharField AuthCodeType
        {
            get
            {
                return (CharField) this.StaticFields[15];
            }
            set
            {
                base.SetStaticFieldValue<char>(15, value);
            }
        }

        /// <summary>
        /// Order 0x10 is slot 16: ClientType is the twelfth own tag, so 5 plus 11 gives 16. Its
        /// setter uses SetStaticFieldValue&lt;short&gt; to match Int16Field.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0x10)]
        public Int16Field ClientType
        {
            get
            {
                return (Int16Field) this.StaticFields[0x10];
            }
            set
            {
                base.SetStaticFieldValue<short>(0x10, value);
            }
        }

        /// <summary>
        /// 0x11 is slot 17, the thirteenth and last own tag; a new field would append its tag to
        /// the static list and take 0x12.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=0x11)]
        public CharField PermitFlag
        {
            get
            {
                return (CharField) this.StaticFields[0x11];
            }
            set
            {
                base.SetStaticFieldValue<char>(0x11, value);
            }
        }
    }

    /// <summary>
    /// Request coded 12003 with four own fields in slots 5 to 8.
    /// </summary>
    [DataContract(Namespace="http://messages.example/Protocol")]
    public sealed class QRYGLBREQ : BusinessMessage<QRYGLBREQ>
    {
        public const uint MSGCODE = 12003;

        /// <summary>
        /// Appends ConnectMode, GroupId, ServerIP and Flag after the base tags, matching slots 5,
        /// 6, 7 and 8 below.
        /// </summary>
        static QRYGLBREQ()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(((ICollection) Component<QRYGLBREQ>.FieldTagNums).SyncRoot, ref lockTaken);
                if (Component<QRYGLBREQ>.FieldTagNums.Count == 0)
                {
                    Component<QRYGLBREQ>.FieldTagNums.AddRange(BusinessMessage<QRYGLBREQ>.GetBaseFieldTags());
                    Component<QRYGLBREQ>.FieldTagNums.AddRange(new List<ushort> { FieldNumbers.ConnectMode, FieldNumbers.GroupId, FieldNumbers.ServerIP, FieldNumbers.Flag });
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(((ICollection) Component<QRYGLBREQ>.FieldTagNums).SyncRoot);
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QRYGLBREQ() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new request of this exact type for callers in the base class.
        /// </summary>
        protected override object NewObject()
        {
            return new QRYGLBREQ();
        }

        [DataMember(EmitDefaultValue=false, Order=5)]
        public CharField ConnectMode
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
        public Int32Field GroupId
        {
            get
            {
                return (Int32Field) this.StaticFields[6];
            }
            set
            {
                base.SetStaticFieldValue<int>(6, value);
            }
        }

        /// <summary>
        /// ServerIP is held as a StringField; the setter stores the string through
        /// SetStaticFieldValue&lt;string&gt; in slot 7.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=7)]
        public StringField ServerIP
        {
            get
            {
                return (StringField) this.StaticFields[7];
            }
            set
            {
                base.SetStaticFieldValue<string>(7, value);
            }
        }

        /// <summary>
        /// Flag is the last slot, 8, and stores an int through SetStaticFieldValue&lt;int&gt;.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=8)]
        public Int32Field Flag
        {
            get
            {
                return (Int32Field) this.StaticFields[8];
            }
            set
            {
                base.SetStaticFieldValue<int>(8, value);
            }
        }
    }
}
