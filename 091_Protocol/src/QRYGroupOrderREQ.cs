/*
 * Defines the request, message code 63011, that asks how a group order is executing; its answer is
 * QRYGroupOrderANS with code 63012. It adds a mode and a batch number after the base fields.
 */
namespace Protocol
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using QUABETRO;
	/// <summary>
	/// 61.查询组合单整体执行情况请求
	/// </summary>
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class QRYGroupOrderREQ : BusinessMessage<QRYGroupOrderREQ>
	{
		public const uint MSGCODE = 63011;

		static QRYGroupOrderREQ()
		{
			lock(FieldTagNums.SyncRoot)
			{
				if(FieldTagNums.Count == 0)
				{
					// Adds the OrderMode and BatchSerialNo tags in the same order as their slots 5
					// and 6.
					FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>{FieldNumbers.OrderMode,
					FieldNumbers.BatchSerialNo});
				}
			}
		}
		
		public QRYGroupOrderREQ() : base(MSGCODE)
		{
		}
		
		protected override System.Object NewObject()
		{
			return new QRYGroupOrderREQ();
		}

		
		/// <summary>
		/// 模式
		/// -1-全部
		/// 1-股票
		/// 2-期货
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int32Field OrderMode
		{
			get{ return (Int32Field)StaticFields[5]; }
			set{ SetStaticFieldValue(5, value); }
		}
		
    /// <summary>
		/// 批次号
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 6)]
		public Int64Field BatchSerialNo
		{
			get{ return (Int64Field)StaticFields[6]; }
			set{ SetStaticFieldValue(6, value); }
		}
	}
}
