/*
 * Defines request message 51001, which adds, changes or deletes a trading strategy through sixteen
 * fields, from the action flag through the combo strategy parameters. The static constructor fills
 * the tag list once, base tags first, then these sixteen tags in the order of the StaticFields
 * indices 5 to 20 used by the properties. Scalar properties store their values through
 * SetStaticFieldValue, while the combo parameter group is assigned straight into its slot.
 * NewObject supplies fresh instances built with MSGCODE 51001.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;

namespace Protocol
{
    /// <summary>
    /// 51001：管理交易策略请求
    /// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.example/Protocol")]
    public sealed class STRDManageStrategyREQ : BusinessMessage<STRDManageStrategyREQ>
    {
        /// <summary>
        /// 消息编号
        /// </summary>
        public const uint MSGCODE = 51001;

        /// <summary>
        /// 构造函数
        /// </summary>
        public STRDManageStrategyREQ()
            : base(MSGCODE)
        {
        }

        static STRDManageStrategyREQ()
        {
            // The tags are appended only while the list is still empty and only under the lock, so
            // two paths filling it cannot add the tags twice.
            lock (FieldTagNums.SyncRoot)
            {
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());

                    // The order of this list must stay in step with the hard-coded indices below.
                    // ActionFlag is the first tag and maps to index 5, so the nth tag maps to
                    // index 4 + n. For example, StatusCode, the 15th tag, maps to 19, and
                    // ComboStrategyParameters, the 16th, maps to 20.
                    FieldTagNums.AddRange(new List<ushort> ()
                    {
                        FieldNumbers.ActionFlag
                        ,FieldNumbers.StrategyNO
                        ,FieldNumbers.QuotationSource
                        ,FieldNumbers.ExchID
                        ,FieldNumbers.StkID
                        ,FieldNumbers.Peroid
                        ,FieldNumbers.IntParam
                        ,FieldNumbers.TriggerPrice
                        ,FieldNumbers.Name
                        ,FieldNumbers.Script
                        ,FieldNumbers.TemplateContent
                        ,FieldNumbers.InternalAcctId
                        ,FieldNumbers.memo
                        ,FieldNumbers.OrderMode
                        ,FieldNumbers.StatusCode
                        ,FieldNumbers.ComboStrategyParameters
                    });
                }
            }
        }
        #region override functions of Message
        /// <summary>
        /// 消息工厂
        /// </summary>
        /// <returns>消息对象</returns>
        protected override Object NewObject()
        {
            // Each call returns a separate request built through the public constructor, so it
            // carries MSGCODE 51001.
            return new STRDManageStrategyREQ();
        }
        #endregion

        #region Definitions of fields
        /// <summary>
        /// 操作标识字段定义
        /// 范围: A-增加，U-修改，D-删除
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public CharField ActionFlag
        {
            // Because EmitDefaultValue is false, a null field is left out when the data contract
            // serializer writes the message. Order 5 matches the StaticFields index, and the cast
            // yields null if the slot is null.
            get { return (CharField)StaticFields[5]; }
            set { SetStaticFieldValue(5, value); }
        }
        /// <summary>
        /// 交易策略编号字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public Int64Field StrategyNO
        {
            // StrategyNO is held as a 64-bit integer field, the same field type the reply and
            // query messages use for it.
            get { return (Int64Field)StaticFields[6]; }
            set { SetStaticFieldValue(6, value); }
        }
        /// <summary>
        /// 行情源字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public StringField QuotationSource
        {
            get { return (StringField)StaticFields[7]; }
            set { SetStaticFieldValue(7, value); }
        }
        /// <summary>
        /// 交易所字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
        public CharField ExchID
        {
            // ExchID is a single-character field, unlike StkID below, which is a string field.
            get { return (CharField)StaticFields[8]; }
            set { SetStaticFieldValue(8, value); }
        }
        /// <summary>
        /// 证券代码字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 9)]
        public StringField StkID
        {
            get { return (StringField)StaticFields[9]; }
            set { SetStaticFieldValue(9, value); }
        }
        /// <summary>
        /// 周期字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 10)]
        public CharField Peroid
        {
            // Peroid is also a single-character field, not a number.
            get { return (CharField)StaticFields[10]; }
            set { SetStaticFieldValue(10, value); }
        }
        /// <summary>
        /// 某意向性数值字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 11)]
        public Int32Field IntParam
        {
            get { return (Int32Field)StaticFields[11]; }
            set { SetStaticFieldValue(11, value); }
        }
        /// <summary>
        /// 触发价格字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 12)]
        public DoubleField TriggerPrice
        {
            // TriggerPrice is stored as a double field. It is the only floating-point value in
            // this request.
            get { return (DoubleField)StaticFields[12]; }
            set { SetStaticFieldValue(12, value); }
        }
        /// <summary>
        /// 策略名称字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 13)]
        public StringField Name
        {
            get { return (StringField)StaticFields[13]; }
            set { SetStaticFieldValue(13, value); }
        }
        /// <summary>
        /// 脚本字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 14)]
        public StringField Script
        {
            get { return (StringField)StaticFields[14]; }
            set { SetStaticFieldValue(14, value); }
        }
        /// <summary>
        /// 模板内容字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 15)]
        public StringField TemplateContent
        {
            get { return (StringField)StaticFields[15]; }
            set { SetStaticFieldValue(15, value); }
        }
        /// <summary>
        /// 内部账户ID字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 16)]
        public Int64Field InternalAcctId
        {
            get { return (Int64Field)StaticFields[16]; }
            set { SetStaticFieldValue(16, value); }
        }
        /// <summary>
        /// 备注字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 17)]
        public StringField memo
        {
            get { return (StringField)StaticFields[17]; }
            set { SetStaticFieldValue(17, value); }
        }
        /// <summary>
        /// 订单模式字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 18)]
        public Int32Field OrderMode
        {
            get { return (Int32Field)StaticFields[18]; }
            set { SetStaticFieldValue(18, value); }
        }
        /// <summary>
        /// 类型标识字段定义
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 19)]
        public StringField StatusCode
        {
            // StatusCode is carried as a string field, whereas OrderMode just above is a 32-bit
            // integer field.
            get { return (StringField)StaticFields[19]; }
            set { SetStaticFieldValue(19, value); }
        }
        /// <summary>
        /// 组合交易策略参数
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 20)]
        public ComboStrategyParameters ComboStrategyParametersGroup
        {
            // The registered tag for this slot is FieldNumbers.ComboStrategyParameters, although
            // the property name adds Group.
            get { return (ComboStrategyParameters)StaticFields[20]; }
            // Unlike the scalar properties, this setter writes the group object directly into slot
            // 20 instead of calling SetStaticFieldValue.
            set { StaticFields[20] = value; }
        }
        #endregion
    }
    
}
