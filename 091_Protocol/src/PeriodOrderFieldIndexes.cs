/*
 * Gives the StaticFields slot of each field of four period-order and cash-transfer messages and
 * their nested item types, so properties can index by name. Message slots start at 5, after the
 * base fields, while item slots start at 0. Each number must equal the position of its tag in that
 * type's tag list, or a property reads another field's value.
 */
namespace Protocol
{
    // The slot of each field in StaticFields (its place in the static constructor's tag list,
    // after the five base fields of a business message); the properties index by these.
    public sealed partial class PeriodTRDTradeOrderANS
    {
        /// <summary>
        /// Nested inside the message, this class hides the tag-number FieldNumbers that InitFields
        /// enumerates, so FieldNumbers.BatchSerialNo written inside this message means slot 5, not
        /// a wire tag.
        /// </summary>
        public static class FieldNumbers
        {
            public const int BatchSerialNo = 5;
            public const int FailCount = 6;
            public const int SuccessCount = 7;
            public const int PeriodTradeOrderDetails = 8;
        }

        public sealed partial class PeriodTradeOrderDetails
        {
            public sealed partial class PeriodTradeOrderDetailsItem
            {
                public static class FieldNumbers
                {
                    /// <summary>
                    /// Item slots count from 0 with no base fields before them; CreateTime is the
                    /// first tag of each item, and ErrMsg, at 13, is the fourteenth.
                    /// </summary>
                    public const int CreateTime = 0;
                    public const int OrigSerialNo = 1;
                    public const int SerialNo = 2;
                    public const int InternalAcctId = 3;
                    public const int RegID = 4;
                    public const int ExchID = 5;
                    public const int StkID = 6;
                    public const int BSType = 7;
                    public const int OrderPrice = 8;
                    public const int OrderQty = 9;
                    public const int OrderTime = 10;
                    public const int StatusCode = 11;
                    public const int ErrCode = 12;
                    public const int ErrMsg = 13;
                }
            }
        }
    }

    public sealed partial class PeriodTRDTradeOrderREQ
    {
        public static class FieldNumbers
        {
            public const int InternalAcctId = 5;
            public const int OrderMode = 6;
            public const int PeriodOrderDetails = 7;
        }

        public sealed partial class PeriodOrderDetails
        {
            public sealed partial class PeriodOrderDetailsItem
            {
                public static class FieldNumbers
                {
                    /// <summary>
                    /// OrigSerialNo is slot 0 in a request item but slot 1 in an answer item, so
                    /// the same name maps to a different slot in each type.
                    /// </summary>
                    public const int OrigSerialNo = 0;
                    public const int ExchID = 1;
                    public const int StkID = 2;
                    public const int BSType = 3;
                    public const int OrderPrice = 4;
                    public const int OrderQty = 5;
                    public const int BeginDate = 6;
                    public const int EndDate = 7;
                }
            }
        }
    }

    public sealed partial class ChangePeriodOrderStatusREQ
    {
        public static class FieldNumbers
        {
            public const int InternalAcctId = 5;
            public const int OrigSerialNo = 6;
            public const int StatusCode = 7;
        }
    }

    public sealed partial class TRDTransJSCashREQ
    {
        public static class FieldNumbers
        {
            public const int InternalAcctId = 5;
            public const int CurrencyID = 6;
            public const int TransferType = 7;
            public const int TransferAmt = 8;
        }
    }
}
