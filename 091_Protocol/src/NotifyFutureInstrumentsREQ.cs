namespace Protocol
{
	using QUABETRO;

	/// <summary>
	/// 期货合约通知请求
	/// </summary>
	#if MSL
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
	#else
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
	#endif
	public sealed class NotifyFutureInstrumentsREQ : BusinessMessage<NotifyFutureInstrumentsREQ>
	{
		#region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
		public NotifyFutureInstrumentsREQ() : base(MSGCODE) {}
		#endregion

		#region message code
		/// <summary>
		/// 消息代码
		/// </summary>
		public const uint MSGCODE = 90002003;
		#endregion

		#region NewObject
		/// <summary>
		/// 创建一个新的实例
		/// </summary>
		/// <returns>一个新的实例</returns>
		protected override object NewObject()
		{
			return new NotifyFutureInstrumentsREQ();
		}
		#endregion

		#region Static Constructor
		static NotifyFutureInstrumentsREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new ushort[] { 
                        FieldNumbers.LastModifyTime,
                        FieldNumbers.FutureInstrumentGroup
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
		/// 期货合约组
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
		#else
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
		#endif
		public FutureInstrumentGroup FutureInstrumentGroupGroup
		{
			get { return (FutureInstrumentGroup)StaticFields[ 6 ]; }
			set { StaticFields[ 6 ] = value; }
		}
#endregion

#region Subgroup Object Define

		/// <summary>
		/// 期货合约组
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
		#else
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
		#endif
		public sealed class FutureInstrumentGroup : Group<FutureInstrumentGroup.FutureInstrumentGroupItem>
		{
			#region Constructor
            /// <summary>
		    /// 构造函数
		    /// </summary>
			public FutureInstrumentGroup() : base(TAGNUM) {}
			#endregion

			/// <summary>
			/// 新建一个实例
			/// </summary>
			/// <returns>一个新的实例</returns>
			protected override object NewObject()
			{
				return new FutureInstrumentGroup();
			}

			/// <summary>
			/// 期货合约组
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.FutureInstrumentGroup;

			private static FutureInstrumentGroupItem item = new FutureInstrumentGroupItem();
			/// <summary>
			/// 期货合约组的Item
			/// </summary>
			#if MSL
			[global::System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
			#else
			[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
			#endif
			public sealed class FutureInstrumentGroupItem : GroupItem<FutureInstrumentGroupItem>
			{
				static FutureInstrumentGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
							FieldTagNums.AddRange(new ushort[]{
														  FieldNumbers.ExchID,
														  FieldNumbers.StkID,
														  FieldNumbers.StkName,
														  FieldNumbers.F_productId,
														  FieldNumbers.EndDate,
														  FieldNumbers.AccountDate});

						if(StaticRequireFieldTagNums.Count == 0)
						{
							StaticRequireFieldTagNums = new global::System.Collections.Generic.List<ushort>(){ 
										FieldNumbers.ExchID, 
										FieldNumbers.StkID, 
										FieldNumbers.StkName, 
										FieldNumbers.F_productId, 
										FieldNumbers.EndDate, 
										FieldNumbers.AccountDate
							};
						}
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
				/// 期货合约代码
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
				/// 期货合约名称
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
				#endif
				public StringField StkName
				{
					get { return (StringField)StaticFields[2 ]; }
					set { this.SetStaticFieldValue(2, value); }
				}				
				/// <summary>
				/// 期货品种代码
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
				#endif
				public StringField F_productId
				{
					get { return (StringField)StaticFields[3 ]; }
					set { this.SetStaticFieldValue(3, value); }
				}				
				/// <summary>
				/// 最后交易日
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
				#endif
				public Int64Field EndDate
				{
					get { return (Int64Field)StaticFields[4]; }
					set { this.SetStaticFieldValue(4, value); }
				}
				/// <summary>
				/// 上市日期
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
				#endif
				public Int64Field AccountDate
				{
					get { return (Int64Field)StaticFields[5]; }
					set { this.SetStaticFieldValue(5, value); }
				}
				#endregion

				/// <summary>
				/// 构造函数
				/// </summary>
				public FutureInstrumentGroupItem() : base(TAGNUM) {}

				/// <summary>
				/// 新建一个期货合约组的Item个对象
				/// </summary>
				/// <returns>一个新的对象</returns>
				protected override object NewObject()
				{
					return new FutureInstrumentGroupItem(); 
				}
			}
		}
		#endregion
	}
}
