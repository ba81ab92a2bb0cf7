/*
 * Defines a data-contract message holding one repeating group, whose items each carry a fund code,
 * fund name, split-merge rate and order quantity. Each level's static constructor registers its
 * field numbers in FieldTagNums under a lock. Properties read and write their values by index in
 * StaticFields. The outer setter assigns the slot directly, while the item setters go through
 * SetStaticFieldValue.
 */
using System.Collections;
using System.Collections.Generic;
using QUABETRO;
using System.Runtime.Serialization;


namespace Protocol
{
	[DataContract (Namespace="http://hts.dorsanex.com/Protocol")]
	public sealed class FundSpliteMerge:Component<FundSpliteMerge>
	{
		static FundSpliteMerge()
		{
			TAGNUM = (Tag)FieldNumbers.FundSpliteMerge;
			lock (((ICollection)FieldTagNums).SyncRoot) {
				// The empty check under the lock makes check-and-add one step, so the list is
				// filled only once and a list that already holds numbers gets no duplicates.
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange (new List<ushort>(){
					FieldNumbers.FundSpliteMerges});
				}
			}
		}

		public static readonly Tag TAGNUM;

		/// <summary>
		/// The language runs the static constructor before the first instance is built, so TAGNUM
		/// is already set when it is passed to the base.
		/// </summary>
		public  FundSpliteMerge ():base(TAGNUM) {


		}

		protected override object NewObject() {
			return new FundSpliteMerge();
		}
		/// <summary>
		/// With EmitDefaultValue false, the serializer leaves this member out while it is null.
		/// </summary>
		[DataMember(EmitDefaultValue =(false), Order = (0))]
		public FundSpliteMerges FundSpliteMergesGroup {
			get { return (FundSpliteMerges)this.StaticFields[0]; }
			set { this.StaticFields[0] = value; }
		}

		#region Nested message definitions

		[DataContract (Namespace="http://hts.dorsanex.com/Protocol")]
		public sealed class FundSpliteMerges: Group<FundSpliteMerges.FundSpliteMergesItem>
		{
			public FundSpliteMerges ():base(TAGNUM) {
			}

			public static readonly Tag TAGNUM = (Tag)FieldNumbers.FundSpliteMerges;

			private static FundSpliteMergesItem item = new FundSpliteMergesItem ();

			protected override object NewObject() {
				return new FundSpliteMerges();
			}
			[DataContract (Namespace="http://hts.dorsanex.com/Protocol")]
			public sealed class FundSpliteMergesItem: GroupItem<FundSpliteMergesItem>
			{
				
				static FundSpliteMergesItem()
				{
					lock (((ICollection)FieldTagNums).SyncRoot)
					{
						if (FieldTagNums.Count == 0)
						{
							// Each number's position in this list matches the StaticFields index
							// its property uses, from FundCode at 0 to OrderQty at 3.
							FieldTagNums.AddRange(new List<ushort>() {FieldNumbers.FundCode,FieldNumbers.FundName,FieldNumbers.SplitMergeRate,FieldNumbers.OrderQty});
						}
					}
				}
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public StringField FundCode
				{
					get { return (StringField)StaticFields[0]; }
					set { SetStaticFieldValue(0, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 1)]
				public StringField FundName
				{
					get { return (StringField)StaticFields[1]; }
					set { SetStaticFieldValue(1, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 2)]
				public DoubleField SplitMergeRate
				{
					get { return (DoubleField)StaticFields[2]; }
					set { SetStaticFieldValue(2, value); }
				}
				[DataMember(EmitDefaultValue = false, Order = 3)]
				public Int64Field OrderQty
				{
					get { return (Int64Field)StaticFields[3]; }
					set { SetStaticFieldValue(3, value); }
				}
				public FundSpliteMergesItem ():base(TAGNUM) {
				}

				protected override object NewObject() {
					return new FundSpliteMergesItem();
				}
			}
		}
		#endregion
	}
}
