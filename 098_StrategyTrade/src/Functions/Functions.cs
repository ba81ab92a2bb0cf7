/*
 * Formula line classes that let a strategy script log text, finish or abort its strategy, switch
 * its timer on and off, and send orders. Each OnGetData first evaluates its argument lines at the
 * current bar, stock id and variables, fills in defaults for arguments left null, then finds the
 * strategy behind FormulaDataContext through StrategyDataContext.GetStrategyDataContext and calls
 * into it. Every BooleanLine here returns true once its call is made; only EnableTimer and
 * DisableTimer return false, when no strategy context is found.
 */
using System;
using System.Diagnostics;
using Formula;

namespace StrategyTrade.Functions
{
    public class OutputDebugString:StringLine
    {
        public StringLine Line;
        public OutputDebugString(StringLine line)
        {
            Line = line;
        }

        protected override string OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // The message is evaluated once and used for the log, the trace and the return value,
            // so the line's value is the text itself.
            var msg = Line[barNum, stkId, variables];
            var strategy = StrategyDataContext.GetStrategyDataContext(FormulaDataContext);
            // The context and its LogHelper may each be null; the message then still goes to Trace
            // below.
            if (strategy != null && strategy.LogHelper != null)
            {
                strategy.LogHelper.LogDebugMsg("OutputDebugString：{0}", msg);
            }
            Trace.WriteLine(msg);
            return msg;
        }
    }

    class Finish : BooleanLine
    {
        private readonly BooleanLine Withdraw;
        public Finish(BooleanLine withdraw = null)
        {
            Withdraw = withdraw;
        }

        protected override bool OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // Unlike Abort, the Withdraw value has no effect on how the strategy ends.
            if (Withdraw != null)
            {
                var withdraw = Withdraw[barNum, stkId, variables]; // 取出數值但不做處理
            }

            var strategy = StrategyDataContext.GetStrategyDataContext(FormulaDataContext);
            // Finish raises the finished event of the strategy's Execution instead of calling Stop
            // as Abort does.
            strategy.ScriptStrategy.Execution.RaiseFinishiedEvent();
            
            return true;
        }
    }

    class Abort : BooleanLine
    {
        private readonly BooleanLine Withdraw;
        public Abort(BooleanLine withdraw = null)
        {
            Withdraw = withdraw;
        }

        protected override bool OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // Withdraw defaults to false when the script gives no argument, and the evaluated
            // value is passed to Stop.
            var withdraw = false;
            if (Withdraw != null)
                withdraw = Withdraw[barNum, stkId, variables];

            var strategy = StrategyDataContext.GetStrategyDataContext(FormulaDataContext);
            strategy.ScriptStrategy.Stop(withdraw);

            return true;
        }
    }

    class EnableTimer : BooleanLine
    {
        private readonly NumericLine Period;
        public EnableTimer(NumericLine period = null)
        {
            Period = period;
        } 

        protected override bool OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // The default period is 5; a given value is truncated by the int cast, so 7.9 becomes
            // 7 and 0.5 becomes 0.
            var period = Period == null ? 5 : (int)Period[barNum, stkId, variables];

            var strategy = StrategyDataContext.GetStrategyDataContext(FormulaDataContext);
            // Without a strategy context the timer cannot be set, which the script sees as false.
            if (strategy == null) return false;
            strategy.EnableTimer(period);
            
            return true;
        }
    }

    class DisableTimer : BooleanLine
    {
        protected override bool OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var strategy = StrategyDataContext.GetStrategyDataContext(FormulaDataContext);
            if (strategy == null) return false;
            strategy.DisableTimer();
            
            return true;
        }
    }

    class Buy : BooleanLine
    {
        private readonly NumericLine Qty;
        private readonly StringLine StkId;
        private readonly NumericLine Price;
        private readonly StringLine OCFlag;
        public Buy(NumericLine price = null, NumericLine qty = null,
            StringLine ocFlag = null, StringLine stkId = null)
        {
            Price = price;
            Qty = qty;
            StkId = stkId;
            OCFlag = ocFlag;
        }

        protected override bool OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // Quantity defaults to 1; a given value goes through Math.Round, which rounds halves
            // to even, so 2.5 gives 2 and 3.5 gives 4.
            var qty = Qty == null ? 1 : (int)Math.Round(Qty[barNum, stkId, variables]);
            // A missing price becomes NaN, which SendOrder receives in place of a price.
            var price = Price == null ? double.NaN : Price[barNum, stkId, variables];
            var ocFlag = OCFlag == null ? null : OCFlag[barNum, stkId, variables];
            // Without an explicit stock id the order goes to the stock of the current data source
            // for stkId.
            var stkid = StkId == null ? GetDataSource(stkId).StkID : StkId[barNum, stkId, variables];

            var strategy = StrategyDataContext.GetStrategyDataContext(FormulaDataContext);
            // Buy is SendOrder with BSFlag fixed to "B"; the other arguments follow the same
            // defaults.
            strategy.ScriptStrategy.SendOrder(barNum, stkid, "B", ocFlag, price, qty);
            return true;
        }
    }

    class Sell : BooleanLine
    {
        private readonly NumericLine Qty;
        private readonly StringLine StkId;
        private readonly NumericLine Price;
        private readonly StringLine OCFlag;
        public Sell(NumericLine price = null, NumericLine qty = null,
            StringLine ocFlag = null, StringLine stkId = null)
        {
            Price = price;
            Qty = qty;
            StkId = stkId;
            OCFlag = ocFlag;
        }

        protected override bool OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            // Same defaults as Buy, with BSFlag fixed to "S" below.
            var qty = Qty == null ? 1 : (int)Math.Round(Qty[barNum, stkId, variables]);
            var ocFlag = OCFlag == null ? null : OCFlag[barNum, stkId, variables];
            var price = Price == null ? double.NaN : Price[barNum, stkId, variables];
            var stkid = StkId == null ? GetDataSource(stkId).StkID : StkId[barNum, stkId, variables];

            var strategy = StrategyDataContext.GetStrategyDataContext(FormulaDataContext);
            strategy.ScriptStrategy.SendOrder(barNum, stkid, "S", ocFlag, price, qty);
            return true;
        }
    }

    class SendOrder : BooleanLine
    {
        private readonly NumericLine Qty;
        private readonly StringLine StkId;
        private readonly NumericLine Price;
        private readonly StringLine BSFlag;
        private readonly StringLine OCFlag;
        public SendOrder(NumericLine price = null, NumericLine qty = null, 
            StringLine bsFlag = null, StringLine ocFlag = null, StringLine stkId = null)
        {
            Price = price;
            Qty = qty;
            StkId = stkId;
            BSFlag = bsFlag;
            OCFlag = ocFlag;
        }

        protected override bool OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            var qty = Qty == null ? 1 : (int)Math.Round(Qty[barNum, stkId, variables]);
            var price = Price == null ? double.NaN : Price[barNum, stkId, variables];
            // Unlike Buy and Sell, the side comes from the script and is passed as null when
            // omitted.
            var bsFlag = BSFlag == null ? null : BSFlag[barNum, stkId, variables];
            var ocFlag = OCFlag == null ? null : OCFlag[barNum, stkId, variables];
            var stkid = StkId == null ? GetDataSource(stkId).StkID : StkId[barNum, stkId, variables];

            var strategy = StrategyDataContext.GetStrategyDataContext(FormulaDataContext);
            strategy.ScriptStrategy.SendOrder(barNum, stkid, bsFlag, ocFlag, price, qty);
            return true;
        }
    }
}
