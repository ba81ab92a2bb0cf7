/*
 * Declares the message with code 35011, which has no fields of its own. Its tag list holds only
 * the base tags, and it adds no properties beyond those of BusinessMessage.
 */
using QUABETRO;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Protocol
{
    /// <summary>
    /// Message QRYSelfStockItemsREQ
    /// </summary>
    [DataContract(Namespace = @"http://hts.dorsanex.com/Protocol")]
    public sealed class QRYSelfStockItemsREQ : BusinessMessage<QRYSelfStockItemsREQ>
    {
        /// <summary>
        /// Message code of QRYSelfStockItemsREQ
        /// </summary>
        public const uint MSGCODE = 35011U;
        /// <summary>
        /// Runs once per type and registers the tags under a lock on the shared list's SyncRoot,
        /// leaving a list that is already filled unchanged.
        /// </summary>
        static QRYSelfStockItemsREQ()
        {
            lock (((System.Collections.ICollection)Component<QRYSelfStockItemsREQ>.FieldTagNums).SyncRoot)
            {
                if (Component<QRYSelfStockItemsREQ>.FieldTagNums.Count == 0)
                {
                    Component<QRYSelfStockItemsREQ>.FieldTagNums.AddRange(GetBaseFieldTags());
                    // An empty list is appended, so nothing follows the base tags.
                    Component<QRYSelfStockItemsREQ>.FieldTagNums.AddRange(new List<ushort>());
                }
            }
        }
        /// <summary>
        /// Construtor of QRYSelfStockItemsREQ
        /// </summary>
        public QRYSelfStockItemsREQ()
            : base(QRYSelfStockItemsREQ.MSGCODE)
        {
        }
        /// <summary>
        /// Create new object
        /// </summary>
        /// <returns>New object</returns>
        protected override object NewObject()
        {
            // Returns a new, empty instance of this sealed type.
            return new QRYSelfStockItemsREQ();
        }
    }
}
