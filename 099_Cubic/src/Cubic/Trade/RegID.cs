/*
 * Pairs an exchange code with an account string; both are set only in the constructor.
 */
namespace Cubic.Trade
{
    public class RegID
    {
        public RegID(char exchID, string account)
        {
            this.Account = account;
            this.ExchID = exchID;
        }

        public string Account { get; private set; }

        public char ExchID { get; private set; }
    }
}
