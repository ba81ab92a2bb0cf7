using StrategyTrade.Interfaces;
using Cubic.Trade;

namespace Cubic.TradeComponents.StrategyTrades.Interfaces
{
    /// <summary>
    /// Finds the logged-on user's trading account by the numeric id kept in strategy rows.
    /// </summary>
    class AccountFactoryImpl : AccountFactoryBase
    {
        /// <summary>
        /// The accounts are those of the user logged on, so authCode (null when back-testing) is
        /// not used; an unknown id gives null.
        /// </summary>
        public override AccountBase AccountFromInternalId(string authCode, long internalAcctId)
        {
            try
            {
                return new AccountImpl(TradeCenter.TraCenter.GetAcctID(internalAcctId));
            }
            catch (AcctIDException)
            {
                return null;
            }
        }
    }
}
