/*
 * Defines the request and answer pair for customer registration and account opening, codes 12023
 * and 12024. The request registers only the base tags and exposes no fields of its own. The answer
 * registers thirteen further tags and maps them to typed properties at slots 5 through 17. Both
 * types fill their tag lists once in a static constructor under a lock and return fresh instances
 * through NewObject.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Protocol
{
	/// <summary>
	/// 客户注册开户请求
	/// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	sealed public class QRYLoginRegisterREQ : BusinessMessage<QRYLoginRegisterREQ>
	{
		/// <summary>
		/// Handed to the base by the constructor, so each request carries this code.
		/// </summary>
		public const uint MSGCODE = 12023;

		static QRYLoginRegisterREQ()
		{
#region initialize tag numbers
			// Same lock and empty-list check as the answer types, so the list is filled only once.
			lock((FieldTagNums as System.Collections.ICollection).SyncRoot)
			{
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
					// The list added here is empty, so this request carries only the base tags and
					// has no properties of its own.
					FieldTagNums.AddRange
					(
						new List<ushort>()
						{
						}
					);
				}
			}
#endregion
		}
	
		public QRYLoginRegisterREQ():base(MSGCODE)
		{
		}

		/// <summary>
		/// Returns a new, empty request; nothing is copied from this one.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYLoginRegisterREQ();
		}
	}

	/// <summary>
	/// 客户注册开户应答
	/// </summary>
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
	sealed public class QRYLoginRegisterANS : BusinessMessage<QRYLoginRegisterANS>
	{
		/// <summary>
		/// Code for the answer, one above the request's 12023.
		/// </summary>
		public const uint MSGCODE = 12024;

		static QRYLoginRegisterANS()
		{
#region initialize tag numbers
			// Adds the base tags first, then the thirteen tags below. The properties read them at
			// slots 5 to 17 in the same order, AuthCode first and AcctIdNum last.
			lock((FieldTagNums as System.Collections.ICollection).SyncRoot)
			{
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
					FieldTagNums.AddRange
					(
						new List<ushort>()
						{
							FieldNumbers.AuthCode,			//认证码
							FieldNumbers.LoginID,			//登录号
							FieldNumbers.LoginPwd,			//登录密码
							FieldNumbers.LoginQuestion,			//登录提示问题
							FieldNumbers.LoginAnswer,			//登录提示答案
							FieldNumbers.Email,			//报告发送邮箱
							FieldNumbers.MobilePhone,			//移动电话
							FieldNumbers.Telephone,			//固定电话
							FieldNumbers.PreReserveMsg,			//保留字
							FieldNumbers.Address,			//客户地址
							FieldNumbers.RepeatLoginFlag,			//可多地登录标识
							FieldNumbers.AuthService,			//可登录的业务
							FieldNumbers.AcctIdNum,			//登录队列序号
						}
					);
				}
			}
#endregion
		}
	
		public QRYLoginRegisterANS():base(MSGCODE)
		{
		}

		/// <summary>
		/// Returns a fresh, empty answer instance with no fields set.
		/// </summary>
		protected override object NewObject()
		{
			return new QRYLoginRegisterANS();
		}
        
        /// <summary>
		/// 认证码,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public QUABETRO.StringField AuthCode
		{
			// The cast yields null for an empty slot and throws InvalidCastException if a
			// different field type was stored there.
			get { return (QUABETRO.StringField)StaticFields[5]; }
			set { SetStaticFieldValue(5, value); }
		}
		
        /// <summary>
		/// 登录号,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 6, EmitDefaultValue = false)]
		public QUABETRO.StringField LoginID
		{
			get { return (QUABETRO.StringField)StaticFields[6]; }
			set { SetStaticFieldValue(6, value); }
		}
		
        /// <summary>
		/// 登录密码,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 7, EmitDefaultValue = false)]
		public QUABETRO.StringField LoginPwd
		{
			get { return (QUABETRO.StringField)StaticFields[7]; }
			set { SetStaticFieldValue(7, value); }
		}
		
        /// <summary>
		/// 登录提示问题,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 8, EmitDefaultValue = false)]
		public QUABETRO.StringField LoginQuestion
		{
			get { return (QUABETRO.StringField)StaticFields[8]; }
			set { SetStaticFieldValue(8, value); }
		}
		
        /// <summary>
		/// 登录提示答案,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 9, EmitDefaultValue = false)]
		public QUABETRO.StringField LoginAnswer
		{
			get { return (QUABETRO.StringField)StaticFields[9]; }
			set { SetStaticFieldValue(9, value); }
		}
		
        /// <summary>
		/// 报告发送邮箱,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 10, EmitDefaultValue = false)]
		public QUABETRO.StringField Email
		{
			get { return (QUABETRO.StringField)StaticFields[10]; }
			set { SetStaticFieldValue(10, value); }
		}
		
        /// <summary>
		/// 移动电话,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 11, EmitDefaultValue = false)]
		public QUABETRO.StringField MobilePhone
		{
			get { return (QUABETRO.StringField)StaticFields[11]; }
			set { SetStaticFieldValue(11, value); }
		}
		
        /// <summary>
		/// 固定电话,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 12, EmitDefaultValue = false)]
		public QUABETRO.StringField Telephone
		{
			get { return (QUABETRO.StringField)StaticFields[12]; }
			set { SetStaticFieldValue(12, value); }
		}
		
        /// <summary>
		/// 保留字,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 13, EmitDefaultValue = false)]
		public QUABETRO.StringField PreReserveMsg
		{
			get { return (QUABETRO.StringField)StaticFields[13]; }
			set { SetStaticFieldValue(13, value); }
		}
		
        /// <summary>
		/// 客户地址,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 14, EmitDefaultValue = false)]
		public QUABETRO.StringField Address
		{
			get { return (QUABETRO.StringField)StaticFields[14]; }
			set { SetStaticFieldValue(14, value); }
		}
		
        /// <summary>
		/// 可多地登录标识,
		/// Field清单中指定为CharField?并且是必须的
		/// </summary>
		[DataMember(Order = 15, EmitDefaultValue = false)]
		public QUABETRO.CharField RepeatLoginFlag
		{
			get { return (QUABETRO.CharField)StaticFields[15]; }
			// RepeatLoginFlag is the only CharField in this answer; its slot must hold a CharField
			// or the getter's cast fails.
			set { SetStaticFieldValue(15, value); }
		}
		
        /// <summary>
		/// 可登录的业务,
		/// Field清单中指定为StringField?并且是必须的
		/// </summary>
		[DataMember(Order = 16, EmitDefaultValue = false)]
		public QUABETRO.StringField AuthService
		{
			get { return (QUABETRO.StringField)StaticFields[16]; }
			set { SetStaticFieldValue(16, value); }
		}
		
        /// <summary>
		/// 登录队列序号,
		/// Field清单中指定为Int16Field?并且是必须的
		/// </summary>
		[DataMember(Order = 17, EmitDefaultValue = false)]
		public QUABETRO.Int16Field AcctIdNum
		{
			get { return (QUABETRO.Int16Field)StaticFields[17]; }
			// Slot 17 matches the last registered tag. A new field would take slot 18, with a
			// matching entry at the end of the tag list above.
			set { SetStaticFieldValue(17, value); }
		}
		
}
}
