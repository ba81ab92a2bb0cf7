/*
 * Defines the request message with code 10001, which carries a code, login ID, current and new
 * password strings, a question and answer, contact strings, an address and a one-character flag.
 * The static constructor fills the tag list once, with the base tags first and then the 12 own
 * tags. Each own tag's order matches its property's slot, from 5 to 0x10.
 */
namespace Protocol
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using QUABETRO;

    [DataContract(Namespace="http://hts.dorsanex.example/Protocol")]
    public sealed class SETLoginRegisterREQ : BusinessMessage<SETLoginRegisterREQ>
    {
        #region Const
        /// <summary>
        /// The code of this message; the constructor passes it to the base.
        /// </summary>
        public const uint MSGCODE = 10001U;
        #endregion

        #region Static Constructor
        /// <summary>
        /// The static constructor runs at most once, before first use, so the tags are registered
        /// before any instance exists.
        /// </summary>
        static SETLoginRegisterREQ()
        {
            // Locking the list's SyncRoot keeps other code that takes the same lock from seeing a
            // half-filled list.
            lock (((ICollection)Component<SETLoginRegisterREQ>.FieldTagNums).SyncRoot)
            {
                // A list that is not empty is left untouched, so repeated initialisation cannot
                // append the tags twice.
                if (Component<SETLoginRegisterREQ>.FieldTagNums.Count == 0)
                {
                    // Base tags first, then own tags in slot order. For example, NewPassword is
                    // the 4th own tag and sits at slot 8.
                    Component<SETLoginRegisterREQ>.FieldTagNums.AddRange(SETLoginRegisterREQ.GetBaseFieldTags());
                    Component<SETLoginRegisterREQ>.FieldTagNums.AddRange(new List<ushort> { 
                        FieldNumbers.AuthCode, FieldNumbers.LoginID, FieldNumbers.LoginPwd, FieldNumbers.NewPassword, FieldNumbers.LoginQuestion, FieldNumbers.LoginAnswer, FieldNumbers.Email, FieldNumbers.MobilePhone, FieldNumbers.Telephone, FieldNumbers.PreReserveMsg, 
                        FieldNumbers.Address, FieldNumbers.UpdateFlag
                     });
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public SETLoginRegisterREQ() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a new, empty instance of this exact type for the generic base.
        /// </summary>
        protected override object NewObject()
        {
            return new SETLoginRegisterREQ();
        }

        /// <summary>
        /// EmitDefaultValue=false omits the element from DataContractSerializer output when the
        /// field is null. Order=5 matches slot 5.
        /// </summary>
        [DataMember(Order=5, EmitDefaultValue=false)]
        public StringField AuthCode
        {
            get
            {
                return (StringField)base.StaticFields[5];
            }
            set
            {
                base.SetStaticFieldValue<string>(5, value);
            }
        }

        [DataMember(Order=6, EmitDefaultValue=false)]
        public StringField LoginID
        {
            get
            {
                return (StringField)base.StaticFields[6];
            }
            set
            {
                base.SetStaticFieldValue<string>(6, value);
            }
        }

        [DataMember(Order=7, EmitDefaultValue=false)]
        public StringField LoginPwd
        {
            get
            {
                return (StringField)base.StaticFields[7];
            }
            set
            {
                base.SetStaticFieldValue<string>(7, value);
            }
        }

        /// <summary>
        /// Both the current password (slot 7) and the new one (slot 8) travel as plain string
        /// fields in the same message.
        /// </summary>
        [DataMember(Order=8, EmitDefaultValue=false)]
        public StringField NewPassword
        {
            get
            {
                return (StringField)base.StaticFields[8];
            }
            set
            {
                base.SetStaticFieldValue<string>(8, value);
            }
        }

        [DataMember(Order=9, EmitDefaultValue=false)]
        public StringField LoginQuestion
        {
            get
            {
                return (StringField)base.StaticFields[9];
            }
            set
            {
                base.SetStaticFieldValue<string>(9, value);
            }
        }

        [DataMember(Order=10, EmitDefaultValue=false)]
        public StringField LoginAnswer
        {
            get
            {
                return (StringField)base.StaticFields[10];
            }
            set
            {
                base.SetStaticFieldValue<string>(10, value);
            }
        }

        [DataMember(Order=11, EmitDefaultValue=false)]
        public StringField Email
        {
            get
            {
                return (StringField)base.StaticFields[11];
            }
            set
            {
                base.SetStaticFieldValue<string>(11, value);
            }
        }

        [DataMember(Order=12, EmitDefaultValue=false)]
        public StringField MobilePhone
        {
            get
            {
                return (StringField)base.StaticFields[12];
            }
            set
            {
                base.SetStaticFieldValue<string>(12, value);
            }
        }

        [DataMember(Order=13, EmitDefaultValue=false)]
        public StringField Telephone
        {
            get
            {
                return (StringField)base.StaticFields[13];
            }
            set
            {
                base.SetStaticFieldValue<string>(13, value);
            }
        }

        [DataMember(Order=14, EmitDefaultValue=false)]
        public StringField PreReserveMsg
        {
            get
            {
                return (StringField)base.StaticFields[14];
            }
            set
            {
                base.SetStaticFieldValue<string>(14, value);
            }
        }

        [DataMember(Order=15, EmitDefaultValue=false)]
        public StringField Address
        {
            get
            {
                return (StringField)base.StaticFields[15];
            }
            set
            {
                base.SetStaticFieldValue<string>(15, value);
            }
        }

        /// <summary>
        /// This is the only char field. Its slot 0x10, which is 16, is the last entry of the own
        /// tag list.
        /// </summary>
        [DataMember(Order=0x10, EmitDefaultValue=false)]
        public CharField UpdateFlag
        {
            get
            {
                return (CharField)base.StaticFields[0x10];
            }
            set
            {
                base.SetStaticFieldValue<char>(0x10, value);
            }
        }
    }
}
