/*
 * Holds the ushort tag numbers for the Pairs repeating groups. Deriving from Protocol.FieldNumbers
 * lets code in this namespace reach both the base tags and these tags through the same
 * FieldNumbers name.
 */
using QUABETRO;
using Protocol;

namespace PairsMessages
{
    public abstract class FieldNumbers : Protocol.FieldNumbers
    {
        /// <summary>
        /// Only subclasses can call this constructor; the abstract type exists for its static tags.
        /// </summary>
        protected FieldNumbers()
            : base()
        {
        }

        #region 整数tag值：编码由DMP平台自动生成，可以自行解释

        //---------整数tag---------//
        //33301-33400
        public readonly static ushort PairsTradeOrderDetails = 33301;
        /// <summary>
        /// These are static readonly rather than const, so they are not compile-time constants and
        /// cannot serve as switch case labels or attribute arguments.
        /// </summary>
        public readonly static ushort ParisTradeOrderANSDetails = 33302;
        public readonly static ushort PairsTradeInfos = 33303;
        public readonly static ushort PairsTradeShareHoldings = 33304;
        public readonly static ushort PairsTradeBatchSerialNos = 33305;
        public readonly static ushort PairsSettingInfos = 33306;
        public readonly static ushort SettingDetailInfos = 33307;
        public readonly static ushort PairsTradeShouldQtyGroup = 33308;
        public readonly static ushort PairsAccountGroups = 33309;
        public readonly static ushort PairsTradePairsGroups = 33310;
        public readonly static ushort QRYSettingDetailInfos = 33311;
        public readonly static ushort PairsTradeShouldQtyGroup1 = 33312;
        public readonly static ushort PairsTradeShouldQtyGroup2 = 33313;
        public readonly static ushort PairsSpreadGroup = 33314;
        #endregion
    }
}
