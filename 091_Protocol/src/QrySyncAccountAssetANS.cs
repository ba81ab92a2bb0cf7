/*
 * Defines an answer message with six double-valued fields: AssetsTotalValue, ProfitAndLoss,
 * UsableAmt, CurrentStkValue, MarginUsedAmt and RealRiskDegree. The static constructor fills the
 * shared tag list once, with the base tags first and then these six tags. The properties read
 * slots 5 to 10 in the same order as the tags, with matching DataMember Order values.
 */
namespace Protocol
{
    using QUABETRO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class QrySyncAccountAssetANS : BusinessMessage<QrySyncAccountAssetANS>
    {
        public const uint MSGCODE = 0xf630;

        /// <summary>
        /// Runs once per closed type. It locks the list's SyncRoot and fills the list only while it
        /// is empty.
        /// </summary>
        static QrySyncAccountAssetANS()
        {
            lock (((ICollection) Component<QrySyncAccountAssetANS>.FieldTagNums).SyncRoot)
            {
                if (Component<QrySyncAccountAssetANS>.FieldTagNums.Count == 0)
                {
                    Component<QrySyncAccountAssetANS>.FieldTagNums.AddRange(BusinessMessage<QrySyncAccountAssetANS>.GetBaseFieldTags());
                    // The position of each tag in this array sets its slot, counting from 5. For
                    // example, CurrentStkValue is fourth here, so it uses slot 8.
                    Component<QrySyncAccountAssetANS>.FieldTagNums.AddRange(new ushort[] { FieldNumbers.AssetsTotalValue, FieldNumbers.ProfitAndLoss, FieldNumbers.UsableAmt, FieldNumbers.CurrentStkValue, FieldNumbers.MarginUsedAmt, FieldNumbers.RealRiskDegree });
                }
            }
        }

        /// <summary>
        /// Builds an empty message stamped with MSGCODE.
        /// </summary>
        public QrySyncAccountAssetANS() : base(MSGCODE)
        {
        }

        /// <summary>
        /// Returns a fresh, empty instance of this exact type for code working through the base.
        /// </summary>
        protected override object NewObject()
        {
            return new QrySyncAccountAssetANS();
        }

        [DataMember(Order=5, EmitDefaultValue=false)]
        public DoubleField AssetsTotalValue
        {
            get
            {
                return (DoubleField) this.StaticFields[5];
            }
            set
            {
                this.SetStaticFieldValue<double>(5, value);
            }
        }

        /// <summary>
        /// The properties are declared out of index order. Slots 9 and 10 hold the last two tags,
        /// and Order places them last when serialized.
        /// </summary>
        [DataMember(Order=9, EmitDefaultValue=false)]
        public DoubleField MarginUsedAmt
        {
            get
            {
                return (DoubleField) this.StaticFields[9];
            }
            set
            {
                this.SetStaticFieldValue<double>(9, value);
            }
        }

        [DataMember(Order=10, EmitDefaultValue=false)]
        public DoubleField RealRiskDegree
        {
            get
            {
                return (DoubleField) this.StaticFields[10];
            }
            set
            {
                this.SetStaticFieldValue<double>(10, value);
            }
        }

        [DataMember(Order=8, EmitDefaultValue=false)]
        public DoubleField CurrentStkValue
        {
            get
            {
                return (DoubleField) this.StaticFields[8];
            }
            set
            {
                this.SetStaticFieldValue<double>(8, value);
            }
        }

        /// <summary>
        /// Third tag, so it uses slot 7, and it is stored as a double.
        /// </summary>
        [DataMember(Order=7, EmitDefaultValue=false)]
        public DoubleField UsableAmt
        {
            get
            {
                return (DoubleField) this.StaticFields[7];
            }
            set
            {
                this.SetStaticFieldValue<double>(7, value);
            }
        }

        /// <summary>
        /// Second tag, so it uses slot 6, and it is omitted from output when null.
        /// </summary>
        [DataMember(Order=6, EmitDefaultValue=false)]
        public DoubleField ProfitAndLoss
        {
            get
            {
                return (DoubleField) this.StaticFields[6];
            }
            set
            {
                this.SetStaticFieldValue<double>(6, value);
            }
        }
    }
}
