using System;
using System.Collections.Generic;

namespace Cubic.Server
{
    /// <summary>
    /// Code 2015 requests the option positions of one account; the reply is QRYOptionPositionAns
    /// (2016), as 2013/2014 do for stock positions.
    /// </summary>
    public class QRYOptionPositionReq : MessageBase
    {
        /// <summary>
        /// The request code is passed to MessageBase through the base constructor, and its reply
        /// uses the next code, 2016.
        /// </summary>
        public const UInt32 MSGCODE = 2015;

        public string AcctId { get; set; }

        public Char AcctAttribute { get; set; }

        public QRYOptionPositionReq()
            : base(MSGCODE)
        {
        }
    }

    public class QRYOptionPositionAns : MessageBase
    {
        /// <summary>
        /// The reply code is one above the request code, the same pairing used for stock positions.
        /// </summary>
        public const UInt32 MSGCODE = 2016;

        public List<OptionPositionItem> OptionPositionItems { get; set; }

        public QRYOptionPositionAns()
            : base(MSGCODE)
        {
        }

        /// <summary>
        /// One entry of the reply list. Quantities are Int64 and amounts are Double, so the wire
        /// layout must keep these types.
        /// </summary>
        public class OptionPositionItem
        {
            public Char ExchId { get; set; }
            public string StkId { get; set; }
            public Char BSType { get; set; }
            public Int64 CurrentQty { get; set; }
            public Int64 UsableQty { get; set; }
            public Int64 TdCloseFrozenQty { get; set; }
            public Int64 PreviousQty { get; set; }
            public Int64 TdTotalOpenQty { get; set; }
            public Int64 TdTotalCloseQty { get; set; }
            public Double TdTotalOpenAmt { get; set; }
            public Double TdTotalCloseAmt { get; set; }
            public Double MarginUsedAmt { get; set; }
            public Double TotalPnl { get; set; }
            public Double NewPrice { get; set; }
        }
    }
}
