/*
 * Defines the answer message for the common query, sent with message code 69002, which carries a
 * query code, a result identifier and a dynamic component after the base message fields. A static
 * constructor fills the type's field tag list once, and the three properties read and write slots
 * 5 to 7 of StaticFields, in the same order as the tags appended after the base tags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 综合查询应答
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYCommonQueryANS :BusinessMessage<QRYCommonQueryANS>
	{
		public const uint MSGCODE = 69002u;

	#region constructors
		public QRYCommonQueryANS():base(MSGCODE)
		{
		}
		
        protected override object NewObject()
        {
            return new QRYCommonQueryANS();
        }
	#endregion
		
        static QRYCommonQueryANS()
        {
            #region 初始化和注册中性头的字段标记到通用池
            // Locking the list's SyncRoot and checking for an empty list keep the tags from being
            // added twice, and the base tags must go in ahead of this message's three tags.
            lock ((FieldTagNums as System.Collections.ICollection).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(BusinessMessage<QRYCommonQueryANS>.GetBaseFieldTags());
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
