/*
 * Defines request message 19061 with no fields of its own. The static constructor adds only the
 * base tags, since the second AddRange gets an empty list, and NewObject returns a new instance.
 */
using System.Collections.Generic; 
using System.Runtime.Serialization;
using QUABETRO;
namespace Protocol {
    [DataContract(Namespace="http://datacenter.example/Protocol")]
	public sealed class QRYThirdSystemInfoREQ :BusinessMessage<QRYThirdSystemInfoREQ>{
		public const uint MSGCODE = 19061;
		static QRYThirdSystemInfoREQ() {
			lock (((System.Collections.ICollection)FieldTagNums).SyncRoot) {
				if (FieldTagNums.Count == 0) {
					FieldTagNums.AddRange(BusinessMessage<QRYThirdSystemInfoREQ>.GetBaseFieldTags());
					FieldTagNums.AddRange(new List<ushort>{
						});
				}
			}
		}
		public QRYThirdSystemInfoREQ()
			:base(MSGCODE){}

		protected override object NewObject() {
			return new QRYThirdSystemInfoREQ();
		}
	}
}
