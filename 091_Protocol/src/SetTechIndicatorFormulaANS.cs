/*
 * Defines answer message 19058, whose tag list is the base tags plus formulaId, which is read and
 * written at slot 5. The static constructor fills that list once under a lock, and NewObject
 * returns a new instance of this type.
 */
using System.Collections.Generic; 
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol {
    [DataContract(Namespace="http://datacenter.example/Protocol")]
	public sealed class SetTechIndicatorFormulaANS :BusinessMessage<SetTechIndicatorFormulaANS>{
		public const uint MSGCODE = 19058;
		static SetTechIndicatorFormulaANS() {
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<SetTechIndicatorFormulaANS>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>{
						FieldNumbers.formulaId});
				}
			}
		}
		public SetTechIndicatorFormulaANS()
			:base(MSGCODE){}

		protected override object NewObject() {
			return new SetTechIndicatorFormulaANS();
		}

		[DataMember(EmitDefaultValue = false, Order = 5)]
		public QUABETRO.Int32Field formulaId {
			get {
				return (QUABETRO.Int32Field)StaticFields[5];
			}
			set {
				this.SetStaticFieldValue(5, value);
			}
		}
	}
}
