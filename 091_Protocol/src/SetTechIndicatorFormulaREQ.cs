/*
 * Defines request message 19057, which carries one formula's settings along with a repeating group
 * of its parameters. The static constructor fills the tag list once, base tags first, then eleven
 * tags in the order that the properties at slots 5 to 15 use: scalar fields from UpdateFlag to
 * memo, then the parameter group last. Each parameter item repeats formulaId at slot 0 ahead of
 * the id, the name, and the minimum, maximum and default values. Its slots therefore run one
 * higher than in the query answer's parameter item.
 */
using System.Collections.Generic; 
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol {
    [DataContract(Namespace="http://datacenter.example/Protocol")]
	public sealed class SetTechIndicatorFormulaREQ :BusinessMessage<SetTechIndicatorFormulaREQ>{
		public const uint MSGCODE = 19057;
		/// <summary>
		/// The empty-list check under the SyncRoot lock keeps a second pass from adding the eleven
		/// tags twice.
		/// </summary>
		static SetTechIndicatorFormulaREQ() {
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<SetTechIndicatorFormulaREQ>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>{
						FieldNumbers.UpdateFlag,
						FieldNumbers.IndicatorType,
						FieldNumbers.formulaId,
						FieldNumbers.formulaName,
						FieldNumbers.formulaDesc,
						FieldNumbers.lineDrawMethod,
						FieldNumbers.FormulaScript,
						FieldNumbers.MasterMap,
						FieldNumbers.PasswordFlag,
						FieldNumbers.memo,
						FieldNumbers.TechIndicatorParameterSetGroup});
				}
			}
		}
		public SetTechIndicatorFormulaREQ()
			:base(MSGCODE){}

		protected override object NewObject() {
			return new SetTechIndicatorFormulaREQ();
		}

		/// <summary>
		/// Slots start at 5 here, and for every property from 5 to 15 the DataMember Order matches
		/// the StaticFields index.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public QUABETRO.CharField UpdateFlag {
			get {
				return (QUABETRO.CharField)StaticFields[5];
			}
			set {
				this.SetStaticFieldValue(5, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 6)]
		public QUABETRO.Int32Field IndicatorType {
			get {
				return (QUABETRO.Int32Field)StaticFields[6];
			}
			set {
				this.SetStaticFieldValue(6, value);
			}
		}

		/// <summary>
		/// formulaId sits at slot 7 in this request but at slot 5 in the answer message, so code
		/// that reads either message by index cannot reuse the other's positions.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 7)]
		public QUABETRO.Int32Field formulaId {
			get {
				return (QUABETRO.Int32Field)StaticFields[7];
			}
			set {
				this.SetStaticFieldValue(7, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 8)]
		public QUABETRO.StringField formulaName {
			get {
				return (QUABETRO.StringField)StaticFields[8];
			}
			set {
				this.SetStaticFieldValue(8, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 9)]
		public QUABETRO.StringField formulaDesc {
			get {
				return (QUABETRO.StringField)StaticFields[9];
			}
			set {
				this.SetStaticFieldValue(9, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 10)]
		public QUABETRO.Int32Field lineDrawMethod {
			get {
				return (QUABETRO.Int32Field)StaticFields[10];
			}
			set {
				this.SetStaticFieldValue(10, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 11)]
		public QUABETRO.StringField FormulaScript {
			get {
				return (QUABETRO.StringField)StaticFields[11];
			}
			set {
				this.SetStaticFieldValue(11, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 12)]
		public QUABETRO.CharField MasterMap {
			get {
				return (QUABETRO.CharField)StaticFields[12];
			}
			set {
				this.SetStaticFieldValue(12, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 13)]
		public QUABETRO.CharField PasswordFlag {
			get {
				return (QUABETRO.CharField)StaticFields[13];
			}
			set {
				this.SetStaticFieldValue(13, value);
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 14)]
		public QUABETRO.StringField memo {
			get {
				return (QUABETRO.StringField)StaticFields[14];
			}
			set {
				this.SetStaticFieldValue(14, value);
			}
		}

		/// <summary>
		/// The parameter group takes the last slot, 15. Its setter writes StaticFields directly
		/// instead of calling SetStaticFieldValue as the scalar setters do.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 15)]
		public SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup TechIndicatorParameterSetGroupGroup {
			get {
				return (SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup)StaticFields[15];
			}
			set {
				StaticFields[15] = value;
			}
		}

		/// <summary>
		/// This parameter group hangs directly off the message, not inside a formula item as in the
		/// query answer, so there is only one level of repetition.
		/// </summary>
		[DataContract(Namespace="http://datacenter.example/Protocol")]
		public sealed class TechIndicatorParameterSetGroup :QUABETRO.Group<TechIndicatorParameterSetGroup.TechIndicatorParameterSetGroupItem>{
			public TechIndicatorParameterSetGroup()
				:base(TAGNUM){}

			protected override object NewObject() {
				return new SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup();
			}

			/// <summary>
			/// This is declared before item because static initializers run in text order and the
			/// item constructor reads this tag.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.TechIndicatorParameterSetGroup;
			/// <summary>
			/// Creating this instance runs the item type's static constructor, so the item tag list
			/// is filled when the group type is initialized.
			/// </summary>
			private static readonly TechIndicatorParameterSetGroupItem item = new TechIndicatorParameterSetGroupItem();

			[DataContract(Namespace="http://datacenter.example/Protocol")]
			public sealed class TechIndicatorParameterSetGroupItem :QUABETRO.GroupItem<TechIndicatorParameterSetGroupItem>{
				/// <summary>
				/// Adds six tags matching slots 0 to 5, with formulaId first, so each item carries
				/// a formula id of its own besides the message-level one at slot 7.
				/// </summary>
				static TechIndicatorParameterSetGroupItem() {
					lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
						if (FieldTagNums.Count == 0) {
							FieldTagNums.AddRange(new List<ushort>{
								FieldNumbers.formulaId,
								FieldNumbers.ParameterId,
								FieldNumbers.ParameterName,
								FieldNumbers.MinParameter,
								FieldNumbers.MaxParameter,
								FieldNumbers.ParameterDefault});
						}
					}
				}
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public QUABETRO.Int32Field formulaId {
					get {
						return (QUABETRO.Int32Field)StaticFields[0];
					}
					set {
						this.SetStaticFieldValue(0, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 1)]
				public QUABETRO.Int32Field ParameterId {
					get {
						return (QUABETRO.Int32Field)StaticFields[1];
					}
					set {
						this.SetStaticFieldValue(1, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 2)]
				public QUABETRO.StringField ParameterName {
					get {
						return (QUABETRO.StringField)StaticFields[2];
					}
					set {
						this.SetStaticFieldValue(2, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 3)]
				public QUABETRO.DoubleField MinParameter {
					get {
						return (QUABETRO.DoubleField)StaticFields[3];
					}
					set {
						this.SetStaticFieldValue(3, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 4)]
				public QUABETRO.DoubleField MaxParameter {
					get {
						return (QUABETRO.DoubleField)StaticFields[4];
					}
					set {
						this.SetStaticFieldValue(4, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 5)]
				public QUABETRO.DoubleField ParameterDefault {
					get {
						return (QUABETRO.DoubleField)StaticFields[5];
					}
					set {
						this.SetStaticFieldValue(5, value);
					}
				}

				/// <summary>
				/// TAGNUM resolves to the enclosing group's field, so the items and their group
				/// share the TechIndicatorParameterSetGroup tag.
				/// </summary>
				public TechIndicatorParameterSetGroupItem()
					:base(TAGNUM){}

				protected override object NewObject() {
					return new SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup.TechIndicatorParameterSetGroupItem();
				}
			}
		}
	}
}
