using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 消息请求：查询历史委托流水(72013)
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class QRYPeriodOrderREQ : BusinessMessage<QRYPeriodOrderREQ>
    {

        /// <summary>
        /// 功能消息编号
        /// </summary>
        public const uint MSGCODE = 72013;

        /// <summary>
        /// 所有的DMP原语域标签
        /// </summary>
        static QRYPeriodOrderREQ()
        {
            //设置本消息中包含的所有原语或分组的标签
            lock (((System.Collections.ICollection)QUABETRO.Component<QRYPeriodOrderREQ>.FieldTagNums).SyncRoot)
            {
                // The tag list is static and shared, so it is filled once; the count check stops a
                // repeat run from adding the tags twice.
                if (QUABETRO.Component<QRYPeriodOrderREQ>.FieldTagNums.Count == 0)
                {
                    // Base tags first, so this request's own fields start at slot 5, as the
                    // properties below expect.
                    QUABETRO.Component<QRYPeriodOrderREQ>.FieldTagNums.AddRange(BusinessMessage<QRYPeriodOrderREQ>.GetBaseFieldTags());
                    // InternalAcctId takes slot 5 and StatusCode slot 6, in the order they are
                    // listed here.
                    QUABETRO.Component<QRYPeriodOrderREQ>.FieldTagNums.AddRange(new List<UInt16>
                    {
                        //原语域	子账户唯一ID	
                        FieldNumbers.InternalAcctId, 
                        //原语域	状态代码	目前有 1：委托请求 2：订单当前在市场中排队 4：全部成交 5：交易所废单(该交易所上没有相应证券) A：完全撤单 F：部分成交 T：部分成交撤单 6：被撤单 9：由于市场策略而挂起 M：审核成功 N：审核失败 
                        FieldNumbers.StatusCode, 
                    });
                }
            }
        }

        /// <summary>
        /// 创建对象
        /// </summary>
        public QRYPeriodOrderREQ()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// 构造一个实例对象
        /// </summary>
        /// <returns>实例对象</returns>
        protected override object NewObject()
        {
            // Gives the DMP base a fresh empty request of this type when it needs a new object.
            return new QRYPeriodOrderREQ();
        }

        #region Public Fields

        /// <summary>
        /// 原语域 子账户唯一ID
        /// </summary>
        [DataMember(Order = 5, EmitDefaultValue = false)]
        public Int64Field InternalAcctId
        {
            get
            {
                return (Int64Field)this.StaticFields[5];
            }
            set
            {
                SetStaticFieldValue(5, value);
            }
        }

        /// <summary>
        /// 原语域 状态代码
        /// 取值范围：
        ///【1：委托请求 2：订单当前在市场中排队 4：全部成交 5：交易所废单
        ///(该交易所上没有相应证券) A：完全撤单 F：部分成交 T：部分成交撤单 6：被撤单 9：由于市场策略而挂起 M：审核成功 N：审核失败】
        ///<![CDATA[1：委托请求 2：订单当前在市场中排队 4：全部成交 5：交易所废单(该交易所上没有相应证券) A：完全撤单 
        ///F：部分成交 T：部分成交撤单 6：被撤单 9：由于市场策略而挂起 M：审核成功 N：审核失败  ]]>
        /// </summary>
        [DataMember(Order = 6, EmitDefaultValue = false)]
        public StringField StatusCode
        {
            get
            {
                return (StringField)this.StaticFields[6];
            }
            set
            {
                // Slot 6 is the second tag after the base tags, StatusCode.
                SetStaticFieldValue(6, value);
            }
        }

        #endregion

    }
}
