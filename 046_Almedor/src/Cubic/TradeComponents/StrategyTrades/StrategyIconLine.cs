/*
 * Replays a strategy workflow over a range of bars and turns the simulated orders into chart
 * icons. The constructor serializes the workflow, and BackTesting deserializes that template into
 * its own test copy. It replaces every strategy's Order with a SimulateOrder and fires "OnTick"
 * for each bar. SimulateOrder.Order decides the fill price, and AddOrderInfo stores one OrderInfo
 * per bar, so a later order on the same bar replaces an earlier one. When the loop ends, the
 * records are published to OrderInfosCache. OnGetData reads that cache to pick an icon, a price
 * position and a tooltip. OnDispose sets isDisposed, which ends a running replay loop.
 */
namespace Cubic.TradeComponents.StrategyTrades
{
    using Cubic.Business;
    using Cubic.Quotation;
    using QuadeRia.Common.Helpers;
    using Formula;
    using global::StrategyTrade;
    using global::StrategyTrade.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;

    /// <summary>
    /// 策略连线图标类，扩展的公式图表连线
    /// </summary>
    internal class StrategyIconLine : IconLine
    {
        /// <summary>
        /// 定义策略订单模拟执行的信息
        /// </summary>
        internal class OrderInfo : ICloneable
        {
            /// <summary>
            /// 策略名称
            /// </summary>
            public string StrategyName { get; set; }

            /// <summary>
            /// K线序号
            /// </summary>
            public int BarNum { get; set; }

            /// <summary>
            /// 交易账户
            /// </summary>
            public AccountBase Account { get; set; }

            /// <summary>
            /// 订单证券产品代码
            /// </summary>
            public string StkId { get; set; }

            /// <summary>
            /// 订单买卖类型
            /// </summary>
            public char BSFlag { get; set; }

            /// <summary>
            /// 订单开平仓标记
            /// </summary>
            public char OCFlag { get; set; }

            /// <summary>
            /// 订单委托价格
            /// </summary>
            public double OrderPrice { get; set; }

            /// <summary>
            /// 订单委托数量
            /// </summary>
            public long OrderQty { get; set; }

            /// <summary>
            /// 订单成交价格
            /// </summary>
            public double KnockPrice { get; set; }

            /// <summary>
            /// 订单数据类型
            /// </summary>
            internal int Type { get; set; }

            /// <summary>
            /// 返回订单信息副本
            /// </summary>
            /// <returns></returns>
            public object Clone()
            {
                // This is a shallow copy, so Account is shared with the original. The Finishied
                // handler in SimulateOrder.Order clones a pending record so the copy can carry
                // Type 2 while the stored Type 1 record keeps its own Type.
                return this.MemberwiseClone();
            }
        }

        /// <summary>
        /// 策略模拟订单项
        /// </summary>
        class SimulateOrderItem : OrderItemBase
        {
            /// <summary>
            /// The simulated order record that every property below reads from. StkId must hold at
            /// least one character, because its first character is the exchange id.
            /// </summary>
            OrderInfo orderInfo;
            public SimulateOrderItem(OrderInfo oi)
            {
                this.orderInfo = oi;
            }

            /// <summary>
            /// 账户
            /// </summary>
            public override AccountBase Account
            {
                get { return this.orderInfo.Account; }
            }

            /// <summary>
            /// 证券代码
            /// </summary>
            public override string StkId
            {
                // Drops the leading exchange character; ExchId returns that character.
                get { return this.orderInfo.StkId.Substring(1); }
            }

            /// <summary>
            /// 买卖类型
            /// </summary>
            public override char BSType
            {
                get { return this.orderInfo.BSFlag; }
            }

            /// <summary>
            /// 开平仓标志
            /// </summary>
            public override char OCFlag
            {
                get { return this.orderInfo.OCFlag; }
            }

            /// <summary>
            /// 总委托数量
            /// </summary>
            public override long TotalOrderQty
            {
                get { return this.orderInfo.OrderQty; }
            }

            /// <summary>
            /// 原始委托数量
            /// </summary>
            public override long OrigOrderQty
            {
                get { return this.orderInfo.OrderQty; }
            }

            /// <summary>
            /// 委托价格
            /// </summary>
            public override double OrderPrice
            {
                get { return this.orderInfo.OrderPrice; }
            }

            /// <summary>
            /// 总成交数量
            /// </summary>
            public override long TotalKnockQty
            {
                // Filled quantity equals the ordered quantity and UnKnockQty is 0, so the item
                // always reports itself as fully filled.
                get { return this.orderInfo.OrderQty; }
            }

            /// <summary>
            /// 未成交数量
            /// </summary>
            public override long UnKnockQty
            {
                get { return 0L; }
            }

            /// <summary>
            /// 撤销数量
            /// </summary>
            public override long WithdrawQty
            {
                get { return 0L; }
            }

            /// <summary>
            /// 成交金额
            /// </summary>
            public override double TotalKnockAmt
            {
                get { return this.orderInfo.OrderPrice; }
            }

            /// <summary>
            /// 成交均价
            /// </summary>
            public override double KnockAvgPrice
            {
                get { return this.orderInfo.OrderPrice; }
            }

            /// <summary>
            /// 是否正在撤销
            /// </summary>
            public override bool IsWithdrawing
            {
                get { return false; }
            }

            /// <summary>
            /// 报错
            /// </summary>
            public override string ErrorMsg
            {
                get { return string.Empty; }
            }

            /// <summary>
            /// 撤单
            /// </summary>
            public override void Withdraw() { }

            /// <summary>
            /// 是否可以发送成交指令
            /// </summary>
            public override bool CanFillOrder()
            {
                // Simulated items cannot be filled or withdrawn, so this and CanWithdrawOrder both
                // return false and FillOrder and Withdraw do nothing.
                return false;
            }

            /// <summary>
            /// 发送成交指令
            /// </summary>
            public override void FillOrder(
                OrderPriceType opt,
                double price,
                char mktOrderFlg = ' ')
            {
            }

            /// <summary>
            /// 交易所编号
            /// </summary>
            public override char ExchId
            {
                // The first character of the stored StkId; for example, a code stored with a
                // leading exchange letter yields that letter here and the rest in StkId.
                get { return this.orderInfo.StkId[0]; }
            }

            /// <summary>
            /// 是否可以撤单
            /// </summary>
            /// <returns></returns>
            public override bool CanWithdrawOrder()
            {
                return false;
            }

            /// <summary>
            /// 委托是否完成（全部委托生成之后是否还有未成交数量，全部成交之后委托完成，但有可能有废单数量）
            /// </summary>
            public override bool IsComplete
            {
                get
                {
                    // A simulated order is complete as soon as it exists.
                    return true;
                }
            }
        }

        /// <summary>
        /// 模拟订单
        /// </summary>
        class SimulateOrder : OrderBase
        {
            /// <summary>
            /// Back-reference used to store each order record and to read CurBarNum when a deferred
            /// fill is recorded.
            /// </summary>
            StrategyIconLine OrderLine;

            public SimulateOrder(StrategyIconLine sil, TradeStrategy ts)
                : base(ts)
            {
                this.OrderLine = sil;
            }

            /// <summary>
            /// Starts as AllKnocked, and Order resets it on each call before deciding whether the
            /// order is withdrawn instead.
            /// </summary>
            public OrderState _State = OrderState.AllKnocked;

            /// <summary>
            /// 是否正常委托
            /// </summary>
            public override bool IsOrderSuccess
            {
                get { return true; }
            }

            /// <summary>
            /// 是否已取消委托
            /// </summary>
            public override bool IsOrderCanceled
            {
                get { return false; }
            }

            /// <summary>
            /// 委托状态
            /// </summary>
            public override OrderState State
            {
                get { return this._State; }
            }

            /// <summary>
            /// Holds only the most recent order, which GetOrderItems exposes as a single item.
            /// </summary>
            OrderInfo orderInfo;

            /// <summary>
            /// Builds an OrderInfo for the bar and chooses its fill price by comparing the order
            /// price with the bar's High, Low and Close. The confirm, timeout, opt and
            /// marketOrderFlag arguments are not used.
            /// </summary>
            public override void Order(
                int barNum,
                AccountBase account,
                string serverCode,
                char bsFlag,
                long orderQty,
                OrderPriceType opt,
                double price,
                char marketOrderFlag,
                char ocFlag,
                bool confirm,
                int timeout)
            {
                // The quantity depends on the symbol type, not on orderQty: 1 for a future or
                // option and 100 for anything else. The symbol is dereferenced directly, so
                // GetSymbol must return a result for serverCode.
                var symbol = QuotationCenter.QuotCenter.GetSymbol(serverCode);
                // The replayed bar for this order; its High, Low and Close decide the fill.
                var ld = TradeStrategy.DataContext.DataSource[barNum];
                this.orderInfo = new OrderInfo()
                {
                    StrategyName = TradeStrategy.Name,
                    BarNum = barNum,
                    Account = account,
                    StkId = serverCode,
                    BSFlag = bsFlag,
                    OCFlag = ocFlag,
                    OrderPrice = price,
                    OrderQty = symbol.SymbolType == Cubic.Quotation.SymbolType.Future || symbol.SymbolType == Cubic.Quotation.SymbolType.Option ? 1 : 100,
                    Type = 0
                };
                this._State = OrderState.AllKnocked;
                // By default the order fills at its own price when that price lies inside the
                // bar's range.
                this.orderInfo.KnockPrice = this.orderInfo.OrderPrice;

                // && binds tighter than ||, so this branch covers a sell priced above the bar's
                // high or a buy priced below its low. For example, a buy at 9.5 on a bar with a
                // low of 10 is never reached.
                if (this.orderInfo.BSFlag == 'S' && this.orderInfo.OrderPrice > ld.High
                    || this.orderInfo.BSFlag == 'B' && this.orderInfo.OrderPrice < ld.Low)
                {
                    // 做空之后超出最高价
                    if (TradeStrategy.Execution.WithdrawStrategy.Type != WithdrawStrategyType.Testing)
                    {
                        // Outside Testing withdraw mode an unreached order still counts as filled,
                        // at the bar's close.
                        this._State = OrderState.AllKnocked;
                        this.orderInfo.KnockPrice = ld.Close;
                    }
                    else
                    {
                        // In Testing mode the order is recorded as withdrawn with Type 1. Its
                        // KnockPrice is NaN, so OnGetData draws it at the order price.
                        this._State = OrderState.Withdrawed;
                        this.orderInfo.KnockPrice = double.NaN;
                        this.orderInfo.Type = 1;
                        OrderInfo pendingInfo = this.orderInfo;
                        // The handler starts as null so the lambda can refer to itself and
                        // unsubscribe, which makes it run only once.
                        EventHandler<WithdrawStrategy.OrderInfoEventArgs> handler = null;
                        handler = (sender, args) =>
                            {
                                this.TradeStrategy.Execution.WithdrawStrategy.Finishied -= handler;
                                // When the withdraw strategy finishes, the pending order fills at
                                // its order price. A Type 2 copy is stored at CurBarNum, which is
                                // the bar being replayed at that moment, not the bar where the
                                // order was placed.
                                pendingInfo.KnockPrice = pendingInfo.OrderPrice;
                                OrderInfo neworderInfo = (OrderInfo)pendingInfo.Clone();
                                neworderInfo.Type = 2;
                                this.OrderLine.AddOrderInfo(this.OrderLine.CurBarNum, neworderInfo);
                            };
                        this.TradeStrategy.Execution.WithdrawStrategy.Finishied += handler;
                    }
                }
                else if (this.orderInfo.OrderPrice > ld.High || this.orderInfo.OrderPrice < ld.Low)
                {
                    // A sell below the low or a buy above the high fills at the close. For
                    // example, a buy at 11 on a bar with a high of 10.5 gets KnockPrice = Close.
                    this.orderInfo.KnockPrice = ld.Close;
                }
                // The record is keyed by barNum, replacing any earlier order on the same bar, so
                // only the last one is shown.
                this.OrderLine.AddOrderInfo(barNum, this.orderInfo);
            }

            /// <summary>
            /// 获取委托错误信息
            /// </summary>
            /// <returns></returns>
            public override IEnumerable<TradeError> GetErrors()
            {
                // Simulated orders never report errors.
                yield break;
            }

            /// <summary>
            /// 获取委托项
            /// </summary>
            /// <returns></returns>
            public override IEnumerable<OrderItemBase> GetOrderItems()
            {
                // Yields nothing until Order has been called, then yields one item wrapping the
                // latest OrderInfo.
                if (this.orderInfo != null)
                    yield return new SimulateOrderItem(this.orderInfo);
            }

            /// <summary>
            /// 撤销订单
            /// </summary>
            public override void Withdraw() { }
        }

        /// <summary>
        /// 策略模板
        /// </summary>
        string Template;

        /// <summary>
        /// 策略工作流
        /// </summary>
        Workflow TestWorkflow;

        /// <summary>
        /// 买入图标资源
        /// </summary>
        ImageSource BuyImage;

        /// <summary>
        /// 卖出图标资源
        /// </summary>
        ImageSource SellImage;

        /// <summary>
        /// 买入订单图标资源
        /// </summary>
        ImageSource BuyOrderImage;

        /// <summary>
        /// 买入成交图标资源
        /// </summary>
        ImageSource BuyKnockImage;

        /// <summary>
        /// 卖出订单图标资源
        /// </summary>
        ImageSource SellOrderImage;

        /// <summary>
        /// 卖出成交图标资源
        /// </summary>
        ImageSource SellKnockImage;

        /// <summary>
        /// 策略订单信息
        /// </summary>
        /// <remarks>
        /// K线编号(Barnum) - 订单信息(OrderInfo)
        /// </remarks>
        Dictionary<int, OrderInfo> _OrderInfos = new Dictionary<int, OrderInfo>();

        /// <summary>
        /// 策略订单可用存储信息
        /// </summary>
        Dictionary<int, OrderInfo> OrderInfosCache = new Dictionary<int, OrderInfo>();

        /// <summary>
        /// 订阅订单信息
        /// </summary>
        public IEnumerable<OrderInfo> OrderInfos
        {
            // Exposes the records being built by the current or last replay, not OrderInfosCache.
            get { return this._OrderInfos.Values; }
        }

        /// <summary>
        /// 策略工作流
        /// </summary>
        public Workflow Workflow { get; private set; }
        /// <summary>
        /// 构造策略连线
        /// </summary>
        /// <param name="workflow">策略工作流</param>
        public StrategyIconLine(Workflow workflow)
            : base()
        {
            this.Workflow = workflow;
            // The template is captured once here, so changes made to Workflow after construction
            // do not reach the test copy that BackTesting deserializes.
            this.Template = StrategyFactory.SerializeWorkflow(workflow);
        }

        /// <summary>
        /// A TriggerMode change calls OnClearCacheData with this line's FormulaDataContext.
        /// </summary>
        void Strategy_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TriggerMode")
            {
                this.OnClearCacheData(this.FormulaDataContext);
            }
        }

        /// <summary>
        /// 获取订单图标
        /// </summary>
        /// <param name="bsFlag"></param>
        /// <param name="isOrder"></param>
        /// <param name="isKnock"></param>
        /// <returns></returns>
        ImageSource GetImage(string bsFlag, bool isOrder = false, bool isKnock = false)
        {
            // 获取买入或卖出的颜色
            Brush brush = (bsFlag == "B" ? Application.Current.TryFindResource("BuyBrush") : Application.Current.TryFindResource("SellBrush")) as Brush;
            // The brush comes from the BuyBrush resource for "B" and from SellBrush for anything
            // else.
            RenderTargetBitmap bmp = null;
            string labelContent = bsFlag.ToUpper();
            Size size = new Size(16, 16);
            DrawingVisual imageVisual = new DrawingVisual();
            using (DrawingContext context = imageVisual.RenderOpen())
            {
                // A circle with a radius of 7 centred in the 16×16 area leaves a one-pixel margin
                // on each side.
                context.DrawEllipse(brush, null, new Point(size.Width / 2, size.Height / 2), size.Width / 2 - 1, size.Height / 2 - 1);
                FormattedText formattedText = new FormattedText(labelContent, CultureInfo.CurrentUICulture,
                                                                FlowDirection.LeftToRight,
                                                                new Typeface(new System.Windows.Media.FontFamily(), FontStyles.Italic, FontWeights.Bold, FontStretches.Normal),
                                                                14,
                                                                Brushes.White);
                // Centres the white bold italic letter using its measured width and height.
                context.DrawText(formattedText, new Point((size.Width - formattedText.WidthIncludingTrailingWhitespace) / 2, (size.Height - formattedText.Height) / 2));
            }
            // At 96 DPI, one device-independent unit maps to one pixel, so the bitmap is 16×16
            // pixels.
            bmp = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96.0, 96.0, PixelFormats.Pbgra32);
            bmp.Render(imageVisual);
            // Plain markers are just the lettered circle; order and fill markers get an arrow
            // strip added below it.
            if (!isOrder && !isKnock) return bmp;
            RenderTargetBitmap arrow = null;
            Size arrowSize = new Size(16, 8);
            Path arrowPath = new Path();
            arrowPath.Fill = brush;
            // If both isOrder and isKnock are set, the isOrder geometry is used.
            if (isOrder)
                arrowPath.Data = Geometry.Parse("M41,6.5445388 L48.94759,6.5445388 48.94759,13.925201 41,13.925201 z M27.417,6.5445388 L36,6.5445388 36,13.925201 27.417,13.925201 z M13.75,6.5445388 L22.417,6.5445388 22.417,13.925201 13.75,13.925201 z M0,6.5445388 L8.75,6.5445388 8.75,13.925201 0,13.925201 z M49.027729,0 L70.167007,9.8819068 49.027878,19.389 z");
            else if (isKnock)
                arrowPath.Data = Geometry.Parse("M0.5,6.707 L48.749999,6.707 48.749999,13.707 0.5,13.707 z M48.829,0.49999999 L69.667001,9.8722409 48.829145,18.889001 z");
            // Stretch.Fill scales the geometry into the 16×8 arrow area whatever its own
            // coordinate range. Measure and Arrange lay out the Path before it is rendered
            // off-screen.
            arrowPath.Stretch = Stretch.Fill;
            arrowPath.Measure(arrowSize);
            arrowPath.Arrange(new Rect(arrowSize));
            arrow = new RenderTargetBitmap((int)arrowSize.Width, (int)arrowSize.Height, 96.0, 96.0, PixelFormats.Pbgra32);
            arrow.Render(arrowPath);
            DrawingVisual visual = new DrawingVisual();
            // Stacks the circle above the arrow. With a 16×16 circle and a 16×8 arrow the result
            // is 16×24, with the arrow drawn at x = 0, y = 16.
            Size visualSize = new Size(bmp.Width, bmp.Height + arrow.Height);
            using (DrawingContext context = visual.RenderOpen())
            {
                context.DrawImage(bmp, new Rect(0, 0, bmp.Width, bmp.Height));
                context.DrawImage(arrow, new Rect((visualSize.Width - arrow.Width) / 2, visualSize.Height - arrow.Height, arrow.Width, arrow.Height));
            }
            RenderTargetBitmap bm = new RenderTargetBitmap((int)visualSize.Width, (int)visualSize.Height, 96.0, 96.0, PixelFormats.Pbgra32);
            bm.Render(visual);
            return bm;
        }

        /// <summary>
        /// 回测订单
        /// </summary>
        public void BackTesting(int start, int end)
        {
            try
            {
                // All six icons are rebuilt on every run, from the current Buy and Sell brushes.
                this.BuyImage = this.GetImage("B");
                this.SellImage = this.GetImage("S");
                this.BuyOrderImage = this.GetImage("B", true);
                this.SellOrderImage = this.GetImage("S", true);
                this.BuyKnockImage = this.GetImage("B", isKnock: true);
                this.SellKnockImage = this.GetImage("S", isKnock: true);
                // After the first run OrderInfosCache refers to this same dictionary, so this
                // Clear also empties what OnGetData reads until the loop refills it.
                this._OrderInfos.Clear();
                for (int i = start; i <= end; i++)
                {
                    // OnDispose sets isDisposed, which stops the replay at the next bar.
                    if (this.isDisposed)
                    {
                        break;
                    }
                    else
                    {
                        // CurBarNum is set before the tick fires, so fills recorded later by the
                        // Finishied handler land on the bar being replayed.
                        this.CurBarNum = i;
                        // The test workflow is built lazily on the first bar and then kept. Later
                        // BackTesting calls reuse it without starting it again.
                        if (this.TestWorkflow == null)
                        {
                            // The account is resolved from the workflow's AcctId, and the copy
                            // runs against this line's FormulaDataContext.
                            this.TestWorkflow = StrategyFactory.DeserializeWorkflow(
                                this.Template,
                                true,
                                this.Workflow.AuthCode,
                                StrategyTradeCenter.AccountFactory.AccountFromInternalId(null, this.Workflow.AcctId),
                                this.Workflow.StkId,
                                this.FormulaDataContext,
                                null);
                            // A StrategyWorkflow copy has its LoopStrategy cleared before it
                            // starts.
                            if (this.TestWorkflow is StrategyWorkflow)
                            {
                                (this.TestWorkflow as StrategyWorkflow).LoopStrategy = null;
                            }
                            foreach (var s in TestWorkflow.Root.EnumChildActivity<StrategyActivity>().Select(x => x.Strategy)
                                .SelectMany(x => x is ComboTradeStrategy ? new[] { x }.Concat((x as ComboTradeStrategy).Children) : new[] { x }))
                            {
                                // Every strategy, and every leg of a combo (the legs make its
                                // trade), is forced to trade, and a missing withdrawal strategy
                                // becomes repeat-order, so replayed bars can show pending and
                                // filled markers. Orders are routed through SimulateOrder.
                                s.AllowTrade = true;
                                // Testing is the withdraw mode in which SimulateOrder.Order
                                // records unreached prices as pending Type 1 orders instead of
                                // filling them at the close.
                                if (s.Execution.WithdrawStrategy.Type == WithdrawStrategyType.Manual)
                                {
                                    s.Execution.WithdrawStrategy.Type = WithdrawStrategyType.Testing;
                                }
                                s.Order = new SimulateOrder(this, s);
                            }
                            this.TestWorkflow.Start(true);
                        }
                        // Fires the workflow's "OnTick" event with the bar index as its argument.
                        this.TestWorkflow.SetEvent("OnTick", i, true);
                        // A workflow that has completed is restarted so that later bars still
                        // trigger it.
                        if (this.TestWorkflow.State == WorkflowState.Completed)
                        {
                            this.TestWorkflow.Restart();
                        }
                    }
                }
                // Publishes the records for OnGetData by assigning the same dictionary instance,
                // not a copy.
                this.OrderInfosCache = this._OrderInfos;
            }
            catch (Exception ex)
            {
                // The error is logged with its message and then rethrown to the caller.
                LogHelper.LogErrMsg(ex, "策略交易行情回测失败，原因：{0}", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 添加订单信息
        /// </summary>
        /// <param name="barNum"></param>
        /// <param name="oi"></param>
        void AddOrderInfo(int barNum, OrderInfo oi)
        {
            // The indexer overwrites, so at most one order per bar survives.
            this._OrderInfos[barNum] = oi;
        }

        /// <summary>
        /// Reads only OrderInfosCache, so nothing is shown until a replay has finished. It returns
        /// null for bars without an order.
        /// </summary>
        protected override IconInfo OnGetData(int barNum, string stkId = "", Variables variables = null)
        {
            if (this.OrderInfosCache.ContainsKey(barNum))
            {
                var oi = this.OrderInfosCache[barNum];
                var info = new IconInfo();
                // 'B' selects the buy icons and tooltip; any other BSFlag is treated as a sell.
                if (oi.BSFlag == 'B')
                {
                    if (oi.Type == 0)
                        info.Source = this.BuyImage;
                    else if (oi.Type == 1)
                        info.Source = this.BuyOrderImage;
                    else if (oi.Type == 2)
                        info.Source = this.BuyKnockImage;
                    // Withdrawn orders have a NaN KnockPrice and are placed at the order price;
                    // the tooltip's fill price is this same Position.
                    info.Position = double.IsNaN(oi.KnockPrice) ? oi.OrderPrice : oi.KnockPrice;
                    info.Tooltip = string.Format("执行策略：{0}\r\n买入价格：{1}\r\n成交价格：{2}", oi.StrategyName, oi.OrderPrice, info.Position);
                }
                else
                {
                    if (oi.Type == 0)
                        info.Source = this.SellImage;
                    else if (oi.Type == 1)
                        info.Source = this.SellOrderImage;
                    else if (oi.Type == 2)
                        info.Source = this.SellKnockImage;
                    // Same placement as the buy branch: the order price for withdrawn orders,
                    // otherwise the fill price.
                    info.Position = double.IsNaN(oi.KnockPrice) ? oi.OrderPrice : oi.KnockPrice;
                    info.Tooltip = string.Format("执行策略：{0}\r\n卖出价格：{1}\r\n成交价格：{2}", oi.StrategyName, oi.OrderPrice, info.Position);
                }
                return info;
            }
            return null;
        }

        protected override void OnClearCacheData(FormulaDataContext dataContext)
        {
            base.OnClearCacheData(dataContext);
        }

        protected override void OnDispose()
        {
            // Both dictionaries are cleared, and the test workflow is aborted and disposed before
            // the reference is dropped.
            this._OrderInfos.Clear();
            this.OrderInfosCache.Clear();
            this.Workflow = null;
            if (this.TestWorkflow != null)
            {
                this.TestWorkflow.Abort();
                this.TestWorkflow.Dispose();
                this.TestWorkflow = null;
            }
            // Read by the BackTesting loop to stop a replay that is still running.
            this.isDisposed = true;
        }

        private bool isDisposed;

        /// <summary>
        /// 当前的K线序号
        /// </summary>
        internal int CurBarNum { get; set; }
    }
}
