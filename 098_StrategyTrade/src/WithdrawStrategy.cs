/*
 * Follows one order group after Start and acts on it according to Type. Start subscribes to the
 * group's state and item updates. For the Timer type it starts a one-second timer that checks each
 * order item. Once Interval seconds have passed since the item's LastOptTime flag, the timer
 * withdraws the unfilled quantity or refills the item at the configured book level. For the
 * Testing type, OnTick matches order prices against bar highs and lows to simulate a fill. Item
 * updates either refill the item or raise Knocked, and a fully filled group leads to Stop and then
 * Finishied. Stop disposes the timer, detaches the handlers and clears OrderManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;
using Formula;
using StrategyTrade.Interfaces;
using static StrategyTrade.StrategyTradeCenter;

namespace StrategyTrade
{
	[DataContract]
	public class WithdrawStrategy : DetailStrategyBase
	{
		/// <summary>
		/// 撤单策略类型
		/// </summary>
		private WithdrawStrategyType _Type;

		/// <summary>
		/// 最后操作的委托信息
		/// </summary>
		private OrderInfo _OrderInfo;

		/// <summary>
		/// 执行结束的事件
		/// </summary>
		public event EventHandler<OrderInfoEventArgs> Finishied;

		/// <summary>
		/// 撤单结束的事件
		/// </summary>
		public event EventHandler<OrderInfoEventArgs> Canceled;

		/// <summary>
		/// 委托子项成交的事件
		/// </summary>
		public event EventHandler<OrderInfoEventArgs> Knocked;

		/// <summary>
		/// 定时器的时间间隔
		/// </summary>
		private int _Interval;

		/// <summary>
		/// 补单盘口价格
		/// </summary>
		private string _ReOrderPrice;

		/// <summary>
		/// 委托组
		/// </summary>
		private OrderBase _OrderManager;

		/// <summary>
		/// 定时撤补定时器
		/// </summary>
		private Timer WithdrawTimer;

		/// <summary>
		/// 撤单策略类型
		/// </summary>
		[XmlAttribute]
		[DataMember(Order = 100, EmitDefaultValue = false)]
		public WithdrawStrategyType Type
		{
			get
			{
				return _Type;
			}
			set
			{
				_Type = value;
				// Setting Type also overwrites Name with a fixed label; any value not listed keeps
				// the current Name.
				switch (_Type)
				{
					case WithdrawStrategyType.Manual:
						Name = "手动撤补";
						break;
					case WithdrawStrategyType.Timer:
						Name = "定时撤补";
						break;
					case WithdrawStrategyType.Script:
						Name = "脚本";
						break;
					case WithdrawStrategyType.Testing:
						Name = "行情回测";
						break;
				}
				OnPropertyChanged("Type");
			}
		}

		/// <summary>
		/// 参数列表
		/// </summary>
		[XmlIgnore]
		[IgnoreDataMember]
		public override List<ScriptParameter> Parameters
		{
			get
			{
				switch (this.Type)
				{
					case WithdrawStrategyType.Timer:
						// Only Timer exposes parameters. The list is rebuilt on each call, but its
						// items are the same ScriptParameter objects held in _Parameters.
						return _Parameters.Where(x => x.Name == "Interval" || x.Name == "ReOrderPrice").ToList();

					case WithdrawStrategyType.Manual:
					case WithdrawStrategyType.Script:
					default:
						return new List<ScriptParameter>();
				}
			}
		}

		/// <summary>
		/// 最后操作的委托子项
		/// </summary>
		[IgnoreDataMember]
		[XmlIgnore]
		public OrderInfo OrderInfo
		{
			get
			{
				return _OrderInfo;
			}
			set
			{
				_OrderInfo = value;
				OnPropertyChanged("OrderInfo");
			}
		}

		/// <summary>
		/// 执行结束的事件参数
		/// </summary>
		public class OrderInfoEventArgs : EventArgs
		{
			/// <summary>
			/// 最后一笔委托子项
			/// </summary>
			public OrderItemBase OII { get; private set; }

			/// <summary>
			/// 最后一笔委托组
			/// </summary>
			public OrderBase OPM { get; set; }

			/// <summary>
			/// 委托子项成交的事件参数
			/// </summary>
			public OrderInfoEventArgs(OrderBase opm, OrderItemBase oii)
			{
				this.OPM = opm;
				this.OII = oii;
			}
		}

		/// <summary>
		/// 定时撤补的时间间隔
		/// </summary>
		[XmlAttribute]
		[DataMember(Order = 110, EmitDefaultValue = false)]
		public int Interval
		{
			get
			{
				return _Interval;
			}
			set
			{
				_Interval = value;
				OnPropertyChanged("Interval");
			}
		}

		/// <summary>
		/// 自动补单时使用的盘口价格
		/// </summary>
		[XmlAttribute]
		[DataMember(Order = 120, EmitDefaultValue = false)]
		public string ReOrderPrice
		{
			get
			{
				return _ReOrderPrice;
			}
			set
			{
				_ReOrderPrice = value;
				OnPropertyChanged("ReOrderPrice");
			}
		}

		/// <summary>
		/// 当前使用的委托组
		/// </summary>
		[IgnoreDataMember]
		[XmlIgnore]
		public OrderBase OrderManager
		{
			get
			{
				return _OrderManager;
			}
			private set
			{
				_OrderManager = value;
				OnPropertyChanged("OrderManager");
			}
		}

		/// <summary>
		/// 父类执行策略
		/// </summary>
		[IgnoreDataMember]
		[XmlIgnore]
		public ExecutionStrategy ExecutionStrategy { get; internal set; }

		public WithdrawStrategy()
		{
		}

		protected internal override void OnConstruct()
		{
			base.OnConstruct();
			this.OrderInfo = new OrderInfo();
			// Defaults are a 5-second interval and level "①"; the five list values are the keys
			// that FillOrder maps to book levels 1 to 5.
			this._Parameters = new List<ScriptParameter>
			{
				new ScriptParameter("Interval","时间间隔", ScriptParameterType.NUMBER,5, null,"定时进行撤单、补单操作的时间间隔，单位：秒。设置范围1-60秒。"),
				new ScriptParameter("ReOrderPrice","补单盘口", ScriptParameterType.LIST,"①", new List<object>{"①","②","③","④","⑤"}, "自动补单时使用的盘口价格"),
			};
		}

		/// <summary>
		/// 设置参数
		/// </summary>
		public override void OnSetParameters()
		{
			base.OnSetParameters();
			switch (this.Type)
			{
				case WithdrawStrategyType.Timer:
					// The value is rounded to the nearest even number at midpoints: 4.6 becomes 5
					// and passes, 0.4 becomes 0 and throws, and 60.5 becomes 60 and passes. A
					// missing value defaults to 0 and throws.
					var interval = (int)Math.Round(this.GetParameterValue<double>("Interval", 0));
					if (interval > 0 && interval <= 60)
					{
						this.Interval = interval;
					}
					else
					{
						throw new TradeStrategyException("定时撤补的时间间隔应该设置为1-60秒之间");
					}

					// The value is not checked here; a value outside the five keys makes FillOrder
					// find no price, so no refill is placed.
					this.ReOrderPrice = this.GetParameterValue<string>("ReOrderPrice");

					break;

				case WithdrawStrategyType.Manual:
				case WithdrawStrategyType.Script:
				default:
					break;
			}
		}

		/// <summary>
		/// 复制
		/// </summary>
		public override object Clone()
		{
			var result = base.Clone() as WithdrawStrategy;
			// Parameters are deep-copied through each item's Clone and appended to the clone's
			// list.
			result._Parameters.AddRange(this._Parameters.Select(x => x.Clone() as ScriptParameter));
			// Setting Type again also resets the clone's Name.
			result.Type = this.Type;
			result.Interval = this.Interval;
			result.ReOrderPrice = this.ReOrderPrice;
			// Tracking state is reset so the clone does not share the order group, timer or fill
			// data with this instance.
			result.OrderManager = null;
			result.WithdrawTimer = null;
			result.OrderInfo = new OrderInfo();
			return result;
		}

		protected internal override DetailStrategyBase GetParent()
		{
			return this.ExecutionStrategy;
		}

		/// <summary>
		/// 委托组启动时调用，开始跟踪委托组工作
		/// </summary>
		public virtual void Start(OrderBase opm)
		{
			this.OrderManager = opm;
			// KnockQty is reset to 0 so OPM_StateChanged can tell whether any item update recorded
			// a fill.
			this.OrderInfo.KnockQty = 0;
			// Removing each handler before adding it keeps a repeated Start on the same group from
			// subscribing twice.
			this.OrderManager.StateChanged -= OPM_StateChanged;
			this.OrderManager.StateChanged += OPM_StateChanged;
			this.OrderManager.OrderItemUpdate -= OPM_OrderItemUpdate;
			this.OrderManager.OrderItemUpdate += OPM_OrderItemUpdate;
			// A group that is already fully filled finishes at once, and no timer is started.
			if (this.OrderManager.State == OrderState.AllKnocked)
			{
				OPM_StateChanged(this.OrderManager);
				return;
			}
			switch (this.Type)
			{
				case WithdrawStrategyType.Timer:
					foreach (var oii in this.OrderManager.GetOrderItems())
					{
						// Each item gets a starting time, so its first withdraw happens Interval
						// seconds after Start.
						oii.AddFlag("LastOptTime", DateTimeHelper.Now);
					}
					// The timer fires immediately and then every 1000 ms; the per-item age check
					// decides when any action happens.
					this.WithdrawTimer = new Timer(WithdrawTimer_Tick, null, 0, 1000);
					break;
			}
		}

		/// <summary>
		/// 计算K线的时候调用
		/// </summary>
		public override void OnTick(int barNum)
		{
			base.OnTick(barNum);
			if (barNum < 0 || this.OrderManager == null
					|| this.OrderManager.State == OrderState.AllKnocked)
			{
				return;
			}
			if (this.Type == WithdrawStrategyType.Testing)
			{
				// The Testing type needs ExecutionStrategy and its data source to be set, and
				// barNum must index that data.
				var data = this.ExecutionStrategy.TradeStrategy.DataContext.DataSource;
				var bar = data[barNum];
				foreach (var oii in this.OrderManager.GetOrderItems())
				{
					// A sell fills once the bar's high reaches the order price, and a buy once the
					// low falls to it. For example, a sell at 10.5 fills on a bar with a high of
					// 10.6.
					if ((oii.BSType == 'S' && oii.OrderPrice <= bar.High) ||
						(oii.BSType == 'B' && oii.OrderPrice >= bar.Low))
					{
						this.OrderInfo.KnockQty = oii.TotalKnockQty;
						this.OrderInfo.KnockPrice = oii.KnockAvgPrice;
						// Stop clears OrderManager, so the loop must end here after the first
						// fill, and the group is passed on as it was before Stop.
						var orderManager = this.OrderManager;
						Stop(false);
						this.RaiseFinishiedEvent(orderManager);
						break;
					}
				}
			}
		}

		/// <summary>
		/// 执行定时撤补的操作
		/// </summary>
		private void WithdrawTimer_Tick(object sender)
		{
			if (this.WithdrawTimer == null || this.OrderManager == null)
			{
				return;
			}
			// TryEnter makes an overlapping callback skip its turn instead of blocking; Stop locks
			// the same timer object.
			if (Monitor.TryEnter(this.WithdrawTimer))
			{
				try
				{
					if (this.WithdrawTimer == null)
					{
						return;
					}
					// The timer is paused during the pass so callbacks do not pile up, and the
					// finally block restarts it.
					this.WithdrawTimer.Change(Timeout.Infinite, Timeout.Infinite);
					if (this.OrderManager.State == OrderState.AllKnocked)
					{
						// The stop goes through the same path as the state event; Stop clears
						// WithdrawTimer there, so the finally block does not restart it.
						OPM_StateChanged(this.OrderManager);
						return;
					}
					foreach (var oii in this.OrderManager.GetOrderItems())
					{
						lock (oii)
						{
							var lastTime = (DateTime)oii.GetFlag("LastOptTime");
							// For example, with an Interval of 5, an item last stamped 5 seconds
							// ago is acted on, unless a withdraw is already in progress.
							if ((DateTimeHelper.Now - lastTime).TotalSeconds >= this.Interval && !oii.IsWithdrawing)
							{
								if (oii.UnKnockQty > 0)
								{
									// Unfilled quantity is withdrawn first; the refill follows on
									// a later pass or from OPM_OrderItemUpdate once CanFillOrder
									// is true.
									oii.Withdraw();
								}
								else if (oii.CanFillOrder())
								{
									FillOrder(oii);
								}
								// The stamp is renewed even when neither branch acted, so the next
								// check waits another full interval.
								oii.EditFlag("LastOptTime", DateTimeHelper.Now);
							}
						}
					}
				}
				catch (Exception)
				{
					// An exception is dropped here, because the timer thread has no caller to handle it.
					return;
				}
				finally
				{
					if (this.WithdrawTimer != null)
					{
						this.WithdrawTimer.Change(0, 1000);
						Monitor.Exit(this.WithdrawTimer);
					}
				}
			}
		}

		/// <summary>
		/// 根据补单盘口对委托子项补单
		/// </summary>
		private void FillOrder(OrderItemBase oii)
		{
			var fillPrice = double.NaN;
			// The symbol key is the exchange id joined to the stock id.
			var si = Quotation.GetSymbol(oii.ExchId + oii.StkId);
			// The strategy's BSFlag, not the item's, picks the side. A buy refills at an ask level
			// and a sell at a bid level, so "②" on a buy uses SellPrice2.
			if (this.ExecutionStrategy.TradeStrategy.BSFlag == "B")
			{
				if (ReOrderPrice == "①")
				{
					fillPrice = si.SellPrice1;
				}
				else if (ReOrderPrice == "②")
				{
					fillPrice = si.SellPrice2;
				}
				else if (ReOrderPrice == "③")
				{
					fillPrice = si.SellPrice3;
				}
				else if (ReOrderPrice == "④")
				{
					fillPrice = si.SellPrice4;
				}
				else if (ReOrderPrice == "⑤")
				{
					fillPrice = si.SellPrice5;
				}
			}
			else
			{
				if (ReOrderPrice == "①")
				{
					fillPrice = si.BuyPrice1;
				}
				else if (ReOrderPrice == "②")
				{
					fillPrice = si.BuyPrice2;
				}
				else if (ReOrderPrice == "③")
				{
					fillPrice = si.BuyPrice3;
				}
				else if (ReOrderPrice == "④")
				{
					fillPrice = si.BuyPrice4;
				}
				else if (ReOrderPrice == "⑤")
				{
					fillPrice = si.BuyPrice5;
				}
			}
			// The price stays NaN when ReOrderPrice matches none of the five keys, and then no
			// order is placed and the stamp is left unchanged.
			if (!double.IsNaN(fillPrice))
			{
				oii.FillOrder(OrderPriceType.LimitOrder, fillPrice);
				oii.EditFlag("LastOptTime", DateTimeHelper.Now);
			}
		}

		/// <summary>
		/// 委托子项有更新的时候
		/// </summary>
		private void OPM_OrderItemUpdate(OrderItemBase oii)
		{
			if (this.OrderManager == null)
			{
				return;
			}
			lock (oii)
			{
				// An item that carries an error message and is not withdrawing, not complete and
				// not withdrawable is ignored, with no refill and no Knocked event.
				if (!oii.IsWithdrawing && !oii.IsComplete && !oii.CanWithdrawOrder() && !string.IsNullOrWhiteSpace(oii.ErrorMsg))
				{
					return;
				}
				if (oii.CanFillOrder())
				{
					FillOrder(oii);
				}
				else if (!oii.IsWithdrawing)
				{
					// OrderInfo holds the cumulative fill of the latest updated item, and each
					// later update overwrites it.
					this.OrderInfo.KnockQty = oii.TotalKnockQty;
					this.OrderInfo.KnockPrice = oii.KnockAvgPrice;
					this.RaiseKnockEvent(this.OrderManager, oii);
				}
			}
		}

		/// <summary>
		/// 委托组状态更新时调用
		/// </summary>
		private void OPM_StateChanged(OrderBase orderManager)
		{
			// Events from a group that is no longer tracked are ignored, for example after Stop
			// has cleared OrderManager.
			if ((OrderManager != orderManager))
			{
				return;
			}
			if (this.OrderManager.State == OrderState.AllKnocked)
			{
				if (this.OrderInfo.KnockQty <= 0)
				{
					// When no item update recorded a fill, the first item's totals are used
					// instead.
					this.OrderInfo.KnockQty = this.OrderManager.GetOrderItems().ToList()[0].TotalKnockQty;
					this.OrderInfo.KnockPrice = this.OrderManager.GetOrderItems().ToList()[0].KnockAvgPrice;
				}
				// Stop clears OrderManager, so the group captured from the argument is the one
				// passed to the event.
				Stop(false);
				this.RaiseFinishiedEvent(orderManager);
			}
		}

		/// <summary>
		/// 停止委托跟踪
		/// </summary>
		/// <param name="withdraw">是否撤单</param>
		public virtual void Stop(bool withdraw = false)
		{
			if (this.WithdrawTimer != null)
			{
				lock (this.WithdrawTimer)
				{
					// The check is repeated under the lock because another thread may have
					// disposed the timer in between.
					if (this.WithdrawTimer != null)
					{
						this.WithdrawTimer.Change(Timeout.Infinite, Timeout.Infinite);
						this.WithdrawTimer.Dispose();
						this.WithdrawTimer = null;
					}
				}
			}
			if (this.OrderManager != null)
			{
				if (withdraw)
				{
					// A withdraw is requested only when the caller asks for it, and before the
					// handlers are detached.
					this.OrderManager.Withdraw();
				}
				this.OrderManager.StateChanged -= OPM_StateChanged;
				this.OrderManager.OrderItemUpdate -= OPM_OrderItemUpdate;
				this.OrderManager = null;
			}
		}

		/// <summary>
		/// 触发委托子项成交时的撤补事件
		/// </summary>
		protected void RaiseKnockEvent(OrderBase opm, OrderItemBase oii)
		{
			if (this.Knocked != null)
			{
				this.Knocked(this,new OrderInfoEventArgs(opm,oii));
			}
		}

		/// <summary>
		/// 触发结束完成的撤补事件
		/// </summary>
		protected void RaiseFinishiedEvent(OrderBase opm)
		{
			if (this.Finishied != null)
			{
				// The item is null here; handlers read the fill quantity and price from OrderInfo.
				this.Finishied(this, new OrderInfoEventArgs(opm, null));
			}
		}

		/// <summary>
		/// 触发撤单结束的撤补事件
		/// </summary>
		protected void RaiseCanceledEvent()
		{
			if (this.Canceled != null)
			{
				// Canceled is raised with null event arguments.
				this.Canceled(this, null);
			}
		}
	}
}
