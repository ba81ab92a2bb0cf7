/*
 * Defines an equality key for holdings in the option account map. It adds the assure flag to
 * exchange, contract, registration id, buy/sell type and hedge flag. Nothing is validated, and the
 * hedge flag defaults to "SPEC".
 */
namespace Cubic.Account.Position
{
    public class StockOptionKey : PositionKeyBase
    {

        #region Properties

        public char ExchId { get; private set; }

        public string StkId { get; private set; }

        public string RegId { get; private set; }

        public char BsType { get; private set; }

        public string F_hedgeFlag { get; private set; }

        public short AssureFlag { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Null ids are accepted. Two keys with null in the same field compare equal, because
        /// string == treats two nulls as equal.
        /// </summary>
        public StockOptionKey(char exchId, string stkId, string regId, char bsType, short assureFlag,string f_hedgeFlag="SPEC")
        {
            ExchId = exchId;
            StkId = stkId;
            RegId = regId;
            BsType = bsType;
            AssureFlag = assureFlag;
            F_hedgeFlag = f_hedgeFlag;
        }

        #endregion

        #region Method

        internal override bool Equals(PositionKeyBase other)
        {
            StockOptionKey key = other as StockOptionKey;
            if (key == null)
                return false;

            return ExchId == key.ExchId
                && StkId == key.StkId
                && BsType == key.BsType
                && AssureFlag == key.AssureFlag
                && RegId == key.RegId
                && F_hedgeFlag == key.F_hedgeFlag;
        }

        public override int GetHashCode()
        {
            // Fields run together with no separator, so assure flag 1 with hedge flag "1X" and
            // assure flag 11 with "X" give the same string and hash. Equals still tells them
            // apart.
            return string.Concat(ExchId, StkId, RegId, BsType, AssureFlag, F_hedgeFlag).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            StockOptionKey key = obj as StockOptionKey;
            if (key == null)
                return false;

            // This resolves to the internal Equals(PositionKeyBase) overload, which is more
            // specific than object.
            return Equals(key);
        }

        #endregion

    }
}
