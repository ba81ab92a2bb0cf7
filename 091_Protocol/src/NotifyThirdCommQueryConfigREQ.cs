namespace Protocol
{
	using QUABETRO;

	/// <summary>
	/// 第三方通用查询配置通知请求
	/// </summary>
	#if MSL
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
	#else
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
	#endif
	public sealed class NotifyThirdCommQueryConfigREQ : BusinessMessage<NotifyThirdCommQueryConfigREQ>
	{
		#region Constructor
        /// <summary>
        /// 构造函数
        /// </summary>
		public NotifyThirdCommQueryConfigREQ() : base(MSGCODE) {}
		#endregion

		#region message code
		/// <summary>
		/// 消息代码
		/// </summary>
		public const uint MSGCODE = 90001011;
		#endregion

		#region NewObject
		/// <summary>
		/// 创建一个新的实例
		/// </summary>
		/// <returns>一个新的实例</returns>
		protected override object NewObject()
		{
			return new NotifyThirdCommQueryConfigREQ();
		}
		#endregion

		#region Static Constructor
		static NotifyThirdCommQueryConfigREQ()
		{
			lock (FieldTagNums.SyncRoot)
			{
                if (FieldTagNums.Count == 0)
                {
                    FieldTagNums.AddRange(GetBaseFieldTags());
                    FieldTagNums.AddRange(new ushort[] { 
                        FieldNumbers.ThirdSystemId,
                        FieldNumbers.QueryCodeResultGroup,
                        FieldNumbers.QueryConditionGroup,
                        FieldNumbers.QueryResultColumnGroup
                    });
                }
			}
		}
		#endregion

#region Public Properties
		/// <summary>
		/// 第三方系统的id
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
		#else
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
		#endif
		public StringField ThirdSystemId
		{
			get { return (StringField)StaticFields[ 5 ]; }
			set { this.SetStaticFieldValue(5, value); }
		}

		/// <summary>
		/// code和result对照组
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 6)]
		#else
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
		#endif
		public QueryCodeResultGroup QueryCodeResultGroupGroup
		{
			get { return (QueryCodeResultGroup)StaticFields[ 6 ]; }
			set { StaticFields[ 6 ] = value; }
		}

		/// <summary>
		/// 查询条件组
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 7)]
		#else
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
		#endif
		public QueryConditionGroup QueryConditionGroupGroup
		{
			get { return (QueryConditionGroup)StaticFields[ 7 ]; }
			set { StaticFields[ 7 ] = value; }
		}

		/// <summary>
		/// 查询结果列组
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 8)]
		#else
		[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
		#endif
		public QueryResultColumnGroup QueryResultColumnGroupGroup
		{
			get { return (QueryResultColumnGroup)StaticFields[ 8 ]; }
			set { StaticFields[ 8 ] = value; }
		}
#endregion

#region Subgroup Object Define

		/// <summary>
		/// code和result对照组
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
		#else
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
		#endif
		public sealed class QueryCodeResultGroup : Group<QueryCodeResultGroup.QueryCodeResultGroupItem>
		{
			#region Constructor
            /// <summary>
		    /// 构造函数
		    /// </summary>
			public QueryCodeResultGroup() : base(TAGNUM) {}
			#endregion

			/// <summary>
			/// 新建一个实例
			/// </summary>
			/// <returns>一个新的实例</returns>
			protected override object NewObject()
			{
				return new QueryCodeResultGroup();
			}

			/// <summary>
			/// code和result对照组
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.QueryCodeResultGroup;

			private static QueryCodeResultGroupItem item = new QueryCodeResultGroupItem();
			/// <summary>
			/// code和result对照组的Item
			/// </summary>
			#if MSL
			[global::System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
			#else
			[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
			#endif
			public sealed class QueryCodeResultGroupItem : GroupItem<QueryCodeResultGroupItem>
			{
				static QueryCodeResultGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
							FieldTagNums.AddRange(new ushort[]{
														  FieldNumbers.ResultID,
														  FieldNumbers.funcCode,
														  FieldNumbers.ThirdSystemPageFlag,
														  FieldNumbers.ThirdSystemMaxRows,
														  FieldNumbers.ThirdSystemConditionCount,
														  FieldNumbers.ThirdSystemResultCount});
					}
				}
				
				#region public properties

                /// <summary>
                /// 内部响应结果ID
                /// </summary>
                #if MSL
                [global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
                #else
                [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
                #endif
                public StringField ResultID
                {
                    get { return (StringField)StaticFields[0]; }
                    set { this.SetStaticFieldValue(0, value); }
                }

				/// <summary>
				///功能代码(翻页查询专用功能代号)
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
				#endif
				public StringField funcCode
				{
					get { return (StringField)StaticFields[1 ]; }
					set { this.SetStaticFieldValue(1, value); }
				}				
				/// <summary>
				/// 第三方分页标志
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
				#endif
				public Int16Field ThirdSystemPageFlag
				{
					get { return (Int16Field)StaticFields[2]; }
					set { this.SetStaticFieldValue(2, value); }
				}
				
				/// <summary>
				/// 第三方系统最大显示的条数
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
				#endif
				public Int32Field ThirdSystemMaxRows
				{
					get { return (Int32Field)StaticFields[3]; }
					set { this.SetStaticFieldValue(3, value); }
				}
				
				/// <summary>
				/// 第三方系统查询的条件数
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
				#endif
				public Int32Field ThirdSystemConditionCount
				{
					get { return (Int32Field)StaticFields[4]; }
					set { this.SetStaticFieldValue(4, value); }
				}
				
				/// <summary>
				/// 第三方系统查询的结果数
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 5)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
				#endif
				public Int32Field ThirdSystemResultCount
				{
					get { return (Int32Field)StaticFields[5]; }
					set { this.SetStaticFieldValue(5, value); }
				}
				#endregion

				/// <summary>
				/// 构造函数
				/// </summary>
				public QueryCodeResultGroupItem() : base(TAGNUM) {}

				/// <summary>
				/// 新建一个code和result对照组的Item个对象
				/// </summary>
				/// <returns>一个新的对象</returns>
				protected override object NewObject()
				{
					return new QueryCodeResultGroupItem(); 
				}
			}
		}

		/// <summary>
		/// 查询条件组
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
		#else
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
		#endif
		public sealed class QueryConditionGroup : Group<QueryConditionGroup.QueryConditionGroupItem>
		{
			#region Constructor
            /// <summary>
		    /// 构造函数
		    /// </summary>
			public QueryConditionGroup() : base(TAGNUM) {}
			#endregion

			/// <summary>
			/// 新建一个实例
			/// </summary>
			/// <returns>一个新的实例</returns>
			protected override object NewObject()
			{
				return new QueryConditionGroup();
			}

			/// <summary>
			/// 查询条件组
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.QueryConditionGroup;

			private static QueryConditionGroupItem item = new QueryConditionGroupItem();
			/// <summary>
			/// 查询条件组的Item
			/// </summary>
			#if MSL
			[global::System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
			#else
			[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
			#endif
			public sealed class QueryConditionGroupItem : GroupItem<QueryConditionGroupItem>
			{
				static QueryConditionGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
							FieldTagNums.AddRange(new ushort[]{
														  FieldNumbers.ConditionCode,
														  FieldNumbers.DictName,
														  FieldNumbers.ColumnName,
														  FieldNumbers.ThirdSystemValueType,
														  FieldNumbers.ThirdSystemSortSerialList});
					}
				}
				
				#region public properties

				/// <summary>
				/// 条件代码
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
				#endif
				public StringField ConditionCode
				{
					get { return (StringField)StaticFields[0 ]; }
					set { this.SetStaticFieldValue(0, value); }
				}				
				/// <summary>
				/// 字典名
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
				#endif
				public StringField DictName
				{
					get { return (StringField)StaticFields[1 ]; }
					set { this.SetStaticFieldValue(1, value); }
				}				
				/// <summary>
				/// 字段名称
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
				#endif
				public StringField ColumnName
				{
					get { return (StringField)StaticFields[2 ]; }
					set { this.SetStaticFieldValue(2, value); }
				}				
				/// <summary>
				/// 第三方系统的值类型
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
				#endif
				public Int16Field ThirdSystemValueType
				{
					get { return (Int16Field)StaticFields[3]; }
					set { this.SetStaticFieldValue(3, value); }
				}
				
				/// <summary>
				/// 历史排序序号表
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
				#endif
				public StringField ThirdSystemSortSerialList
				{
					get { return (StringField)StaticFields[4 ]; }
					set { this.SetStaticFieldValue(4, value); }
				}				
				#endregion

				/// <summary>
				/// 构造函数
				/// </summary>
				public QueryConditionGroupItem() : base(TAGNUM) {}

				/// <summary>
				/// 新建一个查询条件组的Item个对象
				/// </summary>
				/// <returns>一个新的对象</returns>
				protected override object NewObject()
				{
					return new QueryConditionGroupItem(); 
				}
			}
		}

		/// <summary>
		/// 查询结果列组
		/// </summary>
		#if MSL
		[global::System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
		#else
		[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
		#endif
		public sealed class QueryResultColumnGroup : Group<QueryResultColumnGroup.QueryResultColumnGroupItem>
		{
			#region Constructor
            /// <summary>
		    /// 构造函数
		    /// </summary>
			public QueryResultColumnGroup() : base(TAGNUM) {}
			#endregion

			/// <summary>
			/// 新建一个实例
			/// </summary>
			/// <returns>一个新的实例</returns>
			protected override object NewObject()
			{
				return new QueryResultColumnGroup();
			}

			/// <summary>
			/// 查询结果列组
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.QueryResultColumnGroup;

			private static QueryResultColumnGroupItem item = new QueryResultColumnGroupItem();
			/// <summary>
			/// 查询结果列组的Item
			/// </summary>
			#if MSL
			[global::System.Runtime.Serialization.DataContract(Namespace="http://hts.dorsanex.com/Protocol", IsReference=true)]
			#else
			[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://hts.dorsanex.com/Protocol")]
			#endif
			public sealed class QueryResultColumnGroupItem : GroupItem<QueryResultColumnGroupItem>
			{
				static QueryResultColumnGroupItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
							FieldTagNums.AddRange(new ushort[]{
														  FieldNumbers.ResultID,
														  FieldNumbers.DictName,
														  FieldNumbers.ColumnName,
														  FieldNumbers.ThirdSystemValueType,
														  FieldNumbers.ThirdSystemSortSerial });
					}
				}
				
				#region public properties
				/// <summary>
				/// 响应结果ID
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 0)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
				#endif
				public StringField ResultID
				{
					get { return (StringField)StaticFields[0 ]; }
					set { this.SetStaticFieldValue(0, value); }
				}				
				/// <summary>
				/// 字典名
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 1)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
				#endif
				public StringField DictName
				{
					get { return (StringField)StaticFields[1 ]; }
					set { this.SetStaticFieldValue(1, value); }
				}				
				/// <summary>
				/// 字段名称
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 2)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
				#endif
				public StringField ColumnName
				{
					get { return (StringField)StaticFields[2 ]; }
					set { this.SetStaticFieldValue(2, value); }
				}				
				/// <summary>
				/// 第三方系统的值类型
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 3)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
				#endif
				public Int16Field ThirdSystemValueType
				{
					get { return (Int16Field)StaticFields[3]; }
					set { this.SetStaticFieldValue(3, value); }
				}
				
				/// <summary>
				/// 历史排序序号
				/// </summary>
				#if MSL
				[global::System.Runtime.Serialization.DataMember(EmitDefaultValue = false, Order = 4)]
				#else
				[global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
				#endif
				public Int32Field ThirdSystemSortSerial
				{
					get { return (Int32Field)StaticFields[4]; }
					set { this.SetStaticFieldValue(4, value); }
				}
				#endregion

				/// <summary>
				/// 构造函数
				/// </summary>
				public QueryResultColumnGroupItem() : base(TAGNUM) {}

				/// <summary>
				/// 新建一个查询结果列组的Item个对象
				/// </summary>
				/// <returns>一个新的对象</returns>
				protected override object NewObject()
				{
					return new QueryResultColumnGroupItem(); 
				}
			}
		}
		#endregion
	}
}
