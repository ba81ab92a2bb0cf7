/*
 * Defines the answer to canceling pre-trade orders. It holds success and failure counts in slots 5
 * and 6, and in slot 7 a repeating group whose items each carry an account id, an original serial
 * number and a message. The group class is keyed by the CancelPreOrderResults tag, which the
 * message also registers in its own tag list, and every item is built with that same tag. Items
 * register only their three tags, with no base tags, so their slots start at 0.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using QUABETRO;


namespace Protocol
{
	[DataContract(Namespace = "http://hts.example/Protocol")]
	public sealed class TRDCancelPreTradeOrderANS : BusinessMessage<TRDCancelPreTradeOrderANS>
	{
		public new const uint MSGCODE = 40034;

		static TRDCancelPreTradeOrderANS()
		{
			lock (FieldTagNums.SyncRoot)
			{
				if (FieldTagNums.Count == 0)
				{
					FieldTagNums.AddRange(BusinessMessage<TRDCancelPreTradeOrderANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>()
					{
						FieldNumbers.SuccessCount,
						FieldNumbers.FailCount,
						FieldNumbers.CancelPreOrderResults,
					});
				}
			}
		}

		public TRDCancelPreTradeOrderANS()
			: base(MSGCODE)
		{ }


		protected override object NewObject()
		{
			return new TRDCancelPreTradeOrderANS();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public Int32Field SuccessCount
		{
			get
			{
				return (Int32Field)this.StaticFields[5];
			}
			set
			{
				this.SetStaticFieldValue(5, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public Int32Field FailCount
		{
			get
			{
				return (Int32Field)this.StaticFields[6];
			}
			set
			{
				this.SetStaticFieldValue(6, value);
			}
		}

		/// <summary>
		/// The property carries a Group suffix because a class member cannot share the name of the
		/// nested CancelPreOrderResults class.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public CancelPreOrderResults CancelPreOrderResultsGroup
		{
			get
			{
				return (CancelPreOrderResults)this.StaticFields[7];
			}
			set
			{
				// Unlike the scalar fields, the group is assigned straight into the slot rather
				// than going through SetStaticFieldValue.
				this.StaticFields[7] = value;
			}
		}


		#region GroupNumFields_Definition
		[DataContract(Namespace = "http://hts.example/Protocol")]
		public sealed class CancelPreOrderResults : Group<CancelPreOrderResults.CancelPreOrderResultsItem>
		{
			public CancelPreOrderResults()
				: base(TAGNUM)
			{ }

			/// <summary>
			/// This tag is shared by the group and by each item's constructor, so items and their
			/// group carry the same tag.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.CancelPreOrderResults;

			protected override object NewObject()
			{
				return new CancelPreOrderResults();
			}

			private static CancelPreOrderResults.CancelPreOrderResultsItem item = new CancelPreOrderResults.CancelPreOrderResultsItem();

			#region CancelPreOrderResultsItem_Definition
			[DataContract(Namespace = "http://hts.example/Protocol")]
			public sealed class CancelPreOrderResultsItem : GroupItem<CancelPreOrderResultsItem>
			{
				static CancelPreOrderResultsItem()
				{
					lock (FieldTagNums.SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							// No base tags are added here, so InternalAcctId maps to slot 0,
							// OrigSerialNo to slot 1 and PreOrderCancelMessage to slot 2, matching
							// the properties below.
							FieldTagNums.AddRange(new List<ushort>()
							{
								FieldNumbers.InternalAcctId,
								FieldNumbers.OrigSerialNo,
								FieldNumbers.PreOrderCancelMessage,
							});
						}
					}

				}

				[DataMember(EmitDefaultValue = false, Order = 0)]
				public Int64Field InternalAcctId
				{
					get
					{
						return (Int64Field)this.StaticFields[0];
					}
					set
					{
						this.SetStaticFieldValue(0, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 1)]
				public Int64Field OrigSerialNo
				{
					get
					{
						return (Int64Field)this.StaticFields[1];
					}
					set
					{
						this.SetStaticFieldValue(1, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 2)]
				public StringField PreOrderCancelMessage
				{
					get
					{
						return (StringField)this.StaticFields[2];
					}
					set
					{
						this.SetStaticFieldValue(2, value);
					}
				}


				public CancelPreOrderResultsItem()
					: base(CancelPreOrderResults.TAGNUM)
				{ }


				protected override object NewObject()
				{
					return new CancelPreOrderResultsItem();
				}

			}
			#endregion

		}
		#endregion
	}
}
