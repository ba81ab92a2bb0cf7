/*
 * Holds an account's real-time money figures as a message component: a modification time, an
 * internal account id and ten amounts stored as DoubleField values. The static constructor sets
 * the component's tag and fills the shared field-number list. Each property reads or writes the
 * StaticFields slot at the position its field number holds in that list, and its DataMember Order
 * uses the same number. Instances come from the parameterless constructor, which passes TAGNUM to
 * the Component base, and NewObject returns such a fresh instance.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 账户的实时信息
    /// </summary>
    [DataContract(Namespace = "http://hts.example/Protocol")]
    public sealed class AccountRealTimeInfo : Component<AccountRealTimeInfo>
    {
        /// <summary>
        /// Assigned once in the static constructor. The runtime finishes the static constructor
        /// before any instance is built, so the instance constructor always passes a value that is
        /// already set.
        /// </summary>
        public static readonly Tag TAGNUM;

        static AccountRealTimeInfo()
        {
            TAGNUM = FieldNumbers.AccountRealTimeInfo;
            // The Count check appends the twelve numbers only when the list is empty, so they are
            // never listed twice. The lock keeps threads that lock the same SyncRoot from seeing a
            // half-filled list.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Positions in this list line up with the slot indexes used below. For
                    // example, ClosePNL is the eleventh entry and its property uses
                    // StaticFields[10]. A new field belongs at the end as entry 12, with a
                    // property using index 12 and DataMember Order 12.
                    FieldTagNums.AddRange(new List<ushort>
                        {
                            FieldNumbers.LastModifyTime,
                            FieldNumbers.InternalAcctId,
                            FieldNumbers.CurrentAmt,
                            FieldNumbers.YdMarginUsedAmt,
                            FieldNumbers.UsableAmt,
                            FieldNumbers.TradeFrozenAmt,
                            FieldNumbers.NeedSettleAmt,
                            FieldNumbers.RepoAmt,
                            FieldNumbers.PremiumAmt,
                            FieldNumbers.T2ExtraUsableAmt,
                            FieldNumbers.ClosePNL,
                            FieldNumbers.MarginUsedAmt
                        });
                }
            }
        }
        public AccountRealTimeInfo()
            : base(TAGNUM)
        { }

        /// <summary>
        /// Builds the new instance through the public constructor, so it carries the same TAGNUM;
        /// no field values are copied from this instance.
        /// </summary>
        protected override object NewObject()
        {
            return new AccountRealTimeInfo();
        }
        /// <summary>
        /// 最后修改时间
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public Int64Field LastModifyTime
        {
            get
            {
                // The cast throws InvalidCastException if slot 0 holds a field of another type.
                return (Int64Field)this.StaticFields[0];
            }
            set
            {
                // Each setter in this class writes through SetStaticFieldValue with the same index
                // its getter reads; if the two indexes differ, a written value can't be read back
                // through the property.
                this.SetStaticFieldValue(0, value);
            }
        }


        /// <summary>
        /// 内部账号,非密文账号
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public Int64Field InternalAcctId
        {
            get
            {
                return (Int64Field)this.StaticFields[1];
            }
            set
            {
                this.SetStaticFieldValue(1, value);
            }
        }


        /// <summary>
        /// "当前余额"
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public DoubleField CurrentAmt
        {
            get
            {
                // The amounts are DoubleField, binary floating point: adding 0.1 and 0.2 gives
                // 0.30000000000000004, so exact equality tests between derived amounts can fail.
                return (DoubleField)this.StaticFields[2];
            }
            set
            {
                this.SetStaticFieldValue(2, value);
            }
        }


        /// <summary>
        /// "昨日保证金"
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public DoubleField YdMarginUsedAmt
        {
            get
            {
                return (DoubleField)this.StaticFields[3];
            }
            set
            {
                this.SetStaticFieldValue(3, value);
            }
        }


        /// <summary>
        /// "可用金额"
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public DoubleField UsableAmt
        {
            get
            {
                return (DoubleField)this.StaticFields[4];
            }
            set
            {
                this.SetStaticFieldValue(4, value);
            }
        }


        /// <summary>
        /// "交易冻结"
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public DoubleField TradeFrozenAmt
        {
            get
            {
                return (DoubleField)this.StaticFields[5];
            }
            set
            {
                this.SetStaticFieldValue(5, value);
            }
        }


        /// <summary>
        /// "待交收金额"
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public DoubleField NeedSettleAmt
        {
            get
            {
                return (DoubleField)this.StaticFields[6];
            }
            set
            {
                this.SetStaticFieldValue(6, value);
            }
        }


        /// <summary>
        /// "逆回购占用资金"
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 7)]
        public DoubleField RepoAmt
        {
            get
            {
                return (DoubleField)this.StaticFields[7];
            }
            set
            {
                this.SetStaticFieldValue(7, value);
            }
        }


        /// <summary>
        /// "权利金占用资金"
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public DoubleField PremiumAmt
        {
            get
            {
                return (DoubleField)this.StaticFields[8];
            }
            set
            {
                this.SetStaticFieldValue(8, value);
            }
        }


        /// <summary>
        /// As with every property here, EmitDefaultValue = false leaves this member out of
        /// DataContract output while it holds its default value. Order 9 matches slot 9, between
        /// PremiumAmt and ClosePNL in the list as well.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public DoubleField T2ExtraUsableAmt
        {
            get
            {
                return (DoubleField)this.StaticFields[9];
            }
            set
            {
                this.SetStaticFieldValue(9, value);
            }
        }


        /// <summary>
        /// 卖平盈亏
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 10)]
        public DoubleField ClosePNL
        {
            get
            {
                return (DoubleField)this.StaticFields[10];
            }
            set
            {
                this.SetStaticFieldValue(10, value);
            }
        }
        /// <summary>
        /// 当日保证金
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 11)]
        public DoubleField MarginUsedAmt
        {
            get
            {
                // Slot 11, the last list entry. The same field number sits at slot 33 in
                // ShareHoldingDetail's item, so each component's own list fixes the index, not the
                // field number.
                return (DoubleField)this.StaticFields[11];
            }
            set
            {
                this.SetStaticFieldValue(11, value);
            }
        }
    }
}
