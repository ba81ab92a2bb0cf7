/*
 * Defines the request message for the common query, sent with message code 69001. Its field layout
 * matches the answer type: a query code, a result identifier and a dynamic component after the
 * base message fields. The static constructor fills the tag list once, and the properties map to
 * StaticFields slots 5 to 7 in tag order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 综合查询请求
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYCommonQueryREQ :BusinessMessage<QRYCommonQueryREQ>
	{
		public const uint MSGCODE = 69001u;

	#region constructors
		public QRYCommonQueryREQ():base(MSGCODE)
		{
		}
		
        protected override object NewObject()
        {
            return new QRYCommonQueryREQ();
        }
	#endregion
		
        static QRYCommonQueryREQ()
        {
            #region 初始化和注册中性头的字段标记到通用池
            // The lock on SyncRoot and the empty check mean the list is filled only once, with the
            // base tags ahead of this message's three tags.
            lock ((FieldTagNums as System.Collections.ICollection).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<QRYCommonQueryREQ>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                        FieldNumbers.QueryCode,FieldNumbers.ResultID,QUABETRO.ReserveFieldNumbers.DynamicComponent,
                    });
                }
            }
            #endregion
        }
		///<summary>
		///查询代码
		///</summary>
		[DataMember(EmitDefaultValue = false,Order = 5)]
        public StringField QueryCode{ get { return (StringField)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }

		///<summary>
		///结果标识
		///</summary>
		[DataMember(EmitDefaultValue = false,Order = 6)]
        public StringField ResultID{ get { return (StringField)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }

		///<summary>
		///动态组件
		///</summary>
		[DataMember(EmitDefaultValue = false,Order = 7)]
		public DynamicComponent DynamicComponent{ get { return (DynamicComponent)StaticFields[7]; } set { StaticFields[7]= value; } }

	}
}
