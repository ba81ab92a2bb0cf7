/*
 * Pairs an account ID, looked up from an internal account ID, with an ETF symbol as an immutable
 * value. The == and != operators compare both members with ==, and Equals and GetHashCode follow
 * them. If either side has a null member, == is false and != is true, so a default instance is
 * unequal even to itself.
 */
using Cubic.Quotation;
using System;

namespace Cubic.Trade.BaseBusiness.ApplyRedeem
{
    /// <summary>
    /// 存放帐套和ETF商品的信息
    /// </summary>
    public struct AcctIDAndETFSymbol
    {
        private readonly CNAcctID acctId;

        public CNAcctID AcctId
        {
            get { return this.acctId; }
        }

        private readonly ETFSymbol _ETFsymbol;

        public ETFSymbol ETFsymbol
        {
            get { return this._ETFsymbol; }
        }

        public AcctIDAndETFSymbol(long internalAcctId, ETFSymbol etfsymbol)
        {
            if (etfsymbol == null)
            {
                // The symbol is checked before the account lookup, so a null symbol never reaches
                // TradeCenter.
                throw new ArgumentNullException("etfsymbol");
            }

            this._ETFsymbol = etfsymbol;

            // A lookup result that is not a CNAcctID is treated the same as a missing account.
            var acctId = Cubic.Trade.TradeCenter.TraCenter.GetAcctID(internalAcctId) as CNAcctID;

            if (acctId == null)
            {
                throw new AcctIDException(string.Format("找不到资金帐号：" + internalAcctId));
            }

            this.acctId = acctId;
        }

        public static bool operator ==(AcctIDAndETFSymbol a1, AcctIDAndETFSymbol a2)
        {
            // Null members only occur in a default instance; this makes such values compare
            // unequal to everything.
            if (a1.AcctId == null || a1.ETFsymbol == null || a2.AcctId == null || a2.ETFsymbol == null)
            {
                return false;
            }

            if (a1.AcctId == a2.AcctId && a1.ETFsymbol == a2.ETFsymbol)
            {
                return true;
            }

            return false;
        }

        public static bool operator !=(AcctIDAndETFSymbol a1, AcctIDAndETFSymbol a2)
        {
            if (a1.AcctId == null || a1.ETFsymbol == null || a2.AcctId == null || a2.ETFsymbol == null)
            {
                return true;
            }

            if (a1.AcctId == a2.AcctId && a1.ETFsymbol == a2.ETFsymbol)
            {
                return false;
            }

            return true;
        }

        public override string ToString()
        {
            if (this.AcctId != null && this.ETFsymbol != null)
            {
                // The result is the account's string form followed by the ETF code; it is empty
                // when either member is missing.
                return this.AcctId.Account + this.ETFsymbol.Code;
            }

            return string.Empty;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is AcctIDAndETFSymbol))
            {
                return false;
            }

            // Equals defers to ==, so the null-member rule applies here as well.
            return (this == (AcctIDAndETFSymbol)obj);
        }

        public bool Equals(AcctIDAndETFSymbol obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            // The hash is built from the internal account ID followed by the code, e.g. 1001 and
            // AB12 give "1001AB12". Both members must be set for this to work.
            return (string.Format("{0}{1}", this.AcctId.Account.InternalAcctId, this.ETFsymbol.Code).GetHashCode());
        }
    }
}
