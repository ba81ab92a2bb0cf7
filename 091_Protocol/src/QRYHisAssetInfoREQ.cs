/*
 * Defines the request for historical fund account information, message code 68001, asking for one
 * account's data over a date range. After the base tags it registers the internal account ID,
 * begin date and end date, all held as Int64Field in slots 5 to 7. The static constructor fills
 * the tag list once under a lock.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
	/// <summary>
	/// 历史资金账户请求，查询指定账户，指定日期范围内的资金账户信息
	/// </summary>
	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYHisAssetInfoREQ :BusinessMessage<QRYHisAssetInfoREQ>
	{
		/// <summary>
		/// The answer type for this request uses code 68002.
		/// </summary>
		public const uint MSGCODE = 68001u;

	#region constructors
		public QRYHisAssetInfoREQ():base(MSGCODE)
		{
		}
		
        protected override object NewObject()
        {
            return new QRYHisAssetInfoREQ();
        }
	#endregion
		
        static QRYHisAssetInfoREQ()
        {
            #region 初始化和注册中性头的字段标记到通用池
            lock ((FieldTagNums as System.Collections.ICollection).SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    // Base tags are added before the three query tags, so the list order lines up
                    // with slots 5, 6 and 7.
                    FieldTagNums.AddRange(BusinessMessage<QRYHisAssetInfoREQ>.GetBaseFieldTags());
                    FieldTagNums.AddRange(new List<ushort>()
                    {
                        FieldNumbers.InternalAcctId,FieldNumbers.BeginDate,FieldNumbers.EndDate,
                    });
                }
            }
            #endregion
        }
		///<summary>
		///账户ID。用以唯一标识一个账号，资金账号或股东账户
		///</summary>
		[DataMember(EmitDefaultValue = false,Order = 5)]
        public Int64Field InternalAcctId{ get { return (Int64Field)StaticFields[5]; } set { SetStaticFieldValue(5, value); } }

		///<summary>
		///开始日期
		///</summary>
		[DataMember(EmitDefaultValue = false,Order = 6)]
        public Int64Field BeginDate{ get { return (Int64Field)StaticFields[6]; } set { SetStaticFieldValue(6, value); } }

		///<summary>
		///结束日期
		///</summary>
		[DataMember(EmitDefaultValue = false,Order = 7)]
        public Int64Field EndDate{ get { return (Int64Field)StaticFields[7]; } set { SetStaticFieldValue(7, value); } }
	}
}
