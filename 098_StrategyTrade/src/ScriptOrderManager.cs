/*
 * Lets script code send orders through its ScriptStrategy, forwarding them only while that
 * strategy is listening.
 */
namespace StrategyTrade
{
    public class ScriptOrderManager : Formula.IScriptOrderManager
    {
        private ScriptStrategy ScriptStrategy;

        public ScriptOrderManager(ScriptStrategy ss)
        {
            this.ScriptStrategy = ss;
        }

        public virtual bool SendOrder(int barNum, string serverCode, string bsFlag, string ocFlag, double price, int qty)
        {
            // In any other strategy state it returns false without forwarding; true means only
            // that the order was passed on, not that it succeeded.
            if (this.ScriptStrategy.StrategyState != StrategyState.Listening)
            {
                return false;
            }
            this.ScriptStrategy.SendOrder(barNum, serverCode, bsFlag, ocFlag , price, qty);
            return true;
        }
    }
}
