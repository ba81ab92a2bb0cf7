/*
 * Defines an equality key for option positions made from exchange, contract code, registration id,
 * buy/sell type and hedge flag. The constructor rejects a blank contract or registration id and a
 * null hedge flag, and equality compares all five fields.
 */
using System;
using System.Linq;
using QuadeRia.Common.Helpers;
using Protocol;

namespace Cubic.Account.Position
{
    public class OPositionKey : PositionKeyBase
    {
        public char ExchID { get; private set; }

        public string StkID { get; private set; }

        public string RegID { get; private set; }

        public char BSType { get; private set; }
 
        public F_HedgeFlag F_hedgeFlag { get; private set; }
 
        internal OPositionKey(char exchID, string stkID, string regID,char _BSType, F_HedgeFlag f_hedgeflag)
        {
            // Whitespace-only ids count as missing, so "  " throws ArgumentNullException just as
            // null does.
            if (string.IsNullOrWhiteSpace(stkID))
                throw new ArgumentNullException("stkID");

            if (string.IsNullOrWhiteSpace(regID))
                throw new ArgumentNullException("regID");

            if (f_hedgeflag == null)
                throw new ArgumentNullException("f_hedgeflag");
             
            ExchID = exchID;
            StkID = stkID;
            RegID = regID;
            BSType = _BSType;
            F_hedgeFlag = f_hedgeflag;
        }

        public override int GetHashCode()
        {
            // Equal keys give equal strings and so equal hashes. Different field splits, such as
            // "AB" + "C" and "A" + "BC", can share a hash, and Equals still tells them apart.
            var code = string.Concat(ExchID, StkID, RegID, BSType, F_hedgeFlag);
            return code.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            OPositionKey key = obj as OPositionKey;
            if (key == null)
                return false;
            // This binds to the internal overload taking PositionKeyBase, because that parameter
            // type is more specific than object.
            return Equals(key);
        }

        internal override bool Equals(PositionKeyBase other)
        {
            OPositionKey key = other as OPositionKey;
            if (key == null)
                return false;

            return ExchID == key.ExchID
               && StkID == key.StkID
               && RegID == key.RegID
               && BSType == key.BSType
               && F_hedgeFlag == key.F_hedgeFlag;
        }

    }

}
