/*
 * Defines request message 80023, the counterpart of answer 80024, which asks for an ETF list.
 * After the base tags it registers three fields: a query flag in slot 5, a fund code in slot 6 and
 * a static-file version in slot 7. These slots match the DataMember Order values. The tag list is
 * filled once under a lock in the static constructor.
 */
using System;
using System.Collections.Generic;
using QUABETRO;

namespace Protocol
{
    #region Message API
    /// <summary>
    /// 获取etf列表请求
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol")]
    public sealed class MKTGetETFListREQ : BusinessMessage<MKTGetETFListREQ>
    {
        /// <summary>
        /// 获取etf列表请求
        /// </summary>
        public const uint MSGCODE = 80023u;

        /// <summary>
        /// 静态函数初始化
        /// </summary>
        static MKTGetETFListREQ()
        {
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    // Appended after the base tags, so Flag, FundID and StockBasicInfoStaticVer
                    // occupy slots 5, 6 and 7 in that order.
                    FieldTagNums.AddRange(new ushort[] {
                    	FieldNumbers.Flag,
                    	FieldNumbers.FundID,
                    	FieldNumbers.StockBasicInfoStaticVer,
                    });
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public MKTGetETFListREQ():base(MSGCODE)
        {
        }

        #region Override Interface
        /// <summary>
        /// 实现基类的NewObject方法
        /// </summary>
        /// <returns></returns>
        protected override object NewObject()
        {
            return new MKTGetETFListREQ();
        }
        #endregion

        #region Fields
        /// <summary>
        /// 查询标志位 0-ETF列表 1-跟踪证券列表
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=5)]
        public Int32Field Flag
        {
            get { return (Int32Field)StaticFields[5]; }
            // The value of Flag decides how the server reads FundID.
            set { SetStaticFieldValue<System.Int32>(5, value); }
        }
        /// <summary>
        /// 基金代码 若标志位为1，查询key集中该ETF下所有跟踪证券，否则查询key集中该证券类型下的所有ETF，填默认值  也查询该标准券对应的ETF，转换标志为是。
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=6)]
        public StringField FundID
        {
            // This FundID shares its tag with the item field in the answer but lives in slot 6
            // here, because a slot is a position in this message and not the tag value.
            get { return (StringField)StaticFields[6]; }
            set { SetStaticFieldValue<System.String>(6, value); }
        }
        /// <summary>
        /// 证券基本信息静态文件版本号 证券基本信息静态文件版本号，若传入版本号最新，则应答中不传空数据
        /// </summary>
        [System.Runtime.Serialization.DataMember(EmitDefaultValue = false,Order=7)]
        public Int64Field StockBasicInfoStaticVer
        {
            // Uses the same tag as slot 5 of the answer, so a client can send back the version it
            // last received.
            get { return (Int64Field)StaticFields[7]; }
            set { SetStaticFieldValue<System.Int64>(7, value); }
        }
        #endregion
    }
    #endregion

}
