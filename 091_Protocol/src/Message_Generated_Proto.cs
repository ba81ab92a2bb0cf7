/*
 * Declares the message classes for a request/answer protocol, each tying a numeric message code to
 * its base class, listing its field tags, and exposing typed properties over slots of the
 * inherited StaticFields store. Requests and answers pair up on consecutive codes (80103/80104,
 * 80105/80106, 80107/80108), alongside the answer 80099. Each static constructor fills its type's
 * shared tag list at most once, under a lock on that list's SyncRoot, putting the base tags first
 * and the business tags after them. Answers that return rows hold a nested Group subclass, and its
 * item type registers its own tag list with slots counted from zero. Required tags are declared
 * only for MKTSubscribeProtocolTransferInfoANS and for MarketMonitorDataItem.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QUABETRO;


namespace Protocol
{
	/// <summary>
	/// Answer carrying one order's details: stock, desk, type, quantity, price, appointment number,
	/// time, status and memo. Its static constructor registers all nine business tags as required.
	/// </summary>
	[DataContract( Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class MKTSubscribeProtocolTransferInfoANS : BusinessMessage<MKTSubscribeProtocolTransferInfoANS>    
	{
        /// <summary>
        /// Passed to the base constructor so every instance carries this code. Each class below
        /// uses its own distinct code.
        /// </summary>
        public const uint MSGCODE = 80099;
		// Structors 構造方法 -------------------------
		public MKTSubscribeProtocolTransferInfoANS() : base(MSGCODE)
		{
		}

		/// <summary>
		/// Returns a new, empty instance of this exact type. No field values are carried over from
		/// the current object.
		/// </summary>
		protected override object NewObject()
		{
			return new MKTSubscribeProtocolTransferInfoANS();
		}
        /// <summary>
        /// Runs once per type before first use and fills the shared tag lists that
        /// Component&lt;MKTSubscribeProtocolTransferInfoANS&gt; keeps for this message.
        /// </summary>
        static MKTSubscribeProtocolTransferInfoANS()
		{
			// Serializes this initialization with any other code that locks the same SyncRoot
			// while it reads or changes the tag list.
			lock (Component<MKTSubscribeProtocolTransferInfoANS>.FieldTagNums.SyncRoot) 
			{
				// The tags are added only while the list is empty, so an already populated list
				// does not get duplicate entries.
				if (Component<MKTSubscribeProtocolTransferInfoANS>.FieldTagNums.Count == 0)
				{
					// Base header tags go first, so the business tags that follow line up with
					// StaticFields indexes 5 to 13 in the properties below.
					Component<MKTSubscribeProtocolTransferInfoANS>.FieldTagNums.AddRange(GetBaseFieldTags());
					// The order here matches the property indexes 5 to 13. A new field needs its
					// tag inserted at the position matching its index.
					Component<MKTSubscribeProtocolTransferInfoANS>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.StkID,FieldNumbers.DeskId,FieldNumbers.OrderType,FieldNumbers.OrderQty,FieldNumbers.OrderPrice,FieldNumbers.AppointNo,FieldNumbers.OrderTime,FieldNumbers.StatusCode,FieldNumbers.memo});
				}

		        // Marks the nine business tags as required; the base tags are not in this list.
		        // Unlike the tag list above, this call is not inside the Count check.
		        Component<MKTSubscribeProtocolTransferInfoANS>.StaticRequireFieldTagNums.AddRange(new List<ushort> { FieldNumbers.StkID, FieldNumbers.DeskId, FieldNumbers.OrderType, FieldNumbers.OrderQty, FieldNumbers.OrderPrice, FieldNumbers.AppointNo, FieldNumbers.OrderTime, FieldNumbers.StatusCode, FieldNumbers.memo});
			}
		}
						   

		#region BusinessFields
		
        /// <summary>
        /// Order matches the StaticFields slot the property uses. With EmitDefaultValue false, the
        /// data contract serializer leaves the member out when it is null.
        /// </summary>
        [DataMember(Order=5, EmitDefaultValue = false)]
        public StringField StkID
        {
            // The as cast yields null when the slot is empty or holds a field of another type.
            get { return StaticFields[5] as StringField ; }
			// Writes through SetStaticFieldValue, whereas the group-valued properties later in the
			// document assign their slot directly.
			set { SetStaticFieldValue( 5, value); }

        }
		
        [DataMember(Order=6, EmitDefaultValue = false)]
        public StringField DeskId
        {
            get { return StaticFields[6] as StringField ; }
			set { SetStaticFieldValue( 6, value); }

        }
		
        [DataMember(Order=7, EmitDefaultValue = false)]
        public StringField OrderType
        {
            get { return StaticFields[7] as StringField ; }
			set { SetStaticFieldValue( 7, value); }

        }
		
        /// <summary>
        /// Quantity is a 64-bit integer field, while the price below is a double field.
        /// </summary>
        [DataMember(Order=8, EmitDefaultValue = false)]
        public Int64Field OrderQty
        {
            get { return StaticFields[8] as Int64Field ; }
			set { SetStaticFieldValue( 8, value); }

        }
		
        [DataMember(Order=9, EmitDefaultValue = false)]
        public DoubleField OrderPrice
        {
            get { return StaticFields[9] as DoubleField ; }
			set { SetStaticFieldValue( 9, value); }

        }
		
        [DataMember(Order=10, EmitDefaultValue = false)]
        public StringField AppointNo
        {
            get { return StaticFields[10] as StringField ; }
			set { SetStaticFieldValue( 10, value); }

        }
		
        /// <summary>
        /// The time is held as a 64-bit integer field. Its encoding is not set here.
        /// </summary>
        [DataMember(Order=11, EmitDefaultValue = false)]
        public Int64Field OrderTime
        {
            get { return StaticFields[11] as Int64Field ; }
			set { SetStaticFieldValue( 11, value); }

        }
		
        [DataMember(Order=12, EmitDefaultValue = false)]
        public StringField StatusCode
        {
            get { return StaticFields[12] as StringField ; }
			set { SetStaticFieldValue( 12, value); }

        }
		
        [DataMember(Order=13, EmitDefaultValue = false)]
        public StringField memo
        {
            get { return StaticFields[13] as StringField ; }
			set { SetStaticFieldValue( 13, value); }

        }
		#endregion BusinessFields

	}
	/// <summary>
	/// Request with code 80103 carrying one string field. It registers no required tags.
	/// </summary>
	[DataContract( Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYExchsTimeREQ : BusinessMessage<QRYExchsTimeREQ>    
	{
        public const uint MSGCODE = 80103;
		// Structors 構造方法 -------------------------
		public QRYExchsTimeREQ() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYExchsTimeREQ();
		}
        static QRYExchsTimeREQ()
		{
			lock (Component<QRYExchsTimeREQ>.FieldTagNums.SyncRoot) 
			{
				if (Component<QRYExchsTimeREQ>.FieldTagNums.Count == 0)
				{
					Component<QRYExchsTimeREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					// Only one business tag follows the base tags, so the slot used is index 5.
					Component<QRYExchsTimeREQ>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.GrantExchList});
				}

		    }
		}
						   

		#region BusinessFields
		
        [DataMember(Order=5, EmitDefaultValue = false)]
        public StringField GrantExchList
        {
            get { return StaticFields[5] as StringField ; }
			set { SetStaticFieldValue( 5, value); }

        }
		#endregion BusinessFields

	}
	/// <summary>
	/// Answer with code 80104, whose only business content is a repeating group of per-source
	/// trading times.
	/// </summary>
	[DataContract( Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class QRYExchsTimeANS : BusinessMessage<QRYExchsTimeANS>    
	{
        public const uint MSGCODE = 80104;
		// Structors 構造方法 -------------------------
		public QRYExchsTimeANS() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new QRYExchsTimeANS();
		}
        static QRYExchsTimeANS()
		{
			lock (Component<QRYExchsTimeANS>.FieldTagNums.SyncRoot) 
			{
				if (Component<QRYExchsTimeANS>.FieldTagNums.Count == 0)
				{
					Component<QRYExchsTimeANS>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<QRYExchsTimeANS>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.ExchsTimeGroup});
				}

		    }
		}
						   

		#region BusinessFields
		/// <summary>
		/// The group property stores the whole group object in slot 5.
		/// </summary>
		[DataMember(Order=5, EmitDefaultValue = false)]
        public ExchsTimeGroup ExchsTimeGroupGroup { get{ return StaticFields[5] as ExchsTimeGroup ; } set { StaticFields[5] = value; } }
		
		#endregion BusinessFields
	
		#region Groups
		 /// <summary>
		 /// Repeating group identified by TAGNUM. Each entry is an ExchsTimeGroupItem holding a
		 /// source, status, date and time.
		 /// </summary>
		 [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class ExchsTimeGroup : Group<ExchsTimeGroup.ExchsTimeGroupItem>
        {
            /// <summary>
            /// Hands the group's tag to the base so the group is identified by
            /// FieldNumbers.ExchsTimeGroup.
            /// </summary>
            public ExchsTimeGroup() : base(TAGNUM)
            { }
			protected override object NewObject()
    	    {
	            return new ExchsTimeGroup();
        	}

            /// <summary>
            /// Declared before the item field, so it is set by the time that field's initializer
            /// builds an item, whose constructor reads TAGNUM. Reversing the two would let the item
            /// see TAGNUM's default value.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = FieldNumbers.ExchsTimeGroup ;
	        /// <summary>
	        /// Creating an instance forces ExchsTimeGroupItem's static constructor to run, which
	        /// registers the item tag list when this group type initializes.
	        /// </summary>
	        static ExchsTimeGroupItem item = new ExchsTimeGroupItem();

            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class ExchsTimeGroupItem : GroupItem<ExchsTimeGroupItem>
            {
				/// <summary>
				/// Registers only the four item tags, with no base tags, which is why the item
				/// properties use slots 0 to 3.
				/// </summary>
				static ExchsTimeGroupItem()
				{
					lock (Component<ExchsTimeGroupItem>.FieldTagNums.SyncRoot) 
					{
						if (Component<ExchsTimeGroupItem>.FieldTagNums.Count == 0)
						{
													  Component<ExchsTimeGroupItem>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.QuotationSource,FieldNumbers.TradeStatus,FieldNumbers.TradeDate,FieldNumbers.TradeTime});
						}
					}
				}
                #region BusinessFields
                
        		/// <summary>
        		/// Item slots start at 0, unlike message slots, which start after the base tags.
        		/// </summary>
        		[DataMember(Order=0, EmitDefaultValue = false)]
                public StringField QuotationSource
                {
                    get { return StaticFields[0] as StringField ; }
					set { SetStaticFieldValue( 0, value); }

                }
                [DataMember(Order=1, EmitDefaultValue = false)]
                public CharField TradeStatus
                {
                    get { return StaticFields[1] as CharField ; }
					set { SetStaticFieldValue( 1, value); }

                }
                [DataMember(Order=2, EmitDefaultValue = false)]
                public Int32Field TradeDate
                {
                    get { return StaticFields[2] as Int32Field ; }
					set { SetStaticFieldValue( 2, value); }

                }
                [DataMember(Order=3, EmitDefaultValue = false)]
                public Int64Field TradeTime
                {
                    get { return StaticFields[3] as Int64Field ; }
					set { SetStaticFieldValue( 3, value); }

                }

		#endregion BusinessFields
        	    protected override object NewObject()
    	        {
	                return new ExchsTimeGroupItem();
        	    }

                /// <summary>
                /// Each item is built with its owning group's tag rather than a tag of its own.
                /// </summary>
                public ExchsTimeGroupItem() : base (ExchsTimeGroup.TAGNUM)
                { }				

            }

        }


		#endregion Groups
	}
	/// <summary>
	/// Request with code 80105 asking by quotation source alone. It registers no required tags.
	/// </summary>
	[DataContract( Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class MKTGetMarketMonitorDataREQ : BusinessMessage<MKTGetMarketMonitorDataREQ>    
	{
        public const uint MSGCODE = 80105;
		// Structors 構造方法 -------------------------
		public MKTGetMarketMonitorDataREQ() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new MKTGetMarketMonitorDataREQ();
		}
        static MKTGetMarketMonitorDataREQ()
		{
			lock (Component<MKTGetMarketMonitorDataREQ>.FieldTagNums.SyncRoot) 
			{
				if (Component<MKTGetMarketMonitorDataREQ>.FieldTagNums.Count == 0)
				{
					Component<MKTGetMarketMonitorDataREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<MKTGetMarketMonitorDataREQ>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.QuotationSource});
				}

		    }
		}
						   

		#region BusinessFields
		
        [DataMember(Order=5, EmitDefaultValue = false)]
        public StringField QuotationSource
        {
            get { return StaticFields[5] as StringField ; }
			set { SetStaticFieldValue( 5, value); }

        }
		#endregion BusinessFields

	}
	/// <summary>
	/// Answer with code 80106 that echoes the quotation source and returns a group of per-stock
	/// rows.
	/// </summary>
	[DataContract( Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class MKTGetMarketMonitorDataANS : BusinessMessage<MKTGetMarketMonitorDataANS>    
	{
        public const uint MSGCODE = 80106;
		// Structors 構造方法 -------------------------
		public MKTGetMarketMonitorDataANS() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new MKTGetMarketMonitorDataANS();
		}
        static MKTGetMarketMonitorDataANS()
		{
			lock (Component<MKTGetMarketMonitorDataANS>.FieldTagNums.SyncRoot) 
			{
				if (Component<MKTGetMarketMonitorDataANS>.FieldTagNums.Count == 0)
				{
					Component<MKTGetMarketMonitorDataANS>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<MKTGetMarketMonitorDataANS>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.QuotationSource,FieldNumbers.MarketMonitorData});
				}

		    }
		}
						   

		#region BusinessFields
		
        [DataMember(Order=5, EmitDefaultValue = false)]
        public StringField QuotationSource
        {
            get { return StaticFields[5] as StringField ; }
			set { SetStaticFieldValue( 5, value); }

        }
		/// <summary>
		/// The group sits in slot 6, after the echoed QuotationSource in slot 5, matching the tag
		/// order registered above.
		/// </summary>
		[DataMember(Order=6, EmitDefaultValue = false)]
        public MarketMonitorData MarketMonitorDataGroup { get{ return StaticFields[6] as MarketMonitorData ; } set { StaticFields[6] = value; } }
		
		#endregion BusinessFields
	
		#region Groups
		 [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class MarketMonitorData : Group<MarketMonitorData.MarketMonitorDataItem>
        {
            public MarketMonitorData() : base(TAGNUM)
            { }
			protected override object NewObject()
    	    {
	            return new MarketMonitorData();
        	}

            /// <summary>
            /// Initialized before the item field below, since the item constructor reads it.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = FieldNumbers.MarketMonitorData ;
	        /// <summary>
	        /// Forces MarketMonitorDataItem's static constructor to register its tags when this
	        /// group type initializes.
	        /// </summary>
	        static MarketMonitorDataItem item = new MarketMonitorDataItem();

            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class MarketMonitorDataItem : GroupItem<MarketMonitorDataItem>
            {
				/// <summary>
				/// Registers the five row tags and also marks all five as required.
				/// </summary>
				static MarketMonitorDataItem()
				{
					lock (Component<MarketMonitorDataItem>.FieldTagNums.SyncRoot) 
					{
						if (Component<MarketMonitorDataItem>.FieldTagNums.Count == 0)
						{
													  Component<MarketMonitorDataItem>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.ExchID,FieldNumbers.StkID,FieldNumbers.KnockPrice,FieldNumbers.ExchTotalKnockQty,FieldNumbers.ExchTotalKnockAmt});
						}

		        		// Here the required list is replaced by assignment only when empty, so a
		        		// second run leaves it as it is.
		        		if (Component<MarketMonitorDataItem>.StaticRequireFieldTagNums.Count == 0)
        				{
							  // Same five tags and order as the tag list, so every row must carry
							  // exchange, stock, price, total quantity and total amount.
							  Component<MarketMonitorDataItem>.StaticRequireFieldTagNums = new List<ushort> {FieldNumbers.ExchID,FieldNumbers.StkID,FieldNumbers.KnockPrice,FieldNumbers.ExchTotalKnockQty,FieldNumbers.ExchTotalKnockAmt};
				        }
					}
				}
                #region BusinessFields
                
        		/// <summary>
        		/// Exchange is a single-character field, while the stock below is a string.
        		/// </summary>
        		[DataMember(Order=0, EmitDefaultValue = false)]
                public CharField ExchID
                {
                    get { return StaticFields[0] as CharField ; }
					set { SetStaticFieldValue( 0, value); }

                }
                [DataMember(Order=1, EmitDefaultValue = false)]
                public StringField StkID
                {
                    get { return StaticFields[1] as StringField ; }
					set { SetStaticFieldValue( 1, value); }

                }
                [DataMember(Order=2, EmitDefaultValue = false)]
                public DoubleField KnockPrice
                {
                    get { return StaticFields[2] as DoubleField ; }
					set { SetStaticFieldValue( 2, value); }

                }
                [DataMember(Order=3, EmitDefaultValue = false)]
                public Int64Field ExchTotalKnockQty
                {
                    get { return StaticFields[3] as Int64Field ; }
					set { SetStaticFieldValue( 3, value); }

                }
                [DataMember(Order=4, EmitDefaultValue = false)]
                public DoubleField ExchTotalKnockAmt
                {
                    get { return StaticFields[4] as DoubleField ; }
					set { SetStaticFieldValue( 4, value); }

                }

		#endregion BusinessFields
        	    protected override object NewObject()
    	        {
	                return new MarketMonitorDataItem();
        	    }

                public MarketMonitorDataItem() : base (MarketMonitorData.TAGNUM)
                { }				

            }

        }


		#endregion Groups
	}
	/// <summary>
	/// Request with code 80107 naming a quotation source, stock and trade date. No required tags
	/// are set.
	/// </summary>
	[DataContract( Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class MKTGetPVAnalysisDataREQ : BusinessMessage<MKTGetPVAnalysisDataREQ>    
	{
        public const uint MSGCODE = 80107;
		// Structors 構造方法 -------------------------
		public MKTGetPVAnalysisDataREQ() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new MKTGetPVAnalysisDataREQ();
		}
        static MKTGetPVAnalysisDataREQ()
		{
			lock (Component<MKTGetPVAnalysisDataREQ>.FieldTagNums.SyncRoot) 
			{
				if (Component<MKTGetPVAnalysisDataREQ>.FieldTagNums.Count == 0)
				{
					Component<MKTGetPVAnalysisDataREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<MKTGetPVAnalysisDataREQ>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.QuotationSource,FieldNumbers.StkID,FieldNumbers.TradeDate});
				}

		    }
		}
						   

		#region BusinessFields
		
        [DataMember(Order=5, EmitDefaultValue = false)]
        public StringField QuotationSource
        {
            get { return StaticFields[5] as StringField ; }
			set { SetStaticFieldValue( 5, value); }

        }
		
        [DataMember(Order=6, EmitDefaultValue = false)]
        public StringField StkID
        {
            get { return StaticFields[6] as StringField ; }
			set { SetStaticFieldValue( 6, value); }

        }
		
        [DataMember(Order=7, EmitDefaultValue = false)]
        public Int32Field TradeDate
        {
            get { return StaticFields[7] as Int32Field ; }
			set { SetStaticFieldValue( 7, value); }

        }
		#endregion BusinessFields

	}
	/// <summary>
	/// Answer with code 80108 that echoes the three request fields in slots 5 to 7 and adds the
	/// price/quantity group in slot 8.
	/// </summary>
	[DataContract( Namespace = "http://hts.dorsanex.com/Protocol")]
	public sealed class MKTGetPVAnalysisDataANS : BusinessMessage<MKTGetPVAnalysisDataANS>    
	{
        public const uint MSGCODE = 80108;
		// Structors 構造方法 -------------------------
		public MKTGetPVAnalysisDataANS() : base(MSGCODE)
		{
		}

		protected override object NewObject()
		{
			return new MKTGetPVAnalysisDataANS();
		}
        static MKTGetPVAnalysisDataANS()
		{
			lock (Component<MKTGetPVAnalysisDataANS>.FieldTagNums.SyncRoot) 
			{
				if (Component<MKTGetPVAnalysisDataANS>.FieldTagNums.Count == 0)
				{
					Component<MKTGetPVAnalysisDataANS>.FieldTagNums.AddRange(GetBaseFieldTags());
					Component<MKTGetPVAnalysisDataANS>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.QuotationSource,FieldNumbers.StkID,FieldNumbers.TradeDate,FieldNumbers.PVAnalysisData});
				}

		    }
		}
						   

		#region BusinessFields
		
        [DataMember(Order=5, EmitDefaultValue = false)]
        public StringField QuotationSource
        {
            get { return StaticFields[5] as StringField ; }
			set { SetStaticFieldValue( 5, value); }

        }
		
        [DataMember(Order=6, EmitDefaultValue = false)]
        public StringField StkID
        {
            get { return StaticFields[6] as StringField ; }
			set { SetStaticFieldValue( 6, value); }

        }
		
        [DataMember(Order=7, EmitDefaultValue = false)]
        public Int32Field TradeDate
        {
            get { return StaticFields[7] as Int32Field ; }
			set { SetStaticFieldValue( 7, value); }

        }
		/// <summary>
		/// Slot 8 follows the three echoed fields, in the same order as the registered tags.
		/// </summary>
		[DataMember(Order=8, EmitDefaultValue = false)]
        public PVAnalysisData PVAnalysisDataGroup { get{ return StaticFields[8] as PVAnalysisData ; } set { StaticFields[8] = value; } }
		
		#endregion BusinessFields
	
		#region Groups
		 [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class PVAnalysisData : Group<PVAnalysisData.PVAnalysisDataItem>
        {
            public PVAnalysisData() : base(TAGNUM)
            { }
			protected override object NewObject()
    	    {
	            return new PVAnalysisData();
        	}

            /// <summary>
            /// Set before the item field below, whose constructor uses it.
            /// </summary>
            public static readonly QUABETRO.Tag TAGNUM = FieldNumbers.PVAnalysisData ;
	        /// <summary>
	        /// Building this instance runs PVAnalysisDataItem's static constructor so the row tags
	        /// are registered.
	        /// </summary>
	        static PVAnalysisDataItem item = new PVAnalysisDataItem();

            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class PVAnalysisDataItem : GroupItem<PVAnalysisDataItem>
            {
				/// <summary>
				/// Each row carries only a price and a total quantity, in slots 0 and 1. None of
				/// them is marked required.
				/// </summary>
				static PVAnalysisDataItem()
				{
					lock (Component<PVAnalysisDataItem>.FieldTagNums.SyncRoot) 
					{
						if (Component<PVAnalysisDataItem>.FieldTagNums.Count == 0)
						{
													  Component<PVAnalysisDataItem>.FieldTagNums.AddRange(new List<ushort> {FieldNumbers.KnockPrice,FieldNumbers.ExchTotalKnockQty});
						}
					}
				}
                #region BusinessFields
                
        		[DataMember(Order=0, EmitDefaultValue = false)]
                public DoubleField KnockPrice
                {
                    get { return StaticFields[0] as DoubleField ; }
					set { SetStaticFieldValue( 0, value); }

                }
                [DataMember(Order=1, EmitDefaultValue = false)]
                public Int64Field ExchTotalKnockQty
                {
                    get { return StaticFields[1] as Int64Field ; }
					set { SetStaticFieldValue( 1, value); }

                }

		#endregion BusinessFields
        	    protected override object NewObject()
    	        {
	                return new PVAnalysisDataItem();
        	    }

                /// <summary>
                /// Rows are tagged with the owning group's TAGNUM.
                /// </summary>
                public PVAnalysisDataItem() : base (PVAnalysisData.TAGNUM)
                { }				

            }

        }


		#endregion Groups
	}
}
