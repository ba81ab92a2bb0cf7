/*
 * Builds a request with no fields beyond those of the base message: the constructor passes its
 * code up, and the static constructor registers the base field tags once for the type.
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
	/// 查询对冲参数 
	/// </summary> 
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYPairsSettingREQ : BusinessMessage<QRYPairsSettingREQ>
	{ 
		#region Constructor
		
		/// <summary>
		/// Every instance is built with MSGCODE as its business code.
		/// </summary>
		public QRYPairsSettingREQ() : base(MSGCODE) { }
		
		#endregion /* Constructor */ 

		#region Implementation
		
		/// <summary>
		/// 业务编号 
		/// </summary>
		public const uint MSGCODE = 10036005;


		/// <summary>
		/// 创建对象实例.
		/// </summary>
		protected override object NewObject() { return new QRYPairsSettingREQ(); }
		static QRYPairsSettingREQ() {
			lock (QUABETRO.Component<QRYPairsSettingREQ>.FieldTagNums.SyncRoot) {
				// Only an empty tag list is filled, so the base tags are not appended a second
				// time.
				if (QUABETRO.Component<QRYPairsSettingREQ>.FieldTagNums.Count == 0) {
					QUABETRO.Component<QRYPairsSettingREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					QUABETRO.Component<QRYPairsSettingREQ>.FieldTagNums.AddRange(new List<UInt16>()
						{
						});
				}
			}
		}
		#endregion /* Implementation */
	} 
} 
