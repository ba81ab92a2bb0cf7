/*
 * Runs StrategyTrade strategies and workflows on a test host. Quotation returns one fixed symbol
 * for any code, Orders records each order sent as text and fills them all on demand, and Closes
 * builds a series of flat bars. Host sets the static StrategyTradeCenter.Quotation and
 * OrderManagerFactory, so each test calls it before building strategies. The database tests point
 * StrategyTradeCenter.DBConnectionPool at a temporary file and clear and delete it in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Formula;
using QuadeRia.Common.Database;
using StrategyTrade;
using StrategyTrade.Interfaces;
using Xunit;

namespace Cubic.Tests.StrategyTrade
{
    public class StrategyTradeTests
    {
        /// <summary>
        /// A stock with two decimals, a 0.01 tick and a minimum buy of 100. Every book and last
        /// price is 0, so prices come only from the bars.
        /// </summary>
        private class Symbol : SymbolInfoBase
        {
            public override string ServerCode => "600000";
            public override char ExchId => 'S';
            public override double KnockPrice => 0;
            public override int Decimal => 2;
            public override double OrderPriceUnit => 0.01;
            public override double MaxOrderPrice => 1000;
            public override double MinOrderPrice => 0.01;
            public override long LowBuyQtyLimit => 100;
            public override long LowSellQtyLimit => 0;
            public override long HighBuyQtyLimit => 0;
            public override long HighSellQtyLimit => 0;
            public override int MaxLimitOrderQty => 1000000;
            public override int MinLimitOrderQty => 1;
            public override int MaxMarketOrderQty => 1000000;
            public override int MinMarketOrderQty => 1;
            public override double BuyPrice1 => 0;
            public override double BuyPrice2 => 0;
            public override double BuyPrice3 => 0;
            public override double BuyPrice4 => 0;
            public override double BuyPrice5 => 0;
            public override double BuyPrice6 => 0;
            public override double BuyPrice7 => 0;
            public override double BuyPrice8 => 0;
            public override double BuyPrice9 => 0;
            public override double BuyPrice10 => 0;
            public override double SellPrice1 => 0;
            public override double SellPrice2 => 0;
            public override double SellPrice3 => 0;
            public override double SellPrice4 => 0;
            public override double SellPrice5 => 0;
            public override double SellPrice6 => 0;
            public override double SellPrice7 => 0;
            public override double SellPrice8 => 0;
            public override double SellPrice9 => 0;
            public override double SellPrice10 => 0;
            public override SymbolType SymbolType => SymbolType.Stock;
        }

        /// <summary>
        /// The same symbol as an option, with four decimals and a 0.0001 tick.
        /// </summary>
        private class Option : Symbol
        {
            public override int Decimal => 4;
            public override double OrderPriceUnit => 0.0001;
            public override SymbolType SymbolType => SymbolType.Option;
        }

        private class Quotation : QuotationBase
        {
            /// <summary>
            /// Returned for every server code. A test may replace it, as the option test does.
            /// </summary>
            public SymbolInfoBase Traded = new Symbol();
            public override SymbolInfoBase GetSymbol(string serverCode) => Traded;
        }

        // The host's order interface: records each order sent; Fill() fills all sent so far (the
        // order group reports AllKnocked, as the host's order manager does).
        private class Orders : OrderFactoryBase
        {
            /// <summary>
            /// One line per order, in sending order: bar, code, side, quantity, price type and
            /// price.
            /// </summary>
            public readonly List<string> Sent = new List<string>();
            /// <summary>
            /// One pending fill per sent order, run by Fill.
            /// </summary>
            private readonly List<Action> fills = new List<Action>();
            public override OrderBase CreateOrder(TradeStrategy strategy) => new SentOrder(this);
            /// <summary>
            /// Walks a copy of the pending list, then empties it, so each order is filled at most
            /// once.
            /// </summary>
            public void Fill() { fills.ToList().ForEach(x => x()); fills.Clear(); }

            private class SentOrder : OrderBase
            {
                private readonly Orders owner;
                private bool sent;
                private Filled filled;
                public SentOrder(Orders owner) : base(null) { this.owner = owner; }
                public override IEnumerable<TradeError> GetErrors() { yield break; }
                public override IEnumerable<OrderItemBase> GetOrderItems() { if (filled != null) yield return filled; }
                public override bool IsOrderSuccess => sent;
                public override bool IsOrderCanceled => false;
                /// <summary>
                /// Error before Order is called, Ordered after it, and AllKnocked once filled.
                /// </summary>
                public override OrderState State => filled != null ? OrderState.AllKnocked : sent ? OrderState.Ordered : OrderState.Error;
                public override void Withdraw() { }
                public override void Order(int barNum, AccountBase account, string serverCode, char bsFlag, long orderQty,
                    OrderPriceType opt, double price, char marketOrderFlag, char ocFlag, bool confirm, int timeout)
                {
                    sent = true;
                    owner.Sent.Add(string.Format("{0} {1} {2} {3} {4} {5}", barNum, serverCode, bsFlag, orderQty, opt, price));
                    // The fill is deferred. The filled item is created and the state change raised
                    // only when Fill runs.
                    owner.fills.Add(() => { filled = new Filled { Qty = orderQty, Price = price, BS = bsFlag }; RaiseStateChangedEvent(this); });
                }
            }

            private class Filled : OrderItemBase
            {
                /// <summary>
                /// Quantity, price and side are copied from the order.
                /// </summary>
                public long Qty; public double Price; public char BS;
                public override AccountBase Account => null;
                public override char ExchId => 'S';
                public override string StkId => "600000";
                public override char BSType => BS;
                public override char OCFlag => '\0';
                public override long TotalOrderQty => Qty;
                public override long OrigOrderQty => Qty;
                public override double OrderPrice => Price;
                public override long TotalKnockQty => Qty;
                public override long UnKnockQty => 0;
                public override long WithdrawQty => 0;
                /// <summary>
                /// The whole quantity is filled at the order price.
                /// </summary>
                public override double TotalKnockAmt => Qty * Price;
                public override double KnockAvgPrice => Price;
                public override bool IsWithdrawing => false;
                public override bool IsComplete => true;
                public override string ErrorMsg => null;
                public override void Withdraw() { }
                public override bool CanWithdrawOrder() => false;
                public override bool CanFillOrder() => false;
                public override void FillOrder(OrderPriceType opt, double price, char mktOrderFlg = ' ') { }
            }
        }

        /// <summary>
        /// The statics are replaced on every call, so one test's orders never reach another's list.
        /// </summary>
        private static Orders Host()
        {
            var orders = new Orders();
            StrategyTradeCenter.Quotation = new Quotation();
            StrategyTradeCenter.OrderManagerFactory = orders;
            return orders;
        }

        /// <summary>
        /// Each close becomes a bar whose open, high and low equal it, appended at the next index.
        /// The context is then attached to that source.
        /// </summary>
        private static StrategyDataContext Closes(params double[] closes)
        {
            var source = new LineDataSource() { StkID = "600000" };
            foreach (var c in closes)
                source[source.Count] = new LineData() { Open = c, High = c, Low = c, Close = c };
            var context = new StrategyDataContext();
            context.AttachToDataSource(source);
            return context;
        }

        [Fact]
        public void ScriptOnTickBuysThroughTheHostOrders()
        {
            var orders = Host();
            var strategy = new ScriptStrategy("S", 0, SymbolType.Stock) { StkID = "600000" };
            strategy.SetDataContext(Closes(10, 12));
            // The script buys 2 at the close once it exceeds 11, then calls Abort(false).
            strategy.ScriptText = @"function void OnTick()
{
    if (CLOSE > 11) { Buy(CLOSE, 2); Abort(false); }
}";
            Assert.True(strategy.CompileScript(), strategy.CompileErrorInfo);
            strategy.Initialize();
            strategy.Start();

            // Bar 0 closes at 10, not above 11, so nothing is sent.
            strategy.OnTick(0, false, "600000");
            Assert.Empty(orders.Sent);
            strategy.OnTick(1, false, "600000");
            // Bar 1 closes at 12, giving one limit buy of 2 at 12 tagged with bar 1.
            Assert.Equal(new[] { "1 600000 B 2 LimitOrder 12" }, orders.Sent);
            // After Abort(false), the strategy is expected back in Prepared rather than still
            // running.
            Assert.Equal(StrategyState.Prepared, strategy.StrategyState);
        }

        [Fact]
        public void StopLossSellsWhenThePriceFallsToItsTrigger()
        {
            var orders = Host();
            var strategy = new StopLossStrategy() { StkID = "600000" };
            strategy.SetDataContext(Closes(10, 9.8, 9.5, 9.4));
            strategy.Initialize();
            // Parameters are set after Initialize and take effect through OnSetParameters before
            // Start.
            strategy.SetParameterValue("TriggerPrice", 9.5);
            strategy.SetParameterValue("OrderQty", 100.0);
            strategy.OnSetParameters();
            strategy.Start();

            // Closes are 10, 9.8, 9.5 and 9.4. Bar 2 is the first at or below 9.5, and only one
            // sell is expected even though bar 3 is lower.
            for (var bar = 0; bar < 4; bar++)
                strategy.OnTick(bar);
            Assert.Equal(new[] { "2 600000 S 100 LimitOrder 9.5" }, orders.Sent);
        }

        [Fact]
        public void AnOptionsFixedOrderPriceKeepsItsFourDecimals()
        {
            var orders = Host();
            // Set after Host, this replaces the stock symbol with the option one.
            StrategyTradeCenter.Quotation = new Quotation { Traded = new Option() };
            var strategy = new StopLossStrategy() { StkID = "600000" };
            strategy.SetDataContext(Closes(0.13, 0.12));
            // With FixPrice, the sell goes at the OrderPrice parameter rather than at the bar's
            // close.
            strategy.Execution.PriceStrategy.Type = PriceStrategyType.FixPrice;
            strategy.Initialize();
            strategy.SetParameterValue("TriggerPrice", 0.125);
            strategy.SetParameterValue("OrderPrice", 0.1234);
            strategy.SetParameterValue("OrderQty", 1.0);
            strategy.OnSetParameters();
            strategy.Start();

            strategy.OnTick(0);
            // Bar 1 closes at 0.12, below 0.125. The sell price 0.1234 keeps all four decimals.
            strategy.OnTick(1);
            Assert.Equal(new[] { "1 600000 S 1 LimitOrder 0.1234" }, orders.Sent);
        }

        // LoopCount rounds of a root that closes at once, and as many again after Restart.
        [Fact]
        public void ALoopingWorkflowRunsItsRoundsAndAgainAfterRestart()
        {
            // The root Sequence holds only a TrueCondition, so each round closes at once.
            var workflow = new StrategyWorkflow(new Sequence { Activities = { new TrueCondition() } }) { LoopCount = 3 };
            Func<int> rounds = () =>
            {
                // Polls for up to 500 × 10 ms until the workflow reports Completed.
                for (var i = 0; i < 500 && workflow.State != WorkflowState.Completed; i++)
                    Thread.Sleep(10);
                Assert.Equal(WorkflowState.Completed, workflow.State);
                // Rounds are counted as history entries plus one, so three rounds leave two
                // entries.
                return workflow.HisTradeInfos.Count + 1;
            };
            workflow.Start(false);
            Assert.Equal(3, rounds());
            // Restart is expected to run the full LoopCount of three again.
            workflow.Restart();
            Assert.Equal(3, rounds());
        }

        /// <summary>
        /// Stays Executing until the test closes its context by hand.
        /// </summary>
        private class Waiting : Activity
        {
            protected internal override ActivityState Execute(ActivityExecutionContext context) => ActivityState.Executing;
        }

        // A child put at the front while the last child runs is run next, and the Sequence stays open meanwhile.
        [Fact]
        public void ASequenceRunsAChildAddedWhileItsLastChildRuns()
        {
            var first = new Waiting();
            var last = new Waiting();
            var added = new Waiting();
            var sequence = new Sequence { Activities = { first, last } };
            // A context with no workflow or parent runs the sequence, which starts its first
            // child.
            new ActivityExecutionContext(null, null).ExecuteActivity(sequence);
            // Closing the first child lets the sequence move on to last.
            first.Context.CloseActivity();
            sequence.Activities.Insert(0, added);
            last.Context.CloseActivity();
            Assert.Equal(ActivityState.Executing + " " + ActivityState.Executing, added.State + " " + sequence.State);
        }

        // As 046 StrategyTradeCanvas.Place does it: a preset, paused, in a sequence, placed on a
        // symbol through 098, then the chart's ticks set on the workflow; a completed workflow is
        // stopped (its 终止 rows written).
        private static Workflow Place(string preset, StrategyDataContext context)
        {
            // The preset is created by name through the factory.
            var strategy = StrategyTradeCenter.StrategyFactory.CreateStrategy(new StrategyTypeInfo { Name = preset });
            // Placed paused, the preset sends nothing until AllowTrade is set.
            strategy.AllowTrade = false;
            // The workflow goes through XML, as a template would, and is placed for auth code A on
            // 600000.
            var xml = StrategyFactory.SerializeWorkflow(new StrategyWorkflow(new Sequence { Activities = { new StrategyActivity(strategy) } }));
            var workflow = StrategyFactory.PlaceWorkflow(xml, "A", null, "600000", context);
            // The handler stops the workflow on completion, which writes the 終止 rows checked later
            // in STRATEGYLOG.
            workflow.StateChanged += (s, e) =>
            {
                if (workflow.State == WorkflowState.Completed)
                    StrategyFactory.StopComboStrategy(workflow);
            };
            return workflow;
        }

        // As StrategyParams' dialog on a combo (its bar's trigger icon): the values go into the
        // combo's parameters, then OnSetParameters; the bar then refreshes it.
        private static void SetBounds(TradeStrategy combo, double up, double down)
        {
            // Both bounds are found by name in the combo's parameter list.
            var parameters = combo.Parameters;
            parameters[parameters.FindIndex(x => x.Name == "UpPrice")].Value = up;
            parameters[parameters.FindIndex(x => x.Name == "DownPrice")].Value = down;
            combo.OnSetParameters();
            combo.Refresh();
        }

        /// <summary>
        /// Every caller assumes the root holds exactly one StrategyActivity. Single throws
        /// otherwise.
        /// </summary>
        private static TradeStrategy StrategyOf(Workflow workflow) => workflow.Root.EnumChildActivity<StrategyActivity>().Single().Strategy;

        // As the canvas places them, paused at their default trigger (a combo too), ticks send nothing; a StrategyBar
        // sets their trigger (Refresh) and allows trading (允许交易), each saved (StrategyRefreshChanged):
        // 止盈 and 追买 fire at or above it, 止损 at or below it, and the edit is put back (低买高卖 too, its own
        // trigger 0). A combo's bounds (its dialog) go to its legs and are put back with them: 低买 buys at or
        // below the lower, 高卖 sells at or above the upper; the first leg to fire is the combo's one trade, which
        // it finishes with when filled, and its workflow completes (终止). A leg whose execution fails (低买追买's
        // 追买 at 0) pauses its combo, as a plain strategy is paused, and its other leg (低买) trades when resumed; a paused
        // combo is put back paused. A combo's quantity (its 数量 icon opens the combo itself) is what its leg sends.
        [Fact]
        public void PlacedPresetsFireOnTheirSideAndAnEditedTriggerIsPutBack()
        {
            var orders = Host();
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            // Each database test uses a fresh file, so detail and combo numbers start at 1.
            StrategyTradeCenter.DBConnectionPool = DBHelper.CreateDBConnectionPool<EADBUpdater>(file);
            try
            {
                // 止损 gets falling closes 11, 10.8 and 10.3; the others get rising closes 10, 10.3
                // and 10.8. Each therefore reaches the 10.8 trigger set later on the side it
                // watches.
                var placed = new[] { "止盈", "追买", "止损" }.Select(x => Place(x, x == "止损" ? Closes(11, 10.8, 10.3) : Closes(10, 10.3, 10.8))).ToList();
                // Placement numbers details and combos together in placing order, 1 to 3.
                using (StrategyTradeCenter.DBConnectionPool.GetConnection())
                    Assert.Equal(new[] { "1 1 止盈", "2 2 追买", "3 3 止损" }, STRATEGYDETAIL.Records.OrderBy(x => x.DetailNo).ToList().Select(x => x.DetailNo + " " + x.ComboNo + " " + x.Name));
                var combos = new[] { "低买高卖", "括号单", "低买追买" }.Select(x => Place(x, x == "低买高卖" ? Closes(10, 9.5, 10.8) : Closes(10.5, 10.3, 10.8))).ToList();
                foreach (var workflow in placed.Concat(combos))
                {
                    // Waits up to 200 × 10 ms for each workflow to become active before ticking
                    // it.
                    for (var i = 0; i < 200 && !workflow.IsActived; i++)
                        Thread.Sleep(10);
                    for (var bar = 0; bar < 3; bar++)
                        workflow.SetEvent(StrategyActivity.TickEventName, bar, false);
                }
                Assert.Empty(orders.Sent);
                foreach (var workflow in placed)
                {
                    var strategy = workflow.Root.EnumChildActivity<StrategyActivity>().Single().Strategy;
                    // Trigger 10.8 and quantity 100 are saved once paused and once after
                    // AllowTrade, so the stored row is the trading one.
                    strategy.SetParameterValue("TriggerPrice", 10.8);
                    strategy.SetParameterValue("OrderQty", 100.0);
                    strategy.Refresh();
                    StrategyFactory.SaveDetailStrategy(strategy, workflow);
                    strategy.AllowTrade = true;
                    StrategyFactory.SaveDetailStrategy(strategy, workflow);
                    // Re-ticking now fires 止盈 and 追买 at bar 2, where the close is 10.8, and 止损 at
                    // bar 1, where the close is 10.8.
                    for (var bar = 0; bar < 3; bar++)
                        workflow.SetEvent(StrategyActivity.TickEventName, bar, false);
                }
                // Bounds 0 and 0 put 低买追买's 追买 leg at 0.
                SetBounds(StrategyOf(combos[2]), 0, 0);
                StrategyOf(combos[2]).AllowTrade = true;
                // The execution failure reaches the caller of SetEvent as a
                // TradeStrategyException.
                Assert.Throws<TradeStrategyException>(() => combos[2].SetEvent(StrategyActivity.TickEventName, 0, false));
                Assert.Equal("暂停", StrategyOf(combos[2]).StateText);
                foreach (var workflow in combos)
                {
                    // 低买高卖 gets 10.7 and 9.6, the other two combos 10.7 and 10.4. Each is saved
                    // while still paused.
                    SetBounds(StrategyOf(workflow), 10.7, workflow == combos[0] ? 9.6 : 10.4);
                    StrategyFactory.SaveDetailStrategy(StrategyOf(workflow), workflow);
                }
                // Reloads every unfinished workflow for A and 600000. The resolver returns null
                // for every id.
                var loaded = StrategyFactory.LoadWorkflows("A", "600000", id => null, Closes(10));
                // The three presets come back at the edited 10.8. The combos come back at their
                // own trigger of 0.
                Assert.Equal(new[] { 10.8, 10.8, 10.8, 0, 0, 0 }, loaded.Select(x => x.Root.EnumChildActivity<StrategyActivity>().Single().Strategy.Trigger.TriggerPrice));
                // Each combo's bounds, its legs' triggers (upper, then lower) and its paused state
                // come back as saved.
                Assert.Equal(new[] { "10.7 9.6 10.7 9.6 暂停", "10.7 10.4 10.7 10.4 暂停", "10.7 10.4 10.7 10.4 暂停" }, loaded.Skip(3).Select(x => (ComboTradeStrategy)StrategyOf(x))
                    .Select(x => x.GetParameterValue<double>("UpPrice") + " " + x.GetParameterValue<double>("DownPrice") + " " + string.Join(" ", x.Children.Select(leg => leg.TriggerPrice)) + " " + x.StateText));
                // OrderQty is set on the 低买高卖 combo itself, and its leg is expected to send 300.
                var quantity = StrategyOf(combos[0]).Parameters;
                quantity[quantity.FindIndex(x => x.Name == "OrderQty")].Value = 300.0;
                StrategyOf(combos[0]).OnSetParameters();
                foreach (var workflow in combos)
                {
                    // Each combo is resumed and saved, then ticked over its three closes.
                    StrategyOf(workflow).AllowTrade = true;
                    StrategyFactory.SaveDetailStrategy(StrategyOf(workflow), workflow);
                    for (var bar = 0; bar < 3; bar++)
                        workflow.SetEvent(StrategyActivity.TickEventName, bar, false);
                }
                // All three combos fire on bar 1 at their bound rather than at the close: 低买高卖
                // buys 300 at 9.6 (close 9.5), 括号单 sells at 10.4 (close 10.3) and 低买追买 buys at
                // 10.4. 低买高卖 does not sell at bar 2's 10.8, since its first trade is its only one.
                Assert.Equal(new[] { "2 600000 S 100 LimitOrder 10.8", "2 600000 B 100 LimitOrder 10.8", "1 600000 S 100 LimitOrder 10.8",
                    "1 600000 B 300 LimitOrder 9.6", "1 600000 S 100 LimitOrder 10.4", "1 600000 B 100 LimitOrder 10.4" }, orders.Sent);
                // Fill completes every pending order, presets included.
                orders.Fill();
                Assert.Equal(new[] { "Finished B 300@9.6 Completed", "Finished S 100@10.4 Completed", "Finished B 100@10.4 Completed" },
                    combos.Select(x => StrategyOf(x).StrategyState + " " + StrategyOf(x).TradeInfo.BSFlag + " " + StrategyOf(x).TradeInfo.KnockQty + "@" + StrategyOf(x).TradeInfo.KnockPrice + " " + x.State));
                // Combos 1 to 6 each have a 终止 row, written when their workflows completed after
                // the fills.
                using (StrategyTradeCenter.DBConnectionPool.GetConnection())
                    Assert.Equal(new long[] { 1, 2, 3, 4, 5, 6 }, STRATEGYLOG.Records.Where(x => x.Content == "终止").ToList().Select(x => x.ComboNo).OrderBy(x => x));
                // Aborts every workflow, reloaded ones included, so none keeps running past the
                // test.
                foreach (var workflow in loaded.Concat(placed).Concat(combos))
                    workflow.Abort();
            }
            finally
            {
                // Connections are cleared before the file is deleted.
                StrategyTradeCenter.DBConnectionPool.ClearAllConnection();
                StrategyTradeCenter.DBConnectionPool = null;
                File.Delete(file);
            }
        }

        // As 046 StrategyTradeCanvas does it: 存为模板 on a placed workflow, the template placed
        // again, and the unfinished workflows put back when 041 reopens the symbol's chart.
        [Fact]
        public void APlacedWorkflowIsSavedAsATemplateByNameAndPutBackUntilFinished()
        {
            Host();
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            StrategyTradeCenter.DBConnectionPool = DBHelper.CreateDBConnectionPool<EADBUpdater>(file);
            try
            {
                var first = Place("止损", Closes(10));
                var stopLoss = first.Root.EnumChildActivity<StrategyActivity>().Single().Strategy;
                // Saves template T while the trigger is still at its default.
                StrategyFactory.SaveTemplate(first, "T");
                stopLoss.SetParameterValue("TriggerPrice", 9.5);
                // A blank name saves nothing and returns null.
                Assert.Null(StrategyFactory.SaveTemplate(first, " "));
                // Empty XML places nothing.
                Assert.Null(StrategyFactory.PlaceWorkflow("", "A", null, "600000", Closes(10)));
                // A single row named T holding trigger 9.5 is expected, so saving under "T "
                // replaces the earlier T.
                StrategyFactory.SaveTemplate(first, "T ");
                STRATEGYTEMPLATE template;
                using (StrategyTradeCenter.DBConnectionPool.GetConnection())
                    template = STRATEGYTEMPLATE.Records.Single();
                // The template records auth code A and symbol type 0 alongside its name.
                Assert.Equal("A 0 T", template.AuthCode + " " + template.SymbolType + " " + template.Name);

                var second = StrategyFactory.PlaceWorkflow(template.Xml, "A", null, "600000", Closes(10));
                var placed = second.Root.EnumChildActivity<StrategyActivity>().Single().Strategy;
                // Placing the template takes the next combo and detail numbers, 2 and 2, and keeps
                // trigger 9.5.
                Assert.Equal("2 2 9.5", second.SequenceNo + " " + placed.DetailNo + " " + placed.GetParameterValue<double>("TriggerPrice", 0));

                // Stopping the first workflow writes 终止 under its combo number. Afterwards only
                // combo 2 is loaded.
                StrategyFactory.StopComboStrategy(first);
                var comboNo = first.SequenceNo;
                using (StrategyTradeCenter.DBConnectionPool.GetConnection())
                    Assert.Contains("终止", STRATEGYLOG.Records.Where(x => x.AuthCode == "A" && x.ComboNo == comboNo).OrderBy(x => x.OccurTime).ToList().Select(x => x.Content));
                var loaded = StrategyFactory.LoadWorkflows("A", "600000", id => null, Closes(10));
                Assert.Equal(new long[] { 2 }, loaded.Select(x => x.SequenceNo));
                // With combo 2 in the final list, it is expected to be left out, which leaves
                // nothing to load.
                Assert.Empty(StrategyFactory.LoadWorkflows("A", "600000", id => null, Closes(10), null, new long[] { 2 }));
                // Aborts the reloaded and both placed workflows before the file is removed.
                foreach (var workflow in loaded.Concat(new[] { first, second }))
                    workflow.Abort();
            }
            finally
            {
                // Connections are cleared before the file is deleted.
                StrategyTradeCenter.DBConnectionPool.ClearAllConnection();
                StrategyTradeCenter.DBConnectionPool = null;
                File.Delete(file);
            }
        }
    }
}
