/*
 * Defines the answer message with code 19056, which carries technical indicator formulas as a
 * two-level repeating structure. Each type fills its shared tag list once in a static constructor,
 * and each property reads or writes one slot of StaticFields by index. The message holds one
 * formula group at slot 5. Every formula item holds scalar fields at slots 0 to 8 and, at slot 9,
 * a nested parameter group whose items hold an id, a name, and minimum, maximum and default values
 * as doubles. Each NewObject override returns a new instance of its own exact type.
 */
using System.Collections.Generic; 
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol {
    [DataContract(Namespace="http://datacenter.example/Protocol")]
	public sealed class QRYTechIndicatorFormulaANS :BusinessMessage<QRYTechIndicatorFormulaANS>{
		public const uint MSGCODE = 19056;
		/// <summary>
		/// Locking the list's SyncRoot and checking for an empty list means the tags are added only
		/// once, base tags first and then the formula group tag, so a second pass adds no
		/// duplicates.
		/// </summary>
		static QRYTechIndicatorFormulaANS() {
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<QRYTechIndicatorFormulaANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>{
						FieldNumbers.TechIndicatorFormula});
				}
			}
		}
		public QRYTechIndicatorFormulaANS()
			:base(MSGCODE){}

		/// <summary>
		/// Builds the instance through the constructor above, so the copy already has MSGCODE
		/// passed to the base.
		/// </summary>
		protected override object NewObject() {
			return new QRYTechIndicatorFormulaANS();
		}

		/// <summary>
		/// The DataMember Order of 5 matches the StaticFields index used below. Because
		/// EmitDefaultValue is false, the DataContract serializer leaves the group out when the
		/// property holds its type's default value.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 5)]
		public QRYTechIndicatorFormulaANS.TechIndicatorFormula TechIndicatorFormulaGroup {
			get {
				return (QRYTechIndicatorFormulaANS.TechIndicatorFormula)StaticFields[5];
			}
			// Unlike the scalar setters in the nested items, this assigns the slot directly rather
			// than going through SetStaticFieldValue.
			set {
				StaticFields[5] = value;
			}
		}

		/// <summary>
		/// Each item of this group carries one formula's scalar fields plus its own parameter
		/// group, which gives two levels of nesting under the message.
		/// </summary>
		[DataContract(Namespace="http://datacenter.example/Protocol")]
		public sealed class TechIndicatorFormula :QUABETRO.Group<TechIndicatorFormula.TechIndicatorFormulaItem>{
			public TechIndicatorFormula()
				:base(TAGNUM){}

			protected override object NewObject() {
				return new QRYTechIndicatorFormulaANS.TechIndicatorFormula();
			}

			/// <summary>
			/// Static initializers run in text order, so TAGNUM is set before the item below is
			/// built. Moving this line after that one would pass an unset tag to the item
			/// constructor.
			/// </summary>
			public static readonly Tag TAGNUM = FieldNumbers.TechIndicatorFormula;
			/// <summary>
			/// Building one instance forces the item type's static constructor to run, which fills
			/// its tag list while this group type is being initialized.
			/// </summary>
			private static readonly TechIndicatorFormulaItem item = new TechIndicatorFormulaItem();

			[DataContract(Namespace="http://datacenter.example/Protocol")]
			public sealed class TechIndicatorFormulaItem :QUABETRO.GroupItem<TechIndicatorFormulaItem>{
				/// <summary>
				/// Fills the item tag list once, in the order that the DataMember Order values and
				/// StaticFields indices 0 to 9 follow. The parameter group tag comes last, at index
				/// 9.
				/// </summary>
				static TechIndicatorFormulaItem() {
					lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
						if (FieldTagNums.Count == 0) {
							FieldTagNums.AddRange(new List<ushort>{
								FieldNumbers.IndicatorName,
								FieldNumbers.formulaId,
								FieldNumbers.formulaName,
								FieldNumbers.formulaDesc,
								FieldNumbers.lineDrawMethod,
								FieldNumbers.FormulaScript,
								FieldNumbers.MasterMap,
								FieldNumbers.PasswordFlag,
								FieldNumbers.memo,
								FieldNumbers.TechIndicatorParameter});
						}
					}
				}
				[DataMember(EmitDefaultValue = false, Order = 0)]
				public QUABETRO.StringField IndicatorName {
					get {
						return (QUABETRO.StringField)StaticFields[0];
					}
					set {
						this.SetStaticFieldValue(0, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 1)]
				public QUABETRO.Int32Field formulaId {
					get {
						return (QUABETRO.Int32Field)StaticFields[1];
					}
					set {
						this.SetStaticFieldValue(1, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 2)]
				public QUABETRO.StringField formulaName {
					get {
						return (QUABETRO.StringField)StaticFields[2];
					}
					set {
						this.SetStaticFieldValue(2, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 3)]
				public QUABETRO.StringField formulaDesc {
					get {
						return (QUABETRO.StringField)StaticFields[3];
					}
					set {
						this.SetStaticFieldValue(3, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 4)]
				public QUABETRO.Int32Field lineDrawMethod {
					get {
						return (QUABETRO.Int32Field)StaticFields[4];
					}
					set {
						this.SetStaticFieldValue(4, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 5)]
				public QUABETRO.StringField FormulaScript {
					get {
						return (QUABETRO.StringField)StaticFields[5];
					}
					set {
						this.SetStaticFieldValue(5, value);
					}
				}

				/// <summary>
				/// Slots 6 and 7 hold CharField values. Each getter casts its slot to one fixed
				/// type, so a slot holding some other type makes the cast throw.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 6)]
				public QUABETRO.CharField MasterMap {
					get {
						return (QUABETRO.CharField)StaticFields[6];
					}
					set {
						this.SetStaticFieldValue(6, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 7)]
				public QUABETRO.CharField PasswordFlag {
					get {
						return (QUABETRO.CharField)StaticFields[7];
					}
					set {
						this.SetStaticFieldValue(7, value);
					}
				}

				[DataMember(EmitDefaultValue = false, Order = 8)]
				public QUABETRO.StringField memo {
					get {
						return (QUABETRO.StringField)StaticFields[8];
					}
					set {
						this.SetStaticFieldValue(8, value);
					}
				}

				/// <summary>
				/// Holds the nested parameter group at slot 9, the last item tag. Like the
				/// message's group property, its setter writes the slot directly.
				/// </summary>
				[DataMember(EmitDefaultValue = false, Order = 9)]
				public QRYTechIndicatorFormulaANS.TechIndicatorFormula.TechIndicatorFormulaItem.TechIndicatorParameter TechIndicatorParameterGroup {
					get {
						return (QRYTechIndicatorFormulaANS.TechIndicatorFormula.TechIndicatorFormulaItem.TechIndicatorParameter)StaticFields[9];
					}
					set {
						StaticFields[9] = value;
					}
				}

				/// <summary>
				/// TAGNUM here resolves to TechIndicatorFormula.TAGNUM, because this item type
				/// declares none of its own, so an item is tagged like the group that holds it.
				/// </summary>
				public TechIndicatorFormulaItem()
					:base(TAGNUM){}

				protected override object NewObject() {
					return new QRYTechIndicatorFormulaANS.TechIndicatorFormula.TechIndicatorFormulaItem();
				}

				/// <summary>
				/// This inner group holds the parameters of one formula. Its own TAGNUM hides the
				/// outer group's field, so this constructor and its items use the parameter tag.
				/// </summary>
				[DataContract(Namespace="http://datacenter.example/Protocol")]
				public sealed class TechIndicatorParameter :QUABETRO.Group<TechIndicatorParameter.TechIndicatorParameterItem>{
					public TechIndicatorParameter()
						:base(TAGNUM){}

					protected override object NewObject() {
						return new QRYTechIndicatorFormulaANS.TechIndicatorFormula.TechIndicatorFormulaItem.TechIndicatorParameter();
					}

					/// <summary>
					/// This must stay above item for the same reason as in the outer group: the
					/// item constructor reads this field during static initialization.
					/// </summary>
					public static readonly Tag TAGNUM = FieldNumbers.TechIndicatorParameter;
					private static readonly TechIndicatorParameterItem item = new TechIndicatorParameterItem();

					[DataContract(Namespace="http://datacenter.example/Protocol")]
					public sealed class TechIndicatorParameterItem :QUABETRO.GroupItem<TechIndicatorParameterItem>{
						/// <summary>
						/// Adds five tags in the order of slots 0 to 4: the id and the name, then
						/// the minimum, maximum and default values stored as DoubleField.
						/// </summary>
						static TechIndicatorParameterItem() {
							lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
								if (FieldTagNums.Count == 0) {
									FieldTagNums.AddRange(new List<ushort>{
										FieldNumbers.ParameterId,
										FieldNumbers.ParameterName,
										FieldNumbers.MinParameter,
										FieldNumbers.MaxParameter,
										FieldNumbers.ParameterDefault});
								}
							}
						}
						[DataMember(EmitDefaultValue = false, Order = 0)]
						public QUABETRO.Int32Field ParameterId {
							get {
								return (QUABETRO.Int32Field)StaticFields[0];
							}
							set {
								this.SetStaticFieldValue(0, value);
							}
						}

						[DataMember(EmitDefaultValue = false, Order = 1)]
						public QUABETRO.StringField ParameterName {
							get {
								return (QUABETRO.StringField)StaticFields[1];
							}
							set {
								this.SetStaticFieldValue(1, value);
							}
						}

						[DataMember(EmitDefaultValue = false, Order = 2)]
						public QUABETRO.DoubleField MinParameter {
							get {
								return (QUABETRO.DoubleField)StaticFields[2];
							}
							set {
								this.SetStaticFieldValue(2, value);
							}
						}

						[DataMember(EmitDefaultValue = false, Order = 3)]
						public QUABETRO.DoubleField MaxParameter {
							get {
								return (QUABETRO.DoubleField)StaticFields[3];
							}
							set {
								this.SetStaticFieldValue(3, value);
							}
						}

						[DataMember(EmitDefaultValue = false, Order = 4)]
						public QUABETRO.DoubleField ParameterDefault {
							get {
								return (QUABETRO.DoubleField)StaticFields[4];
							}
							set {
								this.SetStaticFieldValue(4, value);
							}
						}

						/// <summary>
						/// TAGNUM resolves to TechIndicatorParameter.TAGNUM, so each parameter item
						/// shares its group's tag.
						/// </summary>
						public TechIndicatorParameterItem()
							:base(TAGNUM){}

						protected override object NewObject() {
							return new QRYTechIndicatorFormulaANS.TechIndicatorFormula.TechIndicatorFormulaItem.TechIndicatorParameter.TechIndicatorParameterItem();
						}
					}
				}
			}
		}
	}
}
