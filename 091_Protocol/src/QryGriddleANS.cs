/*
 * Defines answer message 82002, which holds one repeated group of stock rows, each row giving a
 * market, a code and a name. The message registers the base tags plus the StockList tag and
 * exposes the group at slot 5. Each row registers its own three tags at slots 0 to 2, with no base
 * tags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;
using Protocol;

namespace Protocol 
{
	#region QryGriddleANS
	/// <summary>
	///P0957:龙虎榜选股结果 [82002] QryGriddleANS
	/// </summary>
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class QryGriddleANS : BusinessMessage<QryGriddleANS>
	{
		public const uint MSGCODE = 82002;
		/// <summary>
		/// Adds the base tags first, then the single StockList tag, which places the group at slot
		/// 5, where StockListGroup reads it. The lock and empty check keep the list from being
		/// filled twice.
		/// </summary>
		static QryGriddleANS()
		{
			lock(((System.Collections.ICollection)FieldTagNums).SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
						FieldTagNums.AddRange(GetBaseFieldTags());
						FieldTagNums.AddRange(new List<ushort>()
						{
							FieldNumbers.StockList
						});

				}
			}
		}

		public QryGriddleANS() : base( MSGCODE) { }
		protected override object NewObject()
		{
			return new QryGriddleANS();
		}
				#region Public Properties
		[DataMember(Order = 5, EmitDefaultValue = false)]
		public StockList StockListGroup
		{
			get
			{
				return (StockList)(StaticFields[5]);
			}
			set
			{
				// Stores the group object straight into slot 5, without SetStaticFieldValue.
				StaticFields[5] = value;
			}
		}
		#endregion
		#region 组
		/// <summary>
		///组[5]
		/// </summary>
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class StockList : Group<StockList.StockListItem>
		{
			public static readonly Tag TAGNUM = FieldNumbers.StockList;
			public StockList()
				: base(TAGNUM) { }
			protected override object NewObject()
			{
				return new StockList();
			}
			/// <summary>
			/// Creating an item here runs StockListItem's static constructor during StockList's
			/// static initialization, which registers the row tags.
			/// </summary>
			private static StockListItem item = new StockListItem();
			/// <summary>
			///项
			/// </summary>
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class StockListItem : GroupItem<StockListItem>
			{
				/// <summary>
				/// Row tags start at slot 0, with ExchID at 0, StkID at 1 and StkName at 2;
				/// RLQuotGroupItem puts StkID first instead.
				/// </summary>
				static StockListItem()
				{
					lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							FieldTagNums.AddRange(new List<ushort>()
							{
								FieldNumbers.ExchID,
								FieldNumbers.StkID,
								FieldNumbers.StkName
							});
						}
					}
				}
				#region Public Properties
		/// <summary>
        ///证券市场 @see:ExchID
        /// </summary>
		[DataMember(Order = 0, EmitDefaultValue = false)]
		public CharField ExchID
		{
			get
			{
				return (CharField)(StaticFields[0]);
			}
			set
			{
				this.SetStaticFieldValue(0, value);
			}
		}

		/// <summary>
        ///合约代码 
        /// </summary>
		[DataMember(Order = 1, EmitDefaultValue = false)]
		public StringField StkID
		{
			get
			{
				return (StringField)(StaticFields[1]);
			}
			set
			{
				this.SetStaticFieldValue(1, value);
			}
		}

		/// <summary>
        ///合约名称 
        /// </summary>
		[DataMember(Order = 2, EmitDefaultValue = false)]
		public StringField StkName
		{
			get
			{
				return (StringField)(StaticFields[2]);
			}
			set
			{
				this.SetStaticFieldValue(2, value);
			}
		}
		#endregion
				public StockListItem()
        : base(TAGNUM)
    {
    }
				/// <summary>
				/// Returns a new, empty row for the base to use.
				/// </summary>
				protected override object NewObject()
				{
					return new StockListItem();
				}
			}
		}
		#endregion

	}
	#endregion

}
