/*
 * Abstract account types: an account exposes its ids, name, default RegId per exchange and
 * positions, and a factory resolves one from AuthCode and internal id.
 */
namespace StrategyTrade.Interfaces
{
    public abstract class AccountBase
    {
        public abstract long InternalAcctId { get; }
        
        public abstract string AcctID { get; }

        public abstract string AcctName { get; }

        public abstract string GetDefaultRegId(char exchId);

        public abstract PositionBase GetPosition(string regId, string serverCode, string bsFlag = "");
    }

    public abstract class AccountFactoryBase
    {
        public abstract AccountBase AccountFromInternalId(string authCode, long internalAcctId);
    }

}
