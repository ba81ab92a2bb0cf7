/*
 * Builds an answer message that carries the base fields plus one pair number. The static
 * constructor registers the base tags and then PairsNo once per type, and PairsNo reads and writes
 * the slot after the base fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using QUABETRO;
using Protocol;

namespace PairsMessages 
{ 
    /// <summary> 
	/// 设置对冲参数应答 
	/// </summary> 
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYSetPairsSettingANS : BusinessMessage<QRYSetPairsSettingANS>
	{ 
		#region Constructor
		
		public QRYSetPairsSettingANS() : base(MSGCODE) { }
		
		#endregion /* Constructor */ 

		#region Implementation
		
		/// <summary>
		/// 业务编号 
		/// </summary>
		public const uint MSGCODE = 10036004;


		/// <summary>
		/// 创建对象实例.
		/// </summary>
		protected override object NewObject() { return new QRYSetPairsSettingANS(); }
		static QRYSetPairsSettingANS() {
			lock (QUABETRO.Component<QRYSetPairsSettingANS>.FieldTagNums.SyncRoot) {
				// The lock and this empty check together let the list be filled once; a later run
				// finds it non-empty and skips.
				if (QUABETRO.Component<QRYSetPairsSettingANS>.FieldTagNums.Count == 0) {
					QUABETRO.Component<QRYSetPairsSettingANS>.FieldTagNums.AddRange(GetBaseFieldTags());
					QUABETRO.Component<QRYSetPairsSettingANS>.FieldTagNums.AddRange(new List<UInt16>()
						{
							Protocol.FieldNumbers.PairsNo
						});
				}
			}
		}
		 /// <summary>
        /// 字段10035009-对冲对子号 
        /// </summary>
        [DataMember(EmitDefaultValue = false,Order = 5)]
        public Int32Field PairsNo
        {
            // Slot 5 follows the base fields, matching PairsNo as the only tag added after the
            // base tags; the cast throws InvalidCastException if the slot holds another field
            // type.
            get { return (Int32Field)this.StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }

		#endregion /* Implementation */
	} 
} 
