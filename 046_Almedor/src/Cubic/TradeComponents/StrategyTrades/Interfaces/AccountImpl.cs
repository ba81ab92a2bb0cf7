using System.Linq;
using StrategyTrade.Interfaces;
using Cubic.Account;
using Cubic.Account.Position;

namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
    /// <summary>
    /// Exposes a trading account (Trade.AcctIDBase) to the strategy framework as an AccountBase.
    /// </summary>
    class AccountImpl : AccountBase
    {
        private readonly AccountInfo Account;

        public AccountImpl(Trade.AcctIDBase acctId)
        {
            this.Account = acctId.Account;
        }

        public override long InternalAcctId { get { return this.Account.InternalAcctId; } }

        public override string AcctID { get { return this.Account.AcctID; } }

        public override string AcctName { get { return this.Account.AcctName; } }

        public override string GetDefaultRegId(char exchId)
        {
            return this.Account.GetMainRegIDByExchID(exchId);
        }

        /// <summary>
        /// The position of serverCode (exchange id and code) under regId; for futures and options
        /// the side bsFlag picks the long or short one. Null when the account holds none.
        /// </summary>
        public override PositionBase GetPosition(string regId, string serverCode, string bsFlag = "")
        {
            if (this.Account.Position == null) return null;
            var record = this.Account.Position.Positions.FirstOrDefault(x => x.RegID == regId && x.ExchID + x.StkID == serverCode
                && (string.IsNullOrEmpty(bsFlag) || Side(x) == ' ' || Side(x) == bsFlag[0]));
            if (record is SPositionRecord) return new PositionImpl(record as SPositionRecord);
            if (record is FPositionRecord) return new PositionImpl(record as FPositionRecord);
            if (record is OPositionRecord) return new PositionImpl(record as OPositionRecord);
            return null;
        }

        private static char Side(PositionRecordBase record)
        {
            if (record is FPositionRecord) return (record as FPositionRecord).BSType;
            if (record is OPositionRecord) return (record as OPositionRecord).BSType;
            return ' ';
        }
    }
}
