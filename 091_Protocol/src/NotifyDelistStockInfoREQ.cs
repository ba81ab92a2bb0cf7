namespace Protocol
{
	using QUABETRO;

	/// <summary>
	/// 摘牌股票信息通知请求
	/// </summary>
	#if MSL
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
	#else
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
	#endif
	public sealed class NotifyDelistStockInfoREQ : BusinessMessage<NotifyDelistStockInfoREQ>
	{
		#region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
		public NotifyDelistStockInfoREQ() : base(MSGCODE) {}
		#endregion

		#region message code
		/// <summary>
		/// 消息代码
		/// </summary>
		public const uint MSGCODE = 90002001;
		#endregion

		#region NewObject
		/// <summary>
		/// 创建一个新的实例
		/// </summary>
		/// <returns>一个新的实例</returns>
		protected override object NewObject()
		{
			return new NotifyDelistStockInfoREQ();
		}
		#endregion

		#region Static Constructor
		static NotifyDelistStockInfoREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new ushort[] { 
                        FieldNumbers.LastModifyTime,
                        FieldNumbers.DelistStockInfoGroup
                    });
                }
			}
		}
		#endregion

#region Public Properties
		/// <summary>
		/// 文件最后修改时间
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
		#else
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
		#endif
		public Int64Field LastModifyTime
		{
			get { return (Int64Field)StaticFields[ 5 ]; }
			set { this.SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// 摘牌股票组
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
		#else
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
		#endif
		public DelistStockInfoGroup DelistStockInfoGroupGroup
		{
			get { return (DelistStockInfoGroup)StaticFields[ 6 ]; }
			set { StaticFields[ 6 ] = value; }
		}
#endregion

#region Subgroup Object Define

		/// <summary>
		/// 摘牌股票组
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
		#else
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
		#endif
		public sealed class DelistStockInfoGroup : Group<DelistStockInfoGroup.DelistStockInfoGroupItem>
		{
			#region Constructor
            /// <summary>
		    /// 构造函数
		    /// </summary>
			public DelistStockInfoGroup() : base(TAGNUM) {}
			#endregion

			/// <summary>
			/// 新建一个实例
			/// </summary>
			/// <returns>一个新的实例</returns>
			protected override object NewObject()
			{
				return new DelistStockInfoGroup();
			}

			/// <summary>
			/// 摘牌股票组
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.DelistStockInfoGroup;

			private static DelistStockInfoGroupItem item = new DelistStockInfoGroupItem();
			/// <summary>
			/// 摘牌股票组的Item
			/// </summary>
			#if MSL
			[global::System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
			#else
			[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
			#endif
			public sealed class DelistStockInfoGroupItem : GroupItem<DelistStockInfoGroupItem>
			{
				static DelistStockInfoGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
							FieldTagNums.AddRange(new ushort[]{
														  FieldNumbers.ExchID,
														  FieldNumbers.StkID,
														  FieldNumbers.AccountDate});
					}
				}
				
				#region public properties
				/// <summary>
				/// 交易所代码
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
				#endif
				public CharField ExchID
				{
					get { return (CharField)StaticFields[0 ]; }
					set { this.SetStaticFieldValue(0, value); }
				}				
				/// <summary>
				/// 股票代码
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
				#endif
				public StringField StkID
				{
					get { return (StringField)StaticFields[1 ]; }
					set { this.SetStaticFieldValue(1, value); }
				}				
				/// <summary>
				/// 摘牌日期
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
				#endif
				public Int64Field AccountDate
				{
					get { return (Int64Field)StaticFields[2]; }
					set { this.SetStaticFieldValue(2, value); }
				}
				#endregion

				/// <summary>
				/// 构造函数
				/// </summary>
				public DelistStockInfoGroupItem() : base(TAGNUM) {}

				/// <summary>
				/// 新建一个摘牌股票组的Item个对象
				/// </summary>
				/// <returns>一个新的对象</returns>
				protected override object NewObject()
				{
					return new DelistStockInfoGroupItem(); 
				}
			}
		}
		#endregion
	}
}
